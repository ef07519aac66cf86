/*
 * Shows one person record as a two-column list. The caller must set Tag to a DataRow before the
 * form loads; each column of that row becomes a line holding its name and trimmed value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZnCommon.ZnClass;

namespace RenvoNia.MyFrm
{
    /// <summary>
    /// 参保人员信息：显示读卡得到的人员信息（GetYb03 放在 Tag 中的行）
    /// </summary>
    public class Frm1_1参保人员信息查询 : Form
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Button B确定 = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };

        public Frm1_1参保人员信息查询()
        {
            Text = "参保人员信息查询";
            Width = 420;
            Height = 480;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = B确定;
            // Added before the docked button, so the button keeps the bottom edge and the grid
            // fills the rest.
            Controls.Add(_grid);
            Controls.Add(B确定);
            Load += Frm1_1参保人员信息查询_Load;
        }

        private void Frm1_1参保人员信息查询_Load(object sender, EventArgs e)
        {
            DataRow dr = Tag as DataRow;
            // Any other Tag leaves the grid empty, but the form still opens.
            if (dr == null) return;
            DataTable dt = new DataTable();
            dt.Columns.Add("项目");
            dt.Columns.Add("内容");
            foreach (DataColumn dc in dr.Table.Columns)
                dt.Rows.Add(dc.ColumnName, dr[dc].GetValueString().Trim());
            _grid.DataSource = dt;
        }
    }
}
