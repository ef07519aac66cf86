/*
 * Header of an inpatient detail upload: login fields, hospital and patient identity, the
 * inpatientSn of the registration, and the ZyCfqMxModel lines in InpatientDetailList.
 */
using System.Collections.Generic;

namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院明细上传：主单，各字段为 Base64 文本
    /// </summary>
    public class ZyCfqZbModel
    {
        public string userName { get; set; }
        public string userPwd { get; set; }
        public string centerNo { get; set; }
        public string hospCode { get; set; }
        public string doctor { get; set; }
        public string bookNo { get; set; }
        public string name { get; set; }
        public string familyNo { get; set; }
        public string memberNo { get; set; }
        public string inpatientSn { get; set; }
        /// <summary>
        /// A string like every other header member, not an int.
        /// </summary>
        public string rows { get; set; }
        public List<ZyCfqMxModel> InpatientDetailList { get; set; }
    }
}
