/*
 * Lets the operator enter a medical certificate number, either typed or read from the social
 * security card, together with a password. It queries the insurance centre and shows the returned
 * person record. The confirm button is enabled only after a query succeeds, and its DialogResult
 * OK closes the dialog. Callers read the filled _grxx after ShowDialog returns OK.
 */
using System;
using System.Text;
using System.Windows.Forms;
using hi.modMZ;
using ZnCommon.ZnClass;
using ZnybIybShenZhen.MyClass;
using ZnybInterface.MainClass;

namespace ZnybIybShenZhen.MyFrm
{
    /// <summary>
    /// 查询参保人信息：读卡（或输入医疗证号）和密码，向医保中心验证并显示参保人；确定后由 _grxx 取得
    /// </summary>
    public class Frm查询参保人信息 : Form
    {
        public GRXX _grxx;
        private readonly TextBox T医疗证号 = new TextBox { Width = 180 };
        private readonly TextBox T密码 = new TextBox { Width = 120, PasswordChar = '*' };
        private readonly TextBox T信息 = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };
        private readonly Button B读卡 = new Button { Text = "读卡" };
        private readonly Button B查询 = new Button { Text = "查询" };
        private readonly Button B确定 = new Button { Text = "确定", Enabled = false, DialogResult = DialogResult.OK };

        public Frm查询参保人信息()
        {
            Text = "查询参保人信息";
            Width = 720;
            Height = 320;
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.AddRange(new Control[] { new Label { Text = "医疗证号", AutoSize = true }, T医疗证号, B读卡,
                new Label { Text = "密码", AutoSize = true }, T密码, B查询, B确定 });
            // The fill text box is added before the top strip because WinForms docks the
            // last-added control first, so this order keeps the strip visible above the text.
            Controls.Add(T信息);
            Controls.Add(top);
            AcceptButton = B查询;
            B读卡.Click += B读卡_Click;
            B查询.Click += B查询_Click;
        }

        private void B读卡_Click(object sender, EventArgs e)
        {
            ReadCar.TSSCInfo info = new ReadCar.TSSCInfo();
            // A negative port result or a nonzero read result counts as failure, and the card is
            // not read at all when the port cannot be opened.
            if (ReadCar.IniPort(0) < 0 || ReadCar.rdInfo_SSCID(ref info) != 0)
            {
                ZnGeneral.JbMess("读卡失败，请检查读卡器和社保卡！");
                return;
            }
            // The card number arrives as a byte buffer decoded with the system default code page;
            // trailing NUL padding and spaces are stripped.
            T医疗证号.Text = Encoding.Default.GetString(info.SSCID).TrimEnd('\0').Trim();
            T密码.Focus();
        }

        private void B查询_Click(object sender, EventArgs e)
        {
            // Disabling confirm and clearing the text first means a failed query leaves neither
            // old details nor a way to confirm them.
            B确定.Enabled = false;
            T信息.Text = "";
            // The number is trimmed but the password is passed as typed; on false the click ends
            // with confirm still disabled.
            if (!HisClass.Mz_GetGRJBXX(T医疗证号.Text.Trim(), T密码.Text, ref _grxx)) return;
            T信息.Text = string.Format("医疗证号：{0}\r\n电脑号：{1}\r\n姓名：{2}\r\n性别：{3}\r\n出生日期：{4}\r\n身份证号：{5}\r\n参保类型：{6}\r\n个人账户余额：{7}",
                _grxx.YLZH, _grxx.DNH, MyPublic.ShortsToString(_grxx.XM), MyPublic.ShortsToString(_grxx.XB), _grxx.CSRQ,
                _grxx.SFZH, MyPublic.ShortsToString(_grxx.CBLX), _grxx.GRZHYE);
            B确定.Enabled = true;
        }
    }
}
