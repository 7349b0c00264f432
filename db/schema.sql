-- DAL 所用的表、视图与存储过程(SQL Server T-SQL;也可载入 stubs/SqlServer 替身)
-- 条件沿用 DAL 的约定:接在 WHERE 1=1 之后,以 AND 开头。

-- ========== 表 ==========

CREATE TABLE T_sysFormPower (
    Form_Code varchar(50) NOT NULL PRIMARY KEY,
    Form_Name varchar(50),
    Parent_Form_Code varchar(50)
)
GO
CREATE TABLE T_sysButtonPower (
    Form_Code varchar(50) NOT NULL,
    Button_Code varchar(50) NOT NULL,
    Button_EngName varchar(50),
    PRIMARY KEY (Form_Code, Button_Code)
)
GO
CREATE TABLE T_sysUserFormPower (
    RowID int IDENTITY(1,1) PRIMARY KEY,
    User_Name varchar(50),
    Form_Code varchar(50),
    Form_Name varchar(50),
    Button_EngName varchar(50),
    Operation_Company_Code varchar(50),
    Sys_Company_Code varchar(50),
    Recorder varchar(50),
    RecordDate datetime
)
GO
CREATE TABLE T_sysUserDept (
    RowID int IDENTITY(1,1) PRIMARY KEY,
    DeptName nvarchar(50)
)
GO
CREATE TABLE T_baseInvoiceBalanceSubject_Info (
    RowID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (NEWID()),
    GroupCode uniqueidentifier,
    GroupName varchar(50),
    ItemDesc varchar(50)
)
GO
CREATE TABLE T_BusinessArea (
    RowID int IDENTITY(1,1) PRIMARY KEY,
    AreaName varchar(50)
)
GO
CREATE TABLE T_baseBalance_CurrencyType (
    Currency_Sign varchar(50) NOT NULL PRIMARY KEY,
    Currency_Type_Name varchar(50),
    CIQCode varchar(50)
)
GO
CREATE TABLE T_baseBalanceExchange_Rate (
    RowID uniqueidentifier NOT NULL PRIMARY KEY,
    Contract_Currency varchar(50),
    Balance_Currency varchar(50),
    Exchange_Rate decimal(18,4),
    Rate_Date varchar(20),
    Operation_Company_Code varchar(50),
    Sys_Company_Code varchar(50),
    Recorder varchar(50),
    RecordDate datetime,
    Modifier varchar(50),
    ModifyDate datetime,
    Rate_Day date
)
GO
CREATE TABLE TB_BaseAddressInfo (
    Addr_Code varchar(5) NOT NULL PRIMARY KEY,
    NUM_CODE varchar(10),
    Sort_Num int,
    Addr_Name varchar(50),
    AdminCode varchar(50),
    AdminArea varchar(50),
    BussinArea varchar(50),
    PlaceProperty varchar(50),
    LevelNumber int,
    AddrFindName varchar(150),
    STK_Code varchar(10)
)
GO
CREATE TABLE T_baseTrans_Type (
    RowID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (NEWID()),
    Trans_Style varchar(50),
    Trans_Model varchar(50),
    Trans_Type varchar(50)
)
GO
CREATE TABLE T_base_Unit (
    Unit_Code varchar(50) NOT NULL PRIMARY KEY,
    Unit_Name varchar(50),
    CIQCode varchar(50)
)
GO
CREATE TABLE T_baseCust_CustBillType (
    RowID uniqueidentifier NOT NULL PRIMARY KEY DEFAULT (NEWID()),
    CustBillType varchar(50),
    Operation_Company_Code varchar(50),
    Sys_Company_Code varchar(50),
    Recorder varchar(50),
    RecordDate datetime
)
GO
CREATE TABLE T_baseTrans_RegisterVehicleType (
    RegisterVehicleType varchar(50) NOT NULL PRIMARY KEY,
    LineType varchar(50)
)
GO
CREATE TABLE T_sysUseCompany_Child (
    Child_Company_Code varchar(50) NOT NULL PRIMARY KEY,
    Parent_Company_Code varchar(50),
    Register_Code varchar(50),
    Company_Name_CH varchar(50),
    Company_Name_Eng varchar(50),
    Comany_Address_CH varchar(50),
    Comany_Address_Eng varchar(50),
    Company_Phone varchar(50),
    Company_Fax varchar(50),
    Company_Internet varchar(50),
    Bank_Account varchar(50),
    Bank_Of_Deposit_CH varchar(50),
    Bank_Of_Deposit_Eng varchar(50),
    Bank_Address_CH varchar(50),
    Bank_Address_Eng varchar(50),
    CIQ_Code varchar(50),
    Legal_Person varchar(50),
    Recorder varchar(50),
    RecordDate datetime,
    Modifier varchar(50),
    ModifyDate datetime,
    FavourFreeNo varchar(50)
)
GO
CREATE TABLE T_sysUserManage (
    RowID int IDENTITY(1,1) PRIMARY KEY,
    User_Name varchar(50),
    User_Pwd varchar(50),
    Change_Pwd_Date varchar(50),
    Change_Date int,
    User_State char(1),
    Employee_Code varchar(50),
    Operation_Company_Code varchar(50),
    Sys_Company_Code varchar(50),
    Recorder varchar(50),
    RecordDate datetime,
    Modifier varchar(50),
    ModifyDate datetime,
    IsSalesMan varchar(50),
    MacAddress varchar(50),
    MacBing varchar(50),
    OperationArea varchar(50),
    Employee_Phone varchar(50),
    Employee_Name varchar(50),
    Employee_Headshiop varchar(50),
    Employee_ByDept varchar(50),
    IsSuperUser varchar(50),
    IsPartnerMan varchar(50),
    StkCodeName varchar(50),
    StkCodeList varchar(50),
    UserDelState char(1) DEFAULT ('Y'),
    LoginDate datetime
)
GO
CREATE TABLE T_sysOperateLog (
    RowID int IDENTITY(1,1) PRIMARY KEY,
    Log_Content varchar(2000),
    Operate_User varchar(50),
    Operate_Date datetime,
    Sys_Company_Code varchar(50),
    Operation_Company_Code varchar(50)
)
GO
CREATE TABLE T_baseAttem_Area (
    Area_Name varchar(50) NOT NULL PRIMARY KEY,
    City_Name varchar(50)
)
GO

