/*
 * The inpatientSn name is also carried by ZyCfqZbModel and ZyCfqRunZbModel.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院登记返回的登记流水号
    /// </summary>
    public class inpatientRegisterModel
    {
        public string inpatientSn { get; set; }
    }
}
