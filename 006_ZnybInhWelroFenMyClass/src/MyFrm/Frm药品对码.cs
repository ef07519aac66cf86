namespace ZnybInhWelroFen.MyFrm
{
    /// <summary>
    /// 农合收费项目对码：共用的对码窗体，对医保目录 GZ_YBXM（编码 yka002、名称 yka003、拼音 yka389）
    /// </summary>
    public class Frm药品对码 : ZnybInterface.MainFrm.Frm药品对码
    {
        public Frm药品对码() : base("GZ_YBXM", "yka002", "yka003", "yka389", 2, false)
        {
        }
    }
}
