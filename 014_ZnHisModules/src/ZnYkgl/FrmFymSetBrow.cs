/*
 * Maintains the invoice codes in CF_DICTFYM through a grid and a top input bar. Each add or delete
 * goes straight to the database and is followed by a full reload, which replaces _dt. New rows are
 * made from that freshly loaded table, so they carry the CF_DICTFYM table name that RunDataAdd
 * needs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace ZnYkgl.Frm
{
    /// <summary>
    /// 发票编码设置：HIS 费用名称（FYM）对应的发票编码（ID），存于 CF_DICTFYM；多个费用名称可对同一编码
    /// </summary>
    public class FrmFymSetBrow : Form
    {
        /// <summary>
        /// Read-only, so all changes go through the add and delete buttons, never through grid
        /// editing.
        /// </summary>
        private readonly DataGridView dataGridView1 = new DataGridView();
        private readonly TextBox T发票编码 = new TextBox();
        private readonly TextBox T费用名称 = new TextBox();
        private readonly Button B添加 = new Button { Text = "添加" };
        private readonly Button B删除 = new Button { Text = "删除" };
        /// <summary>
        /// Reloaded by DataRefresh after each change; it is the grid's data source and the template
        /// for new rows.
        /// </summary>
        private DataTable _dt;

        public FrmFymSetBrow()
        {
            Text = "发票编码设置";
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            panel.Controls.AddRange(new Control[] { new Label { Text = "发票编码", AutoSize = true }, T发票编码, new Label { Text = "费用名称", AutoSize = true }, T费用名称, B添加, B删除 });
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The grid is added before the top panel, so the docked panel takes the top strip and
            // the grid fills what is left.
            Controls.Add(dataGridView1);
            Controls.Add(panel);
            AcceptButton = B添加;
            B添加.Click += B添加_Click;
            B删除.Click += B删除_Click;
            DataRefresh();
        }

        private void DataRefresh()
        {
            // Sorted by code, then by name, so names under the same code sit together.
            _dt = MySql.GetDataTable("ID,FYM", "CF_DICTFYM", "", "ID,FYM");
            dataGridView1.DataSource = _dt;
        }

        private void B添加_Click(object sender, EventArgs e)
        {
            if (T发票编码.Text.Trim() == "" || T费用名称.Text.Trim() == "")
            {
                ZnGeneral.JbMess("发票编码和费用名称都不能为空！");
                return;
            }
            DataRow dr = _dt.NewRow();
            dr["ID"] = T发票编码.Text.Trim();
            dr["FYM"] = T费用名称.Text.Trim();
            // isId is left false, so the typed code is stored as ID and never replaced by the
            // rowid.
            RunSqlCommon.RunDataAdd(dr);
            // Only the name is cleared, so more names can be entered under the same code in a row.
            T费用名称.Text = "";
            DataRefresh();
        }

        private void B删除_Click(object sender, EventArgs e)
        {
            DataRowView drv = dataGridView1.CurrentRow == null ? null : dataGridView1.CurrentRow.DataBoundItem as DataRowView;
            if (drv == null || !ZnGeneral.JbMess(string.Format("删除 {0} 的发票编码 {1} 吗?", drv["FYM"], drv["ID"]), "yesno")) return;
            // Both code and name are matched, because several rows can share an ID; this removes
            // only the selected pair.
            RunSqlCommon.RunMysql("DELETE FROM CF_DICTFYM WHERE ID=@id AND FYM=@fym",
                new Dictionary<string, object> { { "@id", drv["ID"] }, { "@fym", drv["FYM"] } });
            DataRefresh();
        }
    }
}
