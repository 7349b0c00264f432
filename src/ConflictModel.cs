/*
 * Enumerates two conflict-handling choices, Continue and RollBack.
 */
using System.Data.SqlClient;

namespace DAL
{
    #region 冲突模式故障选择枚举
    internal enum ConflictModel
    {
        Continue,
        RollBack
    }

    #endregion
}
