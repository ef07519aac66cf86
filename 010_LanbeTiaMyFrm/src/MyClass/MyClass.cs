/*
 * Supplies the layout and row filling for the inpatient fee upload table, plus a person lookup
 * that only shows a message and returns null.
 */
using System.Data;
using ZnCommon.ZnClass;

namespace LanbeTia.MyClass
{
    /// <summary>
    /// 河北衡水医保。程序中没有衡水医保接口的说明，这里只有调用者用到的成员：
    /// 上传行就是 HIS 的费用明细（加住院号和序号），读卡无从读起
    /// </summary>
    public class MyClass
    {
        /// <summary>
        /// Every name here must be a column of the detail row, since UpScCfq reads each one.
        /// </summary>
        private static readonly string[] _cfqItems = { "ID", "XMBM", "YPMC", "XY_YM", "XY_GG", "XY_DW", "XY_XDWL", "XY_SJ", "XY_SE", "ZY_ZXSJ" };

        /// <summary>
        /// 费用上传表：序号、住院号和 HIS 费用明细的列
        /// </summary>
        public static DataTable GetScCfq()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("XH", typeof(int));
            dt.Columns.Add("ZY_ZYH", typeof(string));
            foreach (string col in _cfqItems) dt.Columns.Add(col, typeof(string));
            return dt;
        }

        /// <summary>
        /// 第 i 条费用明细写入上传行
        /// </summary>
        public static void UpScCfq(ref DataRow drSc, DataRow drCfq, DataRow drGrid, int i)
        {
            // i is zero-based: the first detail, i = 0, gets XH 1.
            drSc["XH"] = i + 1;
            drSc["ZY_ZYH"] = drGrid["ZY_ZYH"];
            // Values are stored trimmed, as strings.
            foreach (string col in _cfqItems) drSc[col] = drCfq[col].GetValueString().Trim();
        }

        /// <summary>
        /// 读参保人员信息（AAC001、AKC020、AAC003、AAC006、AAC004、AAC002、AAB004、AKC021）：没有接口，返回 null
        /// </summary>
        public static DataRow GetCbryxx()
        {
            ZnGeneral.JbMess("未接入河北衡水医保接口，不能读取参保人员信息！");
            return null;
        }
    }
}