-- ========== 视图 ==========

CREATE VIEW V_sysUserManage AS
SELECT u.*, c.Company_Name_CH AS Operation_Company_Name
FROM T_sysUserManage u
LEFT JOIN T_sysUseCompany_Child c ON c.Child_Company_Code = u.Operation_Company_Code
GO
CREATE VIEW V_Sys_UserCompanyPower AS
SELECT u.User_Name, c.Child_Company_Code AS Company_Code, c.Company_Name_CH
FROM T_sysUserManage u
JOIN T_sysUseCompany_Child c ON c.Child_Company_Code = u.Operation_Company_Code
GO

-- ========== 用户窗体权限 ==========

CREATE PROCEDURE P_sysUserFormPower_Delete
    @User_Name varchar(50)
AS
BEGIN
    DELETE FROM T_sysUserFormPower WHERE User_Name = @User_Name;
END
GO
CREATE PROCEDURE P_sysUserFormPower_ADD
    @User_Name varchar(50),
    @Form_Code varchar(50),
    @Form_Name varchar(50),
    @Button_EngName varchar(50),
    @Operation_Company_Code varchar(50),
    @Sys_Company_Code varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime
AS
BEGIN
    INSERT INTO T_sysUserFormPower (User_Name, Form_Code, Form_Name, Button_EngName, Operation_Company_Code, Sys_Company_Code, Recorder, RecordDate)
    VALUES (@User_Name, @Form_Code, @Form_Name, @Button_EngName, @Operation_Company_Code, @Sys_Company_Code, @Recorder, @RecordDate);
END
GO

-- ========== 系统部门 ==========

CREATE PROCEDURE P_sysUserDept_ADD
    @DeptName nvarchar(50)
AS
BEGIN
    INSERT INTO T_sysUserDept (DeptName) VALUES (@DeptName);
END
GO
CREATE PROCEDURE P_sysUserDept_Update
    @RowID int,
    @DeptName nvarchar(50)
AS
BEGIN
    UPDATE T_sysUserDept SET DeptName = @DeptName WHERE RowID = @RowID;
END
GO
CREATE PROCEDURE P_sysUserDept_Delete
    @RowID int
AS
BEGIN
    DELETE FROM T_sysUserDept WHERE RowID = @RowID;
