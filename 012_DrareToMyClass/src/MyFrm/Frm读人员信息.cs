/*
 * Asks the insurance service for a person's record by personal number; the label says the number
 * may be left empty to read the card instead. A non-empty reply closes the dialog with OK and
 * stays in _strRun for the caller. An empty or null reply leaves the dialog open.
 */
using System;
using System.Windows.Forms;
using DrareTo.MyClass;

namespace DrareTo.MyFrm
{
    /// <summary>
    /// 读取参保人员信息(个人编号为空时读卡)
    /// </summary>
    public partial class Frm读人员信息 : Form
    {
        /// <summary>
        /// 医保返回字符串
        /// </summary>
        public string _strRun = string.Empty;

        public Frm读人员信息(string strGrbh)
        {
            InitializeComponent();
            this.T个人编号.Text = strGrbh;
        }

        private void B读取_Click(object sender, EventArgs e)
        {
            //医保服务调用(读取参保人员信息)
            string strGrbh = this.T个人编号.Text.Trim();
            _strRun = XtInterfacClass.Irun("AB31KC01", strGrbh, strGrbh);
            if (!string.IsNullOrEmpty(_strRun))
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void B取消_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
