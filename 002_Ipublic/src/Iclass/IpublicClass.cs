/*
 * Static helpers shared by the forms. They show text or a record's fields in a modal
 * FrmShowTsMess, check the row a BindingSource currently points at, and fill combo boxes from the
 * GZ_YBDMB dictionary table as "code.name" items. They also copy columns between rows through a
 * name map and turn pipe-separated reply strings into dictionaries, rows and tables. Items are
 * written as code, dot, name so that SetComboValue can find an item by the text before the first
 * dot. StringToDataTable builds on StringToDataRow, which creates string columns from the key
 * names when no table exists yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Ipublic.Ifrm;
using ZnCommon.ZnClass;

namespace Ipublic.Iclass
{
    public class IpublicClass
    {
        #region 显示提示
        /// <summary>
        /// Each overload only builds the form from its input and hands it to RunForm, so the call
        /// blocks until the user closes the window.
        /// </summary>
        public static void ShowTsMess(string mess, int width = 400, int height = 320)
        {
            RunForm(new FrmShowTsMess(mess, width, height));
        }
        public static void ShowTsMess(Hashtable hs, int width = 400, int height = 320)
        {
            RunForm(new FrmShowTsMess(hs, width, height));
        }
        public static void ShowTsMess(DataRow dr, int width = 400, int height = 320)
        {
            RunForm(new FrmShowTsMess(dr, width, height));
        }
        public static void ShowTsMess(DataTable dt, int width = 400, int height = 320)
        {
            RunForm(new FrmShowTsMess(dt, width, height));
        }
        private static void RunForm(FrmShowTsMess form)
        {
            form.ShowDialog();
            // A form shown with ShowDialog is not disposed by closing it, so it is disposed here
            // once the dialog returns.
            form.Dispose();
        }
        #endregion

        /// <summary>
        /// Builds a filter for rows whose glid equals the id, whose cke572 is empty or null, and
        /// whose xy_se is nonzero. The id goes in unquoted, so "15" gives "glid=15 and (cke572=''
        /// or cke572 is null) and xy_se&lt;&gt;0 ".
        /// </summary>
        public static string GetScWhere(string strZy_fzxxbId)
        {
            return string.Format("glid={0} and (cke572='' or cke572 is null) and xy_se<>0 ", strZy_fzxxbId);
        }

        #region 检查用药明细与分页小计是否符合
        /// <summary>
        /// 检查用药明细与分页小计是否符合
        /// </summary>
        /// <param name="drGrid"></param>
        /// <param name="_dtZyCfq"></param>
        public static void CheckYyMxFy(DataRow drGrid, DataTable _dtZyCfq)
        {
            // The empty filter sums xy_se over every row of the table. An empty table gives a
            // DBNull sum, which is passed to GetValueDecimal as it is.
            decimal fy = ZnGeneral.GetDecimalRound2(ZnGeneral.GetValueDecimal(_dtZyCfq.Compute("sum(xy_se)", "")));
            decimal yj = ZnGeneral.GetDecimalRound2(ZnGeneral.GetValueDecimal(drGrid["zy_yyje"]));
            // Both amounts are rounded before they are compared. Only a mismatch is passed to
            // JbMess; nothing is returned, so callers cannot read the outcome.
            if (fy != yj) ZnGeneral.JbMess(string.Format("已用金额:{0}\r\n明细金额:{1} 不符!\r\n请仔细核对!", yj, fy));
        }
        #endregion

        #region 数据集与显示控件绑定
        /// <summary>
        /// 是否选择了数据行
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static bool IsSeleRow(BindingSource bs,ref  DataRow dr)
        {
            // Current is null when the source has no position, and is not a DataRowView when the
            // source is not bound to table rows. Both cases give the prompt and false, and dr is
            // left unchanged.
            var drv = bs.Current as DataRowView;
            if (drv == null)
            {
                ZnGeneral.JbMess("请选择记录后继续！");
                return false;
            }
            dr = drv.Row;
            return true;
        }

        /// <summary>
        /// Succeeds only for a selected row whose prm_akc190 is not blank after trimming. On false,
        /// dr is set back to null. The message reads zy_zyh, XX_XM, XX_XB and XX_NL, so the bound
        /// table needs those columns.
        /// </summary>
        public static bool IsRydj(BindingSource bs, ref DataRow dr)
        {
            if (!IsSeleRow(bs, ref dr))
            {
                dr = null;
                return false;
            }
            if (!string.IsNullOrEmpty(ZnGeneral.GetValueString(dr["prm_akc190"]).Trim())) return true;
            ZnGeneral.JbMess(string.Format("住院号：{0}　姓名：{1}　{2}　{3}\r\n\r\n还没有办理入院!", dr["zy_zyh"], dr["XX_XM"], dr["XX_XB"], dr["XX_NL"]));
            dr = null;
            return false;
        }
        #endregion
        #region 控件绑定

        #region 根据代码获取对应中文字符串
        /// <summary>
        /// Compares value with the text before the first dot of each item, so "01" picks "01.xxx",
        /// and an item with no dot is compared whole. The first match wins; with no match the text
        /// stays unchanged.
        /// </summary>
        public static void SetComboValue(ComboBox combo, string value)
        {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                string item = combo.GetItemText(combo.Items[i]);
                if (value == item.Split('.')[0])
                {
                    combo.Text = item;
                    break;
                }

            }
        }
        #endregion
        #region 设置下拉框
        /// <param name="combo">下拉框名称</param>
        /// <param name="bmlx">字典代码类型</param>
        /// <param name="where">查询条件</param>
        /// <param name="isEmpty">是否增加空行</param>
        public static void SetCombobox(ComboBox combo, string bmlx, string where, bool isEmpty)
        {
            // Rows with an empty code or name are skipped. With isEmpty the blank entry comes
            // first, so it becomes the initial text.
            combo.Items.Clear();
            if (isEmpty) combo.Items.Add("");
            DataTable dt = GetGZ_YBDMB(bmlx, where);
            foreach (DataRow dr in dt.Rows)
            {
                string AAA102 = dr["AAA102"].ToString().Trim();//数据字典明细 代码
                string AAA103 = dr["AAA103"].ToString().Trim();//数据字典明细 名称
                if (string.IsNullOrEmpty(AAA102) || string.IsNullOrEmpty(AAA103)) continue;
                combo.Items.Add(AAA102+"."+AAA103);
            }
            if(combo.Items.Count>0) combo.Text = combo.GetItemText(combo.Items[0]);
        }
        /// <summary>
        /// Same steps as the ComboBox overload, but the first item is chosen through SelectedIndex
        /// instead of Text.
        /// </summary>
        public static void SetCombobox(ToolStripComboBox combo, string bmlx, string where, bool isEmpty)
        {
            combo.Items.Clear();
            if (isEmpty) combo.Items.Add("");
            DataTable dt = GetGZ_YBDMB(bmlx, where);
            foreach (DataRow dr in dt.Rows)
            {
                string AAA102 = dr["AAA102"].ToString().Trim();//数据字典明细 代码
                string AAA103 = dr["AAA103"].ToString().Trim();//数据字典明细 名称
                if (string.IsNullOrEmpty(AAA102) || string.IsNullOrEmpty(AAA103)) continue;
                combo.Items.Add(AAA102 + "." + AAA103);
            }
            if (combo.Items.Count > 0) combo.SelectedIndex = 0;
        }
        #region GetGZ_YBDMB(string bmlx, string where)
        /// <summary>
        /// Selects the GZ_YBDMB rows whose AAA100 equals bmlx, sorted by AAA102; a null bmlx counts
        /// as empty and quotes are doubled. The where text is appended straight after, so it must
        /// be empty or start with a connector such as " and ".
        /// </summary>
        private static DataTable GetGZ_YBDMB(string bmlx, string where)
        {
            return ZnCommon.MyDataConnection.MySql.GetDataTable("*", "GZ_YBDMB",
                string.Format("AAA100='{0}' {1}", (bmlx ?? "").Replace("'", "''"), where), "AAA102");
        }

        #endregion
        #endregion

        #endregion
        #region 数据表替换实现
        /// <summary>
        /// 使用对应字典替换返回的数据
        /// </summary>
        /// <param name="drValue"></param>
        /// <param name="hsDy"></param>
        /// <param name="drGrid"></param>
        public static void ReplDrGrid(DataRow drValue, Hashtable hsDy, ref DataRow drGrid)
        {
            // Keys are target column names in drGrid and values are source column names in
            // drValue. Pairs naming a column that is missing from either table are skipped. Every
            // value must be non-null, because ToString is called on it.
            foreach (DictionaryEntry de in hsDy)
                if (drValue.Table.Columns.Contains(de.Value.ToString()) && drGrid.Table.Columns.Contains(de.Key.ToString()))
                    drGrid[de.Key.ToString()] = drValue[de.Value.ToString()];
        }
        #endregion
        #region 住院病人基本信息
        /// <summary>
        /// 显示住院病人基本信息
        /// </summary>
        /// <param name="drGrid"></param>
        /// <returns></returns>
        public static string ShowZyjbxx(DataRow drGrid)
        {
            // Needs the XX_XM, XX_XB, XX_NL, XX_ZYH, XX_CYKB, XX_CWH and ZZYS columns. Placeholder
            // {5} (XX_CWH) fills the bed number and {4} (XX_CYKB) fills the department.
            return string.Format("姓名:{0}　{1}　{2}　住院号:{3}　床位号:{5}　科室:{4}　{6}", drGrid["XX_XM"], drGrid["XX_XB"], drGrid["XX_NL"], drGrid["XX_ZYH"], drGrid["XX_CYKB"], drGrid["XX_CWH"], drGrid["ZZYS"]);
        }
        #endregion
        #region 2018 -->2102  医保接口相关方法
        #region 2.1 +StringToDictionary(string key, string outData)函数
        /// <summary>
        /// 医保服务器返回数据转换
        /// </summary>
        /// <param name="key">字段名|字段名|字段名|字段名|字段名|字段名</param>
        /// <param name="outData">值字段1|值1|值3|值4</param>
        /// <returns></returns>
        public static Dictionary<string, string> StringToDictionary(string key, string outData)
        {
            // Pairs names and values by position after removing spaces from key and trimming both
            // sides. Extra values are dropped, names without a value are left out, and a repeated
            // name keeps the last value. For example, "a|b|c" with "1|2" gives a=1 and b=2.
            Dictionary<string, string> dn = new Dictionary<string, string>();
            string[] drs = key.Replace(" ", "").Split('|');
            string[] outs = outData.Split('|');
            for (int i = 0; i < drs.Length; i++)
                if (outs.Length > i)
                    dn[drs[i].Trim()] = outs[i].Trim();
            return dn;
        }
        #endregion 2.1 -StringToDictionary(string key, string outData)函数

        #region 2.2 +StringToDataTable(string key, string[] outData, ref DataTable dt)函数
        /// <param name="key">字段名|字段名|字段名|字段名|字段名|字段名</param>
        /// <param name="outData">值字段1|值1|值3|值4</param>
        public static void StringToDataTable(string key, string[] outData, ref DataTable dt)
        {
            // When dt is null, the first item creates a table with one string column per name and
            // dt is replaced by it; later items reuse that table. An empty outData leaves dt as it
            // was, possibly null.
            foreach (string item in outData)
            {
                DataRow dr = null;
                if (dt == null)
                {
                    StringToDataRow(key, item, ref dr);
                    dt = dr.Table;
                }
                else
                {
                    // An existing table must already have every name in key as a column, or the
                    // assignment in StringToDataRow throws.
                    dr = dt.NewRow();
                    StringToDataRow(key, item, ref dr);
                }
                dt.Rows.Add(dr);
            }
        }

        public static void StringToDataRow(string key, string outData, ref DataRow dr)
        {
            // Spaces are removed here as in StringToDictionary, so the created columns match the
            // names used for assignment.
            string[] drs = key.Replace(" ", "").Split('|');
            string[] outs = outData.Split('|');
            // A null row gets a new table and a detached row that is not added to the table, which
            // is why StringToDataTable adds it. A repeated name in key throws when its column is
            // added.
            if (dr == null)
            {
                DataTable dt = new DataTable();
                foreach (string item in drs)
                    dt.Columns.Add(item.Trim(), typeof(string));
                dr = dt.NewRow();
            }
            // Values beyond the name count are dropped, and columns without a value keep the new
            // row's DBNull.
            for (int i = 0; i < drs.Length; i++)
                if (outs.Length > i)
                    dr[drs[i].Trim()] = outs[i].Trim();
        }

        public static string ByteToString(byte[] b)
        {
            // Decodes with Encoding.Default, then trims spaces, trailing NUL padding, and spaces
            // left bare by the padding. For example, "abc \0\0" passes through the first Trim
            // unchanged, becomes "abc " after TrimEnd and "abc" after the last Trim.
            return System.Text.Encoding.Default.GetString(b).Trim().TrimEnd('\0').Trim();
        }
        #endregion 2.2 -StringToDataTable(string key, string[] outData, ref DataTable dt)函数


        #endregion

    }
}
