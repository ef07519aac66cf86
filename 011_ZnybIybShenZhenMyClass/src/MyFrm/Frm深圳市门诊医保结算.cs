/*
 * Settles one outpatient prescription with the Shenzhen insurance centre. The operator first
 * verifies the insured person through the query dialog, which fills _grxx. Settlement then
 * registers the visit and uploads the fee table prepared by FrmMzClass.DataRefresh. It shows the
 * centre's totals for confirmation, confirms payment, writes a local settlement record and closes
 * with OK. _decYbjz is set only at the end of that full path, so any other outcome leaves it at 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using hi.modMZ;
using Ipublic.Imz;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;
using ZnybIybShenZhen.MyClass;
using ZnybInterface.MainClass;

namespace ZnybIybShenZhen.MyFrm
{
    /// <summary>
    /// 深圳市门诊医保结算：读卡验证参保人，门诊登记、上传费用、确认支付，并记入本地结算表；
    /// _decYbjz 为医保（个人账户记账）支付的金额
    /// </summary>
    public class Frm深圳市门诊医保结算 : Form
    {
        public decimal _decYbjz;
        private readonly DataRow _drCfmxbx;
        private readonly DataTable _dtCfq;
        private GRXX _grxx;
        private readonly MyC1FlexGrid myC1FlexGrid1 = new MyC1FlexGrid { Dock = DockStyle.Fill };
        private readonly Label L参保人 = new Label { Dock = DockStyle.Top, Height = 24, Text = "请读卡" };
        private readonly ToolStripButton B读卡 = new ToolStripButton("读卡");
        private readonly ToolStripButton B结算 = new ToolStripButton("结算");
        private readonly ToolStripButton B返回 = new ToolStripButton("返回");

        public Frm深圳市门诊医保结算(DataRow drCfmxbx, DataTable dtCfq)
        {
            _drCfmxbx = drCfmxbx;
            Text = "深圳市门诊医保结算";
            Width = 900;
            Height = 500;
            StartPosition = FormStartPosition.CenterScreen;
            ToolStrip tool = new ToolStrip();
            tool.Items.AddRange(new ToolStripItem[] { B读卡, B结算, B返回 });
            Controls.Add(myC1FlexGrid1);
            Controls.Add(L参保人);
            Controls.Add(tool);
            // The table returned by the grid helper, not the dtCfq argument itself, is what later
            // gets uploaded as fees.
            _dtCfq = FrmMzClass.DataRefresh(myC1FlexGrid1, dtCfq, "医保");
            B读卡.Click += B读卡_Click;
            B结算.Click += B结算_Click;
            B返回.Click += (s, e) => Close();
        }

        private void B读卡_Click(object sender, EventArgs e)
        {
            // The dialog is disposed on leaving the block, so _grxx is copied out first; on cancel
            // any previously verified person stays.
            using (Frm查询参保人信息 frm = new Frm查询参保人信息())
            {
                if (frm.ShowDialog() != DialogResult.OK) return;
                _grxx = frm._grxx;
            }
            L参保人.Text = string.Format("医疗证号：{0}  姓名：{1}  个人账户余额：{2}", _grxx.YLZH, MyPublic.ShortsToString(_grxx.XM), _grxx.GRZHYE);
        }

        private void B结算_Click(object sender, EventArgs e)
        {
            // Stops settlement until a person has been verified through the read-card dialog.
            if (string.IsNullOrEmpty(_grxx.YLZH))
            {
                ZnGeneral.JbMess("请先读卡验证参保人！");
                return;
            }
            // 一张处方一次就诊：门诊流水号与单据号都取处方号
            string mzlsh = _drCfmxbx["CF_CFH"].ToString().Trim();
            string djh = mzlsh;
            // Elements 0 and 2 of the returned array are used as the department and doctor codes
            // in both the registration and the local record.
            string[] ysbm = MyPublic.GetYsbm(_drCfmxbx["CF_KS"].ToString(), _drCfmxbx["CF_YS"].ToString());
            MZDJ mzdj = new MZDJ { MZLSH = mzlsh, YLZH = _grxx.YLZH, KSBM = ysbm[0], YSBM = ysbm[2], JZRQ = DateTime.Now.ToString("yyyyMMdd") };
            MZJSJG mzjsjg;
            // The conditions short-circuit, so fees are uploaded only after registration succeeds;
            // either failure ends the click with _decYbjz untouched.
            if (!HisClass.Mz_SaveMZDJ(mzdj) || !HisClass.Mz_SaveMZFY(mzlsh, djh, _dtCfq, out mzjsjg)) return;
            MZZFJG jg = mzjsjg.theMZZFJG;
            // The totals shown come from the centre's reply to the fee upload; declining ends the
            // click here.
            if (!string.Format("总金额：{0}\r\n个人账户：{1}\r\n现金：{2}\r\n\r\n确认结算吗?", jg.JE, jg.JZHJ, jg.XJHJ).JbMess("yesno")) return;
            if (!HisClass.Mz_MZZFQR(mzlsh, djh, jg.XJHJ)) return;
            // In the local record the account amount JZHJ is stored under TCZF and cash XJHJ under
            // XJZF, the prescription number serves as HISID and JYLSH, and unused fields are empty
            // strings.
            HisClass.UpLocaData(new Dictionary<string, string>
            {
                { "MZ", "mz" }, { "HISID", djh }, { "XM", MyPublic.ShortsToString(_grxx.XM) }, { "XB", MyPublic.ShortsToString(_grxx.XB) },
                { "NL", _drCfmxbx["CF_NL"].ToString() }, { "YLLB", "门诊" }, { "SHBZSBH", _grxx.YLZH }, { "KSBM", ysbm[0] },
                { "YSBM", ysbm[2] }, { "RYZD", "" }, { "BFZ", "" }, { "BAH", "" }, { "SYZHM", "" }, { "XSECSRQ", "" },
                { "XZLB", MyPublic.ShortsToString(_grxx.CBLX) }, { "JSLB", "门诊" }, { "BCJSZJE", jg.JE.ToString() }, { "CFJSLX", "" },
                { "JYLSH", mzlsh }, { "TCZF", jg.JZHJ.ToString() }, { "XJZF", jg.XJHJ.ToString() }, { "DELPJE", "0" },
                { "LSQFXGWYFH", "0" }, { "ZXJSSJ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }
            });
            _decYbjz = (decimal)jg.JZHJ;
            // Setting DialogResult closes the form when it was shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