END
GO

-- ========== 发票开票预结差价科目 ==========

CREATE PROCEDURE P_baseInvoiceBalanceSubject_Info_ADD
    @GroupCode uniqueidentifier,
    @GroupName varchar(50),
    @ItemDesc varchar(50)
AS
BEGIN
    INSERT INTO T_baseInvoiceBalanceSubject_Info (RowID, GroupCode, GroupName, ItemDesc)
    VALUES (NEWID(), @GroupCode, @GroupName, @ItemDesc);
END
GO
CREATE PROCEDURE P_baseInvoiceBalanceSubject_Info_Update
    @RowID uniqueidentifier,
    @GroupCode uniqueidentifier,
    @GroupName varchar(50),
    @ItemDesc varchar(50)
AS
BEGIN
    UPDATE T_baseInvoiceBalanceSubject_Info SET GroupCode = @GroupCode, GroupName = @GroupName, ItemDesc = @ItemDesc
    WHERE RowID = @RowID;
END
GO
CREATE PROCEDURE P_baseInvoiceBalanceSubject_Info_Delete
    @RowID uniqueidentifier
AS
BEGIN
    DELETE FROM T_baseInvoiceBalanceSubject_Info WHERE RowID = @RowID;
END
GO

-- ========== 业务往来地区 ==========

CREATE PROCEDURE P_BusinessArea_ADD
    @AreaName varchar(50)
AS
BEGIN
    INSERT INTO T_BusinessArea (AreaName) VALUES (@AreaName);
END
GO
CREATE PROCEDURE P_BusinessArea_Update
    @RowID int,
    @AreaName varchar(50)
AS
BEGIN
    UPDATE T_BusinessArea SET AreaName = @AreaName WHERE RowID = @RowID;
END
GO
CREATE PROCEDURE P_BusinessArea_Delete
    @RowID int
AS
BEGIN
    DELETE FROM T_BusinessArea WHERE RowID = @RowID;
END
GO

-- ========== 汇率设置 ==========

CREATE PROCEDURE P_baseBalanceExchange_Rate_ADD
    @RowID uniqueidentifier,
    @Contract_Currency varchar(50),
    @Balance_Currency varchar(50),
    @Exchange_Rate decimal(18,4),
    @Rate_Date varchar(20),
    @Operation_Company_Code varchar(50),
    @Sys_Company_Code varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime,
    @Modifier varchar(50),
    @ModifyDate datetime,
    @Rate_Day date
AS
BEGIN
    INSERT INTO T_baseBalanceExchange_Rate (RowID, Contract_Currency, Balance_Currency, Exchange_Rate, Rate_Date, Operation_Company_Code,
        Sys_Company_Code, Recorder, RecordDate, Modifier, ModifyDate, Rate_Day)
    VALUES (@RowID, @Contract_Currency, @Balance_Currency, @Exchange_Rate, @Rate_Date, @Operation_Company_Code,
        @Sys_Company_Code, @Recorder, @RecordDate, @Modifier, @ModifyDate, @Rate_Day);
END
GO
CREATE PROCEDURE P_baseBalanceExchange_Rate_Update
    @RowID uniqueidentifier,
    @Contract_Currency varchar(50),
    @Balance_Currency varchar(50),
    @Exchange_Rate decimal(18,4),
    @Rate_Date varchar(20),
    @Operation_Company_Code varchar(50),
    @Sys_Company_Code varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime,
    @Modifier varchar(50),
    @ModifyDate datetime,
    @Rate_Day date
AS
BEGIN
    UPDATE T_baseBalanceExchange_Rate SET Contract_Currency = @Contract_Currency, Balance_Currency = @Balance_Currency,
        Exchange_Rate = @Exchange_Rate, Rate_Date = @Rate_Date, Operation_Company_Code = @Operation_Company_Code,
        Sys_Company_Code = @Sys_Company_Code, Recorder = @Recorder, RecordDate = @RecordDate, Modifier = @Modifier,
        ModifyDate = @ModifyDate, Rate_Day = @Rate_Day
    WHERE RowID = @RowID;
END
GO
CREATE PROCEDURE P_baseBalanceExchange_Rate_Delete
    @RowID uniqueidentifier
AS
BEGIN
    DELETE FROM T_baseBalanceExchange_Rate WHERE RowID = @RowID;
