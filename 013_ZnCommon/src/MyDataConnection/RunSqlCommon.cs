/*
 * Opens SQLite connections to the file named by dbFile in ZnIgdjm.ini, creating that file from
 * db\schema.sql when it is missing. Every public call builds a fresh command on a newly opened
 * connection through NewCommand and disposes both before returning. GetDataTableSql fills a table
 * named after the first table in the SQL. RunDataAdd and RunDataEdit turn one DataRow into a
 * parameterised INSERT or UPDATE on the table the row's DataTable is named after.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using ZnCommon.ZnClass;

namespace ZnCommon.MyDataConnection
{
    /// <summary>
    /// 数据库访问（SQLite）。数据库文件由 ZnIgdjm.ini 的 dbFile 指定，文件不存在时按 db\schema.sql 创建。
    /// strConn 为空时连接该数据库。
    /// </summary>
    public static class RunSqlCommon
    {
        public static string GetConstring()
        {
            // The ini file is read again on every call; dbFile is taken relative to the program
            // directory.
            string file = Path.Combine(ZnReadWriteIniFile.AppPath, ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "dbFile"));
            if (!File.Exists(file))
            {
                // Opening a connection to a file that does not exist creates an empty database;
                // the whole schema script then runs as a single command.
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.Combine(ZnReadWriteIniFile.AppPath, "db", "schema.sql")), conn))
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            return "Data Source=" + file;
        }
        /// <summary>
        /// Returns a command whose connection is already open. The caller owns both, which is why
        /// every caller also wraps cmd.Connection in a using.
        /// </summary>
        private static SqliteCommand NewCommand(string sql, IDictionary<string, object> pars, string strConn)
        {
            SqliteConnection conn = new SqliteConnection(string.IsNullOrEmpty(strConn) ? GetConstring() : strConn);
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            if (pars != null)
                foreach (KeyValuePair<string, object> kp in pars)
                    cmd.Parameters.AddWithValue(kp.Key, kp.Value ?? DBNull.Value);
            conn.Open();
            return cmd;
        }
        /// <summary>
        /// 查询，返回的表以 FROM 后的第一个表名命名；isMess 为 true 时出错先提示再抛出
        /// </summary>
        public static DataTable GetDataTableSql(string sql, IDictionary<string, object> pars = null, string strConn = "", bool isMess = true)
        {
            // Takes the first identifier after FROM, skipping any opening parentheses and an
            // optional "[". For example, "SELECT * FROM [CF_CFQX] WHERE 1=2" gives "CF_CFQX". If
            // there is no match, the table name is "".
            Match m = Regex.Match(sql, @"\bFROM\s+\(*\s*\[?([A-Za-z_][A-Za-z0-9_]*)", RegexOptions.IgnoreCase);
            DataTable dt = new DataTable(m.Success ? m.Groups[1].Value : "");
            try
            {
                using (SqliteCommand cmd = NewCommand(sql, pars, strConn))
                using (cmd.Connection)
                using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
                    da.Fill(dt);
            }
            catch (SqliteException ex)
            {
                // Only SqliteException is caught here. With isMess true, the message and the
                // failing SQL are shown first; the bare throw then passes the same exception on to
                // the caller.
                if (isMess) ZnGeneral.JbMess(ex.Message + "\r\n" + sql);
                throw;
            }
            return dt;
        }
        /// <summary>
        /// 执行 SQL，返回影响行数
        /// </summary>
        public static int RunMysql(string sql, string strConn = "")
        {
            return RunMysql(sql, null, strConn);
        }
        public static int RunMysql(string sql, IDictionary<string, object> pars, string strConn = "")
        {
            using (SqliteCommand cmd = NewCommand(sql, pars, strConn))
            using (cmd.Connection)
                return cmd.ExecuteNonQuery();
        }
        private static bool IsId(DataColumn dc)
        {
            return string.Equals(dc.ColumnName, "ID", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 将行插入以其表名命名的数据表（空值列不写）；isId 为 true 且行未给 ID 时把新记录的 ID 写回行
        /// </summary>
        public static void RunDataAdd(DataRow dr, bool isId = false)
        {
            // Columns holding DBNull are left out of the INSERT, so the database's own defaults
            // apply to them, such as an ID that is left empty.
            List<DataColumn> cols = dr.Table.Columns.Cast<DataColumn>().Where(dc => dr[dc] != DBNull.Value).ToList();
            // Parameters are named by column ordinal rather than by column name, so column names
            // never have to be valid parameter names.
            Dictionary<string, object> pars = cols.ToDictionary(dc => "@p" + dc.Ordinal, dc => dr[dc]);
            // For a row of CF_DICTFYM with ID and FYM set, this gives "INSERT INTO [CF_DICTFYM]
            // ([ID],[FYM]) VALUES (@p0,@p1); SELECT last_insert_rowid();". The trailing SELECT
            // runs on the same connection, so it returns the rowid of this insert.
            string sql = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2}); SELECT last_insert_rowid();", dr.Table.TableName,
                string.Join(",", cols.Select(dc => "[" + dc.ColumnName + "]")), string.Join(",", cols.Select(dc => "@p" + dc.Ordinal)));
            using (SqliteCommand cmd = NewCommand(sql, pars, ""))
            using (cmd.Connection)
            {
                object id = cmd.ExecuteScalar();
                DataColumn dcId = dr.Table.Columns.Cast<DataColumn>().FirstOrDefault(IsId);
                // The new rowid is written back only when isId is true, the table has an ID column
                // and the row's ID was empty. With isId false, any ID the caller typed is left as
                // it is.
                if (isId && dcId != null && dr[dcId] == DBNull.Value) dr[dcId] = id;
            }
        }
        /// <summary>
        /// 按 ID 更新行的全部列
        /// </summary>
        public static void RunDataEdit(DataRow dr)
        {
            // Every column except ID is written, including DBNull ones, so empty cells overwrite
            // stored values with NULL.
            List<DataColumn> cols = dr.Table.Columns.Cast<DataColumn>().Where(dc => !IsId(dc)).ToList();
            Dictionary<string, object> pars = cols.ToDictionary(dc => "@p" + dc.Ordinal, dc => dr[dc]);
            // The row must have an ID column, or this indexer throws. The number of rows updated
            // is not checked, so an ID that matches nothing changes nothing, silently.
            pars["@id"] = dr["ID"];
            RunMysql(string.Format("UPDATE [{0}] SET {1} WHERE ID=@id", dr.Table.TableName,
                string.Join(",", cols.Select(dc => "[" + dc.ColumnName + "]=@p" + dc.Ordinal))), pars);
        }
        /// <summary>
        /// 删除表中符合条件的行，条件为空时删除全部
        /// </summary>
        public static int RunDataDel(string table, string where = "", string strConn = "")
        {
            // The where text is pasted in as given; with an empty where, every row of the table is
            // deleted. Returns the number of rows removed.
            return RunMysql(string.Format("DELETE FROM [{0}]{1}", table, string.IsNullOrEmpty(where) ? "" : " WHERE " + where), strConn);
        }
    }
}
