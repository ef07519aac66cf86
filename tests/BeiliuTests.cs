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
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from an empty database.
        /// </summary>
        public BeiliuTests() => Db.Reset();

        /// <summary>
        /// Single throws unless exactly one form of that type is open, so each opened form must be
        /// closed before the next check.
        /// </summary>
        private static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Single();

        [Fact]
        public void Menu_EveryItemOpensWhatItNames()
        {
            ToolStripDropDownButton tsddb = new ToolStripDropDownButton();
            MenuClass.Add(tsddb, new Form[0], new DockPanel());
            ToolStripItem[] items = tsddb.DropDownItems.OfType<ToolStripMenuItem>().ToArray();
            Assert.Equal(new[] { "查询参保人信息", "医保收费项目对码", "农合接口下载", "新农合结算查询" }, items.Select(i => i.Text));

            Form asked = null;
            // The first item opens a modal dialog; the handler keeps it for the type check and
            // closes it so the click can return.
            Ui.Run(() => items[0].PerformClick(), f => { asked = f; Ui.Close(f); });
            Assert.IsType<Frm查询参保人信息>(asked);
            items[1].PerformClick();
            Open<Frm药品对码>().Close();
            // "农合接口下载" builds the co-op's client from the WSDL that nhWebService points at
            string dll = System.IO.Path.Combine(ZnCommon.ZnClass.ZnReadWriteIniFile.AppPath, "NhWebService.dll");
            // With the client deleted, the success message and the file's return show that this
            // click built it again.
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

        /// <summary>The co-op stand-in on the address of ZnIgdjm.ini with H001 on record, and its client built as 农合接口下载 builds it.</summary>
        internal static Znyb.Stubs.NhWebService Service()
        {
            // One header line and one tab-separated row, so the service knows H001 and no other
            // certificate number.
            System.IO.File.WriteAllText(System.IO.Path.Combine(ZnCommon.ZnClass.ZnReadWriteIniFile.AppPath, "nhWebService.txt"),
                "hbh\tbrxm\txb\tbrnl\tdzbm\tcbzt\nH001\t李四\t男\t40\t北流市民安镇\t已参合\n", System.Text.Encoding.UTF8);
            Znyb.Stubs.NhWebService ws = new Znyb.Stubs.NhWebService(8618);
            // Builds the client as the 农合接口下载 item does; the caller disposes of the returned
            // service when done.
            Ui.Run(ZnybInterface.MainClass.InterfaceType.DownWebService);
            return ws;
        }

        /// <summary>Types the certificate number into the person query and presses 确定.</summary>
        internal static void Ask(Form f, string hbh)
        {
            ((TextBox)Ui.Field(f, "Thbh")).Text = hbh;
            Ui.Press(f, "B确定");
        }

        [Fact]
        public void PersonQuery_ShowsThePersonTheCoopServiceKnowsAndHandsItOnAtTheNextConfirm()
        {
            System.IO.File.Delete(System.IO.Path.Combine(ZnCommon.ZnClass.ZnReadWriteIniFile.AppPath, "NhWebService.dll"));
            Frm查询参保人信息 form = new Frm查询参保人信息();
            form.Show();
            Ui.Run(() => Ask(form, "H001"));
            // With no client built, the lookup only asks for the download.
            Assert.Equal("请先进行农合接口下载！", Ui.Messages.Single());
            using (Service())
            {
                // The padded number still finds H001, so the lookup trims the input.
                Ui.Run(() => Ask(form, " H001 "));
                Assert.Empty(Ui.Messages);
                Assert.Equal(new[] { "H001", "李四", "男", "40", "北流市民安镇", "已参合" }, Ui.All(form).OfType<MyTextBox>().Select(t => t.Text));
                foreach (string[] r in new[] { new[] { " ", "请输入合作医疗证号！" }, new[] { "H002", "没有合作医疗证号为 H002 的参合人员！" } })
                {
                    // Each bad input is tried by Ask and then by a second press, so its message is
                    // expected twice and nothing is kept.
                    Ui.Run(() => { Ask(form, r[0]); Ui.Press(form, "B确定"); });
                    Assert.Equal(new[] { r[1], r[1] }, Ui.Messages);
                    Assert.Null(form._dict);
                }
                Assert.Equal("", ((TextBox)Ui.Field(form, "Tbrxm")).Text);
                // The first press shows H001 again; the second, on the same number, confirms and
                // closes the form with OK.
                Ask(form, "H001");
                Ask(form, "H001");
            }
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new Dictionary<string, string> { { "hbh", "H001" }, { "brxm", "李四" }, { "xb", "男" }, { "brnl", "40" }, { "dzbm", "北流市民安镇" }, { "cbzt", "已参合" } }, form._dict);
            form.Close();
        }

        [Fact]
        public void Settlement_ShowsTheChargesWithCoopCodesAndThePersonAndSettlesNothing()
        {
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_YPBM", "NH-A01");
            // The condition 1=2 returns no rows, only the table's columns, so the charge list
            // holds just the row added below.
            DataTable cfq = MySql.GetDataTable("*", "CF_CFQX", "1=2");
            cfq.Rows.Add(cfq.NewRow());
            cfq.Rows[0]["XMBM"] = "A01";
            cfq.Rows[0]["XY_SE"] = 8.5m;
            Frm广西北流新农合门诊结算 form = new Frm广西北流新农合门诊结算(null, cfq);
            form.Show();
            MyC1FlexGrid grid = (MyC1FlexGrid)Ui.Field(form, "myC1FlexGrid1");
            Assert.Equal("NH-A01", ((DataRowView)((BindingSource)grid.DataSource)[0])["YPMC"]);
            Assert.Equal(8.5m, Ui.Hj(grid, "金额"));

            using (Service())
                Ui.Run(() => Ui.Press(form, "B查询人员"), f => { Ask(f, "H001"); Ask(f, "H001"); });
            Assert.Equal("李四", ((TextBox)Ui.Field(form, "Tbrxm")).Text);
            // Without the service the second query finds no one and clears the name, and no fund
            // share was ever worked out.
            Ui.Run(() => Ui.Press(form, "B查询人员"));
            Assert.Equal("", ((TextBox)Ui.Field(form, "Tbrxm")).Text);
            Assert.Equal(0m, form._decYbjz);
            form.Close();
        }
    }
}
