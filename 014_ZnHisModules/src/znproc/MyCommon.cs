/*
 * Rebuilds saved prescription rows from XML text by appending them to an existing table.
 */
using System.Data;
using System.IO;

namespace znproc.MyClass
{
    public class MyCommon
    {
        /// <summary>
        /// 处方明细保存在 CF_CFQX 中，为 DataTable.WriteXml 写出的 XML。逐行读进 dt，只取 dt 有的列；
        /// obj 为空时不加行。
        /// </summary>
        public void StringToDataTable(object obj, DataTable dt)
        {
            string xml = obj == null ? "" : obj.ToString();
            // Null and whitespace-only input both return here, before any parsing.
            if (xml.Trim() == "") return;
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(xml));
            // XML that yields no table adds no rows.
            if (ds.Tables.Count == 0) return;
            foreach (DataRow drXml in ds.Tables[0].Rows)
            {
                DataRow dr = dt.NewRow();
                // Columns found only in the XML are dropped and DBNull values skipped, so those
                // cells keep dt's defaults.
                foreach (DataColumn dc in ds.Tables[0].Columns)
                    if (dt.Columns.Contains(dc.ColumnName) && drXml[dc] != System.DBNull.Value)
                        dr[dc.ColumnName] = drXml[dc];
                // Each XML row becomes a new row even when none of its columns match; rows already
                // in dt stay.
                dt.Rows.Add(dr);
            }
        }
    }
}