END
GO

-- ========== 调拨出入类型 ==========

CREATE PROCEDURE P_baseTrans_Type_ADD
    @Trans_Style varchar(50),
    @Trans_Model varchar(50),
    @Trans_Type varchar(50)
AS
BEGIN
    INSERT INTO T_baseTrans_Type (RowID, Trans_Style, Trans_Model, Trans_Type) VALUES (NEWID(), @Trans_Style, @Trans_Model, @Trans_Type);
END
GO
CREATE PROCEDURE P_baseTrans_Type_Update
    @RowID uniqueidentifier,
    @Trans_Style varchar(50),
    @Trans_Model varchar(50),
    @Trans_Type varchar(50)
AS
BEGIN
    UPDATE T_baseTrans_Type SET Trans_Style = @Trans_Style, Trans_Model = @Trans_Model, Trans_Type = @Trans_Type WHERE RowID = @RowID;
END
GO
CREATE PROCEDURE P_baseTrans_Type_Delete
    @RowID uniqueidentifier
AS
BEGIN
    DELETE FROM T_baseTrans_Type WHERE RowID = @RowID;
END
GO

-- ========== 计量单位 ==========

CREATE PROCEDURE P_base_Unit_ADD
    @CIQCode varchar(50),
    @Unit_Name varchar(50),
    @Unit_Code varchar(50)
AS
BEGIN
    INSERT INTO T_base_Unit (Unit_Code, Unit_Name, CIQCode) VALUES (@Unit_Code, @Unit_Name, @CIQCode);
END
GO
CREATE PROCEDURE P_base_Unit_Update
    @CIQCode varchar(50),
    @Unit_Name varchar(50),
    @Unit_Code varchar(50)
AS
BEGIN
    UPDATE T_base_Unit SET Unit_Name = @Unit_Name, CIQCode = @CIQCode WHERE Unit_Code = @Unit_Code;
END
GO
CREATE PROCEDURE P_base_Unit_Delete
    @Unit_Code varchar(50)
AS
BEGIN
    DELETE FROM T_base_Unit WHERE Unit_Code = @Unit_Code;
END
GO

-- ========== 货币类型 ==========

CREATE PROCEDURE P_baseBalance_CurrencyType_ADD
    @Currency_Sign varchar(50),
    @Currency_Type_Name varchar(50),
    @CIQCode varchar(50)
AS
BEGIN
    INSERT INTO T_baseBalance_CurrencyType (Currency_Sign, Currency_Type_Name, CIQCode) VALUES (@Currency_Sign, @Currency_Type_Name, @CIQCode);
END
GO
CREATE PROCEDURE P_baseBalance_CurrencyType_Update
    @Currency_Sign varchar(50),
    @Currency_Type_Name varchar(50),
    @OldCurrency_Type_Name varchar(50),
    @CIQCode varchar(50)
AS
BEGIN
    UPDATE T_baseBalance_CurrencyType SET Currency_Type_Name = @Currency_Type_Name, CIQCode = @CIQCode WHERE Currency_Sign = @Currency_Sign;
END
GO
CREATE PROCEDURE P_baseBalance_CurrencyType_Delete
    @Currency_Sign varchar(50)
AS
BEGIN
    DELETE FROM T_baseBalance_CurrencyType WHERE Currency_Sign = @Currency_Sign;
END
GO

-- ========== 客户开票类型 ==========

CREATE PROCEDURE P_baseCust_CustBillType_ADD
    @CustBillType varchar(50),
    @Operation_Company_Code varchar(50),
    @Sys_Company_Code varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime
AS
BEGIN
    INSERT INTO T_baseCust_CustBillType (RowID, CustBillType, Operation_Company_Code, Sys_Company_Code, Recorder, RecordDate)
    VALUES (NEWID(), @CustBillType, @Operation_Company_Code, @Sys_Company_Code, @Recorder, @RecordDate);
END
GO
CREATE PROCEDURE P_baseCust_CustBillType_Update
    @RowID uniqueidentifier,
    @CustBillType varchar(50)
AS
BEGIN
    UPDATE T_baseCust_CustBillType SET CustBillType = @CustBillType WHERE RowID = @RowID;
END
GO
CREATE PROCEDURE P_baseCust_CustBillType_Delete
    @CustBillType varchar(50)
