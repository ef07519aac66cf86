using System.Windows.Forms;

namespace ZnCommon.MyControl
{
    /// <summary>程序通用按钮。</summary>
    public class MyButtonRzz : Button
    {
    }
}
