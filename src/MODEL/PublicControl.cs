/*
 * Serializable parameter holders for queries: a condition fragment, a full paging request (table
 * or view, returned table name, fields, condition, order and page), and a user name. They only
 * store values; no member checks them or builds SQL from them.
 */
using System;

namespace MODEL.PublicControl
{
    /// <summary>
    /// 查询条件参数类
    /// </summary>
    [Serializable]
    public class InputSelectParameter
    {
        /// <summary>
        /// 查询条件(接在 WHERE 1=1 之后,以 AND 开头)
        /// </summary>
        private string _StrSqlSelectCondition;

        /// <summary>
        /// 查询条件(接在 WHERE 1=1 之后,以 AND 开头)
        /// </summary>
        public string StrSqlSelectCondition
        {
            get { return _StrSqlSelectCondition; }
            set { _StrSqlSelectCondition = value; }
        }
    }

    /// <summary>
    /// 分页查询参数类
    /// </summary>
    [Serializable]
    public class SelectPaginationParameter
    {
        /// <summary>
        /// 构造函数(分页查询)
        /// </summary>
        public SelectPaginationParameter()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isNotPagination">是否不分页</param>
        public SelectPaginationParameter(bool isNotPagination)
        {
            // Only this constructor can turn paging off at creation; the parameterless one leaves
            // IsNotPagination false, so a request is paged unless the property is set.
            _IsNotPagination = isNotPagination;
        }

        /// <summary>
        /// Because the class is [Serializable], these private fields are what a field-based
        /// serializer writes, so renaming them changes the serialized form.
        /// </summary>
        private bool _IsNotPagination;
        private string _StrTableName;
        private string _StrDsTablename;
        /// <summary>
        /// Defaults: all columns, page 1, 20 rows per page, order type 0; the table names,
        /// condition and order field start null.
        /// </summary>
        private string _StrSelectField = "*";
        private string _StrSqlSelectCondition;
        private string _StrOrderField;
        private int _IntOrderType;
        private int _IntPageIndex = 1;
        private int _IntPageSize = 20;

        /// <summary>
        /// 是否不分页
        /// </summary>
        public bool IsNotPagination
        {
            get { return _IsNotPagination; }
            set { _IsNotPagination = value; }
        }

        /// <summary>
        /// 查询的表名或视图名
        /// </summary>
        public string StrTableName
        {
            get { return _StrTableName; }
            set { _StrTableName = value; }
        }

        /// <summary>
        /// 返回数据集中的表名
        /// </summary>
        public string StrDsTablename
        {
            get { return _StrDsTablename; }
            set { _StrDsTablename = value; }
        }

        /// <summary>
        /// 查询字段
        /// </summary>
        public string StrSelectField
        {
            // Setting null or an empty string replaces the "*" default; the setter does not
            // restore it.
            get { return _StrSelectField; }
            set { _StrSelectField = value; }
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        public string StrSqlSelectCondition
        {
            get { return _StrSqlSelectCondition; }
            set { _StrSqlSelectCondition = value; }
        }

        /// <summary>
        /// 排序字段
        /// </summary>
        public string StrOrderField
        {
            get { return _StrOrderField; }
            set { _StrOrderField = value; }
        }

        /// <summary>
        /// 排序方式(1 降序)
        /// </summary>
        public int IntOrderType
        {
            // Only 1 is given a meaning in the summary; the default 0 and any other number are
            // stored unchanged.
            get { return _IntOrderType; }
            set { _IntOrderType = value; }
        }

        /// <summary>
        /// 页码
        /// </summary>
        public int IntPageIndex
        {
            get { return _IntPageIndex; }
            // Pages are numbered from 1; zero, negative or past-the-end values are stored without
            // a check, as is any page size below.
            set { _IntPageIndex = value; }
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        public int IntPageSize
        {
            get { return _IntPageSize; }
            set { _IntPageSize = value; }
        }
    }

    /// <summary>
    /// 用户列表查询参数类
    /// </summary>
    [Serializable]
    public class InputSelectUserList
    {
        /// <summary>
        /// 用户名
        /// </summary>
        private string _UserName;

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
    }
}