AS
BEGIN
    DELETE FROM T_baseCust_CustBillType WHERE CustBillType = @CustBillType;
END
GO

-- ========== 登记车辆类型 ==========

CREATE PROCEDURE P_baseTrans_RegisterVehicleType_ADD
    @RegisterVehicleType varchar(50),
    @LineType varchar(50)
AS
BEGIN
    INSERT INTO T_baseTrans_RegisterVehicleType (RegisterVehicleType, LineType) VALUES (@RegisterVehicleType, @LineType);
END
GO
CREATE PROCEDURE P_baseTrans_RegisterVehicleType_Update
    @RegisterVehicleType varchar(50),
    @LineType varchar(50)
AS
BEGIN
    UPDATE T_baseTrans_RegisterVehicleType SET LineType = @LineType WHERE RegisterVehicleType = @RegisterVehicleType;
END
GO
CREATE PROCEDURE P_baseTrans_RegisterVehicleType_Delete
    @RegisterVehicleType varchar(50)
AS
BEGIN
    DELETE FROM T_baseTrans_RegisterVehicleType WHERE RegisterVehicleType = @RegisterVehicleType;
END
GO

-- ========== 运营公司子表 ==========

CREATE PROCEDURE P_sysUseCompany_Child_ADD
    @Child_Company_Code varchar(50),
    @Parent_Company_Code varchar(50),
    @Register_Code varchar(50),
    @Company_Name_CH varchar(50),
    @Company_Name_Eng varchar(50),
    @Comany_Address_CH varchar(50),
    @Comany_Address_Eng varchar(50),
    @Company_Phone varchar(50),
    @Company_Fax varchar(50),
    @Company_Internet varchar(50),
    @Bank_Account varchar(50),
    @Bank_Of_Deposit_CH varchar(50),
    @Bank_Of_Deposit_Eng varchar(50),
    @Bank_Address_CH varchar(50),
    @Bank_Address_Eng varchar(50),
    @CIQ_Code varchar(50),
    @Legal_Person varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime,
    @Modifier varchar(50),
    @ModifyDate datetime,
    @FavourFreeNo varchar(50)
AS
BEGIN
    INSERT INTO T_sysUseCompany_Child (Child_Company_Code, Parent_Company_Code, Register_Code, Company_Name_CH, Company_Name_Eng,
        Comany_Address_CH, Comany_Address_Eng, Company_Phone, Company_Fax, Company_Internet, Bank_Account, Bank_Of_Deposit_CH,
        Bank_Of_Deposit_Eng, Bank_Address_CH, Bank_Address_Eng, CIQ_Code, Legal_Person, Recorder, RecordDate, Modifier, ModifyDate, FavourFreeNo)
    VALUES (@Child_Company_Code, @Parent_Company_Code, @Register_Code, @Company_Name_CH, @Company_Name_Eng,
        @Comany_Address_CH, @Comany_Address_Eng, @Company_Phone, @Company_Fax, @Company_Internet, @Bank_Account, @Bank_Of_Deposit_CH,
        @Bank_Of_Deposit_Eng, @Bank_Address_CH, @Bank_Address_Eng, @CIQ_Code, @Legal_Person, @Recorder, @RecordDate, @Modifier, @ModifyDate, @FavourFreeNo);
END
GO
CREATE PROCEDURE P_sysUseCompany_Child_Update
    @Child_Company_Code varchar(50),
    @Parent_Company_Code varchar(50),
    @Register_Code varchar(50),
    @Company_Name_CH varchar(50),
    @Company_Name_Eng varchar(50),
    @Comany_Address_CH varchar(50),
    @Comany_Address_Eng varchar(50),
    @Company_Phone varchar(50),
    @Company_Fax varchar(50),
    @Company_Internet varchar(50),
    @Bank_Account varchar(50),
    @Bank_Of_Deposit_CH varchar(50),
    @Bank_Of_Deposit_Eng varchar(50),
    @Bank_Address_CH varchar(50),
    @Bank_Address_Eng varchar(50),
    @CIQ_Code varchar(50),
    @Legal_Person varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime,
    @Modifier varchar(50),
    @ModifyDate datetime,
    @FavourFreeNo varchar(50)
