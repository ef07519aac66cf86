/*
 * Holds the same three decimal amounts as clinicCalculateModel, but for an inpatient calculation.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院补偿试算结果
    /// </summary>
    public class inpatientCalculateModel
    {
        public decimal totalCosts { get; set; }
        public decimal enableMoney { get; set; }
        public decimal calculateMoney { get; set; }
    }
}
