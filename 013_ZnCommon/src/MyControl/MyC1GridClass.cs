/*
 * Extension helpers for the grids: resetting, adding bound columns one field at a time, a totals
 * label and per-row text colouring. ColumnAddC1FlexGrid binds to a BindingSource on its first
 * call, and each call then adds one column. AddRowHj reads the same bound list, looks up matching
 * columns for captions and formats, and keeps one label per grid in HjLabel. Field names are
 * matched without regard to case throughout, and values that are not numbers count as 0 in both
 * totals and numeric conditions.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace ZnCommon.MyControl
{
    /// <summary>
    /// 表格的常用操作：初始化、按字段加列、合计行、按条件给行上色。
    /// </summary>
    public static class MyC1GridClass
    {
        /// <summary>
        /// 初始化表格：解除绑定，清除所有列。
        /// </summary>
        public static void C1GridCs(this C1FlexGrid grid)
        {
            grid.DataSource = null;
            grid.Columns.Clear();
        }

        /// <summary>
        /// 把表格绑定到 bs（只绑一次），并为字段 field 加一列。
        /// </summary>
        /// <param name="isCheckBox">true 为勾选框列</param>
        /// <param name="field">字段名，不分大小写</param>
        /// <param name="caption">列标题</param>
        /// <param name="width">列宽，0 为按内容</param>
        /// <param name="align">"左"、"中"、"右"</param>
        /// <param name="format">显示格式，如 "F2"，空为不设</param>
        public static void ColumnAddC1FlexGrid(this C1FlexGrid grid, BindingSource bs, bool isCheckBox, string field, string caption, int width, string align, string format)
        {
            // The grid is bound only when the source differs, so calling once per column keeps
            // earlier columns and does not rebind.
            if (grid.DataSource != bs)
            {
                grid.AutoGenerateColumns = false;
                grid.DataSource = bs;
            }
            // The lookup ignores case; when a property is found the column takes its exact name,
            // otherwise the given field name as is.
            PropertyDescriptor pd = ListBindingHelper.GetListItemProperties(bs).Find(field, true);
            DataGridViewColumn col = isCheckBox ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            col.Name = pd == null ? field : pd.Name;
            col.DataPropertyName = col.Name;
            col.HeaderText = caption;
            // A width of 0 or less switches to sizing by cell content.
            if (width > 0) col.Width = width;
            else col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // Any value other than 右 or 中, including null, gives left alignment.
            col.DefaultCellStyle.Alignment = align == "右" ? DataGridViewContentAlignment.MiddleRight
                : align == "中" ? DataGridViewContentAlignment.MiddleCenter
                : DataGridViewContentAlignment.MiddleLeft;
            if (!string.IsNullOrEmpty(format)) col.DefaultCellStyle.Format = format;
            grid.Columns.Add(col);
        }

        /// <summary>
        /// 合计行：对绑定中当前列出的行（筛选后）合计 cols 各字段，显示在表格下方；每次调用重算。
        /// </summary>
        /// <param name="cols">要合计的字段名，不分大小写；表中没有的字段不合计</param>
        /// <param name="isShow">false 时只计算、不显示合计行</param>
        public static void AddRowHj(this MyC1FlexGrid grid, string[] cols, bool isShow)
        {
            // With no data source the totals run over an empty list; for a BindingSource the list
            // is its current view.
            IList list = grid.DataSource == null ? new object[0] : (ListBindingHelper.GetList(grid.DataSource, grid.DataMember) as IList ?? new object[0]);
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(list);
            StringBuilder sb = new StringBuilder("合计");
            foreach (string name in cols)
            {
                PropertyDescriptor pd = props.Find(name, true);
                // Fields missing from the list's item properties are left out of the label
                // entirely.
                if (pd == null) continue;
                decimal sum = 0;
                foreach (object item in list)
                {
                    sum += ToDecimal(pd.GetValue(item));
                }
                DataGridViewColumn col = FindColumn(grid, pd.Name);
                // Uses the column's own format, else F2: values 1.5, null, "abc" and 2 sum to 3.5
                // and show as 3.50.
                string format = col == null || string.IsNullOrEmpty(col.DefaultCellStyle.Format) ? "F2" : col.DefaultCellStyle.Format;
                sb.AppendFormat("　{0}：{1}", col == null ? name : col.HeaderText, sum.ToString(format));
            }

            // The label is created on the first call only; later calls just refresh its text and
            // visibility.
            if (grid.HjLabel == null)
            {
                grid.HjLabel = new Label { AutoSize = false, Height = 24, Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleLeft, BorderStyle = BorderStyle.FixedSingle };
                // 放在表格所在容器里，紧挨表格之后停靠，占满容器的表格就止于合计行之上。
                Control parent = grid.Parent ?? grid;
                parent.Controls.Add(grid.HjLabel);
                if (parent != grid) parent.Controls.SetChildIndex(grid.HjLabel, parent.Controls.GetChildIndex(grid) + 1);
            }
            grid.HjLabel.Text = sb.ToString();
            // The text is refreshed even when the label is hidden.
            grid.HjLabel.Visible = isShow;
        }

        /// <summary>
        /// 按条件给行上色，在 OwnerDrawCell 事件中调用。
        /// </summary>
        /// <param name="cond">"字段,运算符,值,类型,V"：运算符 = &lt;&gt; &gt; &lt; &gt;= &lt;=；类型 C 文字、N 数字</param>
        /// <param name="bs">表格绑定的记录集，行号与表格行号一致</param>
        /// <param name="color">符合条件的行的文字颜色</param>
        public static void MyC1FlexGridRowColor(ref MyC1FlexGrid grid, string cond, BindingSource bs, OwnerDrawCellEventArgs e, Color color)
        {
            // Rows below 0 or past the last record are left alone, so the grid row number must
            // equal the record index.
            if (e.Row < 0 || e.Row >= bs.Count) return;
            // The condition needs at least four comma-separated parts, and only parts 0 to 3 are
            // read.
            string[] c = cond.Split(',');
            PropertyDescriptor pd = ListBindingHelper.GetListItemProperties(bs).Find(c[0], true);
            if (pd == null) return;
            object value = pd.GetValue(bs[e.Row]);
            // Type N compares numbers and anything else compares text ordinally: with C, "9" is
            // greater than "10", while a value of 150 matches "JE,>,100,N".
            int cmp = c[3] == "N"
                ? ToDecimal(value).CompareTo(ToDecimal(c[2]))
                : string.CompareOrdinal(Convert.ToString(value), c[2]);
            bool ok;
            switch (c[1])
            {
                case "=": ok = cmp == 0; break;
                case "<>": ok = cmp != 0; break;
                case ">": ok = cmp > 0; break;
                case "<": ok = cmp < 0; break;
                case ">=": ok = cmp >= 0; break;
                case "<=": ok = cmp <= 0; break;
                // An unknown operator never colours the row.
                default: ok = false; break;
            }
            // Rows that do not match keep whatever colour the style already has.
            if (ok) e.Style.ForeColor = color;
        }

        /// <summary>
        /// Matches a column by its bound field name, ignoring case, and returns null when none is
        /// bound to it; the caller then falls back to the field name and F2.
        /// </summary>
        private static DataGridViewColumn FindColumn(DataGridView grid, string field)
        {
            foreach (DataGridViewColumn col in grid.Columns)
            {
                if (string.Equals(col.DataPropertyName, field, StringComparison.OrdinalIgnoreCase)) return col;
            }
            return null;
        }

        /// <summary>空值或不是数字的值记为 0。</summary>
        private static decimal ToDecimal(object value)
        {
            // Invariant culture with NumberStyles.Any accepts signs, thousands separators and
            // parentheses; null, DBNull and failed parses all leave d at 0.
            decimal d;
            decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            return d;
        }
    }
}