AS
BEGIN
    UPDATE T_sysUseCompany_Child SET Parent_Company_Code = @Parent_Company_Code, Register_Code = @Register_Code,
        Company_Name_CH = @Company_Name_CH, Company_Name_Eng = @Company_Name_Eng, Comany_Address_CH = @Comany_Address_CH,
        Comany_Address_Eng = @Comany_Address_Eng, Company_Phone = @Company_Phone, Company_Fax = @Company_Fax,
        Company_Internet = @Company_Internet, Bank_Account = @Bank_Account, Bank_Of_Deposit_CH = @Bank_Of_Deposit_CH,
        Bank_Of_Deposit_Eng = @Bank_Of_Deposit_Eng, Bank_Address_CH = @Bank_Address_CH, Bank_Address_Eng = @Bank_Address_Eng,
        CIQ_Code = @CIQ_Code, Legal_Person = @Legal_Person, Recorder = @Recorder, RecordDate = @RecordDate,
        Modifier = @Modifier, ModifyDate = @ModifyDate, FavourFreeNo = @FavourFreeNo
    WHERE Child_Company_Code = @Child_Company_Code;
END
GO
CREATE PROCEDURE P_sysUseCompany_Child_Delete
    @Child_Company_Code nvarchar(50)
AS
BEGIN
    DELETE FROM T_sysUseCompany_Child WHERE Child_Company_Code = @Child_Company_Code;
END
GO

-- ========== 用户管理 ==========

CREATE PROCEDURE P_sysUserManage_ADD_new
    @User_Name varchar(50),
    @User_Pwd varchar(50),
    @Change_Pwd_Date varchar(50),
    @Change_Date int,
    @User_State char(1),
    @Employee_Code varchar(50),
    @Operation_Company_Code varchar(50),
    @Sys_Company_Code varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime,
    @Modifier varchar(50),
    @ModifyDate datetime,
    @IsSalesMan varchar(50),
    @MacAddress varchar(50),
    @MacBing varchar(50),
    @OperationArea varchar(50),
    @Employee_Phone varchar(50),
    @Employee_Name varchar(50),
    @Employee_Headshiop varchar(50),
    @Employee_ByDept varchar(50),
    @IsSuperUser varchar(50),
    @IsPartnerMan varchar(50),
    @StkCodeName varchar(50),
    @StkCodeList varchar(50)
AS
BEGIN
    INSERT INTO T_sysUserManage (User_Name, User_Pwd, Change_Pwd_Date, Change_Date, User_State, Employee_Code, Operation_Company_Code,
        Sys_Company_Code, Recorder, RecordDate, Modifier, ModifyDate, IsSalesMan, MacAddress, MacBing, OperationArea, Employee_Phone,
        Employee_Name, Employee_Headshiop, Employee_ByDept, IsSuperUser, IsPartnerMan, StkCodeName, StkCodeList)
    VALUES (@User_Name, @User_Pwd, @Change_Pwd_Date, @Change_Date, @User_State, @Employee_Code, @Operation_Company_Code,
        @Sys_Company_Code, @Recorder, @RecordDate, @Modifier, @ModifyDate, @IsSalesMan, @MacAddress, @MacBing, @OperationArea, @Employee_Phone,
        @Employee_Name, @Employee_Headshiop, @Employee_ByDept, @IsSuperUser, @IsPartnerMan, @StkCodeName, @StkCodeList);
END
GO
CREATE PROCEDURE P_sysUserManage_Update_new
    @RowID int,
    @User_Name varchar(50),
    @User_Pwd varchar(50),
    @Change_Pwd_Date varchar(50),
    @Change_Date int,
    @User_State char(1),
    @Employee_Code varchar(50),
    @Operation_Company_Code varchar(50),
    @Sys_Company_Code varchar(50),
    @Recorder varchar(50),
    @RecordDate datetime,
    @Modifier varchar(50),
    @ModifyDate datetime,
    @IsSalesMan varchar(50),
    @MacAddress varchar(50),
    @MacBing varchar(50),
    @OperationArea varchar(50),
    @Employee_Phone varchar(50),
    @Employee_Name varchar(50),
    @Employee_Headshiop varchar(50),
    @Employee_ByDept varchar(50),
    @UserDelState char(1),
    @IsSuperUser varchar(50),
    @IsPartnerMan varchar(50),
    @StkCodeName varchar(50),
    @StkCodeList varchar(50)
