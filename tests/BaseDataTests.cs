using System;
using System.Data;
using System.Linq;
using DAL;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// J7–J15:基础档案的查询与增、改、删(经 SQL Server 替身)
    /// </summary>
    public class BaseDataTests
    {
        [Fact]
        public void J7_InvoiceBalanceSubjects_AreSaved()
        {
            DALInvoiceBalanceSubject_Info dal = new DALInvoiceBalanceSubject_Info();
            Guid group = Guid.NewGuid();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectSubjectInfo, ds => Assert.Null(dal.UpdateSubjectInfo(ds)),
                "T_baseInvoiceBalanceSubject_Info", "ItemDesc like 'J7%'", "ItemDesc",
                new object[] { null, group, "差价科目", "J7甲" }, new object[] { null, group, "差价科目", "J7乙" },
                row => row["GroupName"] = "预结科目");
            Assert.Single(rows);
            Assert.Equal(group, rows[0]["GroupCode"]);
            Assert.Equal("预结科目", rows[0]["GroupName"]);
        }

        [Fact]
        public void J8_BusinessAreas_AreSaved()
        {
            DALBusinessArea dal = new DALBusinessArea();
            DataRow[] rows = CommonClassTests.SaveCycle(() => dal.ExecuteDataSet("select * from T_BusinessArea", "T_BusinessArea"),
                ds => Assert.True(dal.UpdateBusinessArea(ds)), "T_BusinessArea", "AreaName like 'J8%'", "AreaName",
                new object[] { null, "J8华北" }, new object[] { null, "J8华南" }, row => row["AreaName"] = "J8东北");
            Assert.Single(rows);
            Assert.Equal("J8东北", rows[0]["AreaName"]);
        }

        [Fact]
        public void J9_CurrencyTypes_AreSaved()
        {
            DALCurrencyType dal = new DALCurrencyType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectCurrencyType, ds => Assert.Null(dal.UpdateCurrencyType(ds)),
                "T_baseBalance_CurrencyType", "Currency_Sign like 'J9%'", "Currency_Sign",
                new object[] { "J9A", "美元", "502" }, new object[] { "J9B", "欧元", "300" }, row => row["Currency_Type_Name"] = "美金");
            Assert.Single(rows);
            Assert.Equal("美金", rows[0]["Currency_Type_Name"]);
            Assert.Single(new DALBalanceExchangeRate().SelectCurrencyType().Tables["T_baseBalance_CurrencyType"].Select("Currency_Sign = 'J9A'"));
        }

        [Fact]
        public void J10_ExchangeRates_AreSaved()
        {
            DALBalanceExchangeRate dal = new DALBalanceExchangeRate();
            DateTime day = new DateTime(2024, 3, 1);
            DataRow[] rows = CommonClassTests.SaveCycle(() => dal.SelectExchangeRate(" AND Recorder = 'J10'"), ds => Assert.Null(dal.UpdateExchangeRate(ds)),
                "T_baseBalanceExchange_Rate", "", "Rate_Date",
                new object[] { Guid.NewGuid(), "USD", "CNY", 7.1m, "2024-03", "C1", "S1", "J10", day, "王五", day, day },
                new object[] { Guid.NewGuid(), "EUR", "CNY", 7.8m, "2024-04", "C1", "S1", "J10", day, "王五", day, day },
                row => row["Exchange_Rate"] = 7.2345m);
            Assert.Single(rows);
            Assert.Equal(7.2345m, rows[0]["Exchange_Rate"]);
            Assert.Equal(day, rows[0]["Rate_Day"]);
            Assert.Single(dal.SelectExchangeRate(null).Tables["T_baseBalanceExchange_Rate"].Select("Recorder = 'J10'"));
        }

        [Fact]
        public void J11_AddressRecords_AreAddedChangedListedAndDeleted()
        {
            DALBaseAddressInfo dal = new DALBaseAddressInfo();
            Assert.False(dal.Exists("J11A"));
            DataSet ds = dal.GetList("1=0");
            DataTable table = ds.Tables[0];
            table.TableName = "TB_BaseAddressInfo";
            table.Rows.Add("J11A", "001", 1, "北京", "110000", "华北", "北方", "城市", 1, "BJ", "S1");
            dal.Add(ds);
            dal.AddByDataRow(table.Rows.Add("J11B", "002", 2, "天津", "120000", "华北", "北方", "城市", 1, "TJ", "S2"));
            Assert.True(dal.Exists("J11A"));

            table.Rows[0]["Addr_Name"] = "北京市";
            Assert.True(dal.Update(table.Rows[0]));
            Assert.Equal("北京市", dal.GetList("Addr_Code = 'J11A'").Tables[0].Rows[0]["Addr_Name"]);
            Assert.Equal(2, dal.GetList("Addr_Code like 'J11%'").Tables[0].Rows.Count);
            DataTable top = dal.GetList(1, "Addr_Code like 'J11%'", "Sort_Num desc").Tables[0];
            Assert.Equal("J11B", Assert.Single(top.Rows.Cast<DataRow>())["Addr_Code"]);

            Assert.True(dal.Delete("J11A"));
            Assert.False(dal.Delete("J11A"));
            Assert.False(dal.Exists("J11A"));
        }

        [Fact]
        public void J12_TransferTypes_AreSaved()
        {
            DALBaseTransType dal = new DALBaseTransType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectBaseTransType, ds => Assert.Null(dal.UpdateBaseTransType(ds)),
                "T_baseTrans_Type", "Trans_Style = 'J12'", "Trans_Model",
                new object[] { null, "J12", "A调入", "入库" }, new object[] { null, "J12", "B调出", "出库" }, row => row["Trans_Type"] = "移库");
            Assert.Single(rows);
            Assert.Equal("移库", rows[0]["Trans_Type"]);
        }

        [Fact]
        public void J13_Units_AreSaved()
        {
            DALBaseWareUnit dal = new DALBaseWareUnit();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectBaseUnit, ds => Assert.Null(dal.UpdateBaseWareUnit(ds)),
                "T_base_Unit", "Unit_Code like 'J13%'", "Unit_Code",
                new object[] { "J13A", "千克", "035" }, new object[] { "J13B", "吨", "KGM" }, row => row["CIQCode"] = "036");
            Assert.Single(rows);
            Assert.Equal(new object[] { "J13A", "千克", "036" }, rows[0].ItemArray);
        }

        [Fact]
        public void J14_CustomerBillTypes_AreSaved()
        {
            DALCustBillType dal = new DALCustBillType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectCustBillType, ds => Assert.Null(dal.UpdateCustBillType(ds)),
                "T_baseCust_CustBillType", "Recorder = 'J14'", "CustBillType",
                new object[] { null, "J14普通发票", "C1", "S1", "J14", DateTime.Now }, new object[] { null, "J14专用发票", "C1", "S1", "J14", DateTime.Now },
                row => row["CustBillType"] = "J14电子发票");
            Assert.Single(rows);
            Assert.Equal("J14电子发票", rows[0]["CustBillType"]);
        }

        [Fact]
        public void J15_RegisteredVehicleTypes_AreSaved()
        {
            DALRegisterVehicleType dal = new DALRegisterVehicleType();
            DataRow[] rows = CommonClassTests.SaveCycle(dal.SelectRegisterVehicleType, ds => Assert.Null(dal.UpdateRegisterVehicleType(ds)),
                "T_baseTrans_RegisterVehicleType", "RegisterVehicleType like 'J15%'", "RegisterVehicleType",
                new object[] { "J15A", "干线" }, new object[] { "J15B", "支线" }, row => row["LineType"] = "城际");
            Assert.Single(rows);
            Assert.Equal(new object[] { "J15A", "城际" }, rows[0].ItemArray);
        }
    }
}
