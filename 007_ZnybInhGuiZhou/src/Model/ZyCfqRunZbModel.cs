/*
 * Summary result of an inpatient detail upload: header status plus one ZyCfqRunMxModel per line in
 * InpatientDetailResultList.
 */
using System.Collections.Generic;

namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院明细上传结果：success 为 1 全部成功
    /// </summary>
    public class ZyCfqRunZbModel
    {
        public string inpatientSn { get; set; }
        public string success { get; set; }
        public string message { get; set; }
        public List<ZyCfqRunMxModel> InpatientDetailResultList { get; set; }
    }
}
