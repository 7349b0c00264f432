/*
 * Exercises CommonClass against a database: ad hoc SQL and commands, adapter saves, two paging
 * routines, the city lookup, and how failures surface. Most tests seed rows under their own prefix
 * (AdHoc, Pagination-, City, Roll) and filter on it, so their assertions see only their own data.
 * The assembly attribute turns off xUnit's parallel runs, so tests sharing the database run one at
 * a time. SaveCycle is shared with SystemTests. It takes read and save delegates, so each DAL
 * class's insert, update and delete path runs through the same sequence: select, add two, save,
 * reselect, change one, delete one, save, reselect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DAL;
using MODEL.PublicControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DAL.Tests
{
    /// <summary>
    /// CommonClass 的即席 SQL、分页与城市查询,以及它们的错误路径(经 SQL Server 替身)
    /// </summary>
    public class CommonClassTests
    {
        /// <summary>
        /// xUnit builds a new test-class instance for every test, so each test works with its own
        /// CommonClass.
        /// </summary>
        private readonly CommonClass common = new CommonClass();

        /// <summary>
        /// 增、改、删一轮:读出,加两行,保存;再读出,改第一行、删第二行,保存;返回最后读出的、符合条件的行
        /// </summary>
        internal static DataRow[] SaveCycle(Func<DataSet> select, Action<DataSet> save, string table, string filter, string sort,
                                            object[] first, object[] second, Action<DataRow> change)
        {
            // Rows are added by position, so first and second must follow the column order of the
            // table the select returns.
            DataSet ds = select();
            ds.Tables[table].Rows.Add(first);
            ds.Tables[table].Rows.Add(second);
            save(ds);

            // Reading again after the first save brings back rows in the Unchanged state, with
            // whatever the database filled in, so the second save sends only the update and the
            // delete.
            ds = select();
            // The filter must match exactly the two rows just added; any other matching row in the
            // table breaks the count check below. The sort, not insertion order, decides which row
            // is rows[0].
            DataRow[] rows = ds.Tables[table].Select(filter, sort);
            Assert.Equal(2, rows.Length);
            change(rows[0]);
            // Delete only marks the row as Deleted, so the following save has to issue the delete.
            rows[1].Delete();
            save(ds);

            // A fresh read shows what the database now holds; after a correct cycle that is just
            // the changed row.
            return select().Tables[table].Select(filter, sort);
        }

        [Fact]
        public void AdHocSql_QueriesCommandsAndAdapterSave()
        {
            // Two inserts go in one batch, and the test expects excsql to report 2 affected rows
            // for the whole batch.
            Assert.Equal(2, common.excsql("insert into T_sysFormPower values ('AdHocA', '表单甲', ''); insert into T_sysFormPower values ('AdHocB', '表单乙', '')", CommandType.Text));

            // GetDataSetbysql names its result table "table", which is the name the next line
            // reads.
            DataSet ds = common.GetDataSetbysql("select * from T_sysFormPower where Form_Code like 'AdHoc%' order by Form_Code");
            Assert.Equal("表单甲", ds.Tables["table"].Rows[0]["Form_Name"]);

            // Each query is paired with the name at the same index, so the second query's rows are
            // in table "B".
            ds = common.ExecuteDataSet(new[] { "select * from T_sysFormPower where Form_Code = 'AdHocA'", "select * from T_sysFormPower where Form_Code = 'AdHocB'" },
                                       new[] { "A", "B" });
            Assert.Equal("表单乙", ds.Tables["B"].Rows[0]["Form_Name"]);

            SqlCommand update = new SqlCommand("update T_sysFormPower set Form_Name = @name where Form_Code = @code");
            update.Parameters.Add("@name", SqlDbType.VarChar, 50).Value = "表单丙";
            update.Parameters.Add("@code", SqlDbType.VarChar, 50).Value = "AdHocA";
            Assert.Equal(1, common.ExecuteNonQuery(update));
            Assert.Equal(1, common.DBUpdate(new SqlCommand("delete from T_sysFormPower where Form_Code = 'AdHocB'")));

            common.excsql("insert into T_baseAttem_Area values ('AdHoc区', '丙市')", CommandType.Text);
            // This overload of DBUpdate is expected to run the procedure and return the value of
            // the named output parameter: the city stored for the area inserted just above.
            SqlCommand city = new SqlCommand("P_baseAttem_Area_SlectCityName") { CommandType = CommandType.StoredProcedure };
            city.Parameters.Add(new SqlParameter("@rst", SqlDbType.VarChar, 100) { Direction = ParameterDirection.Output });
            city.Parameters.AddWithValue("@Area_Name", "AdHoc区");
            Assert.Equal("丙市", common.DBUpdate(city, "@rst"));

            // AdHocB was deleted above, so Rows[0] can only be AdHocA. Renaming it makes the row
            // Modified, and AdHocC is added as a new row.
            DataTable forms = common.ExecuteDataSet("select * from T_sysFormPower where Form_Code like 'AdHoc%'", "T_sysFormPower").Tables[0];
            forms.Rows[0]["Form_Name"] = "表单丁";
            forms.Rows.Add("AdHocC", "表单戊", "");
            // The fourth argument of each Add is the source column, so the adapter fills the
            // parameters from each row. Insert runs for AdHocC and change runs for AdHocA; the
            // delete command is null because no row is deleted.
            SqlCommand insert = new SqlCommand("insert into T_sysFormPower (Form_Code, Form_Name) values (@Form_Code, @Form_Name)");
            insert.Parameters.Add("@Form_Code", SqlDbType.VarChar, 50, "Form_Code");
            insert.Parameters.Add("@Form_Name", SqlDbType.VarChar, 50, "Form_Name");
            SqlCommand change = new SqlCommand("update T_sysFormPower set Form_Name = @Form_Name where Form_Code = @Form_Code");
            change.Parameters.Add("@Form_Name", SqlDbType.VarChar, 50, "Form_Name");
            change.Parameters.Add("@Form_Code", SqlDbType.VarChar, 50, "Form_Code");
            Assert.True(common.DBUpdate(forms, insert, change, null));

            DataTable saved = common.GetDataSetbysql("select Form_Name from T_sysFormPower where Form_Code like 'AdHoc%' order by Form_Code").Tables[0];
            Assert.Equal(new object[] { "表单丁", "表单戊" }, new[] { saved.Rows[0][0], saved.Rows[1][0] });
        }

        [Fact]
        public void SelectPagination_CountsClampsAndReturnsEmptyTable()
        {
            for (int i = 1; i <= 5; i++)
                common.excsql("insert into T_BusinessArea (AreaName) values ('Pagination-地区" + i + "')", CommandType.Text);

            // Five rows at page size 2 give ceil(5/2) = 3 pages, so the requested index 9 is past
            // the end.
            SelectPaginationParameter parameter = new SelectPaginationParameter
            {
                StrTableName = "T_BusinessArea",
                StrSqlSelectCondition = "AreaName like 'Pagination-%'",
                StrOrderField = "AreaName",
                IntOrderType = 1,
                IntPageSize = 2,
                IntPageIndex = 9
            };
            DataSet ds = common.SelectPagination(parameter);
            // SelectPagination writes the clamped index back into the parameter object: 9 becomes
            // 3.
            Assert.Equal(3, parameter.IntPageIndex);
            Assert.Equal("5", ds.ExtendedProperties["SelectRowCount"]);
            DataTable page = ds.Tables["T_BusinessArea"];
            // The total row count is also stored as text in the first row's RowError.
            Assert.Equal("5", page.Rows[0].RowError);
            Assert.Single(page.Rows);
            // The last page holds only 地区1, and page 1 below starts with 地区5, so IntOrderType 1
            // gives descending order: 5,4 | 3,2 | 1.
            Assert.Equal("Pagination-地区1", page.Rows[0]["AreaName"]);

            parameter.IntPageIndex = 1;
            // StrDsTablename renames the result table. The helper's connection is opened first, so
            // this call runs on a connection that is already open.
            parameter.StrDsTablename = "地区";
            SQLHelper helper = new SQLHelper();
            helper.GetSqlConnection().Open();
            Assert.Equal("Pagination-地区5", helper.SelectPagination(parameter).Tables["地区"].Rows[0]["AreaName"]);

            // A condition that matches nothing still yields the named table, empty, and sets no
            // SelectRowCount property.
            parameter.StrSqlSelectCondition = "WHERE AreaName = 'Pagination-无'";
            DataSet none = common.SelectPagination(parameter);
            Assert.Empty(none.Tables["地区"].Rows);
            Assert.Null(none.ExtendedProperties["SelectRowCount"]);
        }

        [Fact]
        public void Page_ReturnsCountsAndThePageInOrder()
        {
            for (int i = 1; i <= 5; i++)
                common.excsql("insert into T_sysButtonPower values ('Page', 'B" + i + "', '按钮" + i + "')", CommandType.Text);

            int pagenum, totalnum;
            // With both page arguments 2 and a descending sort, the pages are B5,B4 | B3,B2 | B1,
            // which gives 3 pages and a total of 5.
            DataSet ds = common.Page(out pagenum, out totalnum, 2, 2, "T_sysButtonPower", "Button_Code desc");
            Assert.Equal(3, pagenum);
            Assert.Equal(5, totalnum);
            DataTable page = ds.Tables["T_sysButtonPower"];
            Assert.Equal(new object[] { "B3", "B2" }, new[] { page.Rows[0]["Button_Code"], page.Rows[1]["Button_Code"] });

            // The filter leaves only B4, so page 1 holds that single row.
            PageClass pageclass = new PageClass { PageNo = 1, pageSize = 2, TableName = "T_sysButtonPower", sqlwhere = " AND Button_EngName = '按钮4'", OrderColumns = "Button_Code" };
            DataTable filtered = common.Pagedivide(pageclass).Tables["T_sysButtonPower"];
            Assert.Single(filtered.Rows);
            Assert.Equal("B4", filtered.Rows[0]["Button_Code"]);
        }

        [Fact]
        public void Selectcity_ReturnsTheCityOrEmpty()
        {
            common.excsql("insert into T_baseAttem_Area values ('City浦东', '上海')", CommandType.Text);
            Assert.Equal("上海", common.Selectcity("City浦东"));
            // An unknown area gives an empty string, not null.
            Assert.Equal("", common.Selectcity("City无此区"));
        }

        [Fact]
        public void Save_ThatMatchesNoRow_RollsBackAndThrows()
        {
            DALBaseWareUnit dal = new DALBaseWareUnit();
            DataSet ds = dal.SelectBaseUnit();
            DataTable units = ds.Tables["T_base_Unit"];
            units.Rows.Add("RollA", "新单位", "001");
            // AcceptChanges makes this row look as if it had been read from the database, and the
            // edit then marks it Modified. Its update matches no stored row, so the adapter raises
            // a concurrency error.
            DataRow ghost = units.Rows.Add("RollB", "幽灵", "002");
            ghost.AcceptChanges();
            ghost["Unit_Name"] = "改了";

            Exception e = Assert.Throws<Exception>(() => dal.UpdateBaseWareUnit(ds));
            Assert.Contains("Concurrency", e.Message);
            // The insert of RollA, sent in the same save, must be undone along with the failed
            // update.
            Assert.Empty(dal.SelectBaseUnit().Tables["T_base_Unit"].Select("Unit_Code = 'RollA'"));
        }

        [Fact]
        public void ServerErrors_AreRethrown()
        {
            // Server errors come back as a plain Exception (Assert.Throws requires that exact
            // type), and the message still names the missing table.
            Assert.Contains("no_such_table", Assert.Throws<Exception>(() => common.excsql("delete from no_such_table", CommandType.Text)).Message);
            Assert.Contains("no_such_table", Assert.Throws<Exception>(() => common.GetDataSetbysql("select * from no_such_table")).Message);
        }

        [Fact]
        public void BadArguments_AreRefused()
        {
            DataTable table = new DataTable();
            // A null table or a null insert command is refused with ArgumentNullException before
            // any database work.
            Assert.Throws<ArgumentNullException>(() => common.DBUpdate(null, new SqlCommand(), null, null));
            Assert.Throws<ArgumentNullException>(() => common.DBUpdate(table, null, null, null));
            // A parameter object with no table name fails with an Exception whose message says the
            // table name must not be empty.
            Assert.Equal("表名不能为空", Assert.Throws<Exception>(() => common.SelectPagination(new SelectPaginationParameter())).Message);
        }
    }
}
