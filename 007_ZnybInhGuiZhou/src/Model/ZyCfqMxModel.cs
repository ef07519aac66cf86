/*
 * One inpatient fee line, carried in ZyCfqZbModel.InpatientDetailList; every member is a string,
 * including price, quantity and useDate.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院明细上传：明细，各字段为 Base64 文本
    /// </summary>
    public class ZyCfqMxModel
    {
        /// <summary>
        /// The same field name appears on ZyCfqRunMxModel, the per-line result type.
        /// </summary>
        public string hisDetailCode { get; set; }
        public string hisMedicineCode { get; set; }
        public string medicineCode { get; set; }
        public string medicineName { get; set; }
        public string spec { get; set; }
        public string conf { get; set; }
        public string unit { get; set; }
        public string price { get; set; }
        public string quantity { get; set; }
        public string useDate { get; set; }
        public string recipeID { get; set; }
    }
}
