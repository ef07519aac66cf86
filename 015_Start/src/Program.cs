/*
 * Starts the host: prepares the database, swaps in a component type named in ZnIgdjm.ini when it
 * resolves, and runs the main window. FrmStart builds a toolbar with a 医保 drop-down and three
 * buttons, and in its constructor picks the configured region's menu hooks. The buttons run
 * outpatient charging, admission registration and wallet payment; each gathers input through the
 * modal Input prompt and stops when a prompt is cancelled.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.MyControl;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnCommon.ZnPrt.Frm;
using ZnybInterface.MainClass;
using ZnZygl.Frm;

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
            // Type.GetType gives null for a name it cannot resolve, and then the component type is
            // left as it was.
            if (yhType != null) WeldeDor.YhClass.YhInterfac._yhType = yhType;
            Application.Run(new FrmStart());
        }
    }

    /// <summary>
    /// 主窗口：所设地区的医保菜单，接口窗体作为子窗体打开；门诊收费、入院登记、钱包支付调用本套接口
    /// </summary>
    public class FrmStart : Form
    {
        public readonly ToolStripDropDownButton _menuYb = new ToolStripDropDownButton("医保");
        /// <summary>
        /// 交给菜单的停靠面板（不显示，窗体作为子窗体打开）
        /// </summary>
        private readonly DockPanel _dockPanel = new DockPanel();

        public FrmStart()
        {
            Text = "医保接口";
            Width = 1024;
            Height = 700;
            // Needed so interface forms opened from the menu can be shown as MDI children of this
            // window.
            IsMdiContainer = true;
            ToolStrip tool = new ToolStrip();
            tool.Items.Add(_menuYb);
            tool.Items.Add("门诊收费", null, (s, e) => Mzsf());
            tool.Items.Add("入院登记", null, (s, e) => Rydj());
            tool.Items.Add("钱包支付", null, (s, e) => Zfb());
            Controls.Add(tool);

            Action inZy = null;
            // Both stay null for any other interface type, so no settlement item and no region
            // menu are added.
            Action<ToolStripDropDownButton, Form[], DockPanel> add = null;
            switch (MyPublic.GetInterfaceEnum())
            {
                case InterfaceType.InterfaceEnum.ybGuiZhou:
                    inZy = RenvoNia.MyClass.MenuClass.InZy;
                    add = RenvoNia.MyClass.MenuClass.Add;
                    break;
                case InterfaceType.InterfaceEnum.ybShenZhen:
                    inZy = ZnybIybShenZhen.MyClass.MenuClass.InZy;
                    add = ZnybIybShenZhen.MyClass.MenuClass.Add;
                    break;
                case InterfaceType.InterfaceEnum.nhWelroFen:
                    inZy = ZnybInhWelroFen.MyClass.MenuClass.InZy;
                    add = ZnybInhWelroFen.MyClass.MenuClass.Add;
                    break;
            }
            // Only inZy is tested, since each case that sets it also sets add.
            if (inZy != null)
            {
                _menuYb.DropDownItems.Add("住院医保结算", null, (s, e) => inZy());
                // MdiChildren is read in the constructor, so it holds the children open at that
                // moment, none yet.
                add(_menuYb, MdiChildren, _dockPanel);
            }
        }

        /// <summary>
        /// 门诊收费：按处方号取处方，医保结算，上传发票，发药机写处方
        /// </summary>
        private void Mzsf()
        {
            string cfh = Input("处方号：");
            // A null answer means the prompt was cancelled.
            if (cfh == null) return;
            DataTable dt = RunSqlCommon.GetDataTableSql("SELECT * FROM CF_CFMXBX WHERE CF_CFH=@cfh", new Dictionary<string, object> { { "@cfh", cfh } });
            if (dt.Rows.Count == 0)
            {
                ZnGeneral.JbMess("没有找到处方：" + cfh);
                return;
            }
            // Only the first matching row is used, even if the number matches several rows.
            DataRow drCfmxbx = dt.Rows[0];
            DataTable dtCfq = new ZnCfgl.Cls.Cfgl().GetCfqNew();
            // The prescription's detail rows come from the XML kept in CF_CFQX, filled into the
            // column set GetCfqNew provides.
            new znproc.MyClass.MyCommon().StringToDataTable(drCfmxbx["CF_CFQX"], dtCfq);
            // Passed by ref so Mzsf can set it; if it stays 0, the cash shown equals the whole
            // total.
            decimal dYbjsje = 0;
            MzClass.Mzsf(drCfmxbx, dtCfq, ref dYbjsje, null);
            // XY_SE is summed over all detail rows: rows of 12.5 and 7.5 give 20, and with 15 paid
            // by insurance the message shows 5 cash.
            decimal total = ZnGeneral.GetValueDecimal(dtCfq.Compute("sum(XY_SE)", ""));
            ZnGeneral.JbMess(string.Format("合计：{0}　医保支付：{1}　现金：{2}", total, dYbjsje, total - dYbjsje));
            ZnybInterface.FpClass.FpMainClass.FpMz(drCfmxbx);
            ZnIfaYaoJi.Class.FyjClass.DataMzFy(drCfmxbx, dtCfq);
        }

        /// <summary>
        /// 入院登记：读医保卡填病人信息，选入院诊断
        /// </summary>
        private void Rydj()
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (FrmRydjEdit frm = new FrmRydjEdit())
            {
                MyTextBox tDm = new MyTextBox();
                MyTextBox tMc = new MyTextBox();
                // These two fields land after the 家庭编码 button, since the constructor has already
                // added it.
                frm.AddField("诊断编码", tDm);
                frm.AddField("诊断名称", tMc);
                Button dk = new Button { Text = "读卡" };
                Button zd = new Button { Text = "诊断" };
                // The handlers capture frm, tDm and tMc, so reading the card fills this dialog and
                // the diagnosis pick fills these two boxes.
                dk.Click += (s, e) => MzClass.QueryGrxx(frm);
                zd.Click += (s, e) => MzClass.Dicd(tDm, tMc);
                frm.PanelMain.Controls.AddRange(new Control[] { dk, zd });
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// 钱包支付：金额和付款码
        /// </summary>
        private void Zfb()
        {
            string je = Input("金额：");
            // Cancelling the amount skips the second prompt, so a null code covers either cancel.
            string code = je == null ? null : Input("付款码：");
            if (code == null) return;
            string result = ZnPayment.Zhifubao.lib.ZfbPayApi.RunPay("门诊收费", ZnGeneral.GetValueDecimal(je), code);
            // An empty result shows no message.
            if (result != "") ZnGeneral.JbMess("支付成功：" + result);
        }

        private static string Input(string prompt)
        {
            using (FrmValue1 frm = new FrmValue1(prompt, "str", "", 0))
                return frm.ShowDialog() == DialogResult.OK ? frm.RunStr.Trim() : null;
        }
    }
}
