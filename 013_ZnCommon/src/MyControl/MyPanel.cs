using System.Windows.Forms;

namespace ZnCommon.MyControl
{
    /// <summary>程序通用面板。</summary>
    public class MyPanel : Panel
    {
    }
}
