/*
 * One per-line result held in ZyCfqRunZbModel.InpatientDetailResultList; ratio, money and the
 * success flag are all strings, so callers must parse them.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 住院明细上传结果：每条明细
    /// </summary>
    public class ZyCfqRunMxModel
    {
        public string hisDetailCode { get; set; }
        public string detailNo { get; set; }
        public string enableRatio { get; set; }
        public string enableMoney { get; set; }
        public string essentialMedicine { get; set; }
        public string chineseMedicine { get; set; }
        public string success { get; set; }
        public string message { get; set; }
    }
}
