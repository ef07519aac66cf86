namespace ZnybInterface.MainFrm
{
    /// <summary>
    /// 药品对码（共用窗体，此处只有构造函数）
    /// </summary>
    public class Frm药品对码 : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        public Frm药品对码(string table, string code, string name, string py, int i, bool b)
        {
            Text = "药品对码";
        }
    }
}
