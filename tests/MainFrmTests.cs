/*
 * Tests two forms from ZnybInterface.MainFrm. The catalogue download form is given a table, a
 * filter and a DownLoad delegate; pressing download passes the delegate the table and the type
 * label. What the delegate leaves decides whether the filtered rows are replaced, left alone or
 * read again. The drug mapping form pairs a hospital charge item with a GZ_YBXM entry, which
 * YbZyClass.GetZyMxCl then reports as the charge's YPMC.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZnCommon.MyDataConnection;
using ZnybInterface.MainClass;
using ZnybInterface.MainFrm;
using ZnZygl.Cls;

namespace Znyb.Tests
{
    public class MainFrmTests
    {
        public MainFrmTests() => Db.Reset();

        private static DataTable Shown(Form form) => (DataTable)Ui.All(form).OfType<DataGridView>().First().DataSource;

        [Fact]
        public void Download_ReplacesTheFilteredRowsWithWhatTheLoaderLeaves()
        {
            Db.Add("GZ_YBXM", "YKA002", "OLD", "YKA096_LX", "药品");
            Db.Add("GZ_YBXM", "YKA002", "ZL1", "YKA096_LX", "诊疗");
            string lbSeen = null;
            DownLoad loader = (ref DataTable dt, string lb) =>
            {
                lbSeen = lb;
                dt.Rows.Add(dt.NewRow());
                dt.Rows[0]["YKA002"] = "NEW";
                dt.Rows[0]["YKA096_LX"] = lb;
            };
            Frm医保信息下载 form = new Frm医保信息下载("药品目录下载", "GZ_YBXM", "YKA096_LX='药品'", loader, "药品");
            LoadMenu.LoadDockForm(form, "药品目录下载");
            Assert.Equal("OLD", Shown(form).Rows.Cast<DataRow>().Single()["YKA002"]);
            Ui.Run(() => Ui.Press(form, "B下载"));
            Assert.Equal("下载完成：1 条", Ui.Messages.Single());
            Assert.Equal("药品", lbSeen);
            Assert.Equal("NEW", Shown(form).Rows.Cast<DataRow>().Single()["YKA002"]);
            // The OLD 药品 row is replaced by NEW, while the 诊疗 row outside the filter stays, so the
            // table still holds two rows.
            Assert.Equal(2, MySql.GetDataTable("GZ_YBXM").Rows.Count);

            // a loader that brings nothing (declined, or refused by the centre) leaves the rows as they were
            Frm医保信息下载 none = new Frm医保信息下载("x", "GZ_YBXM", "1=1", (ref DataTable dt, string lb) => { }, "");
            none.Show();
            Ui.Run(() => Ui.Press(none, "B下载"));
            Assert.Empty(Ui.Messages);
            Assert.Equal(2, Shown(none).Rows.Count);
            none.Close();

            // a loader that saved by itself hands back null: the list is read again
            Frm医保信息下载 again = new Frm医保信息下载("x", "GZ_YBXM", "1=1", (ref DataTable dt, string lb) => { Db.Add("GZ_YBXM", "YKA002", "SELF"); dt = null; }, "");
            LoadMenu.LoadDockForm(again, "药品目录下载");
            // While the first form with the same title is still open, the new one is expected to
            // be disposed by LoadDockForm; a fresh instance loads once that form is closed.
            Assert.True(again.IsDisposed);
            form.Close();
            again = new Frm医保信息下载("x", "GZ_YBXM", "1=1", (ref DataTable dt, string lb) => { Db.Add("GZ_YBXM", "YKA002", "SELF"); dt = null; }, "");
            LoadMenu.LoadDockForm(again, "药品目录下载");
            Ui.Run(() => Ui.Press(again, "B下载"));
            Assert.Empty(Ui.Messages);
            // The delegate's own SELF row and a null table lead to a re-read: 2 + 1 = 3 rows, with
            // no message.
            Assert.Equal(3, Shown(again).Rows.Count);
            again.Close();
        }

        [Fact]
        public void DrugMapping_GivesTheChargeItsInsuranceCode()
        {
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_MC", "阿莫西林");
            Db.Add("GZ_MZXMDMB", "YP_XMBM", "B02", "YP_MC", "血常规", "YP_YPBM", "ZL9");
            Db.Add("GZ_YBXM", "yka002", "YB100", "yka003", "阿莫西林胶囊", "yka389", "AMXLJN");
            Db.Add("GZ_YBXM", "yka002", "YB200", "yka003", "阿司匹林", "yka389", "ASPL");
            // B02 already carries YP_YPBM ZL9, and only A01 is expected on the item side.
            Frm药品对码 form = new Frm药品对码("GZ_YBXM", "yka002", "yka003", "yka389", 2, true);
            form.Show();
            BindingSource xm = (BindingSource)Ui.Field(form, "_bsXm");
            BindingSource ml = (BindingSource)Ui.Field(form, "_bsMl");
            Assert.Equal(1, xm.Count);
            ((TextBox)Ui.Field(form, "T目录检索")).Text = "a";
            Assert.Equal(2, ml.Count);
            ((TextBox)Ui.Field(form, "T目录检索")).Text = "amx";
            Assert.Equal(1, ml.Count);
            Ui.Press(form, "B对码");

            DataTable cfq = MySql.GetDataTable("*", "zy_cfq", "1=2");
            cfq.Rows.Add(cfq.NewRow());
            cfq.Rows[0]["XMBM"] = "A01";
            // After mapping, A01's YPMC comes back as YB100; after the mapping is cancelled it is
            // an empty string.
            Assert.Equal("YB100", YbZyClass.GetZyMxCl(cfq, "医保").Rows[0]["YPMC"]);
            Ui.Press(form, "B取消对码");
            Assert.Equal("", YbZyClass.GetZyMxCl(cfq, "医保").Rows[0]["YPMC"]);
            form.Close();
        }
    }
}
