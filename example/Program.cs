/*
 * Adds each sign-and-name argument pair as a row of the currency table, passes the whole set to
 * UpdateCurrencyType, then selects again and prints every row.
 */
using System;
using System.Data;
using DAL;

namespace Example
{
    /// <summary>
    /// 示例:把参数中的货币符号与名称存为新增的货币类型,再打印读回的全部货币类型
    /// 用法:Example.exe USD 美元 EUR 欧元
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            DALCurrencyType dal = new DALCurrencyType();
            DataSet ds = dal.SelectCurrencyType();
            DataTable table = ds.Tables["T_baseBalance_CurrencyType"];
            // With three arguments only one pair is added; the odd last one is ignored.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                table.Rows.Add(args[i], args[i + 1]);
            }
            dal.UpdateCurrencyType(ds);

            foreach (DataRow row in dal.SelectCurrencyType().Tables["T_baseBalance_CurrencyType"].Rows)
            {
                Console.WriteLine(row["Currency_Sign"] + "\t" + row["Currency_Type_Name"]);
            }
        }
    }
}
