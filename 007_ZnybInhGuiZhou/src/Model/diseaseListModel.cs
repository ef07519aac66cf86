/*
 * Element type of treatmentModeUpdateModel.diseaseList, declared in ZnIGzXnh.Model rather than
 * ZnybInhGuiZhou.Model.
 */
namespace ZnIGzXnh.Model
{
    /// <summary>
    /// 治疗方式下的疾病
    /// </summary>
    public class diseaseListModel
    {
        public string treatCode { get; set; }
        public string diseaseCode { get; set; }
        public string diseaseName { get; set; }
    }
}
