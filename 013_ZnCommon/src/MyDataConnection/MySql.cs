/*
 * Builds single-table SELECT statements from text pieces and runs them through
 * RunSqlCommon.GetDataTableSql. The returned table is renamed to the exact table argument, so rows
 * made from it can be passed straight to RunDataAdd or RunDataEdit. GetFiels reads only the column
 * lists of several tables and returns an alias-qualified field list with duplicate column names
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZnCommon.MyDataConnection
{
    /// <summary>
    /// 单表查询，返回的表以所查的表名命名，以便 RunDataAdd/RunDataEdit 写回
    /// </summary>
    public static class MySql
    {
        public static DataTable GetDataTable(string table)
        {
            return GetDataTable("*", table, "", "");
        }
        public static DataTable GetDataTable(string fields, string table)
        {
            return GetDataTable(fields, table, "", "");
        }
        public static DataTable GetDataTable(string fields, string table, string where)
        {
            return GetDataTable(fields, table, where, "");
        }
        public static DataTable GetDataTable(string fields, string table, string where, string order)
        {
            // Each piece is pasted in as given; an empty where or order leaves that clause out.
            // For example, ("ID,FYM", "CF_DICTFYM", "", "ID,FYM") gives "SELECT ID,FYM FROM
            // CF_DICTFYM ORDER BY ID,FYM".
            string sql = string.Format("SELECT {0} FROM {1}", fields, table);
            if (!string.IsNullOrEmpty(where)) sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(order)) sql += " ORDER BY " + order;
            DataTable dt = RunSqlCommon.GetDataTableSql(sql);
            // Overrides the name that GetDataTableSql took from the SQL text with the caller's
            // table argument.
            dt.TableName = table;
            return dt;
        }
        /// <summary>
        /// 参数为 "表名,别名"，返回各表全部列的 "别名.列名" 列表；ID 与前面表已有的同名列不列出
        /// </summary>
        public static string GetFiels(params string[] tables)
        {
            List<string> names = new List<string>();
            List<string> fiels = new List<string>();
            foreach (string item in tables)
            {
                // Each item must contain a comma; the part after it is the alias, and ta[1] is
                // read without a check.
                string[] ta = item.Split(',');
                // WHERE 1=2 returns no rows but still yields the column list.
                foreach (DataColumn dc in RunSqlCommon.GetDataTableSql(string.Format("SELECT * FROM {0} WHERE 1=2", ta[0])).Columns)
                {
                    // The names list is shared by all tables, so a column is listed only for the
                    // first table that has it. For "A,a" and "B,b", where both tables have NAME,
                    // the result holds a.NAME and no b.NAME.
                    if (dc.ColumnName.Equals("ID", StringComparison.OrdinalIgnoreCase)
                        || names.Contains(dc.ColumnName, StringComparer.OrdinalIgnoreCase)) continue;
                    names.Add(dc.ColumnName);
                    fiels.Add(ta[1].Trim() + "." + dc.ColumnName);
                }
            }
            return string.Join(",", fiels);
        }
    }
}