AS
BEGIN
    UPDATE T_sysUserManage SET User_Name = @User_Name, User_Pwd = @User_Pwd, Change_Pwd_Date = @Change_Pwd_Date,
        Change_Date = @Change_Date, User_State = @User_State, Employee_Code = @Employee_Code,
        Operation_Company_Code = @Operation_Company_Code, Sys_Company_Code = @Sys_Company_Code, Recorder = @Recorder,
        RecordDate = @RecordDate, Modifier = @Modifier, ModifyDate = @ModifyDate, IsSalesMan = @IsSalesMan,
        MacAddress = @MacAddress, MacBing = @MacBing, OperationArea = @OperationArea, Employee_Phone = @Employee_Phone,
        Employee_Name = @Employee_Name, Employee_Headshiop = @Employee_Headshiop, Employee_ByDept = @Employee_ByDept,
        UserDelState = @UserDelState, IsSuperUser = @IsSuperUser, IsPartnerMan = @IsPartnerMan,
        StkCodeName = @StkCodeName, StkCodeList = @StkCodeList
    WHERE RowID = @RowID;
END
GO
CREATE PROCEDURE P_sysUserManage_Delete
    @RowID int
AS
BEGIN
    DELETE FROM T_sysUserManage WHERE RowID = @RowID;
END
GO

-- ========== 操作日志 ==========

CREATE PROCEDURE P_sysOperateLog_ADD
    @Log_Content varchar(2000),
    @Operate_User varchar(50),
    @Operate_Date datetime,
    @Sys_Company_Code varchar(50),
    @Operation_Company_Code varchar(50)
AS
BEGIN
    INSERT INTO T_sysOperateLog (Log_Content, Operate_User, Operate_Date, Sys_Company_Code, Operation_Company_Code)
    VALUES (@Log_Content, @Operate_User, @Operate_Date, @Sys_Company_Code, @Operation_Company_Code);
END
GO

-- ========== 地区所属城市 ==========

CREATE PROCEDURE P_baseAttem_Area_SlectCityName
    @rst varchar(100) OUTPUT,
    @Area_Name varchar(50)
AS
BEGIN
    SELECT @rst = City_Name FROM T_baseAttem_Area WHERE Area_Name = @Area_Name;
END
GO

-- ========== 分页 ==========

CREATE PROCEDURE p_pagee
    @pagenum int OUTPUT,
    @totalnum int OUTPUT,
    @PageNo int,
    @pageSize int,
    @TableName varchar(100),
    @OrderColumns varchar(200),
    @sqlwhere varchar(2000) = ''
AS
BEGIN
    DECLARE @sql nvarchar(4000);
    SET @sql = CONCAT(N'SELECT @totalnum = COUNT(*) FROM ', @TableName, N' WHERE 1=1 ', @sqlwhere);
    EXEC sp_executesql @sql, N'@totalnum int OUTPUT', @totalnum OUTPUT;
    SET @pagenum = (@totalnum + @pageSize - 1) / @pageSize;
    SET @sql = CONCAT(N'SELECT * FROM ', @TableName, N' WHERE 1=1 ', @sqlwhere, N' ORDER BY ', @OrderColumns,
        N' OFFSET ', (@PageNo - 1) * @pageSize, N' ROWS FETCH NEXT ', @pageSize, N' ROWS ONLY');
    EXEC (@sql);
END
GO
CREATE PROCEDURE P_SelectPagination
    @TableName varchar(100),
    @PageSize int,
    @PageIndex int,
    @OrderType int,
    @OrderField varchar(100) = NULL,
    @SelectField varchar(1000) = '*',
    @strWhere varchar(2000) = '',
    @SelectType int = 0
AS
BEGIN
    DECLARE @sql nvarchar(4000);
    SET @sql = CONCAT(N'SELECT ', @SelectField, N' FROM ', @TableName, N' WHERE 1=1 ', @strWhere,
        N' ORDER BY ', COALESCE(NULLIF(@OrderField, ''), N'1'), CASE WHEN @OrderType = 1 THEN N' DESC' ELSE N' ASC' END,
        N' OFFSET ', (@PageIndex - 1) * @PageSize, N' ROWS FETCH NEXT ', @PageSize, N' ROWS ONLY');
    EXEC (@sql);
END
GO
