/*
 * Exercises the data-access classes for the basic reference tables. Most tests pass
 * CommonClassTests.SaveCycle a loader, a save callback that asserts the DAL's success result, a
 * table name, a row filter, a sort column, two value arrays for new rows and an edit to apply.
 * Each then checks that the filtered rows it gets back are a single row carrying the edit. The
 * address test instead calls the DAL's Exists, GetList, Add, AddByDataRow, Update and Delete
 * members directly, in order, against the same two codes.
 */
using System;
using System.Data;
using System.Linq;
using DAL;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 基础档案的查询与增、改、删(经 SQL Server 替身)
    /// </summary>
    public class BaseDataTests
    {
        [Fact]
        public void InvoiceBalanceSubjects_AreSaved()
        {
            DALInvoiceBalanceSubject_Info dal = new DALInvoiceBalanceSubject_Info();
            Guid group = Guid.NewGuid();
            // The save callback asserts null, so this DAL signals success by returning null. A
            // fresh Guid is used as the group so that the GroupCode assertion can only match a row
            // written in this run.
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectSubjectInfo, ds => Assert.Null(dal.UpdateSubjectInfo(ds)),
                "T_baseInvoiceBalanceSubject_Info", "ItemDesc like 'Subject%'", "ItemDesc",
                new object[] { null, group, "差价科目", "Subject甲" }, new object[] { null, group, "差价科目", "Subject乙" },
                row => row["GroupName"] = "预结科目");
            Assert.Single(rows);
            Assert.Equal(group, rows[0]["GroupCode"]);
            Assert.Equal("预结科目", rows[0]["GroupName"]);
        }

        [Fact]
        public void BusinessAreas_AreSaved()
        {
            DALBusinessArea dal = new DALBusinessArea();
            // The loader is a plain select of the whole table. UpdateBusinessArea reports success
            // with true rather than null, so the callback asserts true.
            DataRow[] rows = CommonClassTests.SaveCycle(() => dal.ExecuteDataSet("select * from T_BusinessArea", "T_BusinessArea"),
                ds => Assert.True(dal.UpdateBusinessArea(ds)), "T_BusinessArea", "AreaName like 'Area%'", "AreaName",
                new object[] { null, "Area华北" }, new object[] { null, "Area华南" }, row => row["AreaName"] = "Area东北");
            Assert.Single(rows);
            Assert.Equal("Area东北", rows[0]["AreaName"]);
        }

        [Fact]
        public void CurrencyTypes_AreSaved()
        {
            DALCurrencyType dal = new DALCurrencyType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectCurrencyType, ds => Assert.Null(dal.UpdateCurrencyType(ds)),
                "T_baseBalance_CurrencyType", "Currency_Sign like 'Currency%'", "Currency_Sign",
                new object[] { "CurrencyA", "美元", "502" }, new object[] { "CurrencyB", "欧元", "300" }, row => row["Currency_Type_Name"] = "美金");
            Assert.Single(rows);
            Assert.Equal("美金", rows[0]["Currency_Type_Name"]);
            // A second DAL class reads the same currency table, which checks that the saved
            // CurrencyA row is visible through it and that exactly one such row exists.
            Assert.Single(new DALBalanceExchangeRate().SelectCurrencyType().Tables["T_baseBalance_CurrencyType"].Select("Currency_Sign = 'CurrencyA'"));
        }

        [Fact]
        public void ExchangeRates_AreSaved()
        {
            DALBalanceExchangeRate dal = new DALBalanceExchangeRate();
            DateTime day = new DateTime(2024, 3, 1);
            // The filter passed to SaveCycle is empty because the loader already narrows the rows
            // with an extra condition that starts with " AND ". The seven-digit decimal edit
            // checks that the rate keeps all four decimal places.
            DataRow[] rows = CommonClassTests.SaveCycle(() => dal.SelectExchangeRate(" AND Recorder = 'Rate'"), ds => Assert.Null(dal.UpdateExchangeRate(ds)),
                "T_baseBalanceExchange_Rate", "", "Rate_Date",
                new object[] { Guid.NewGuid(), "USD", "CNY", 7.1m, "2024-03", "C1", "S1", "Rate", day, "王五", day, day },
                new object[] { Guid.NewGuid(), "EUR", "CNY", 7.8m, "2024-04", "C1", "S1", "Rate", day, "王五", day, day },
                row => row["Exchange_Rate"] = 7.2345m);
            Assert.Single(rows);
            Assert.Equal(7.2345m, rows[0]["Exchange_Rate"]);
            // The date written as the Rate_Day value must come back as an equal DateTime.
            Assert.Equal(day, rows[0]["Rate_Day"]);
            // With a null condition the loader applies no extra clause, and exactly one row with
            // Recorder 'Rate' must be among all the rows.
            Assert.Single(dal.SelectExchangeRate(null).Tables["T_baseBalanceExchange_Rate"].Select("Recorder = 'Rate'"));
        }

        [Fact]
        public void AddressRecords_AreAddedChangedListedAndDeleted()
        {
            DALBaseAddressInfo dal = new DALBaseAddressInfo();
            // The test assumes no AddrA row exists at the start. Otherwise the count and Delete
            // assertions further down would fail.
            Assert.False(dal.Exists("AddrA"));
            // The condition 1=0 matches no rows, so the result is an empty table with the columns
            // of the address table, and new rows are added to it.
            DataSet ds = dal.GetList("1=0");
            DataTable table = ds.Tables[0];
            table.TableName = "TB_BaseAddressInfo";
            table.Rows.Add("AddrA", "001", 1, "北京", "110000", "华北", "北方", "城市", 1, "BJ", "S1");
            dal.Add(ds);
            // Rows.Add returns the new row, which goes straight to AddByDataRow. AddrB is saved on
            // its own after AddrA has gone in through Add with the whole DataSet.
            dal.AddByDataRow(table.Rows.Add("AddrB", "002", 2, "天津", "120000", "华北", "北方", "城市", 1, "TJ", "S2"));
            Assert.True(dal.Exists("AddrA"));

            table.Rows[0]["Addr_Name"] = "北京市";
            // The edit is made on the same in-memory row that Add saved, and Update is given that
            // row.
            Assert.True(dal.Update(table.Rows[0]));
            Assert.Equal("北京市", dal.GetList("Addr_Code = 'AddrA'").Tables[0].Rows[0]["Addr_Name"]);
            Assert.Equal(2, dal.GetList("Addr_Code like 'Addr%'").Tables[0].Rows.Count);
            // Only AddrA and AddrB match the filter. Top 1 ordered by Sort_Num descending must
            // therefore return the single row AddrB.
            DataTable top = dal.GetList(1, "Addr_Code like 'Addr%'", "Sort_Num desc").Tables[0];
            Assert.Equal("AddrB", Assert.Single(top.Rows.Cast<DataRow>())["Addr_Code"]);

            Assert.True(dal.Delete("AddrA"));
            // Repeating the delete returns false, so Delete reports whether a row was actually
            // removed, not only whether the call ran.
            Assert.False(dal.Delete("AddrA"));
            Assert.False(dal.Exists("AddrA"));
        }

        [Fact]
        public void TransferTypes_AreSaved()
        {
            DALBaseTransType dal = new DALBaseTransType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectBaseTransType, ds => Assert.Null(dal.UpdateBaseTransType(ds)),
                "T_baseTrans_Type", "Trans_Style = 'Trans'", "Trans_Model",
                new object[] { null, "Trans", "A调入", "入库" }, new object[] { null, "Trans", "B调出", "出库" }, row => row["Trans_Type"] = "移库");
            Assert.Single(rows);
            Assert.Equal("移库", rows[0]["Trans_Type"]);
        }

        [Fact]
        public void Units_AreSaved()
        {
            DALBaseWareUnit dal = new DALBaseWareUnit();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectBaseUnit, ds => Assert.Null(dal.UpdateBaseWareUnit(ds)),
                "T_base_Unit", "Unit_Code like 'Unit%'", "Unit_Code",
                new object[] { "UnitA", "千克", "035" }, new object[] { "UnitB", "吨", "KGM" }, row => row["CIQCode"] = "036");
            Assert.Single(rows);
            // Comparing the whole ItemArray checks that the code and name are unchanged and that
            // CIQCode changed from 035 to 036. It also checks that the row has exactly three
            // columns.
            Assert.Equal(new object[] { "UnitA", "千克", "036" }, rows[0].ItemArray);
        }

        [Fact]
        public void CustomerBillTypes_AreSaved()
        {
            DALCustBillType dal = new DALCustBillType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectCustBillType, ds => Assert.Null(dal.UpdateCustBillType(ds)),
                "T_baseCust_CustBillType", "Recorder = 'Bill'", "CustBillType",
                new object[] { null, "Bill普通发票", "C1", "S1", "Bill", DateTime.Now }, new object[] { null, "Bill专用发票", "C1", "S1", "Bill", DateTime.Now },
                row => row["CustBillType"] = "Bill电子发票");
            Assert.Single(rows);
            Assert.Equal("Bill电子发票", rows[0]["CustBillType"]);
        }

        [Fact]
        public void RegisteredVehicleTypes_AreSaved()
        {
            DALRegisterVehicleType dal = new DALRegisterVehicleType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectRegisterVehicleType, ds => Assert.Null(dal.UpdateRegisterVehicleType(ds)),
                "T_baseTrans_RegisterVehicleType", "RegisterVehicleType like 'Vehicle%'", "RegisterVehicleType",
                new object[] { "VehicleA", "干线" }, new object[] { "VehicleB", "支线" }, row => row["LineType"] = "城际");
            Assert.Single(rows);
            // The full-row comparison confirms that only LineType changed, from 干线 to 城际, and that
            // VehicleA kept its key.
            Assert.Equal(new object[] { "VehicleA", "城际" }, rows[0].ItemArray);
        }
    }
}
