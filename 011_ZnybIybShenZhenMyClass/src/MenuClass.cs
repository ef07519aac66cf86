/*
 * Fills a toolbar drop-down with insurance menu items and wires each to a handler. The handlers
 * open a docked window through LoadMenu.LoadDockForm or show a modal query dialog. The
 * catalogue-download windows receive HisClass fetch methods as delegates, together with a target
 * table, a row filter and a category label.
 */
using System;
using System.Windows.Forms;
using ZnCommon.ZnClass;
using ZnybInterface.MainClass;
using ZnybInterface.MainFrm;

namespace ZnybIybShenZhen.MyClass
{
    public class MenuClass
    {


        public static void InZy()
        {
            LoadMenu.LoadDockForm(new Ipublic.Izy.Frm_public住院医保结算管理系统(), "InYb");
        }

        /// <summary>
        /// 出院结算 
        /// </summary>
        /// <param name="mdiChildren"></param>
        /// <param name="dockPanel"></param>
        public static void OutYb(Form[] mdiChildren, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel)
        {
        }

        public static void Add(ToolStripDropDownButton tsddb, Form[] mdiChildren, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel)
        {
            // Items are added in display order. The separators split them into person lookup,
            // catalogue downloads, code matching and reconciliation.
            var toolStripMenuItem = new ToolStripMenuItem { Text = @"获取人员基本信息" };
            toolStripMenuItem.Click += B获取人员基本信息_Click;
            tsddb.DropDownItems.Add(toolStripMenuItem);


            tsddb.DropDownItems.Add(new ToolStripSeparator());

            toolStripMenuItem = new ToolStripMenuItem { Text = @"药品目录下载" };
            toolStripMenuItem.Click += B药品目录下载_Click;
            tsddb.DropDownItems.Add(toolStripMenuItem);

            toolStripMenuItem = new ToolStripMenuItem { Text = @"诊疗项目下载" };
            toolStripMenuItem.Click += B诊疗项目下载_Click;
            tsddb.DropDownItems.Add(toolStripMenuItem);

            toolStripMenuItem = new ToolStripMenuItem { Text = @"疾病目录下载" };
            toolStripMenuItem.Click += B疾病目录下载_Click;
            tsddb.DropDownItems.Add(toolStripMenuItem);

            tsddb.DropDownItems.Add(new ToolStripSeparator());

            toolStripMenuItem = new ToolStripMenuItem { Text = @"深圳市医保项目对码" };
            toolStripMenuItem.Click += B医保对码_Click;
            tsddb.DropDownItems.Add(toolStripMenuItem);

            tsddb.DropDownItems.Add(new ToolStripSeparator());

            toolStripMenuItem = new ToolStripMenuItem { Text = @"门诊医保对账管理" };
            toolStripMenuItem.Click += B门诊医保对账管理_Click;
            tsddb.DropDownItems.Add(toolStripMenuItem);

        }


        private static void B获取人员基本信息_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed
            // explicitly here.
            var frmMzCxYbxx = new MyFrm.Frm查询参保人信息();
            frmMzCxYbxx.ShowDialog();
            frmMzCxYbxx.Dispose();
        }

        private static void B医保结算本地查询_Click(object sender, EventArgs e)
        {
        }

        private static void B药品目录下载_Click(object sender, EventArgs e)
        {
            // The label passed last is written into YKA096_LX by Ml_GetYPML. The filter text must
            // use that same value to match the downloaded rows.
            LoadMenu.LoadDockForm(new Frm医保信息下载("药品目录下载", "GZ_YBXM", "YKA096_LX='药品'",
                HisClass.Ml_GetYPML, "药品"), "药品目录下载");
        }

        private static void B诊疗项目下载_Click(object sender, EventArgs e)
        {
            // Same table as the drug download, told apart only by the category value in YKA096_LX.
            LoadMenu.LoadDockForm(new Frm医保信息下载("诊疗项目下载", "GZ_YBXM", "YKA096_LX='诊疗'",
                HisClass.Ml_GetZLML, "诊疗"), "诊疗项目下载");
        }

        private static void B疾病目录下载_Click(object sender, EventArgs e)
        {
            // Uses a separate table with an always-true filter and an empty label, because
            // Ml_GetJBML ignores the label and replaces the whole table.
            LoadMenu.LoadDockForm(new Frm医保信息下载("疾病目录下载", "GZ_NHDICT", "1=1",
                HisClass.Ml_GetJBML, ""), "疾病目录下载");
        }

        private static void B医保对码_Click(object sender, EventArgs e)
        {
            LoadMenu.LoadDockForm(new MyFrm.Frm深圳市药品对码(), "B医保对码");
        }

        private static void B门诊医保对账管理_Click(object sender, EventArgs e)
        {
            LoadMenu.LoadDockForm(new MyFrm.Frm下载门诊结算信息(), "下载门诊结算信息");
        }

        private static void B医保对账_Click(object sender, EventArgs e)
        {
        }
    }
}
