/*
 * Amounts returned by GzXnhClass.clinicCalculate; the outpatient form keeps calculateMoney as the
 * compensation.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 门诊补偿试算结果
    /// </summary>
    public class clinicCalculateModel
    {
        public decimal totalCosts { get; set; }
        public decimal enableMoney { get; set; }
        public decimal calculateMoney { get; set; }
    }
}
