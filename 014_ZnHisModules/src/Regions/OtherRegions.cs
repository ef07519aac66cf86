// Regions that MzClass names but whose insurer interface the program does not hold (Chongqing,
// Sichuan and Anhui Linquan co-ops): their outpatient forms show the charges and settle with no
// insurer, so the insurer pays nothing; nothing can read their insured people.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Ipublic.Imz;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;

namespace ZnybRegions
{
    /// <summary>
    /// 门诊结算：列出处方费用；没有医保接口，医保支付为 0
    /// </summary>
    public class FrmMz费用 : Form
    {
        public decimal _decYbjz = 0;

        public FrmMz费用(string title, DataRow drCfmxbx, DataTable dtCfq)
        {
            Text = title + "　" + drCfmxbx["CF_XM"];
            ClientSize = new Size(800, 450);
            StartPosition = FormStartPosition.CenterScreen;
            MyC1FlexGrid grid = new MyC1FlexGrid { Dock = DockStyle.Fill };
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
            FrmMzClass.DataRefresh(grid, dtCfq, "农合");
        }
    }
}

namespace ZnybInhChongQing.MyFrm
{
    public class Frm重庆医保门诊结算 : ZnybRegions.FrmMz费用
    {
        public Frm重庆医保门诊结算(DataRow drCfmxbx, DataTable dtCfq) : base("重庆门诊结算", drCfmxbx, dtCfq) { }
    }
}

namespace ZnybInhAnHuiLinQuan.MyFrm
{
    public class Frm2_1门诊前台结算 : ZnybRegions.FrmMz费用
    {
        public Frm2_1门诊前台结算(DataRow drCfmxbx, DataTable dtCfq) : base("临泉新农合门诊结算", drCfmxbx, dtCfq) { }
    }
}

namespace ZnybInhAnHuiLinQuan.MyClass
{
    public class MyClass
    {
        /// <summary>
        /// 参保人信息：未接入临泉新农合接口，返回 null
        /// </summary>
        public static Dictionary<string, string> GetCbryxx()
        {
            ZnGeneral.JbMess("未接入安徽临泉新农合接口，读不到参保人信息！");
            return null;
        }
    }
}

namespace ZnybInhSiChuan.ScFrm
{
    /// <summary>
    /// 查询参保人信息：未接入四川农合接口，_dr 为 null
    /// </summary>
    public class Frm查询参保人信息 : Form
    {
        public DataRow _dr = null;

        public Frm查询参保人信息()
        {
            Text = "四川农合参保人信息";
            ClientSize = new Size(360, 90);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "未接入四川农合接口，查不到参保人信息！", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(new Button { Text = "返回", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel });
        }
    }
}
