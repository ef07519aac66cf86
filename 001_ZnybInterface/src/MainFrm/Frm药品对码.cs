/*
 * Pairs hospital drugs and items with codes from a 医保 catalog table. Rows from GZ_YPXXB and
 * GZ_MZXMDMB are merged into one list, each tagged with its source table in LB. The catalog is
 * loaded whole into a second grid. 对码 writes the selected catalog code into the selected item's
 * YP_YPBM, in both the database and the bound row. 取消对码 writes an empty code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace ZnybInterface.MainFrm
{
    /// <summary>
    /// 医保对码：把医院的药品（GZ_YPXXB）和诊疗项目（GZ_MZXMDMB）对到医保目录 table 的编码，
    /// 对码存在项目的 YP_YPBM，费用上传时据此取医保编码
    /// </summary>
    public class Frm药品对码 : DockContent
    {
        private readonly string _code;
        private readonly int _minLength;
        /// <summary>
        /// Holds the merged items. LB names the table each row came from and later becomes the
        /// UPDATE target.
        /// </summary>
        private readonly DataTable _dtXm = new DataTable();
        protected readonly BindingSource _bsXm = new BindingSource();
        private readonly BindingSource _bsMl = new BindingSource();
        /// <summary>
        /// These are the catalog columns that the catalog search passes to BsQueryAll.
        /// </summary>
        private readonly string[] _mlCols;
        private readonly TextBox T项目检索 = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox T目录检索 = new TextBox { Dock = DockStyle.Top };
        private readonly ToolStripButton B对码 = new ToolStripButton("对码");
        private readonly ToolStripButton B取消对码 = new ToolStripButton("取消对码");
        private readonly ToolStripButton B返回 = new ToolStripButton("返回");

        /// <param name="table">医保目录表</param>
        /// <param name="code">目录编码列</param>
        /// <param name="name">目录名称列</param>
        /// <param name="py">目录拼音码列</param>
        /// <param name="minLength">目录检索至少输入的字数</param>
        /// <param name="isWdm">是否只列未对码的项目</param>
        public Frm药品对码(string table, string code, string name, string py, int minLength, bool isWdm)
        {
            _code = code;
            _minLength = minLength;
            _mlCols = new[] { code, name, py };
            Text = "医保对码";
            Width = 1000;
            Height = 600;
            foreach (string lb in new[] { "GZ_YPXXB", "GZ_MZXMDMB" })
            {
                // With isWdm set, only rows whose YP_YPBM is null or empty are listed. Otherwise
                // an empty condition is passed.
                DataTable dt = MySql.GetDataTable("YP_XMBM,YP_MC,YP_YPBM", lb, isWdm ? "IFNULL(YP_YPBM,'')=''" : "");
                dt.Columns.Add("LB");
                foreach (DataRow dr in dt.Rows) dr["LB"] = lb;
                // LB is filled before merging, so each row keeps its origin. The first merge also
                // gives the empty _dtXm its columns.
                _dtXm.Merge(dt);
            }
            _bsXm.DataSource = _dtXm;
            _bsMl.DataSource = MySql.GetDataTable("*", table);
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
            // Each grid is added before its search box. WinForms docks the last-added control
            // first, so the Top box takes its strip and the Fill grid takes the rest. The split
            // container and toolbar are added in the same order for the same reason.
            split.Panel1.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = _bsXm });
            split.Panel1.Controls.Add(T项目检索);
            split.Panel2.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = _bsMl });
            split.Panel2.Controls.Add(T目录检索);
            ToolStrip tool = new ToolStrip();
            tool.Items.AddRange(new ToolStripItem[] { B对码, B取消对码, B返回 });
            Controls.Add(split);
            Controls.Add(tool);
            // On every text change, the trimmed text is passed to BsQueryAll over item code and
            // name.
            T项目检索.TextChanged += (s, e) => ZnGeneral.BsQueryAll(T项目检索.Text.Trim(), new[] { "YP_XMBM", "YP_MC" }, _bsXm);
            T目录检索.TextChanged += (s, e) =>
            {
                string text = T目录检索.Text.Trim();
                // Text shorter than _minLength is passed as an empty query. For example, with a
                // minimum of 2, typing "a" sends "".
                ZnGeneral.BsQueryAll(text.Length < _minLength ? "" : text, _mlCols, _bsMl);
            };
            // With no catalog row selected, null is passed, and UpYbbm rejects it. Otherwise the
            // row's code column is trimmed and passed.
            B对码.Click += (s, e) => UpYbbm(_bsMl.Current == null ? null : ((DataRowView)_bsMl.Current)[_code].GetValueString().Trim());
            // An empty code counts as uncoded for the isWdm filter, which tests
            // IFNULL(YP_YPBM,'')=''.
            B取消对码.Click += (s, e) => UpYbbm("");
            B返回.Click += (s, e) => Close();
        }

        /// <summary>
        /// 把当前项目的医保编码改为 ybbm
        /// </summary>
        private void UpYbbm(string ybbm)
        {
            DataRowView xm = _bsXm.Current as DataRowView;
            // Only null is refused for ybbm. An empty string passes, which is what 取消对码 relies on.
            if (xm == null || ybbm == null)
            {
                ZnGeneral.JbMess("请选择项目和医保目录后继续！");
                return;
            }
            // The table name is taken from LB, which the constructor fills only with GZ_YPXXB or
            // GZ_MZXMDMB. The code values are sent as parameters.
            RunSqlCommon.RunMysql(string.Format("UPDATE {0} SET YP_YPBM=@bm WHERE YP_XMBM=@xm", xm["LB"]),
                new Dictionary<string, object> { { "@bm", ybbm }, { "@xm", xm["YP_XMBM"] } });
            // Updating the bound row shows the new code without reloading. Under isWdm, the row
            // stays in the list until the form is reopened.
            xm["YP_YPBM"] = ybbm;
        }
    }
}
