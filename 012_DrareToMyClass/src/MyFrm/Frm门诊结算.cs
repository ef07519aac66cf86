/*
 * Settles one prescription with the Xingtai insurance service in steps. Load sums the fee total,
 * and the card button fetches the personal number and card number. Settle transfers the data, runs
 * a trial settlement for the user to confirm, then runs the real one. Rollback reverses a
 * completed settlement. Every call uses the prescription number as both visit number and document
 * number. The buttons are toggled so a settlement cannot be repeated until it is rolled back.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DrareTo.MyClass;
using Ipublic.Imz;
using ZnCommon.ZnClass;

namespace DrareTo.MyFrm
{
    /// <summary>
    /// 邢台医保门诊结算
    /// </summary>
    public partial class Frm门诊结算 : Form
    {
        /// <summary>
        /// 医保支付金额(费用合计减现金支付)
        /// </summary>
        public decimal _decYbjz = 0;

        private DataRow _drCfmxbx;              //处方
        private DataTable _dtCfq;               //处方明细
        private decimal _decHj = 0;             //费用合计
        private string _strCard = string.Empty; //医保IC卡号

        public Frm门诊结算(DataRow drCfmxbx, DataTable dtCfq)
        {
            InitializeComponent();
            _drCfmxbx = drCfmxbx;
            _dtCfq = dtCfq;
        }

        private void Frm门诊结算_Load(object sender, EventArgs e)
        {
            //费用明细
            FrmMzClass.DataRefresh(this.myC1FlexGrid1, _dtCfq, "医保");
            foreach (DataRow dr in _dtCfq.Rows)
            {
                // Sums XY_SE over every detail row; this local total is later the basis for
                // _decYbjz.
                _decHj += ZnGeneral.GetValueDecimal(dr["XY_SE"]);
            }
            this.L病人.Text = string.Format("姓名:{0}　处方号:{1}　费用合计:{2}", _drCfmxbx["CF_XM"], _drCfmxbx["CF_CFH"], _decHj);
        }

        private void B读卡_Click(object sender, EventArgs e)
        {
            Hashtable ht = MyHisClass.Dryjbxxhzh("");
            // On a null table nothing on the form changes.
            if (ht == null) { return; }
            this.T个人编号.Text = ht["个人编号"].ToString();
            // The card number is kept for every later call to the insurance service, including
            // rollback.
            _strCard = ht["IC卡号"].ToString();
            this.L结算.Text = string.Format("医保姓名:{0}　人员类别:{1}", ht["姓名"], ht["人员类别"]);
        }

        private void B结算_Click(object sender, EventArgs e)
        {
            string strGrbh = this.T个人编号.Text.Trim();
            if (string.IsNullOrEmpty(strGrbh)) { ZnGeneral.JbMess("请先读卡!"); return; }
            string strMzh = _drCfmxbx["CF_CFH"].ToString();//门诊号,也作单据号

            //门诊数据传输
            if (!MyHisClass.Ybsjcs(strGrbh, strMzh, _strCard)) { return; }

            //门诊结算0(试算),确认后结算1
            Hashtable hs = MyHisClass.Mzjs0(strGrbh, strMzh, this.T医疗类别.Text.Trim(), strMzh, "", _strCard);
            // If the trial settlement returns null, the user declines, or the final settlement
            // returns null, control falls through to deleting the transferred data.
            if (hs != null && ZnGeneral.JbMess(string.Format("医疗费用总额:{0}\n统筹支付金额:{1}\n个人帐户支付金额:{2}\n现金支付金额:{3}\n是否确认结算?",
                hs["医疗费用总额"], hs["统筹支付金额"], hs["个人帐户支付金额"], hs["现金支付金额"]), "yesno"))
            {
                hs = MyHisClass.Mzjs1(strGrbh, strMzh, this.T医疗类别.Text.Trim(), strMzh, "", _strCard);
                if (hs != null)
                {
                    // The insurance share is the local total minus the cash reported by the
                    // service: a total of 100 with cash of 30 gives 70.
                    _decYbjz = _decHj - ZnGeneral.GetValueDecimal(hs["现金支付金额"]);
                    this.L结算.Text = string.Format("医保支付:{0}　现金支付:{1}", _decYbjz, hs["现金支付金额"]);
                    // Disabling settle and enabling rollback stops the same prescription from
                    // being settled twice.
                    this.B结算.Enabled = false;
                    this.B回退.Enabled = true;
                    ZnGeneral.JbMess("门诊结算成功!");
                    return;
                }
            }
            //未结算,删除已传输的数据
            MyHisClass.Sccwsj(strGrbh, strMzh, strMzh, _strCard);
        }

        private void B回退_Click(object sender, EventArgs e)
        {
            if (!ZnGeneral.JbMess("是否回退本次门诊结算?", "yesno")) { return; }
            string strGrbh = this.T个人编号.Text.Trim();
            string strMzh = _drCfmxbx["CF_CFH"].ToString();
            // A null reply aborts the rollback with the settled state and buttons unchanged; on
            // success the transferred data is also deleted and the form returns to its unsettled
            // state.
            if (MyHisClass.Mzjsht(strGrbh, strMzh, strMzh, _strCard) == null) { return; }
            MyHisClass.Sccwsj(strGrbh, strMzh, strMzh, _strCard);
            _decYbjz = 0;
            this.L结算.Text = string.Empty;
            this.B结算.Enabled = true;
            this.B回退.Enabled = false;
            ZnGeneral.JbMess("门诊结算回退成功!");
        }

        private void B关闭_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
