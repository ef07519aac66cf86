namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 离院登记备案结果：State 为 1 成功
    /// </summary>
    public class inUpAuditModel
    {
        public string State { get; set; }
        public string reason { get; set; }
    }
}
