using System.Data.SqlClient;


namespace DAL
{
    /// <summary>
    /// 操作动作类型枚举
    /// </summary>
    public enum SqlCommandOptEnum
    {
        /// <summary>
        /// 增加
        /// </summary>
        InsertOpt,

        /// <summary>
        /// 修改
        /// </summary>
        UpdateOpt,

        /// <summary>
        /// 删除
        /// </summary>
        DeleteOpt,

        /// <summary>
        /// 查找
        /// </summary>
        FindOpt,

        /// <summary>
        /// 查找用户权限
        /// </summary>
        FindUserOpt,

        /// <summary>
        /// 查找角色权限
        /// </summary>
        FindRoleOpt,

        /// <summary>
        /// 查找修改角色权限
        /// </summary>
        FindRoleOptcharge,
        /// <summary>
        /// 查找岗位权限
        /// </summary>
        FindPostOpt,
        /// <summary>
        /// 查找修改岗位权限
        /// </summary>
        FindPostOptcharge,
        /// <summary>
        /// 查找修改角色关系
        /// </summary>
        FindRoleUserOptcharge,

        /// <summary>
        /// 查找修改人员角色关系
        /// </summary>
        FindUserRoleOptcharge,

        /// <summary>
        /// Enum values are positional from 0, so FindUsercompanyOpt is 11 and FindUserCompCode is
        /// 12. Inserting a member earlier in the list renumbers every member after it, which
        /// matters wherever these values are stored or compared as integers.
        /// </summary>
        FindUsercompanyOpt,
        FindUserCompCode,

        /// <summary>
        /// 权限添加
        /// </summary>
        PowerInsertOpt,
        /// <summary>
        /// 用户状态
        /// </summary>
        UserState_Opt,
        /// <summary>
        /// 用户所属人员
        /// </summary>
        UserPeopleRelation_Opt,
        /// <summary>
        /// 查找登录用户角色
        /// </summary>
        UserRoleOpt,

        /// <summary>
        /// 用户列表
        /// </summary>
        UserList,
        /// <summary>
        /// P人员信息删除盘点头表
        /// </summary>
        TJHandoverHeader,
        /// <summary>
        /// P人员信息删除盘点明细表
        /// </summary>
        TJHandoverDetail,
        /// <summary>
        /// P人员信息删除盘点表
        /// </summary>
        UTBPeopleInfoForCount
        
    }
}
