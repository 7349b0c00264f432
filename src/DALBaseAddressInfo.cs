/*
 * Reads and writes rows of the TB_BaseAddressInfo table using hand-built SQL, passing each
 * statement to static DbHelper methods. Writes and key lookups use typed SqlParameters filled from
 * a DataRow or a key string, while the two GetList overloads splice caller text directly into the
 * query. Add takes a DataSet and forwards its first row to AddByDataRow, so both insert paths
 * share one statement. Addr_Code is the key for Exists, Update and Delete.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DAL;
using MODEL;
namespace DAL
{
	/// <summary>
	/// 数据访问类:TB_BaseAddressInfo
	/// </summary>
	public class DALBaseAddressInfo
	{
		private DbHelper dbHelper;

		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string Addr_Code)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from TB_BaseAddressInfo");
			strSql.Append(" where ");
			strSql.Append(" Addr_Code = @Addr_Code  ");
			// The parameter size of 5 caps the key: ADO.NET truncates a longer string to 5
			// characters before sending it, and Update and Delete declare the key the same way.
			SqlParameter[] parameters = {
					new SqlParameter("@Addr_Code", SqlDbType.VarChar,5)			};
			parameters[0].Value = Addr_Code;

			return DAL.DbHelper.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(DataSet ds)
		{
			// Only the first row is inserted. A missing TB_BaseAddressInfo table makes Tables[...]
			// return null, and an empty one makes Rows[0] throw.
			DataRow dr = ds.Tables["TB_BaseAddressInfo"].Rows[0];
			AddByDataRow(dr);
		}
		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void AddByDataRow(DataRow dr)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into TB_BaseAddressInfo(");
			strSql.Append("Addr_Code,NUM_CODE,Sort_Num,Addr_Name,AdminCode,AdminArea,BussinArea,PlaceProperty,LevelNumber,AddrFindName,STK_Code");
			strSql.Append(") values (");
			strSql.Append("@Addr_Code,@NUM_CODE,@Sort_Num,@Addr_Name,@AdminCode,@AdminArea,@BussinArea,@PlaceProperty,@LevelNumber,@AddrFindName,@STK_Code");
			strSql.Append(") ");
			SqlParameter[] parameters = {
					new SqlParameter("@Addr_Code", SqlDbType.VarChar,5),
					new SqlParameter("@NUM_CODE", SqlDbType.VarChar,10),
					new SqlParameter("@Sort_Num", SqlDbType.Int,4),
					new SqlParameter("@Addr_Name", SqlDbType.VarChar,50),
					new SqlParameter("@AdminCode", SqlDbType.VarChar,50),
					new SqlParameter("@AdminArea", SqlDbType.VarChar,50),
					new SqlParameter("@BussinArea", SqlDbType.VarChar,50),
					new SqlParameter("@PlaceProperty", SqlDbType.VarChar,50),
					new SqlParameter("@LevelNumber", SqlDbType.Int,4),
					new SqlParameter("@AddrFindName", SqlDbType.VarChar,150),
					new SqlParameter("@STK_Code", SqlDbType.VarChar,10)};
			// Values are sent exactly as stored in the row; a DBNull column goes to the server as
			// SQL NULL.
			parameters[0].Value = dr["Addr_Code"];
			parameters[1].Value = dr["NUM_CODE"];
			parameters[2].Value = dr["Sort_Num"];
			parameters[3].Value = dr["Addr_Name"];
			parameters[4].Value = dr["AdminCode"];
			parameters[5].Value = dr["AdminArea"];
			parameters[6].Value = dr["BussinArea"];
			parameters[7].Value = dr["PlaceProperty"];
			parameters[8].Value = dr["LevelNumber"];
			parameters[9].Value = dr["AddrFindName"];
			parameters[10].Value = dr["STK_Code"];

			DAL.DbHelper.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(DataRow dv)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update TB_BaseAddressInfo set ");
			// Addr_Code is set to its own value and also used in the WHERE clause, so this
			// statement never changes a row's key.
			strSql.Append(" Addr_Code = @Addr_Code , ");
			strSql.Append(" NUM_CODE = @NUM_CODE , ");
			strSql.Append(" Sort_Num = @Sort_Num , ");
			strSql.Append(" Addr_Name = @Addr_Name , ");
			strSql.Append(" AdminCode = @AdminCode , ");
			strSql.Append(" AdminArea = @AdminArea , ");
			strSql.Append(" BussinArea = @BussinArea , ");
			strSql.Append(" PlaceProperty = @PlaceProperty , ");
			strSql.Append(" LevelNumber = @LevelNumber , ");
			strSql.Append(" AddrFindName = @AddrFindName , ");
			strSql.Append(" STK_Code = @STK_Code  ");
			strSql.Append(" where Addr_Code=@Addr_Code  ");
			SqlParameter[] parameters = {
					new SqlParameter("@Addr_Code", SqlDbType.VarChar,5),
					new SqlParameter("@NUM_CODE", SqlDbType.VarChar,10),
					new SqlParameter("@Sort_Num", SqlDbType.Int,4),
					new SqlParameter("@Addr_Name", SqlDbType.VarChar,50),
					new SqlParameter("@AdminCode", SqlDbType.VarChar,50),
					new SqlParameter("@AdminArea", SqlDbType.VarChar,50),
					new SqlParameter("@BussinArea", SqlDbType.VarChar,50),
					new SqlParameter("@PlaceProperty", SqlDbType.VarChar,50),
					new SqlParameter("@LevelNumber", SqlDbType.Int,4),
					new SqlParameter("@AddrFindName", SqlDbType.VarChar,150),
					new SqlParameter("@STK_Code", SqlDbType.VarChar,10)};
			parameters[0].Value = dv["Addr_Code"];
			parameters[1].Value = dv["NUM_CODE"];
			parameters[2].Value = dv["Sort_Num"];
			parameters[3].Value = dv["Addr_Name"];
			parameters[4].Value = dv["AdminCode"];
			parameters[5].Value = dv["AdminArea"];
			parameters[6].Value = dv["BussinArea"];
			parameters[7].Value = dv["PlaceProperty"];
			parameters[8].Value = dv["LevelNumber"];
			parameters[9].Value = dv["AddrFindName"];
			parameters[10].Value = dv["STK_Code"];

			int rows= DAL.DbHelper.ExecuteSql(strSql.ToString(),parameters);
			// A positive count from ExecuteSql means a row with that Addr_Code was found and
			// written; no match returns false rather than throwing.
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string Addr_Code)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from TB_BaseAddressInfo ");
			strSql.Append(" where Addr_Code=@Addr_Code ");
			SqlParameter[] parameters = {
					new SqlParameter("@Addr_Code", SqlDbType.VarChar,5)			};
			parameters[0].Value = Addr_Code;

			// Same outcome rule as Update: false when no row carries the key.
			int rows=DAL.DbHelper.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 得到数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM TB_BaseAddressInfo ");
			// strWhere is the text after WHERE, without the keyword. A blank or whitespace value
			// adds no clause, but null throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DAL.DbHelper.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of 0 or less omits TOP and returns every matching row; for example, Top=10
			// produces select top 10 * FROM TB_BaseAddressInfo.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM TB_BaseAddressInfo ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// ORDER BY is always appended, so filedOrder must name at least one column, for
			// example "Sort_Num" or "Sort_Num desc".
			strSql.Append(" order by " + filedOrder);
			return DAL.DbHelper.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
