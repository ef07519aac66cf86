/*
 * Has the same sign and reason shape as runModel, but is a separate type.
 */
namespace ZnybInhGuiZhou.Model
{
    /// <summary>
    /// 离院登记结果
    /// </summary>
    public class leaveInpatientRegisterModel
    {
        public string sign { get; set; }
        public string reason { get; set; }
    }
}
