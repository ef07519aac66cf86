/*
 * Besides sign, it carries memberName, hospCode, officeDate and icdAllNo, all as strings.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 病人是否住院：sign 为 0 未住院，否则为在院的登记
    /// </summary>
    public class getInIpatientModel
    {
        public string sign { get; set; }
        public string memberName { get; set; }
        public string hospCode { get; set; }
        public string officeDate { get; set; }
        public string icdAllNo { get; set; }
    }
}
