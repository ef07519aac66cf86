/*
 * Shows how many fee-detail rows were left unsent and returns false; nothing is sent.
 */
using System.Data;
using ZnCommon.ZnClass;

namespace LanbeTia.MyClass
{
    public class HisClass
    {
        /// <summary>
        /// 住院费用明细上传（1103）：没有接口，不上传，返回 false
        /// </summary>
        public static bool Run1103(DataRow drGrid, DataTable dt)
        {
            ZnGeneral.JbMess(string.Format("未接入河北衡水医保接口，{0} 条费用明细未上传！", dt.Rows.Count));
            return false;
        }
    }
}
