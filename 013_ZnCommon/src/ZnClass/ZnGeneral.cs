/*
 * Static helpers shared by the forms. They cover message boxes; lenient conversion of cell values
 * to text, numbers, booleans and dates; pinyin initials with a cache table the caller keeps; a
 * modal grid for picking one row; BindingSource text search; start/end date SQL conditions built
 * from MyDateTime10; and daily log files. The conversion helpers never throw on null, DBNull or
 * unparseable input; they fall back to "", 0, false or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZnCommon.MyControl;

namespace ZnCommon.ZnClass
{
    /// <summary>
    /// 通用函数：提示框、取值转换、日期格式、拼音码、表格选择、检索、日志
    /// </summary>
    public static class ZnGeneral
    {
        #region 提示
        public static void JbMess(this string mess)
        {
            MessageBox.Show(mess, "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 图标：0 无，1 信息，2 问号，3 警告，4 错误
        /// </summary>
        public static void JbMess(this string mess, int icon)
        {
            MessageBoxIcon[] icons = { MessageBoxIcon.None, MessageBoxIcon.Information, MessageBoxIcon.Question, MessageBoxIcon.Warning, MessageBoxIcon.Error };
            // An index outside 0–4 falls back to Information; for example, icon 4 shows Error and
            // icon 7 shows Information.
            MessageBox.Show(mess, "信息提示", MessageBoxButtons.OK, icons[icon >= 0 && icon < icons.Length ? icon : 1]);
        }
        /// <summary>
        /// "yesno"：是/否 选择，选是返回 true；其它类型只提示并返回 true
        /// </summary>
        public static bool JbMess(this string mess, string type)
        {
            // Any type other than "yesno" only shows the message and returns true, so callers that
            // test the result go on as if the user had agreed.
            if (type != "yesno")
            {
                JbMess(mess);
                return true;
            }
            return MessageBox.Show(mess, "信息提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
        public static void ShowTs(string text, int width, int height)
        {
            // The modal window is disposed as soon as the user closes it.
            using (Form form = new Form { Text = "信息提示", Width = width, Height = height, StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = text });
                form.ShowDialog();
            }
        }
        #endregion

        #region 取值
        private static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value;
        }
        public static string GetValueString(this object value)
        {
            return IsNull(value) ? "" : value.ToString();
        }
        public static int GetValueInt(this object value)
        {
            // Goes through decimal, and Math.Round rounds halves to even: "2.5" gives 2, "3.5"
            // gives 4, and non-numeric text gives 0.
            return (int)Math.Round(GetValueDecimal(value));
        }
        public static decimal GetValueDecimal(this object value)
        {
            decimal d;
            // NumberStyles.Any with the current culture also accepts thousands separators,
            // currency symbols and parentheses; anything else that fails to parse gives 0.
            return decimal.TryParse(GetValueString(value).Trim(), System.Globalization.NumberStyles.Any, null, out d) ? d : 0;
        }
        public static double GetValueDouble(this object value)
        {
            return (double)GetValueDecimal(value);
        }
        /// <summary>
        /// true、1、是、y 为真，其余为假
        /// </summary>
        public static bool GetValueBool(this object value)
        {
            string s = GetValueString(value).Trim().ToLower();
            return s == "true" || s == "1" || s == "是" || s == "y";
        }
        /// <summary>
        /// 可识别 yyyyMMdd、yyyyMMddHHmmss 及常规日期文本；无法识别时返回 DateTime.MinValue
        /// </summary>
        public static DateTime GetValueDateTime(this object value)
        {
            // A boxed DateTime is returned unchanged, time included.
            if (value is DateTime) return (DateTime)value;
            string s = GetValueString(value).Trim();
            DateTime d;
            // Compact digit strings are tried first, because general parsing would not read eight
            // or fourteen digits as a date.
            if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMddHHmmss" }, null, System.Globalization.DateTimeStyles.None, out d)) return d;
            return DateTime.TryParse(s, out d) ? d : DateTime.MinValue;
        }
        public static decimal GetDecimalRound2(decimal value)
        {
            // AwayFromZero makes 2.345 round to 2.35, not to the banker's 2.34.
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }
        public static decimal GetDecimalRound4(object value)
        {
            return Math.Round(GetValueDecimal(value), 4, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// 长度 8：yyyyMMdd，10：yyyy-MM-dd，14：yyyyMMddHHmmss，其它：yyyy-MM-dd HH:mm:ss
        /// </summary>
        public static string GetDateTimeToString(this object value, int length)
        {
            // Unparseable input becomes DateTime.MinValue here, so the result is MinValue in the
            // chosen format, never an empty string.
            DateTime d = GetValueDateTime(value);
            switch (length)
            {
                case 8: return d.ToString("yyyyMMdd");
                case 10: return d.ToString("yyyy-MM-dd");
                case 14: return d.ToString("yyyyMMddHHmmss");
                default: return d.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        #endregion

        #region 拼音码
        // GB2312 一级汉字按拼音排序，每个声母的首个区位码
        private static readonly int[] PyCodes = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        private const string PyLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 返回 {拼音首字母, 五笔码}。dtCn 缓存已查过的汉字，供多次调用共用。
        /// 五笔码需要码表，这里没有，返回空串。
        /// </summary>
        public static string[] StrToWbPy(ref DataTable dtCn, string str)
        {
            // The cache is created on first use with HZ as its primary key; Rows.Find depends on
            // that key. Because it is passed by ref, the caller keeps the table for later calls.
            if (dtCn == null)
            {
                dtCn = new DataTable("HZ");
                dtCn.Columns.Add("HZ", typeof(string));
                dtCn.Columns.Add("PY", typeof(string));
                dtCn.PrimaryKey = new[] { dtCn.Columns["HZ"] };
            }
            StringBuilder py = new StringBuilder();
            foreach (char c in str ?? "")
            {
                // Each character is looked up once and then served from the cache; a character
                // with no initial is cached with "", so it adds nothing to the result.
                DataRow dr = dtCn.Rows.Find(c.ToString());
                if (dr == null)
                {
                    dr = dtCn.Rows.Add(c.ToString(), GetPy(c));
                }
                py.Append(dr["PY"]);
            }
            // A null str gives {"", ""}; the second element is always "".
            return new[] { py.ToString(), "" };
        }
        private static string GetPy(char c)
        {
            // ASCII letters and digits are kept in upper case; other ASCII characters give
            // nothing.
            if (c < 128) return char.IsLetterOrDigit(c) ? char.ToUpper(c).ToString() : "";
            byte[] b = Encoding.GetEncoding("GB2312").GetBytes(c.ToString());
            // A character that is not encoded as two GB2312 bytes gives "", for example one that
            // falls back to a single replacement byte.
            if (b.Length != 2) return "";
            // The two bytes form one number, high byte × 256 + low byte. The number is looked up
            // in the half-open range [PyCodes[i], PyCodes[i+1]), so codes below the first entry or
            // at or above the last one give "".
            int code = b[0] * 256 + b[1];
            for (int i = 0; i < PyLetters.Length; i++)
                if (code >= PyCodes[i] && code < PyCodes[i + 1]) return PyLetters[i].ToString();
            return "";
        }
        #endregion

        #region 表格选择
        public static DataRow GridShow(DataTable dt, string strFiels)
        {
            return GridShow(dt, 600, 400, strFiels, "请选择");
        }
        public static DataRow GridShow(DataTable dt, int width, int height, string strFiels)
        {
            return GridShow(dt, width, height, strFiels, "请选择");
        }
        /// <summary>
        /// 表格显示 dt，双击或回车选中一行并返回；关闭则返回 null。
        /// strFiels 为要显示的列（逗号分隔），空为全部列。
        /// </summary>
        public static DataRow GridShow(DataTable dt, int width, int height, string strFiels, string title)
        {
            DataRow drRun = null;
            using (Form form = new Form { Text = title, Width = width, Height = height, StartPosition = FormStartPosition.CenterScreen, KeyPreview = true })
            {
                // The grid binds straight to dt, so the returned row is the caller's own row, not
                // a copy.
                DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, DataSource = dt };
                form.Controls.Add(grid);
                // Visibility is set in Shown, once the bound grid has generated its columns. Names
                // are trimmed and compared without case against DataPropertyName; columns not
                // listed are hidden.
                form.Shown += (s, e) =>
                {
                    if (string.IsNullOrEmpty(strFiels)) return;
                    string[] fiels = strFiels.Split(',');
                    foreach (DataGridViewColumn col in grid.Columns)
                        col.Visible = fiels.Any(f => string.Equals(f.Trim(), col.DataPropertyName, StringComparison.OrdinalIgnoreCase));
                };
                // Setting DialogResult closes the modal form; if there is no current row, nothing
                // happens and the form stays open.
                Action pick = () =>
                {
                    DataRowView drv = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
                    if (drv == null) return;
                    drRun = drv.Row;
                    form.DialogResult = DialogResult.OK;
                };
                grid.CellDoubleClick += (s, e) => pick();
                // KeyPreview lets the form see Enter even while the grid has focus.
                form.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; pick(); } };
                form.ShowDialog();
            }
            // Stays null when the form is closed without a pick.
            return drRun;
        }
        #endregion

        #region 检索
        /// <summary>
        /// 在 cols 列中模糊检索 text，空串取消筛选
        /// </summary>
        public static void BsQueryAll(string text, string[] cols, BindingSource bs)
        {
            DataTable dt = bs.DataSource as DataTable;
            // An empty text, or a source that is not a DataTable, clears any filter instead.
            if (string.IsNullOrEmpty(text) || dt == null)
            {
                bs.RemoveFilter();
                return;
            }
            // Single quotes are doubled for the filter literal. "[" is wrapped first so that the
            // brackets added for "%" and "*" are not wrapped again; those two then match literally
            // in LIKE. For example, "50%" becomes "50[%]".
            string value = text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            // Names in cols that are not in the table are skipped. CONVERT makes non-text columns
            // searchable with LIKE. For cols {"NAME"} and text "ab", the filter is
            // "CONVERT([NAME], 'System.String') LIKE '%ab%'".
            bs.Filter = string.Join(" OR ", cols.Where(c => dt.Columns.Contains(c))
                .Select(c => string.Format("CONVERT([{0}], 'System.String') LIKE '%{1}%'", dt.Columns[c].ColumnName, value)));
        }
        /// <summary>
        /// 起止日期条件；isDate 为 true 只比较日期，否则含时分秒
        /// </summary>
        public static string GetQzrq(MyDateTime10 myDateTime, string field, bool isDate)
        {
            // The two halves of Value are parsed again, so the output is always yyyy-MM-dd
            // whatever their form.
            string[] rq = myDateTime.Value.Split('～');
            string rq1 = GetValueDateTime(rq[0]).ToString("yyyy-MM-dd");
            string rq2 = GetValueDateTime(rq[rq.Length - 1]).ToString("yyyy-MM-dd");
            if (isDate)
                return string.Format(" {0}>='{1}' AND {0}<='{2}' ", field, rq1, rq2);
            // The start of the first day and the last second of the end day are added, so stored
            // "yyyy-MM-dd HH:mm:ss" text on the end day still falls inside the range. The
            // fixed-width format makes text order match date order.
            return string.Format(" {0}>='{1} 00:00:00' AND {0}<='{2} 23:59:59' ", field, rq1, rq2);
        }
        #endregion

        /// <summary>
        /// 追加写入 folder\yyyyMMdd.log，folder 可为程序目录下的相对路径
        /// </summary>
        public static void WriteLog(string text, string folder)
        {
            // Path.Combine keeps folder as it is when it is already an absolute path;
            // CreateDirectory does nothing when the folder exists.
            string path = Path.Combine(ZnReadWriteIniFile.AppPath, folder);
            Directory.CreateDirectory(path);
            // A new file starts each day, and every line is prefixed with the current time.
            File.AppendAllText(Path.Combine(path, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine, Encoding.UTF8);
        }
    }
}
