using System.Data.SqlClient;

namespace DAL
{
    #region 冲突模式故障选择枚举
    /// <summary>
    /// Chooses what to do when a save hits a conflict: go on with the rest, or roll back.
    /// </summary>
    internal enum ConflictModel
    {
        Continue,
        RollBack
    }

    #endregion

    #region 数据库操作类型的枚举型

    /// <summary>
    /// 数据库操作类型的枚举型
    /// </summary>
    public enum SqlCommandOptEnum
    {
        /// <summary>
        /// 插入
        /// </summary>
        InsertOpt,
        /// <summary>
        /// 更新
        /// </summary>
        UpdateOpt,
        /// <summary>
        /// 删除
        /// </summary>
        DeleteOpt
    };

    #endregion
}
