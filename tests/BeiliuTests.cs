using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ipublic.Ifrm;
using Ipublic.Izy;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using ZnCommon.MyControl;
using ZnCommon.MyDataConnection;
using ZnybInhWelroFen.MyClass;
using ZnybInhWelroFen.MyFrm;

namespace Znyb.Tests
{
    public class BeiliuTests
    {
        public BeiliuTests() => Db.Reset();

        private static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Single();

        [Fact]
        public void Menu_EveryItemOpensWhatItNames()
        {
            ToolStripDropDownButton tsddb = new ToolStripDropDownButton();
            MenuClass.Add(tsddb, new Form[0], new DockPanel());
            ToolStripItem[] items = tsddb.DropDownItems.OfType<ToolStripMenuItem>().ToArray();
            Assert.Equal(new[] { "查询参保人信息", "医保收费项目对码", "农合接口下载", "新农合结算查询" }, items.Select(i => i.Text));

            Form asked = null;
            Ui.Run(() => items[0].PerformClick(), f => { asked = f; Ui.Close(f); });
            Assert.IsType<Frm查询参保人信息>(asked);
            items[1].PerformClick();
            Open<Frm药品对码>().Close();
            // "农合接口下载" builds the co-op's client from the WSDL that nhWebService points at
            string dll = System.IO.Path.Combine(ZnCommon.ZnClass.ZnReadWriteIniFile.AppPath, "NhWebService.dll");
            System.IO.File.Delete(dll);
            using (new Znyb.Stubs.NhWebService(8618))
                Ui.Run(() => items[2].PerformClick());
            Assert.Equal("农合接口下载成功！", Ui.Messages.Single());
            Assert.True(System.IO.File.Exists(dll));
            items[3].PerformClick();
            Open<Frm_PublicHis结算查询>().Close();
            MenuClass.InZy();
            Open<Frm_public住院医保结算管理系统>().Close();
        }

        private static void Fill(Form f, string hbh)
        {
            string[] values = { hbh, "李四", "男", "40", "北流市民安镇", "已参合" };
            MyTextBox[] boxes = Ui.All(f).OfType<MyTextBox>().ToArray();
            for (int i = 0; i < boxes.Length; i++) boxes[i].Text = values[i];
        }

        [Fact]
        public void PersonQuery_HandsBackTheEnteredCertificateOrNothing()
        {
            Frm查询参保人信息 form = new Frm查询参保人信息();
            form.Show();
            Fill(form, " ");
            Ui.Run(() => Ui.Press(form, "B确定"));
            Assert.Equal("请输入合作医疗证号！", Ui.Messages.Single());
            Assert.Null(form._dict);

            Fill(form, " H001 ");
            Ui.Press(form, "B确定");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new Dictionary<string, string> { { "hbh", "H001" }, { "brxm", "李四" }, { "xb", "男" }, { "brnl", "40" }, { "dzbm", "北流市民安镇" }, { "cbzt", "已参合" } }, form._dict);
            form.Close();
        }

        [Fact]
        public void Settlement_ShowsTheChargesWithCoopCodesAndThePersonAndSettlesNothing()
        {
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_YPBM", "NH-A01");
            DataTable cfq = MySql.GetDataTable("*", "CF_CFQX", "1=2");
            cfq.Rows.Add(cfq.NewRow());
            cfq.Rows[0]["XMBM"] = "A01";
            cfq.Rows[0]["XY_SE"] = 8.5m;
            Frm广西北流新农合门诊结算 form = new Frm广西北流新农合门诊结算(null, cfq);
            form.Show();
            MyC1FlexGrid grid = (MyC1FlexGrid)Ui.Field(form, "myC1FlexGrid1");
            Assert.Equal("NH-A01", ((DataRowView)((BindingSource)grid.DataSource)[0])["YPMC"]);
            Assert.Equal(8.5m, Ui.Hj(grid, "金额"));

            Ui.Run(() => Ui.Press(form, "B查询人员"), f => { Fill(f, "H001"); Ui.Press(f, "B确定"); });
            Assert.Equal("李四", ((TextBox)Ui.Field(form, "Tbrxm")).Text);
            Ui.Run(() => Ui.Press(form, "B查询人员"));
            Assert.Equal("", ((TextBox)Ui.Field(form, "Tbrxm")).Text);
            Assert.Equal(0m, form._decYbjz);
            form.Close();
        }
    }
}
