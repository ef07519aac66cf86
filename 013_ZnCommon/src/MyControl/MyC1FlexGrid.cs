using System;
using System.Collections;
using System.Collections.Generic;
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

        /// <summary>合计行显示的文字（未合计时为空）。</summary>
        public string HjText => HjLabel == null ? "" : HjLabel.Text;

        /// <summary>最近一次合计的结果：字段名（不分大小写）→ 合计值。</summary>
        public IReadOnlyDictionary<string, decimal> Hj => HjValues;

        internal Dictionary<string, decimal> HjValues = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);

        /// <summary>显示合计行的标签，停靠在表格下方。</summary>
        internal Label HjLabel;
    }
}
