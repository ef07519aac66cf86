/*
 * Outpatient compensation dialog driven by the caller's prescription header row and fee table. The
 * constructor passes the fee table through FrmMzClass.DataRefresh and keeps the result for
 * uploading, and B查询人员_Click fills _drRy through GzXnhClass.getPersonInfo. B结算_Click needs _drRy
 * and a department code. It registers the visit, uploads every fee row under the returned clinicNo
 * and runs the calculation, cancelling the registration if any upload or the calculation fails. On
 * success _decYbjz holds the compensation and the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Ipublic.Imz;
using ZnCommon.ZnClass;
using ZnybInhGuiZhou.Model;
using ZnybInhGuiZhou.MyClass;

namespace ZnybInhGuiZhou.MyFrm
{
    /// <summary>
    /// 门诊补偿：查询参合人员，门诊登记，逐条上传费用明细，试算补偿
    /// </summary>
    public partial class Frm贵州新农合门诊结算 : Form
    {
        /// <summary>
        /// 农合补偿金额
        /// </summary>
        public decimal _decYbjz;
        /// <summary>
        /// Prescription header; CF_KS, CF_CFH and CF_YS supply the department code, the HIS clinic
        /// number and the doctor.
        /// </summary>
        private readonly DataRow _drCfmxbx;
        /// <summary>
        /// Fee lines from DataRefresh; each row must have ID, YPMC, XMBM and the XY_ columns read
        /// below, plus a writable MESS column.
        /// </summary>
        private readonly DataTable _dtCfq;
        /// <summary>
        /// Stays null until a lookup succeeds, and B结算_Click refuses to run while it is null.
        /// </summary>
        private DataRow _drRy;
        private const string _strLb = "黔合";

        public Frm贵州新农合门诊结算(DataRow drCfmxbx, DataTable dtCfq)
        {
            InitializeComponent();
            _drCfmxbx = drCfmxbx;
            _dtCfq = FrmMzClass.DataRefresh(myC1FlexGrid1, dtCfq, "农合");
        }

        private void B查询人员_Click(object sender, EventArgs e)
        {
            // A null result clears _drRy but leaves the previous person in the text boxes, so
            // settlement is refused until a new lookup succeeds.
            _drRy = GzXnhClass.getPersonInfo("");
            if (_drRy != null)
            {
                T成员编码.Text = _drRy["成员编码"].ToString();
                T姓名.Text = _drRy["姓名"].ToString();
                T性别.Text = _drRy["性别"].ToString();
                T身份证.Text = _drRy["身份证"].ToString();
                T家庭编码.Text = _drRy["家庭编码"].ToString();
            }
        }

        private void B结算_Click(object sender, EventArgs e)
        {
            if (_drRy == null)
            {
                ZnGeneral.JbMess("请先查询参合人员！");
                return;
            }
            string strKsbm = GzXnhClass.GetKsbm(_drCfmxbx["CF_KS"].ToString());
            // Stops on an empty code before anything is registered.
            if (strKsbm == "")
            {
                return;
            }
            // One timestamp string is shared by the registration's clinicDate and every detail's
            // useDate.
            string strNow = ZnGeneral.GetDateTimeToString(DateTime.Now, 19);
            Dictionary<string, string> dict = new Dictionary<string, string>
            {
                { "memberSysNo", _drRy["成员编码"].ToString() },
                { "familySysno", _drRy["家庭编码"].ToString() },
                { "hisClinicNo", _drCfmxbx["CF_CFH"].ToString() },
                { "officeCode", strKsbm },
                { "doctor", _drCfmxbx["CF_YS"].ToString() },
                { "clinicDate", strNow }
            };
            string clinicNo = GzXnhClass.clinicRegister(dict, _strLb);
            // An empty clinicNo means registration failed; nothing has been registered, so there
            // is nothing to cancel.
            if (clinicNo == "")
            {
                ZnGeneral.JbMess("门诊登记失败！");
                return;
            }

            // 逐条上传，结果写在说明列
            bool isAll = true;
            // Every row is attempted even after a failure, so MESS shows each outcome. For
            // example, three rows with the second failing give 成功, 失败, 成功, and isAll ends false.
            foreach (DataRow dr in _dtCfq.Rows)
            {
                Dictionary<string, string> dictMx = new Dictionary<string, string>
                {
                    { "clinicNo", clinicNo },
                    { "hisDetailCode", dr["ID"].ToString() },
                    { "insureId", dr["YPMC"].ToString() },
                    { "hisLeechdomCode", dr["XMBM"].ToString() },
                    { "name", dr["XY_YM"].ToString() },
                    { "spec", dr["XY_GG"].ToString() },
                    { "conf", dr["XY_JX"].ToString() },
                    { "unit", dr["XY_DW"].ToString() },
                    { "price", dr["XY_SJ"].ToString() },
                    { "quantity", dr["XY_XDWL"].ToString() },
                    { "money", dr["XY_SE"].ToString() },
                    { "useDate", strNow }
                };
                bool isRun = GzXnhClass.cliDetailInput(dictMx, _strLb);
                dr["MESS"] = isRun ? "成功" : "失败";
                isAll = isAll && isRun;
            }
            if (!isAll)
            {
                // Cancels the registration made above before returning, passing a reason string.
                GzXnhClass.cancelClinicRegister(clinicNo, "明细上传失败", _strLb);
                ZnGeneral.JbMess("有明细上传失败，见说明列！");
                return;
            }

            clinicCalculateModel model = GzXnhClass.clinicCalculate(clinicNo, _drCfmxbx["CF_CFH"].ToString(), _strLb);
            if (model == null)
            {
                GzXnhClass.cancelClinicRegister(clinicNo, "试算失败", _strLb);
                ZnGeneral.JbMess("门诊补偿试算失败！");
                return;
            }
            // Only the compensation is kept; the total and covered costs appear only in the
            // message.
            _decYbjz = model.calculateMoney;
            ZnGeneral.JbMess(string.Format("登记流水号：{0}\r\n总医疗费用：{1}\r\n保内费用：{2}\r\n补偿金额：{3}", clinicNo, model.totalCosts, model.enableMoney, model.calculateMoney));
            // OK tells the caller that _decYbjz is valid; leaving through B退出 keeps it at its
            // default 0.
            DialogResult = DialogResult.OK;
        }

        private void B退出_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
