/*
 * Lists the rows of one table that match a condition, and replaces them with freshly downloaded
 * rows. On download, the delegate receives an empty table shaped like the target and fills it.
 * Only the matching columns are copied into a second empty table. The old rows matching the
 * condition are deleted and the new rows are inserted one by one. The grid is refreshed
 * afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnybInterface.MainClass;

namespace ZnybInterface.MainFrm
{
    /// <summary>
    /// 下载函数：把下载的记录放进 dt；自己保存的返回 null
    /// </summary>
    public delegate void DownLoad(ref DataTable dt, string lb);

    /// <summary>
    /// 医保信息下载：列出 table 中符合 where 的记录；下载后以 loader 取得的记录替换这些记录（没取得记录时不动）
    /// </summary>
    public class Frm医保信息下载 : DockContent
    {
        private readonly string _table;
        /// <summary>
        /// The same condition selects the rows to list and the rows to delete before saving.
        /// </summary>
        private readonly string _where;
        private readonly string _lb;
        private readonly DownLoad _loader;
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly ToolStripButton B下载 = new ToolStripButton("下载");
        private readonly ToolStripButton B刷新 = new ToolStripButton("刷新");
        private readonly ToolStripButton B返回 = new ToolStripButton("返回");
        private readonly ToolStripLabel T提示 = new ToolStripLabel();

        /// <param name="title">标题</param>
        /// <param name="table">保存的表</param>
        /// <param name="where">本类记录的条件</param>
        /// <param name="loader">下载函数</param>
        /// <param name="lb">传给下载函数的类别</param>
        public Frm医保信息下载(string title, string table, string where, DownLoad loader, string lb)
        {
            _table = table;
            _where = where;
            _loader = loader;
            _lb = lb;
            Text = title;
            Width = 900;
            Height = 600;
            ToolStrip tool = new ToolStrip();
            tool.Items.AddRange(new ToolStripItem[] { B下载, B刷新, B返回, new ToolStripSeparator(), T提示 });
            B下载.Click += B下载_Click;
            B刷新.Click += (s, e) => DataRefresh();
            B返回.Click += (s, e) => Close();
            Controls.Add(_grid);
            Controls.Add(tool);
            Load += (s, e) => DataRefresh();
        }

        private void DataRefresh()
        {
            // The table is queried again on every call. Both form load and 刷新 come through here.
            DataTable dt = MySql.GetDataTable("*", _table, _where);
            _grid.DataSource = dt;
            T提示.Text = string.Format("共 {0} 条", dt.Rows.Count);
        }

        private void B下载_Click(object sender, EventArgs e)
        {
            // "1=2" matches no row, so this returns the table's columns with no data, giving the
            // loader a correctly shaped empty table.
            DataTable dt = MySql.GetDataTable("*", _table, "1=2");
            // Through ref, the loader may fill dt, replace it, or set it to null when it has saved
            // the rows itself.
            _loader(ref dt, _lb);
            // A null or empty result leaves the stored rows untouched.
            if (dt != null && dt.Rows.Count > 0)
            {
                DataTable dtSave = MySql.GetDataTable("*", _table, "1=2");
                // Copying into a fresh empty table keeps only the target's columns and drops any
                // extra columns the loader added.
                MyPublic.DtToDt(dt, ref dtSave);
                // The old rows are deleted before any new row is inserted, and each row is
                // inserted by its own call.
                RunSqlCommon.RunDataDel(_table, _where);
                foreach (DataRow dr in dtSave.Rows)
                    RunSqlCommon.RunDataAdd(dr);
                ZnGeneral.JbMess(string.Format("下载完成：{0} 条", dtSave.Rows.Count));
            }
            // The refresh runs whether or not anything was saved, so the grid always shows the
            // table's current contents.
            DataRefresh();
        }
    }
}
