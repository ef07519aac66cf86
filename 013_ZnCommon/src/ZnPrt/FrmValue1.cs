/*
 * A fixed-size modal dialog that asks for one line of text. The caller shows it with ShowDialog,
 * checks DialogResult and reads RunStr. AcceptButton and CancelButton let Enter and Esc choose OK
 * or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZnCommon.ZnPrt.Frm
{
    /// <summary>
    /// 录入一个值：提示文字、输入框、确定/取消。确定后 RunStr 为录入的文字。
    /// </summary>
    public class FrmValue1 : Form
    {
        private readonly TextBox _text = new TextBox();
        public string RunStr { get; private set; }

        /// <param name="prompt">提示</param>
        /// <param name="type">值类型，"str" 为文字</param>
        /// <param name="value">初始值</param>
        /// <param name="maxLength">最大长度，0 不限</param>
        public FrmValue1(string prompt, string type, string value, int maxLength)
        {
            Text = "录入";
            ClientSize = new Size(320, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true });
            _text.SetBounds(12, 36, 296, 23);
            _text.Text = value;
            // With a maxLength of 0 or less, the TextBox keeps its own default limit.
            if (maxLength > 0) _text.MaxLength = maxLength;
            Controls.Add(_text);
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(152, 72) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(233, 72) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            // RunStr is filled on every close, including Cancel and the close box, so only
            // DialogResult tells whether the user confirmed.
            FormClosing += (s, e) => RunStr = _text.Text;
        }
    }
}
