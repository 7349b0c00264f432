using System;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// 查询储存过程传递参数类
    /// </summary>
    [Serializable]
    public class PageClass
    {
        /// <summary>
        /// 页码
        /// </summary>
        public int _pagenum;
        /// <summary>
        /// 页码
        /// </summary>
        public int pagenum
        {
            // pagenum and PageNo are separate fields, so setting one never changes the other.
            // Every backing field is public and can also be set without the properties.
            get { return _pagenum; }
            set { _pagenum = value; }
        }

        /// <summary>
        /// 页面开始位置
        /// </summary>
        public int _PageNo = 1;

        /// <summary>
        /// 页面数量
        /// </summary>
        public int _pageSize = 20;

        /// <summary>
        /// 数据总数
        /// </summary>
        public int _totalnum;

        /// <summary>
        /// SQL语句中的Where字符
        /// </summary>
        public string _sqlwhere;

        /// <summary>
        /// 数据总数
        /// </summary>
        public int totalnum
        {
            // totalnum starts at 0 until it is set.
            get { return _totalnum; }
            set { _totalnum = value; }
        }

        /// <summary>
        /// SQL语句中的Where字符
        /// </summary>
        public string sqlwhere
        {
            // sqlwhere starts as null, not as an empty string.
            get { return _sqlwhere; }
            set { _sqlwhere = value; }
        }

        /// <summary>
        /// 页面开始位置
        /// </summary>
        public int PageNo
        {
            // PageNo starts at 1 and pageSize at 20 unless they are set.
            get { return _PageNo; }
            set { _PageNo = value; }
        }

        /// <summary>
        /// 页面数量
        /// </summary>
        public int pageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        /// <summary>
        /// 存储过程名称
        /// </summary>
        public string _TableName;  //存储过程名称

        /// <summary>
        /// 存储过程名称
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public string _OrderColumns;    //排序

        /// <summary>
        /// 排序
        /// </summary>
        public string OrderColumns
        {
            get { return _OrderColumns; }
            set { _OrderColumns = value; }
        }
    }
}
