/*
 * Looks up a 参合 person by 合作医疗证号 with a two-press confirm. The first 确定 with a new number calls
 * GetPerson through NhWebService.dll and fills the boxes. _hbh remembers which number the boxes
 * now show. A second 确定 with that same number gathers every box into _dict and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;
using ZnybInhWelroFen.MyClass;
using ZnybInterface.MainClass.WebService;

namespace ZnybInhWelroFen.MyFrm
{
    /// <summary>
    /// 参合人员信息：按合作医疗证号向农合接口（农合接口下载生成的 NhWebService.dll）查询并显示，再次确定后交回
    /// </summary>
    public partial class Frm查询参保人信息 : Form
    {
        /// <summary>
        /// 确定后的人员信息，键为各文本框名去掉首字母（hbh、brxm、xb、brnl、dzbm、cbzt）；未确定为 null
        /// </summary>
        public Dictionary<string, string> _dict;
        /// <summary>
        /// 框中所显示人员的合作医疗证号；未查到为 null
        /// </summary>
        private string _hbh;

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
                    // The key is the control name without its first letter, so "Tbrxm" gives
                    // "brxm".
                    dict.Add(text.Name.Substring(1), text.Text.Trim());
                }
            }
            if (dict["hbh"] == "")
            {
                ZnGeneral.JbMess("请输入合作医疗证号！");
                return;
            }
            // When no lookup has been done yet (_hbh null), or the number was edited since the
            // last lookup, a fresh query runs instead of accepting. For example, entering 123
            // queries first, and pressing again with 123 accepts.
            if (dict["hbh"] != _hbh)
            {
                string dll = Path.Combine(ZnReadWriteIniFile.AppPath, "NhWebService.dll");
                // The dll is produced by InterfaceType.DownWebService.
                if (!File.Exists(dll))
                {
                    ZnGeneral.JbMess("请先进行农合接口下载！");
                    return;
                }
                // 接口返回两行：列名|列名… 和 值|值…；查无此人为空
                string[] lines = ((string)MyLoadWebService.Run(dll, "NhWebService", "GetPerson", new object[] { dict["hbh"] })).Split('\n');
                // A result with fewer than two lines counts as not found. An empty string splits
                // to one element, so it also gives null.
                _hbh = lines.Length < 2 ? null : dict["hbh"];
                if (_hbh == null)
                    ZnGeneral.JbMess("没有合作医疗证号为 " + dict["hbh"] + " 的参合人员！");
                // Zip pairs names and values by position and stops at the shorter line, so
                // "hbh|brxm" over "1|A" gives {hbh:1, brxm:A}. On not found, only hbh is passed
                // back.
                PublicClass.SetGroupBoxValue(groupBox1, _hbh == null ? new Dictionary<string, string> { { "hbh", dict["hbh"] } }
                    : lines[0].Split('|').Zip(lines[1].Split('|'), (k, v) => new[] { k, v }).ToDictionary(x => x[0], x => x[1]));
                // Returning here makes the user check the looked-up values and press 确定 again.
                return;
            }
            _dict = dict;
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private void B取消_Click(object sender, EventArgs e)
        {
            // Cancelling leaves _dict null for the caller.
            DialogResult = DialogResult.Cancel;
        }
    }
}
