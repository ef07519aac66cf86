/*
 * The person fields are strings, while totalCosts and calculateMoney are decimals, like the
 * amounts in inpatientCalculateModel.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院待保存补偿信息
    /// </summary>
    public class zyjsgrcxModel
    {
        public string memberNo { get; set; }
        public string name { get; set; }
        public string bookNo { get; set; }
        public decimal totalCosts { get; set; }
        public decimal calculateMoney { get; set; }
    }
}
