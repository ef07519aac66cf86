using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;

namespace ZnybInhWelroFen.MyFrm
{
    /// <summary>
    /// 参合人员信息：农合接口没有人员查询，按合作医疗证录入
    /// </summary>
    public partial class Frm查询参保人信息 : Form
    {
        /// <summary>
        /// 确定后的人员信息，键为各文本框名去掉首字母（hbh、brxm、xb、brnl、dzbm、cbzt）；未确定为 null
        /// </summary>
        public Dictionary<string, string> _dict;

        public Frm查询参保人信息()
        {
            InitializeComponent();
        }

        private void B确定_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (Control control in groupBox1.Controls)
            {
                MyTextBox text = control as MyTextBox;
                if (text != null)
                {
                    dict.Add(text.Name.Substring(1), text.Text.Trim());
                }
            }
            if (dict["hbh"] == "")
            {
                ZnGeneral.JbMess("请输入合作医疗证号！");
                return;
            }
            _dict = dict;
            DialogResult = DialogResult.OK;
        }

        private void B取消_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
