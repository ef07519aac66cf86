using System.Windows.Forms;

namespace ZnCommon.MyControl
{
    /// <summary>程序通用文本框。</summary>
    public class MyTextBox : TextBox
    {
    }
}
