/*
 * Runs the Hengshui fee-upload form on one inpatient row (ID 5) with two prescription lines under
 * glid 5, of which only A01 has a YP_YPBM code. After the unsent-upload click is confirmed with
 * Yes, the expected text names both lines as not uploaded and the button stays enabled. The table
 * left in form.Tag then feeds MyClass.UpScCfq, and GetCbryxx is expected to return null with a
 * warning.
 */
using System.Data;
using System.Linq;
using LanbeTia.MyClass;
using Xunit;
using Frm6_3住院费用上传 = LanbeTia.MyFrm.Frm6_3住院费用上传;

namespace Znyb.Tests
{
    /// <summary>Hebei Hengshui: the program names no insurer interface, so the upload stops at Run1103.</summary>
    public class HengshuiTests
    {
        public HengshuiTests() => Db.Reset();

        [Fact]
        public void FeeUpload_BuildsTheRowsAndStopsAtRun1103()
        {
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_YPBM", "YB-A01");
            Db.Add("zy_cfq", "glid", 5, "XMBM", "A01", "XY_YM", "阿莫西林", "XY_SE", 12m);
            Db.Add("zy_cfq", "glid", 5, "XMBM", "B02", "XY_YM", "注射费", "XY_SE", 8m);
            DataTable fz = new DataTable();
            foreach (string c in new[] { "ID", "ZY_ZYH", "XX_XM", "XX_XB", "XX_NL", "XX_ZYH", "XX_CYKB", "XX_CWH", "ZZYS" }) fz.Columns.Add(c);
            fz.Columns.Add("zy_yyje", typeof(decimal));
            DataRow grid = fz.Rows.Add("5", "Z5", "王五", "男", "50", "Z5", "外科", "3", "李医生", 20m);
            Frm6_3住院费用上传 form = new Frm6_3住院费用上传(grid);
            form.Show();
            Ui.Run(() => form.B未上传费用上传.PerformClick(), Ui.Click("Yes"));
            Assert.Equal("未接入河北衡水医保接口，2 条费用明细未上传！", Ui.Messages.Last());
            Assert.True(form.B未上传费用上传.Enabled);

            DataRow sc = MyClass.GetScCfq().NewRow();
            MyClass.UpScCfq(ref sc, ((DataTable)form.Tag).Rows[0], grid, 0);
            // Expected leading fields: 1, the inpatient number Z5, "1", the charge code A01, its
            // mapped code YB-A01 and the item name.
            Assert.Equal(new object[] { 1, "Z5", "1", "A01", "YB-A01", "阿莫西林" }, sc.ItemArray.Take(6));
            form.Close();

            Ui.Run(() => Assert.Null(MyClass.GetCbryxx()));
            Assert.Equal("未接入河北衡水医保接口，不能读取参保人员信息！", Ui.Messages.Single());
        }
    }
}
