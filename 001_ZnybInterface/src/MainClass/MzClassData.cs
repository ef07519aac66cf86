using System;
using System.Data;
using ZnCommon.ZnClass;

namespace ZnybInterface.MainClass
{
    /// <summary>
    /// 门诊页面使用的公用函数：本地数据库的医保金额与结算记录
    /// </summary>
    public partial class MzClass
    {
        /// <summary>
        /// SQL 字符串中的单引号转义
        /// </summary>
        private static string SqlText(object value)
        {
            string s = Convert.ToString(value);
            // Each single quote is doubled, for example O'Neil becomes O''Neil, so the value stays
            // inside one quoted SQL literal.
            return s == null ? null : s.Replace("'", "''");
        }

        /// <summary>
        /// 临泉农合信息修改
        /// </summary>
        /// <param name="strZyh">病人住院号</param>
        /// <param name="dZfy"></param>
        /// <param name="dBsje"></param>
        public static void UpZyBsje(string strZyh, decimal dZfy, decimal dBsje, string bz)
        {
            // The personal payment is worked out in SQL as total minus covered, for example
            // 1200.50 minus 800.00 gives 400.50; the covered amount fills both fhbzje and cf_ybjz.
            ZnCommon.MyDataConnection.RunSqlCommon.RunMysql(string.Format(@"update zy_fzxxb set GZZFY={1},fhbzje={2},cf_ybjz={2},BZ='{3}',CF_GRJF={1}-{2} where zy_zyh='{0}'", 
                SqlText(strZyh), dZfy, dBsje, SqlText(bz)), "");
        }
        /// <summary>
        /// Same amounts as the overload above, but the in-memory row is updated first so the grid
        /// shows them, and BZ and CF_GRJF are left unchanged.
        /// </summary>
        public static void UpZyBsje(DataRow drBl, decimal dZfy,decimal dBsje)
        {
            drBl["GZZFY"] = dZfy;
            drBl["fhbzje"] = dBsje;
            drBl["cf_ybjz"] = dBsje;
            ZnCommon.MyDataConnection.RunSqlCommon.RunMysql(string.Format(@"update zy_fzxxb set GZZFY={1},fhbzje={2},cf_ybjz={2} where zy_zyh='{0}'",
                    SqlText(drBl["xx_zyh"]), dZfy, dBsje), "");

        }

        /// <summary>
        /// 平湖  查询时修改已退费传输数据状态 CZ=1
        /// </summary>
        public static void UpLocaDataCancel(string jylsh, DataRow drQuery)
        {
            // Only the first row matching the transaction serial number is marked; when none
            // matches, neither table nor row changes.
            DataTable dt = ZnCommon.MyDataConnection.MySql.GetDataTable("*", "YB_CQJSMAIN", string.Format("JYLSH='{0}'", SqlText(jylsh)));
            if (dt.Rows.Count > 0)
            {
                ZnCommon.MyDataConnection.RunSqlCommon.RunMysql(string.Format("UPDATE YB_CQJSMAIN SET CZ=1 WHERE ID={0}", dt.Rows[0]["ID"] ), "");
                if (drQuery!=null)
                {
                    // The query row is updated too so the grid shows the cancel mark without
                    // reloading.
                    drQuery["CZ"] = 1;
                    drQuery.EndEdit();
                }
            }
        }
    }
}
