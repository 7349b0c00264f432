/*
 * Twelve classes each create one named table in the constructor and expose it through a property
 * that looks it up by the same name. Columns are added in a fixed order with fixed types, and that
 * order decides what a positional Rows.Add or ItemArray fills. No class declares a primary key,
 * constraint or default, so duplicate rows and DBNull in any column are accepted. The last three
 * classes add no tables at all and start empty.
 */
using System;
using System.Data;

namespace MODEL
{
    /// <summary>
    /// 用户窗体权限数据集
    /// </summary>
    public class DataSetSystemPower : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetSystemPower()
        {
            // RowID is int here, as in the department, area and user sets, but Guid in the invoice
            // subject, exchange rate, transfer type and bill type sets, so a RowID value from one
            // kind does not fit the other.
            DataTable table = Tables.Add("T_sysUserFormPower");
            table.Columns.Add("RowID", typeof(int));
            table.Columns.Add("User_Name", typeof(string));
            // User_Name and Form_Code together are not unique, so the same user and form pair can
            // be added twice.
            table.Columns.Add("Form_Code", typeof(string));
            table.Columns.Add("Form_Name", typeof(string));
            table.Columns.Add("Button_EngName", typeof(string));
            table.Columns.Add("Operation_Company_Code", typeof(string));
            table.Columns.Add("Sys_Company_Code", typeof(string));
            table.Columns.Add("Recorder", typeof(string));
            // RecordDate is typed DateTime, so assigning a value that cannot be converted to
            // DateTime throws instead of being stored as text.
            table.Columns.Add("RecordDate", typeof(DateTime));
        }

