/*
 * Tests PublicMethod's input helpers. CheckTextValidated and SetText find a control on a form by
 * its field name, even a private field; CheckTextValidated reports problems through an
 * ErrorProvider. The other tests cover string-only helpers.
 */
using System.Windows.Forms;
using DAL;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 输入检查:PublicMethod
    /// </summary>
    public class PublicMethodTests
    {
        /// <summary>
        /// 带一个私有文本框的小窗体
        /// </summary>
        private class InputForm : Form
        {
            /// <summary>
            /// The field is private and the TextBox's Name property is never set, so only the field
            /// name txtName identifies the box.
            /// </summary>
            private TextBox txtName = new TextBox();

            public InputForm()
            {
                Controls.Add(txtName);
            }

            public TextBox Name_Box { get { return txtName; } }
        }

        [Fact]
        public void CheckTextValidated_RejectsEmptyDangerousAndUnknownFields()
        {
            using (InputForm frm = new InputForm())
            using (ErrorProvider ep = new ErrorProvider())
            {
                // Text made only of whitespace counts as empty.
                frm.Name_Box.Text = "  ";
                Assert.False(PublicMethod.CheckTextValidated(frm, "txtName", ep));
                Assert.Equal("不允许为空!", ep.GetError(frm.Name_Box));

                frm.Name_Box.Text = "O'Neil";
                Assert.False(PublicMethod.CheckTextValidated(frm, "txtName", ep));
                Assert.Equal("不能含有非法字符(\"'\")!", ep.GetError(frm.Name_Box));

                frm.Name_Box.Text = "张三";
                Assert.True(PublicMethod.CheckTextValidated(frm, "txtName", ep));
                // A valid value clears the error back to an empty string.
                Assert.Equal("", ep.GetError(frm.Name_Box));

                // An unknown field name returns false rather than throwing.
                Assert.False(PublicMethod.CheckTextValidated(frm, "txtMissing", ep));
            }
        }

        [Fact]
        public void SetText_DisablesThePrivateField()
        {
            using (InputForm frm = new InputForm())
            {
                PublicMethod.SetText(frm, "txtName");
                Assert.False(frm.Name_Box.Enabled);
            }
        }

        [Fact]
        public void HasDangerCode_FindsQuoteAndBackslash()
        {
            Assert.True(PublicMethod.HasDangerCode("a'b"));
            Assert.True(PublicMethod.HasDangerCode("a\\b"));
            Assert.False(PublicMethod.HasDangerCode("ab"));
        }

        [Fact]
        public void ToDBC_TurnsFullWidthIntoHalfWidth()
        {
            // Full-width letters, full-width digits and the ideographic space U+3000 map to their
            // ASCII forms.
            Assert.Equal("AB 12", PublicMethod.ToDBC("ＡＢ\u3000１２"));
        }

        [Fact]
        public void InputText_TrimsCutsAndStripsMarkup()
        {
            // After trimming, angle brackets, the double quote and the braces disappear, and the
            // single quote becomes a space, giving "ab c". The second case cuts to the maximum
            // length, and null gives "".
            Assert.Equal("ab c", PublicMethod.InputText("  <a>b'c\"{}  ", 10));
            Assert.Equal("abc", PublicMethod.InputText("abcdef", 3));
            Assert.Equal("", PublicMethod.InputText(null, 3));
        }
    }
}
