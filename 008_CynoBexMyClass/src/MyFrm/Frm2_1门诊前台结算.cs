/*
 * Settles an outpatient prescription with medical insurance from a modal form. The constructor
 * binds the prescription rows to the grid, fills three combo boxes from the local code table
 * GZ_YBDMB, and creates the HisClass used by the card, query and settlement buttons. Reading a
 * card feeds the person query, which fills the ID number, name and summary. Settlement passes
 * those fields, the chosen codes, the diagnosis, the operator from ZnIgdjm.ini, the header row and
 * the bound rows to Ybjs. Only a non-null result sets _decYbjz and closes the form with OK, so the
 * caller should read _decYbjz only then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CynoBex.MyClass;
using Ipublic.Imz;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace CynoBex.MyFrm
{
    /// <summary>
    /// 门诊前台结算：读卡查询参保人员，医保登记、明细上传、结算
    /// </summary>
    public partial class Frm2_1门诊前台结算 : Form
    {
        /// <summary>
        /// 医保支付金额
        /// </summary>
        public decimal _decYbjz = 0;

        private DataRow _drGrid;
        private DataTable _dtCfq;
        private HisClass _hisClass;

        public Frm2_1门诊前台结算(DataRow drCfmxbx, DataTable dtCfq)
        {
            InitializeComponent();
            _drGrid = drCfmxbx;
            _dtCfq = FrmMzClass.DataRefresh(myC1FlexGrid1, dtCfq, "医保");
            T姓名.Text = drCfmxbx["CF_XM"].ToString().Trim();
            // 医保代码表（下载代码）中的 编码.名称
            C医疗类别.Items.AddRange(GetDm("AKA130"));
            C病种.Items.AddRange(GetDm("AAZ149"));
            C结算类型.Items.AddRange(GetDm("AKA028"));
            if (C医疗类别.Items.Count > 0) C医疗类别.SelectedIndex = 0;
            if (C结算类型.Items.Count > 0) C结算类型.SelectedIndex = 0;
            _hisClass = new HisClass(3);
        }

        /// <summary>
        /// Returns each row of the given code type as "AAA102.AAA103", trimmed and ordered by
        /// AAA102, so code A with name B reads "A.B". With no rows the array is empty, which is why
        /// the constructor checks Items.Count before it selects anything.
        /// </summary>
        private static object[] GetDm(string aaa100)
        {
            DataTable dt = RunSqlCommon.GetDataTableSql("SELECT AAA102,AAA103 FROM GZ_YBDMB WHERE AAA100=@lx ORDER BY AAA102",
                new Dictionary<string, object> { { "@lx", aaa100 } });
            List<object> list = new List<object>();
            foreach (DataRow dr in dt.Rows)
                list.Add(dr["AAA102"].ToString().Trim() + "." + dr["AAA103"].ToString().Trim());
            return list.ToArray();
        }

        private void B读卡_Click(object sender, EventArgs e)
        {
            string aaz500 = _hisClass.ReadCar();
            if (!string.IsNullOrEmpty(aaz500))
            {
                T社保号.Text = aaz500;
                B查询_Click(sender, e);
            }
        }

        private void B查询_Click(object sender, EventArgs e)
        {
            Dictionary<string, object> dict = _hisClass.QueryGrxx(T社保号.Text, T身份证号.Text);
            if (dict != null)
            {
                T身份证号.Text = dict["aac002"].ToString();
                T姓名.Text = dict["aac003"].ToString();
                T人员信息.Text = string.Format("性别：{0}　年龄：{1}　账户余额：{2}", dict["aac004_mc"], dict["akc023"], dict["akc087"]);
            }
        }

        private void B结算_Click(object sender, EventArgs e)
        {
            Dictionary<string, object> dict = _hisClass.Ybjs(T身份证号.Text.Trim(), T社保号.Text.Trim(), C医疗类别.Text,
                ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czybm"), ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czyxm"),
                T诊断编码.Text.Trim(), T诊断名称.Text.Trim(), C病种.Text, T付费方式.Text.Trim(), C结算类型.Text, _drGrid, _dtCfq);
            if (dict != null)
            {
                _decYbjz = ZnGeneral.GetValueDecimal(dict["aka151"]);
                string.Format("结算成功！\r\n总金额：{0}\r\n医保支付：{1}（个人账户：{2}）\r\n现金支付：{3}", dict["akc227"], dict["aka151"], dict["bkc040"], dict["bkc041"]).JbMess();
                DialogResult = DialogResult.OK;
            }
        }

        private void B退出_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
