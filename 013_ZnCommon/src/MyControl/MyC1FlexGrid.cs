using System.Collections;
using System.Windows.Forms;

namespace ZnCommon.MyControl
{
    /// <summary>
    /// 程序通用表格：C1FlexGrid 加上合计行（见 MyC1GridClass.AddRowHj）。
    /// </summary>
    public class MyC1FlexGrid : C1.Win.C1FlexGrid.C1FlexGrid
    {
        /// <summary>列的下拉项表，设计器置为 null。</summary>
        public Hashtable HsComboBox { get; set; }

        /// <summary>显示合计行的标签，停靠在表格下方。</summary>
        internal Label HjLabel;
    }
}
