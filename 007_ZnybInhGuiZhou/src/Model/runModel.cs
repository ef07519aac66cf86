namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 操作结果：sign 为 1 成功，reason 为结果说明
    /// </summary>
    public class runModel
    {
        public string sign { get; set; }
        public string reason { get; set; }
    }
}
