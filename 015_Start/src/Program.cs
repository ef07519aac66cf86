using System;
using System.Windows.Forms;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace ZnybStart
{
    /// <summary>
    /// 示例宿主：代替医院主程序打开主窗口，调用本套接口
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // 数据库文件不存在时在此创建
            RunSqlCommon.GetConstring();
            // 这里没有 COM：ybType 写的是银海组件替身的类型名时，由它取得组件类型
            Type yhType = Type.GetType(ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybType", ""));
            if (yhType != null) WeldeDor.YhClass.YhInterfac._yhType = yhType;
            Application.Run(new FrmStart());
        }
    }

    /// <summary>
    /// 主窗口：医保菜单，接口窗体作为子窗体打开
    /// </summary>
    public class FrmStart : Form
    {
        public readonly ToolStripMenuItem _menuYb = new ToolStripMenuItem("医保");

        public FrmStart()
        {
            Text = "医保接口";
            Width = 1024;
            Height = 700;
            IsMdiContainer = true;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(_menuYb);
            MainMenuStrip = menu;
            Controls.Add(menu);
        }
    }
}
