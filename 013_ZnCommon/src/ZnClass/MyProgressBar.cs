/*
 * A small modeless progress window driven entirely by PtValue: the first call below 100 shows it,
 * every call pumps pending messages so it can repaint during long work on the UI thread, and a
 * value of 100 or more closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZnCommon.ZnClass
{
    /// <summary>
    /// 进度窗口：第一次设值时显示，到 100 时关闭
    /// </summary>
    public class MyProgressBar : Form
    {
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Fill };

        public MyProgressBar()
        {
            Text = "请稍候...";
            ClientSize = new Size(360, 30);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(_bar);
        }
        public void PtValue(int value)
        {
            // Clamps the value to the bar's 0–100 range; for example, -5 shows 0 and 130 shows 100
            // (130 then also closes the window).
            _bar.Value = value < 0 ? 0 : value > 100 ? 100 : value;
            if (value >= 100)
            {
                // A shown modeless form is disposed when it closes, so another run needs a new
                // instance.
                Close();
                return;
            }
            if (!Visible) Show();
            Application.DoEvents();
        }
    }
}
