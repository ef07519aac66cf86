/*
 * Shows the 门诊 charge details from dtCfq in a grid and lets the user look up the 参合 person through
 * Frm查询参保人信息. The confirmed fields are then copied into this form's group box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ipublic.Imz;
using ZnybInhWelroFen.MyClass;

namespace ZnybInhWelroFen.MyFrm
{
    /// <summary>
    /// 门诊结算：显示参合人员和收费明细。农合接口没有门诊结算，补偿金额为 0
    /// </summary>
    public partial class Frm广西北流新农合门诊结算 : Form
    {
        /// <summary>
        /// 农合补偿金额
        /// </summary>
        public decimal _decYbjz;

        public Frm广西北流新农合门诊结算(DataRow drCfmxbx, DataTable dtCfq)
        {
            InitializeComponent();
            // The grid is filled once, at construction, from dtCfq with "农合" as the category.
            FrmMzClass.DataRefresh(myC1FlexGrid1, dtCfq, "农合");
        }

        private void B查询人员_Click(object sender, EventArgs e)
        {
            Frm查询参保人信息 f = new Frm查询参保人信息();
            f.ShowDialog();
            // _dict is read before Dispose. It stays null when the dialog was cancelled without a
            // confirmed lookup.
            PublicClass.SetGroupBoxValue(groupBox1, f._dict);
            // ShowDialog does not dispose the form on close, so it is disposed here.
            f.Dispose();
        }

        private void B退出_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