        /// <summary>
        /// 用户窗体权限表 T_sysUserFormPower
        /// </summary>
        public DataTable T_sysUserFormPower
        {
            // Looks the table up by name on each get, so it returns null if the table is removed
            // or renamed, or if this literal and the one in the constructor ever differ.
            get { return Tables["T_sysUserFormPower"]; }
        }
    }

    /// <summary>
    /// 系统部门数据集
    /// </summary>
    public class DataSetSysUserDept : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetSysUserDept()
        {
            // Two columns with RowID first, so Rows.Add(1, name) puts 1 in RowID and the name in
            // DeptName.
            DataTable table = Tables.Add("T_sysUserDept");
            table.Columns.Add("RowID", typeof(int));
            table.Columns.Add("DeptName", typeof(string));
        }

        /// <summary>
        /// 系统部门表 T_sysUserDept
        /// </summary>
        public DataTable T_sysUserDept
        {
            get { return Tables["T_sysUserDept"]; }
        }
    }

    /// <summary>
    /// 发票开票预结差价科目数据集
    /// </summary>
    public class DataSetBaseInvoiceBalanceSubject : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBaseInvoiceBalanceSubject()
        {
            // RowID and GroupCode are both Guid columns with no default, so a row added without
            // them keeps DBNull there until a value such as Guid.NewGuid() is set.
            DataTable table = Tables.Add("T_baseInvoiceBalanceSubject_Info");
            table.Columns.Add("RowID", typeof(Guid));
            table.Columns.Add("GroupCode", typeof(Guid));
            table.Columns.Add("GroupName", typeof(string));
            table.Columns.Add("ItemDesc", typeof(string));
        }

        /// <summary>
        /// 发票开票预结差价科目表 T_baseInvoiceBalanceSubject_Info
        /// </summary>
        public DataTable T_baseInvoiceBalanceSubject_Info
        {
            get { return Tables["T_baseInvoiceBalanceSubject_Info"]; }
        }
    }

    /// <summary>
    /// 业务往来地区数据集
    /// </summary>
    public class DataSetBusinessArea : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBusinessArea()
        {
            // Same shape as the department table, with AreaName in place of DeptName.
            DataTable table = Tables.Add("T_BusinessArea");
            table.Columns.Add("RowID", typeof(int));
            table.Columns.Add("AreaName", typeof(string));
        }

        /// <summary>
        /// 业务往来地区表 T_BusinessArea
        /// </summary>
        public DataTable T_BusinessArea
        {
            get { return Tables["T_BusinessArea"]; }
        }
    }

    /// <summary>
    /// 汇率设置数据集
    /// </summary>
    public class DataSetBalanceExchangeRate : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBalanceExchangeRate()
        {
            DataTable table = Tables.Add("T_baseBalanceExchange_Rate");
            table.Columns.Add("RowID", typeof(Guid));
            table.Columns.Add("Contract_Currency", typeof(string));
            table.Columns.Add("Balance_Currency", typeof(string));
            // Exchange_Rate is decimal, so a rate like 6.8945 is kept exactly rather than rounded
            // to a binary fraction as double would be.
            table.Columns.Add("Exchange_Rate", typeof(decimal));
            // Rate_Date is text while Rate_Day below is DateTime; a Sort or Select on Rate_Date
            // compares strings, so dates not all written in one zero-padded format come out of
            // order.
            table.Columns.Add("Rate_Date", typeof(string));
            table.Columns.Add("Operation_Company_Code", typeof(string));
            table.Columns.Add("Sys_Company_Code", typeof(string));
            table.Columns.Add("Recorder", typeof(string));
            table.Columns.Add("RecordDate", typeof(DateTime));
            table.Columns.Add("Modifier", typeof(string));
            table.Columns.Add("ModifyDate", typeof(DateTime));
            table.Columns.Add("Rate_Day", typeof(DateTime));
        }

        /// <summary>
        /// 汇率设置表 T_baseBalanceExchange_Rate
        /// </summary>
        public DataTable T_baseBalanceExchange_Rate
        {
            get { return Tables["T_baseBalanceExchange_Rate"]; }
        }
    }

    /// <summary>
    /// 调拨出入类型数据集
    /// </summary>
    public class DataSetBaseTransType : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBaseTransType()
        {
            // RowID is Guid; the other three columns are free text with no check on their values.
            DataTable table = Tables.Add("T_baseTrans_Type");
            table.Columns.Add("RowID", typeof(Guid));
            table.Columns.Add("Trans_Style", typeof(string));
            table.Columns.Add("Trans_Model", typeof(string));
            table.Columns.Add("Trans_Type", typeof(string));
        }

        /// <summary>
        /// 调拨出入类型表 T_baseTrans_Type
        /// </summary>
        public DataTable T_baseTrans_Type
        {
            get { return Tables["T_baseTrans_Type"]; }
        }
    }

    /// <summary>
    /// 计量单位数据集
    /// </summary>
    public class DataSetBaseWareUnit : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBaseWareUnit()
        {
            // This table has no RowID: Unit_Code comes first and nothing makes it unique, so the
            // same code can be added twice.
            DataTable table = Tables.Add("T_base_Unit");
            table.Columns.Add("Unit_Code", typeof(string));
            table.Columns.Add("Unit_Name", typeof(string));
            table.Columns.Add("CIQCode", typeof(string));
        }

        /// <summary>
        /// 计量单位表 T_base_Unit
        /// </summary>
        public DataTable T_base_Unit
        {
            get { return Tables["T_base_Unit"]; }
        }
    }

    /// <summary>
    /// 货币类型数据集
    /// </summary>
    public class DataSetBanlanceCurrencyType : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBanlanceCurrencyType()
        {
            // With this order, Rows.Add("USD", "US dollar") fills Currency_Sign and
            // Currency_Type_Name and leaves CIQCode and OldCurrency_Type_Name as DBNull; the
            // example program adds rows in the same two-value way to a table of this name.
            DataTable table = Tables.Add("T_baseBalance_CurrencyType");
            table.Columns.Add("Currency_Sign", typeof(string));
            table.Columns.Add("Currency_Type_Name", typeof(string));
            table.Columns.Add("CIQCode", typeof(string));
            table.Columns.Add("OldCurrency_Type_Name", typeof(string));
        }

        /// <summary>
        /// 货币类型表 T_baseBalance_CurrencyType
        /// </summary>
        public DataTable T_baseBalance_CurrencyType
        {
            get { return Tables["T_baseBalance_CurrencyType"]; }
        }
    }

    /// <summary>
    /// 客户开票类型数据集
    /// </summary>
    public class DataSetBaseCustBillType : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBaseCustBillType()
        {
            // RowID is Guid, and the four columns after CustBillType repeat the company and
            // recorder columns of the power set.
            DataTable table = Tables.Add("T_baseCust_CustBillType");
            table.Columns.Add("RowID", typeof(Guid));
            table.Columns.Add("CustBillType", typeof(string));
            table.Columns.Add("Operation_Company_Code", typeof(string));
            table.Columns.Add("Sys_Company_Code", typeof(string));
            table.Columns.Add("Recorder", typeof(string));
            table.Columns.Add("RecordDate", typeof(DateTime));
        }

        /// <summary>
        /// 客户开票类型表 T_baseCust_CustBillType
        /// </summary>
        public DataTable T_baseCust_CustBillType
        {
            get { return Tables["T_baseCust_CustBillType"]; }
        }
    }

    /// <summary>
    /// 登记车辆类型数据集
    /// </summary>
    public class DataSetBaseTransRegisterVehicleType : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetBaseTransRegisterVehicleType()
        {
            // Neither column is a key, so one RegisterVehicleType value may appear on many rows.
            DataTable table = Tables.Add("T_baseTrans_RegisterVehicleType");
            table.Columns.Add("RegisterVehicleType", typeof(string));
            table.Columns.Add("LineType", typeof(string));
        }

        /// <summary>
        /// 登记车辆类型表 T_baseTrans_RegisterVehicleType
        /// </summary>
        public DataTable T_baseTrans_RegisterVehicleType
        {
            get { return Tables["T_baseTrans_RegisterVehicleType"]; }
        }
    }

    /// <summary>
    /// 备案公司数据集
    /// </summary>
    public class DataSetSysUse_Company : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetSysUse_Company()
        {
            // 22 columns, all strings except RecordDate and ModifyDate, which are DateTime, so
            // codes, phone numbers and bank accounts are kept exactly as typed.
            DataTable table = Tables.Add("T_sysUseCompany_Child");
            table.Columns.Add("Child_Company_Code", typeof(string));
            table.Columns.Add("Parent_Company_Code", typeof(string));
            table.Columns.Add("Register_Code", typeof(string));
            table.Columns.Add("Company_Name_CH", typeof(string));
            table.Columns.Add("Company_Name_Eng", typeof(string));
            table.Columns.Add("Comany_Address_CH", typeof(string));
            table.Columns.Add("Comany_Address_Eng", typeof(string));
            table.Columns.Add("Company_Phone", typeof(string));
            table.Columns.Add("Company_Fax", typeof(string));
            table.Columns.Add("Company_Internet", typeof(string));
            table.Columns.Add("Bank_Account", typeof(string));
            table.Columns.Add("Bank_Of_Deposit_CH", typeof(string));
            table.Columns.Add("Bank_Of_Deposit_Eng", typeof(string));
            table.Columns.Add("Bank_Address_CH", typeof(string));
            table.Columns.Add("Bank_Address_Eng", typeof(string));
            table.Columns.Add("CIQ_Code", typeof(string));
            table.Columns.Add("Legal_Person", typeof(string));
            table.Columns.Add("Recorder", typeof(string));
            table.Columns.Add("RecordDate", typeof(DateTime));
            table.Columns.Add("Modifier", typeof(string));
            table.Columns.Add("ModifyDate", typeof(DateTime));
            table.Columns.Add("FavourFreeNo", typeof(string));
        }

        /// <summary>
        /// 运营公司子表 T_sysUseCompany_Child
        /// </summary>
        public DataTable T_sysUseCompany_Child
        {
            get { return Tables["T_sysUseCompany_Child"]; }
        }
    }

    /// <summary>
    /// 用户管理数据集
    /// </summary>
    public class DataSetUsers : DataSet
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSetUsers()
        {
            // 27 columns: RowID and Change_Date are int, RecordDate, ModifyDate and LoginDate are
            // DateTime, and the rest are strings, including Change_Pwd_Date and flag columns such
            // as IsSuperUser, whose values are compared as text.
            DataTable table = Tables.Add("T_sysUserManage");
            table.Columns.Add("RowID", typeof(int));
            table.Columns.Add("User_Name", typeof(string));
            table.Columns.Add("User_Pwd", typeof(string));
            table.Columns.Add("Change_Pwd_Date", typeof(string));
            table.Columns.Add("Change_Date", typeof(int));
            table.Columns.Add("User_State", typeof(string));
            table.Columns.Add("Employee_Code", typeof(string));
            table.Columns.Add("Operation_Company_Code", typeof(string));
            table.Columns.Add("Sys_Company_Code", typeof(string));
            table.Columns.Add("Recorder", typeof(string));
            table.Columns.Add("RecordDate", typeof(DateTime));
            table.Columns.Add("Modifier", typeof(string));
            table.Columns.Add("ModifyDate", typeof(DateTime));
            table.Columns.Add("IsSalesMan", typeof(string));
            table.Columns.Add("MacAddress", typeof(string));
            table.Columns.Add("MacBing", typeof(string));
            table.Columns.Add("OperationArea", typeof(string));
            table.Columns.Add("Employee_Phone", typeof(string));
            table.Columns.Add("Employee_Name", typeof(string));
            table.Columns.Add("Employee_Headshiop", typeof(string));
            table.Columns.Add("Employee_ByDept", typeof(string));
            table.Columns.Add("IsSuperUser", typeof(string));
            table.Columns.Add("IsPartnerMan", typeof(string));
            table.Columns.Add("StkCodeName", typeof(string));
            table.Columns.Add("StkCodeList", typeof(string));
            table.Columns.Add("UserDelState", typeof(string));
            table.Columns.Add("LoginDate", typeof(DateTime));
        }

        /// <summary>
        /// 用户管理表 T_sysUserManage
        /// </summary>
        public DataTable T_sysUserManage
        {
            // Like every table property here, returns null when no table of this name is in the
            // set, for example after Tables.Clear().
            get { return Tables["T_sysUserManage"]; }
        }
    }

    /// <summary>
    /// 用户与客户对应关系数据集(接收查询结果)
    /// </summary>
    public class DataSetUserCustPower : DataSet
    {
    }

    /// <summary>
    /// 用户公司权限数据集(接收查询结果)
    /// </summary>
    public class DataSetUserPower : DataSet
    {
    }

    /// <summary>
    /// 运营公司子表数据集(接收查询结果)
    /// </summary>
    public class DataSetUseCompanyChild : DataSet
    {
    }
}
