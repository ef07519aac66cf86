/*
 * Registration lookup result in which every member is a string, including inpatientSn, familySysno
 * and memberSysno.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院登记信息
    /// </summary>
    public class inpatientRegisterSeekModel
    {
        public string inpatientSn { get; set; }
        public string familySysno { get; set; }
        public string memberSysno { get; set; }
        public string memberName { get; set; }
        public string icdAllNo { get; set; }
        public string officeDate { get; set; }
    }
}
