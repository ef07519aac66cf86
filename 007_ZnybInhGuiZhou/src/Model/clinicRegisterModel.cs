/*
 * Holds one string, ClinicNo, with no other state or behavior.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 门诊登记返回的登记流水号
    /// </summary>
    public class clinicRegisterModel
    {
        public string ClinicNo { get; set; }
    }
}
