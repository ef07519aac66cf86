/*
 * Adds menu entries to a host drop-down button and opens the matching forms. Add appends four menu
 * items with a separator between each pair and wires each item to a private static click handler.
 * Three of the forms are passed to ZnybInterface.MainClass.LoadMenu.LoadDockForm together with a
 * string key, and InZy does the same. One handler shows a modal dialog, and another calls the
 * interface download directly. Every call to Add appends a new full set of items, so it should run
 * once for each button.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ZnybInhWelroFen.MyClass
{
    /// <summary>
    /// 把功能FORM对象转化为窗体类型，添加
    /// </summary>
    public class MenuClass
    {
        /// <summary>
        /// 入院
        /// </summary>
        public static void InZy()
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new Ipublic.Izy.Frm_public住院医保结算管理系统(), "InNh");
        }
       
        /// <summary>
        /// 出院
        /// </summary>
        public static void OutYb(Form[] mdiChildren, DockPanel dockPanel)
        {
        }

        /// <summary>
        /// 插入菜单
        /// </summary>
        public static void Add(ToolStripDropDownButton tsddb, Form[] mdiChildren, DockPanel dockPanel)
        {
            //插入自定义按钮 

            ToolStripMenuItem cButton2 = new ToolStripMenuItem();
            cButton2.Text = "查询参保人信息";
            cButton2.Click += 查询参保人信息_Click;
            tsddb.DropDownItems.Add(cButton2);

            // Separators go only between items, never after the last one.
            tsddb.DropDownItems.Add(new ToolStripSeparator());

            // cButton2 is reassigned to a new instance before any change, so earlier items keep
            // their own text and handler.
            cButton2 = new ToolStripMenuItem();
            cButton2.Text = "医保收费项目对码";
            cButton2.Click += 医保收费项目对码_Click;
            tsddb.DropDownItems.Add(cButton2);

            tsddb.DropDownItems.Add(new ToolStripSeparator());

            cButton2 = new ToolStripMenuItem();
            cButton2.Text = "农合接口下载";
            cButton2.Click += 农合接口下载_Click;
            tsddb.DropDownItems.Add(cButton2);

            tsddb.DropDownItems.Add(new ToolStripSeparator());

            cButton2 = new ToolStripMenuItem();
            cButton2.Text = "新农合结算查询";
            cButton2.Click += 新农合结算查询_Click;
            tsddb.DropDownItems.Add(cButton2);
        }

        private static void 医保收费项目对码_Click(object sender, EventArgs e)
        {
            // This form is not disposed here. It is passed to LoadDockForm with its key string.
            MyFrm.Frm药品对码 fcs = new MyFrm.Frm药品对码();
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(fcs, "新农合对码");

        }

        private static void 查询参保人信息_Click(object sender, EventArgs e)
        {
            MyFrm.Frm查询参保人信息 f = new MyFrm.Frm查询参保人信息();
            // ShowDialog blocks until the dialog closes, and a form shown modally is not disposed
            // on close, so Dispose is called after it returns.
            f.ShowDialog();
            f.Dispose();
        }

        private static void 农合接口下载_Click(object sender, EventArgs e)
        {
            // No form is involved here; the download is started directly from the click handler.
            ZnybInterface.MainClass.InterfaceType.DownWebService();
        }

        private static void 新农合结算查询_Click(object sender, EventArgs e)
        {
            Ipublic.Ifrm.Frm_PublicHis结算查询 LinQuery = new Ipublic.Ifrm.Frm_PublicHis结算查询();
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(LinQuery, "医保本地查询");
        }
    }
}
