namespace ZnIGzXnh.Model
{
    /// <summary>
    /// 对照查询结果：CheckState 为 1 已对照
    /// </summary>
    public class matchSeekModel
    {
        public string CheckState { get; set; }
        public string reason { get; set; }
    }
}
