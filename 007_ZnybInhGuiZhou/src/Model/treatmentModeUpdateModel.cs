/*
 * One treatment mode, given by code and name, with its diseases in diseaseList as diseaseListModel
 * items.
 */
using System.Collections.Generic;

namespace ZnIGzXnh.Model
{
    /// <summary>
    /// 治疗方式及其疾病
    /// </summary>
    public class treatmentModeUpdateModel
    {
        public string code { get; set; }
        public string name { get; set; }
        public List<diseaseListModel> diseaseList { get; set; }
    }
}
