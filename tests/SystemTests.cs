/*
 * Tests the system DAL classes (form powers, departments, operating companies, users and operation
 * logs) against the database. Rows carry prefixes such as Power, Dept, Company, User and Log so
 * filters see only this test's data. Save paths reuse CommonClassTests.SaveCycle. The Company and
 * User helpers build full rows by position, and User rows refer to company code UserC, which the
 * user test saves first.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using DAL;
using MODEL;
using MODEL.PublicControl;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 权限、部门、运营公司、用户与操作日志(经 SQL Server 替身)
    /// </summary>
    public class SystemTests
    {
        private readonly CommonClass common = new CommonClass();

        [Fact]
        public void FormPowers_AreReplacedAndCleared()
        {
            common.excsql("insert into T_sysFormPower values ('PowerF', '权限窗体', 'Power')", CommandType.Text);
            DALSystemPower dal = new DALSystemPower();
            // GetSystemBaseInfo returns forms, buttons and users as separately named tables.
            DataSet info = dal.GetSystemBaseInfo();
            Assert.Single(info.Tables["T_sysFormPower"].Select("Form_Code = 'PowerF'"));
            Assert.NotNull(info.Tables["T_sysButtonPower"]);
            Assert.NotNull(info.Tables["T_sysUserManage"]);

            DataSetSystemPower ds = dal.UserFormPowerInfo("Power用户");
            ds.T_sysUserFormPower.Rows.Add(null, "Power用户", "PowerF", "权限窗体", "Add", "C1", "S1", "管理员", DateTime.Now);
            ds.T_sysUserFormPower.Rows.Add(null, "Power用户", "PowerG", "另一窗体", "Edit", "C1", "S1", "管理员", DateTime.Now);
            dal.UpdateUserPowerInfo(ds);
            Assert.Equal(2, dal.UserFormPowerInfo("Power用户").T_sysUserFormPower.Rows.Count);

            // Saving a fresh set holding one row leaves only that row: UpdateUserPowerInfo
            // replaces the user's existing powers rather than adding to them.
            ds = new DataSetSystemPower();
            ds.T_sysUserFormPower.Rows.Add(null, "Power用户", "PowerH", "第三窗体", "Del", "C1", "S1", "管理员", DateTime.Now);
            dal.UpdateUserPowerInfo(ds);
            DataTable powers = dal.SelectUserFormPowerInfo(new InputSelectParameter { StrSqlSelectCondition = " AND User_Name = 'Power用户'" }).Tables["T_sysUserFormPower"];
            Assert.Single(powers.Rows);
            Assert.Equal("第三窗体", powers.Rows[0]["Form_Name"]);

            // 英国区域下 14 日的日期文本服务器不认,增加失败:先删的旧权限随事务回滚
            ds = new DataSetSystemPower();
            ds.T_sysUserFormPower.Rows.Add(null, "Power用户", "PowerI", "第四窗体", "Add", "C1", "S1", "管理员", new DateTime(2026, 12, 14));
            // The culture is restored in finally, so later tests keep the thread's culture even
            // when the assertion fails.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try { Assert.ThrowsAny<Exception>(() => dal.UpdateUserPowerInfo(ds)); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            Assert.Equal("第三窗体", dal.UserFormPowerInfo("Power用户").T_sysUserFormPower.Rows[0]["Form_Name"]);

            ds = new DataSetSystemPower();
            // A row with empty form fields leaves the user with no powers at all: the old ones are
            // removed and nothing is kept for the empty row.
            ds.T_sysUserFormPower.Rows.Add(null, "Power用户", "", "", "", "", "", "", DateTime.Now);
            dal.UpdateUserPowerInfo(ds);
            Assert.Empty(dal.UserFormPowerInfo("Power用户").T_sysUserFormPower.Rows);
        }

        [Fact]
        public void Departments_AreSavedAndPaged()
        {
            DALSysUserManage users = new DALSysUserManage();
            DALSysDept dal = new DALSysDept();
            // One parameter object serves both reads inside SaveCycle. UpdateSysUserDept is
            // expected to return null when the save succeeds.
            SelectPaginationParameter plain = new SelectPaginationParameter(true) { StrSqlSelectCondition = " AND DeptName like 'Dept%'" };
            DataRow[] rows = CommonClassTests.SaveCycle(() => users.SelectSysUserDept(plain), ds => Assert.Null(dal.UpdateSysUserDept(ds)),
                "T_sysUserDept", "DeptName like 'Dept%'", "DeptName", new object[] { null, "Dept财务部" }, new object[] { null, "Dept销售部" },
                row => row["DeptName"] = "Dept审计部");
            Assert.Single(rows);
            Assert.Equal("Dept审计部", rows[0]["DeptName"]);

            // Adding 仓储部 leaves two Dept rows. With page size 1 sorted by DeptName, page 2 is
            // expected to hold 审计部, and the count is "2".
            dal.UpdateSysUserDept(AddRow(users.SelectSysUserDept(plain), "T_sysUserDept", null, "Dept仓储部"));
            DataSet page = users.SelectSysUserDept(new SelectPaginationParameter { StrSqlSelectCondition = "AND DeptName like 'Dept%'", StrOrderField = "DeptName", IntPageSize = 1, IntPageIndex = 2 });
            Assert.Equal("Dept审计部", page.Tables["T_sysUserDept"].Rows[0]["DeptName"]);
            Assert.Equal("2", page.ExtendedProperties["SelectRowCount"]);
        }

        [Fact]
        public void OperatingCompanies_AreSaved()
        {
            DALSysUse_Company dal = new DALSysUse_Company();
            DALSysUserManage users = new DALSysUserManage();
            DataRow[] rows = CommonClassTests.SaveCycle(users.SelectUseCompanyChild, ds => Assert.True(dal.UpdateSysUse_Company_Child(ds)),
                "T_sysUseCompany_Child", "Child_Company_Code like 'Company%'", "Child_Company_Code",
                Company("CompanyA", "甲公司"), Company("CompanyB", "乙公司"), row => row["Company_Name_CH"] = "甲集团");
            Assert.Single(rows);
            Assert.Equal("甲集团", rows[0]["Company_Name_CH"]);
            // The address column is not touched by the change, so it keeps the value the Company
            // helper put there.
            Assert.Equal("北京路1号", rows[0]["Comany_Address_CH"]);
        }

        [Fact]
        public void Users_AreSavedAndQueried()
        {
            DALSysUserManage dal = new DALSysUserManage();
            // Company UserC is saved first because the User rows refer to it, and the read below
            // returns its name 丁公司.
            new DALSysUse_Company().UpdateSysUse_Company_Child(AddRow(dal.SelectUseCompanyChild(), "T_sysUseCompany_Child", Company("UserC", "丁公司")));
            // StrDsTablename names the result T_sysUserManage for SaveCycle; without it, as at the
            // later read, the table is V_sysUserManage.
            SelectPaginationParameter plain = new SelectPaginationParameter(true) { StrDsTablename = "T_sysUserManage", StrSqlSelectCondition = " AND User_Name like 'User%'" };
            DataRow[] rows = CommonClassTests.SaveCycle(() => dal.SelectUserInfo(plain), ds => Assert.NotNull(dal.UpdateSysUserManage(ds)),
                "T_sysUserManage", "User_Name like 'User%'", "User_Name", User("UserA", "张三"), User("UserB", "李四"),
                row => row["Employee_Name"] = "张三丰");
            Assert.Single(rows);
            Assert.Equal("张三丰", rows[0]["Employee_Name"]);
            Assert.Equal("丁公司", rows[0]["Operation_Company_Name"]);

            DataSet page = dal.SelectUserInfo(new SelectPaginationParameter { StrSqlSelectCondition = "AND User_Name like 'User%'" });
            Assert.Single(page.Tables["V_sysUserManage"].Rows);
            Assert.Equal("张三丰", dal.SelectUserList(new InputSelectUserList { UserName = "UserA" }).Tables["V_Sys_UserCompanyPower"].Rows[0]["Employee_Name"]);
            DataTable power = dal.SelectUserCompanyPower("UserA").Tables["V_Sys_UserCompanyPower"];
            // SelectUserCompanyPower returns only the company code and name for the user.
            Assert.Equal(new object[] { "UserC", "丁公司" }, power.Rows[0].ItemArray);
        }

        [Fact]
        public void OperateLogs_AreInserted()
        {
            T_sysOperateLog log = new T_sysOperateLog();
            // "where 1=0" returns no rows but the log table's columns, so rows can be added by
            // position.
            DataTable first = common.GetDataSetbysql("select * from T_sysOperateLog where 1=0").Tables[0];
            first.Rows.Add(null, "Log 登录系统", "Log", DateTime.Now, "S1", "C1");
            Assert.True(log.InsertsysOperateLog_ADD(first));
            DataTable second = common.GetDataSetbysql("select * from T_sysOperateLog where 1=0").Tables[0];
            second.Rows.Add(null, "Log 修改用户", "Log", DateTime.Now, "S1", "C1");
            Assert.True(log.InsertUserLog(second));

            // Ordering by RowID puts the two entries back in the order they were inserted.
            DataTable saved = common.GetDataSetbysql("select Log_Content from T_sysOperateLog where Operate_User = 'Log' order by RowID").Tables[0];
            Assert.Equal(new object[] { "Log 登录系统", "Log 修改用户" }, new[] { saved.Rows[0][0], saved.Rows[1][0] });
        }

        private static DataSet AddRow(DataSet ds, string table, params object[] values)
        {
            ds.Tables[table].Rows.Add(values);
            // Returning the same DataSet lets the call be passed straight into an update method.
            return ds;
        }

        private static object[] Company(string code, string name)
        {
            // Values follow the company table's column order: code first, Chinese name fourth,
            // address sixth.
            return new object[] { code, "Company", "R1", name, "Company", "北京路1号", "Beijing Rd 1", "010", "011", "www", "6222", "工商银行",
                                  "ICBC", "北京", "Beijing", "CIQ", "王五", "管理员", DateTime.Now, "管理员", DateTime.Now, "F1" };
        }

        private static object[] User(string name, string employee)
        {
            // Values follow the user table's column order: user name second, company code UserC
            // eighth, employee name nineteenth.
            return new object[] { null, name, "pwd", "2024-01-01", 90, "Y", "E1", "UserC", "S1", "管理员", DateTime.Now, "管理员", DateTime.Now,
                                  "N", "00-00", "N", "华北", "13800000000", employee, "经理", "销售部", "N", "N", "仓库", "K1" };
        }
    }
}
