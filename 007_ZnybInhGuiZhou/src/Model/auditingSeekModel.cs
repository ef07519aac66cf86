namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 审核信息：State 审核状态，reason 说明
    /// </summary>
    public class auditingSeekModel
    {
        public string State { get; set; }
        public string reason { get; set; }
    }
}
