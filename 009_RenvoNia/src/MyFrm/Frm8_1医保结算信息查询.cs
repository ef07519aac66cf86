/*
 * Queries the insurance interface for records in a date range, with one form per transaction code
 * given at construction. B查询 sends the start date, end date and download file path. It then picks
 * that code's field list from _items and binds the returned table to the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;

namespace RenvoNia.MyFrm
{
    /// <summary>
    /// 医保结算信息查询：按起止日期向医保查询（46 对账结算信息，Q23A 住院出院病人，Q99A/Q99B 结算单明细/汇总）
    /// </summary>
    public class Frm8_1医保结算信息查询 : DockContent
    {
        /// <summary>
        /// 各交易下载文件的字段
        /// </summary>
        private static readonly Dictionary<string, string[]> _items = new Dictionary<string, string[]>
        {
            { "46", new[] { "akc190", "yka103", "aac001", "aac003", "aka130", "aae036", "yka055", "yka248", "akc087" } },
            { "Q23A", new[] { "akc190", "aac001", "aac003", "aac004", "aka130", "aae036" } },
            { "Q99A", new[] { "akc190", "yka105", "yka002", "yka003", "akc225", "yka315" } },
            { "Q99B", new[] { "akc190", "yka103", "aac003", "yka055", "yka248", "akc087" } }
        };
        private readonly string _jybh;
        private readonly WeldeDor.YhClass.HisInterfac _hisInterfac = new WeldeDor.YhClass.HisInterfac();
        /// <summary>
        /// Starts on the "今天" setting; DateStart and DateEnd give the range that B查询 sends.
        /// </summary>
        private readonly MyDateTime10 myDateTime101 = new MyDateTime10 { Dock = DockStyle.Top, Height = 30, MyCatpionText = "起止日期", StrRq = "今天" };
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly ToolStripButton B查询 = new ToolStripButton("查询");
        private readonly ToolStripButton B返回 = new ToolStripButton("返回");

        public Frm8_1医保结算信息查询(string jybh)
        {
            _jybh = jybh;
            Text = "医保结算信息查询" + jybh;
            Width = 900;
            Height = 600;
            ToolStrip tool = new ToolStrip();
            tool.Items.AddRange(new ToolStripItem[] { B查询, B返回 });
            B查询.Click += B查询_Click;
            B返回.Click += (s, e) => Close();
            // Controls docked later take their edge first, so the toolbar sits at the top, the
            // date picker below it, and the grid fills the rest.
            Controls.Add(_grid);
            Controls.Add(myDateTime101);
            Controls.Add(tool);
        }

        private void B查询_Click(object sender, EventArgs e)
        {
            // Both dates are formatted with GetDateTimeToString(8) for every code.
            Hashtable hs = new Hashtable
            {
                { "prm_aae030", myDateTime101.DateStart.GetDateTimeToString(8) },
                { "prm_aae031", myDateTime101.DateEnd.GetDateTimeToString(8) },
                { "prm_outputfile", _hisInterfac._downFile }
            };
            // The field list is looked up before the switch, so a code absent from _items throws
            // KeyNotFoundException here.
            string[] items = _items[_jybh];
            switch (_jybh)
            {
                case "46": _grid.DataSource = _hisInterfac.GetYb46(hs, items); break;
                case "Q23A": _grid.DataSource = _hisInterfac.GetYbQ23A(hs, items); break;
                case "Q99A": _grid.DataSource = _hisInterfac.GetYbQ99A(hs, items); break;
                case "Q99B": _grid.DataSource = _hisInterfac.GetYbQ99B(hs, items); break;
            }
        }
    }
}
