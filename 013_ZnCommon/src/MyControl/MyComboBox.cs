using System.Windows.Forms;

namespace ZnCommon.MyControl
{
    /// <summary>程序通用下拉框。</summary>
    public class MyComboBox : ComboBox
    {
    }
}
