/*
 * One disease catalog row: icdAllno, icdName and inputcodePy, all strings.
 */
namespace ZnIGzXnh.Model
{
    /// <summary>
    /// 疾病目录（分页）
    /// </summary>
    public class updateDiseaseModel
    {
        public string icdAllno { get; set; }
        public string icdName { get; set; }
        public string inputcodePy { get; set; }
    }
}
