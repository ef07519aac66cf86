/*
 * Loads a code map from two dictionary tables and writes each fee row's mapped insurance code into
 * its YPMC column, changing and returning the table it was given.
 */
using System.Collections.Generic;
using System.Data;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace ZnZygl.Cls
{
    public class YbZyClass
    {
        /// <summary>
        /// 费用明细加上医保编码：YPMC 为药品字典 GZ_YPXXB 或诊疗字典 GZ_MZXMDMB 中
        /// 项目编码 XMBM 对码的 YP_YPBM，未对码为空。医保与农合共用同一对码。
        /// </summary>
        public static DataTable GetZyMxCl(DataTable dt, string yblx)
        {
            Dictionary<string, string> dm = new Dictionary<string, string>();
            // GZ_YPXXB is read second, so where both tables hold the same YP_XMBM the drug table's
            // code wins.
            foreach (string table in new[] { "GZ_MZXMDMB", "GZ_YPXXB" })
                foreach (DataRow dr in MySql.GetDataTable("YP_XMBM,YP_YPBM", table).Rows)
                    dm[dr["YP_XMBM"].GetValueString().Trim()] = dr["YP_YPBM"].GetValueString().Trim();
            // An existing YPMC column is kept and overwritten row by row.
            if (!dt.Columns.Contains("YPMC")) dt.Columns.Add("YPMC", typeof(string));
            foreach (DataRow dr in dt.Rows)
            {
                string ybbm;
                // Both sides are trimmed, so " A01" matches "A01"; unmatched rows get an empty
                // string, not DBNull.
                dr["YPMC"] = dm.TryGetValue(dr["XMBM"].GetValueString().Trim(), out ybbm) ? ybbm : "";
            }
            return dt;
        }
    }
}
