/*
 * Runs the Shenzhen interface against a centre whose state sits in two text files beside the test
 * assembly: szssc.txt holds the card number, and shenzhen.txt holds tab-separated records whose
 * first field gives the kind. Tests open forms through the entries MenuClass.Add builds, find them
 * in Application.OpenForms, and check both the local tables and the records the calls leave in
 * shenzhen.txt, read back by Centre. Settle puts a settled prescription C1 in place for the
 * reconciliation, refund and cancel tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using hi.modMZ;
using Ipublic.Izy;
using Xunit;
using ZnCommon.MyDataConnection;
using ZnybIybShenZhen.MyClass;
using ZnybIybShenZhen.MyFrm;
using ZnybInterface.MainClass;
using ZnybInterface.MainFrm;

namespace Znyb.Tests
{
    public class ShenzhenTests
    {
        /// <summary>
        /// Directory of the test assembly, where both centre files are written.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(ShenzhenTests).Assembly.Location);

        /// <summary>The centre knows the hospital 4403000001 (the code in ZnIgdjm.ini), one person with 20 on the account, one item of each catalogue; the card Y001 is in the reader.</summary>
        public ShenzhenTests()
        {
            Db.Reset();
            // The files are rewritten for every test, so records added by an earlier test (FY,
            // YLJGYP and others) do not carry over.
            File.WriteAllText(Path.Combine(Dir, "szssc.txt"), "Y001\n");
            File.WriteAllLines(Path.Combine(Dir, "shenzhen.txt"), new[]
            {
                "JG\t4403000001\t深圳测试医院",
                "RY\t123\tY001\tD001\t张三\t男\t1980-01-01\t440301198001010011\t基本医疗保险一档\t20",
                "YP\tYP001\tB01\t\t阿莫西林胶囊\t\t\tAMXLJN",
                "ZL\tZL001\t检验\t血常规",
                "JB\tJ01\t霍乱",
            });
        }

        /// <summary>
        /// Splits every line on tabs and keeps the records whose first field equals kind, for
        /// example every RY line.
        /// </summary>
        private static List<string[]> Centre(string kind) =>
            File.ReadAllLines(Path.Combine(Dir, "shenzhen.txt")).Select(l => l.Split('\t')).Where(f => f[0] == kind).ToList();

        /// <summary>
        /// Builds the Shenzhen menu into a fresh drop-down button and returns the entry with that
        /// caption, so a test clicks it as a user would.
        /// </summary>
        private static ToolStripItem Item(string text)
        {
            ToolStripDropDownButton tsddb = new ToolStripDropDownButton();
            MenuClass.Add(tsddb, new Form[0], null);
            return tsddb.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        /// <summary>
        /// Throws unless exactly one open form of type T exists, which also catches a form left
        /// open by an earlier step.
        /// </summary>
        private static T Opened<T>() where T : Form => Application.OpenForms.OfType<T>().Single();

        /// <summary>A prescription of 2 × 15.5 of the drug A01 (mapped to YP001).</summary>
        private static DataTable Cfq()
        {
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_MC", "阿莫西林", "YP_YPBM", "YP001");
            DataTable dt = MySql.GetDataTable("*", "CF_CFQX", "1=2");
            dt.Rows.Add(dt.NewRow());
            foreach (var v in new Dictionary<string, object> { { "ID", 1 }, { "XMBM", "A01" }, { "XY_YM", "阿莫西林" }, { "XY_DW", "盒" }, { "XY_SJ", 15.5m }, { "XY_ZJL", 2m }, { "XY_SE", 31m } })
                dt.Rows[0][v.Key] = v.Value;
            return dt;
        }

        /// <summary>Prescription C1 settled at the centre and kept locally.</summary>
        private static void Settle()
        {
            // Registers visit C1 for card Y001, sends the fee table and confirms with the cash
            // total the centre returned, with no message expected. The YB_CQJSMAIN row then
            // records 31 as 11 in XJZF and 20 in TCZF, with CZ 0.
            MZJSJG jg = new MZJSJG();
            Ui.Run(() =>
            {
                HisClass.Mz_SaveMZDJ(new MZDJ { MZLSH = "C1", YLZH = "Y001" });
                HisClass.Mz_SaveMZFY("C1", "C1", FrmMzTable(), out jg);
                HisClass.Mz_MZZFQR("C1", "C1", jg.theMZZFJG.XJHJ);
            });
            Assert.Empty(Ui.Messages);
            Db.Add("YB_CQJSMAIN", "MZ", "mz", "JYLSH", "C1", "HISID", "C1", "SHBZSBH", "Y001", "XM", "张三", "YLLB", "门诊",
                "BCJSZJE", 31m, "XJZF", 11m, "TCZF", 20m, "ZXJSSJ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "CZ", 0);
        }

        /// <summary>
        /// The fee table sent to the centre: the Cfq prescription run through GetZyMxCl, which
        /// fills YPMC with the mapped code YP001.
        /// </summary>
        private static DataTable FrmMzTable() => ZnZygl.Cls.YbZyClass.GetZyMxCl(Cfq(), "医保");

        /// <summary>In the person dialog: read the card, give the password, ask the centre.</summary>
        private static void Card(Form f, string mm)
        {
            // Order matters: the card is read before the password is set and the query is sent.
            Ui.Press(f, "B读卡");
            ((TextBox)Ui.Field(f, "T密码")).Text = mm;
            Ui.Press(f, "B查询");
        }

        [Fact]
        public void PersonQuery_ReadsTheCardAndShowsThePerson()
        {
            string shown = null;
            // The callback works on the person dialog opened by the menu item, captures its info
            // text and closes it.
            Ui.Run(() => Item("获取人员基本信息").PerformClick(), f =>
            {
                Card(f, "123");
                shown = ((TextBox)Ui.Field(f, "T信息")).Text;
                Ui.Close(f);
            });
            Assert.Contains("医疗证号：Y001", shown);
            Assert.Contains("姓名：张三", shown);
            Assert.Contains("个人账户余额：20", shown);
        }

        [Fact]
        public void OutpatientSettlement_SettlesThePrescriptionAndKeepsTheLocalRecord()
        {
            DataRow cf = MySql.GetDataTable("*", "CF_CFMXBX", "1=2").NewRow();
            cf["CF_CFH"] = "C1";
            cf["CF_NL"] = "46";
            // The dialog opened by 读卡 reads the card, queries and confirms; settlement then asks
            // with the split 31 = 20 account + 11 cash. After Yes, _decYbjz holds 20, the form
            // ends with OK, and one YB_CQJSMAIN row is kept.
            Frm深圳市门诊医保结算 form = new Frm深圳市门诊医保结算(cf, Cfq());
            form.Show();
            Ui.Run(() => Ui.Press(form, "B读卡"), f => { Card(f, "123"); Ui.Press(f, "B确定"); });
            Ui.Run(() => Ui.Press(form, "B结算"), Ui.Click("Yes"));
            Assert.Equal("总金额：31\r\n个人账户：20\r\n现金：11\r\n\r\n确认结算吗?", Ui.Messages.Single());
            Assert.Equal(20m, form._decYbjz);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            DataRow dr = MySql.GetDataTable("YB_CQJSMAIN").Rows.Cast<DataRow>().Single();
            // CZ may come back as a long, so it is cast to int before the comparison.
            Assert.Equal(new object[] { "mz", "C1", "C1", "张三", "Y001", 31m, 20m, 11m, 0 },
                new[] { "MZ", "JYLSH", "HISID", "XM", "SHBZSBH", "BCJSZJE", "TCZF", "XJZF", "CZ" }.Select(c => dr[c] is long ? (int)(long)dr[c] : dr[c]));
            // The centre now holds one FY record with YP001 in its sixth field, and the RY balance
            // in the tenth field has gone from 20 to 0.
            Assert.Equal("YP001", Centre("FY").Single()[5]);
            Assert.Equal("0", Centre("RY").Single()[9]);
            form.Close();
        }

        [Fact]
        public void CatalogueDownloads_SaveTheCentresItemsInTheirTables()
        {
            // GZ_NHDICT starts with an OLD row; after the disease download only J01 is expected.
            Db.Add("GZ_NHDICT", "BM", "OLD");
            foreach (string title in new[] { "药品目录下载", "诊疗项目下载", "疾病目录下载" })
            {
                Item(title).PerformClick();
                Frm医保信息下载 form = Opened<Frm医保信息下载>();
                Ui.Run(() => Ui.Press(form, "B下载"));
                Assert.Equal("下载完成：1 条", Ui.Messages.Single());
                form.Close();
            }
            DataTable ybxm = MySql.GetDataTable("*", "GZ_YBXM", "1=1", "YKA002");
            // Rows are sorted by YKA002. The drug keeps its centre fields and type 药品; the
            // treatment item gets its category in YKD110, type 诊疗, and the pinyin code XCG, which
            // its ZL record does not carry.
            Assert.Equal(new[] { "YP001", "阿莫西林胶囊", "AMXLJN", "B01", "药品" }, new[] { "YKA002", "YKA003", "YKA389", "YKA601", "YKA096_LX" }.Select(c => ybxm.Rows[0][c]));
            Assert.Equal(new[] { "ZL001", "血常规", "XCG", "检验", "诊疗" }, new[] { "YKA002", "YKA003", "YKA389", "YKD110", "YKA096_LX" }.Select(c => ybxm.Rows[1][c]));
            DataRow jb = MySql.GetDataTable("GZ_NHDICT").Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { "J01", "霍乱" }, new[] { jb["BM"], jb["NHMC"] });
        }

        [Fact]
        public void InZy_OpensTheSharedManagementForm()
        {
            // Opened throws unless exactly one such form was opened.
            MenuClass.InZy();
            Opened<Frm_public住院医保结算管理系统>().Close();
        }

        [Fact]
        public void Mapping_SendsTheHospitalsItemsAndDiseasesToTheCentre()
        {
            // A01 and B02 are paired in turn with YP001 and ZL001 by moving both lists to the same
            // position, mapping and uploading, and each upload reports success. The centre then
            // holds one YLJGYP record with the drug code, its YPBM1 value and DIRTYPE, and one
            // YLJGZL record for the item.
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_MC", "阿莫西林", "YPBM1", "B01", "DIRTYPE", "甲");
            Db.Add("GZ_MZXMDMB", "YP_XMBM", "B02", "YP_MC", "血常规", "DIRTYPE", "乙");
            Db.Add("GZ_YBXM", "YKA002", "YP001", "YKA003", "阿莫西林胶囊");
            Db.Add("GZ_YBXM", "YKA002", "ZL001", "YKA003", "血常规");
            Db.Add("GZ_NHDICT", "BM", "J01", "NHMC", "霍乱");
            Item("深圳市医保项目对码").PerformClick();
            Frm深圳市药品对码 form = Opened<Frm深圳市药品对码>();
            BindingSource xm = (BindingSource)Ui.Field(form, "_bsXm");
            BindingSource ml = (BindingSource)Ui.Field(form, "_bsMl");
            for (int i = 0; i < 2; i++)
            {
                xm.Position = i;
                ml.Position = i;
                Ui.Press(form, "B对码");
                Ui.Run(() => Ui.Press(form, "B上传"));
                Assert.Equal("上传成功!", Ui.Messages.Single());
            }
            Assert.Equal(new[] { "YLJGYP", "YP001", "B01", "阿莫西林", "A01", "甲" }, Centre("YLJGYP").Single().Take(6));
            Assert.Equal(new[] { "YLJGZL", "ZL001", "血常规", "B02", "乙" }, Centre("YLJGZL").Single().Take(5));

            // The disease dialog's first cell is double-clicked by invoking the protected
            // OnCellDoubleClick, after which the centre is expected to hold one YLJGJB record for
            // J01.
            Ui.Run(() => Ui.Press(form, "B疾病上传"), f =>
            {
                DataGridView grid = Ui.All(f).OfType<DataGridView>().First();
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
            });
            Assert.Equal("更新成功!", Ui.Messages.Last());
            Assert.Equal("J01", Centre("YLJGJB").Single()[1]);
            form.Close();
        }

        [Fact]
        public void Reconciliation_DownloadsUploadsAndRefunds()
        {
            // The local grid lists C1. Downloading fills _gridZx with the centre's record, whose
            // fields 0, 1, 3, 4, 5 and 6 hold both numbers, the name, 31, 11 and 20. Uploading
            // reconciles, and the refund sets CZ to 1 on both the current row and the table.
            Settle();
            Item("门诊医保对账管理").PerformClick();
            Frm下载门诊结算信息 form = Opened<Frm下载门诊结算信息>();
            BindingSource bs = (BindingSource)Ui.Field(form, "_bsMain");
            DataGridView gridZx = (DataGridView)Ui.Field(form, "_gridZx");
            DataGridView grid = Ui.All(form).OfType<DataGridView>().First(g => g != gridZx);
            Assert.Equal("C1", grid.Rows.Cast<DataGridViewRow>().Single().Cells["JYLSH"].FormattedValue);
            Ui.Run(() => Ui.Press(form, "B下载"));
            DataTable zx = (DataTable)gridZx.DataSource;
            Assert.Equal(new[] { "C1", "C1", "张三", "31", "11", "20" }, new[] { 0, 1, 3, 4, 5, 6 }.Select(i => zx.Rows.Cast<DataRow>().Single()[i]));
            Ui.Run(() => Ui.Press(form, "B上传"));
            Assert.Equal("对账成功!", Ui.Messages.Single());
            Ui.Run(() => Ui.Press(form, "B退费"), Ui.Click("Yes"));
            Assert.Equal("取消门诊结算成功!", Ui.Messages.Last());
            Assert.Equal(1, Convert.ToInt32(((DataRowView)bs.Current)["CZ"]));
            Assert.Equal(1, Convert.ToInt32(MySql.GetDataTable("YB_CQJSMAIN").Rows[0]["CZ"]));
            form.Close();
        }

        [Fact]
        public void IsSUC_TakesRepliesStartingWithSucAndShowsAnyOther()
        {
            // IsSUC is private, so it is called by reflection on the short array from
            // StringToShorts. Replies starting with suc in any case after trimming pass; the
            // others fail and show the reply, or a generic failure text when the reply is empty.
            MethodInfo isSuc = typeof(HisClass).GetMethod("IsSUC", BindingFlags.NonPublic | BindingFlags.Static);
            bool[] got = null;
            Ui.Run(() => got = new[] { "suc", " SUC：成功 ", "SU", "", "密码错误" }
                .Select(s => (bool)isSuc.Invoke(null, new object[] { MyPublic.StringToShorts(s) })).ToArray());
            Assert.Equal(new[] { true, true, false, false, false }, got);
            Assert.Equal(new[] { "SU", "调用接口失败!", "密码错误" }, Ui.Messages);
        }

        [Fact]
        public void Refund_SendsTheBillsLinesNegated()
        {
            // Refund C1R of bill C1 is expected to return the original line negated: quantity −2,
            // unit price 15.5 unchanged, amount −31, with a cash total of 11.
            Settle();
            MZJSJG jg = new MZJSJG();
            MZFYDetail[] fys = null;
            Ui.Run(() =>
            {
                Assert.True(HisClass.Mz_MZTF("C1", "C1", "C1R", out jg));
                Assert.True(HisClass.Mz_GetMZFYMX("C1", "C1R", out fys));
            });
            Assert.Equal(new[] { -2d, 15.5, -31 }, new[] { fys.Single().SL, fys[0].DJ, fys[0].HJJE });
            Assert.Equal(11d, jg.theMZZFJG.XJHJ);
        }

        [Fact]
        public void CancelJs_AsksFirstAndReturnsTheRefundWithNegatedTotals()
        {
            // Answering No returns an empty string and leaves CZ at 0. With Yes, the
            // pipe-separated result carries the JG code and name, the card and the RY D001 field,
            // the cash and fund amounts negated, a refund number of C1 plus four digits, then mz,
            // 0001, 管理员 and 31; CZ becomes 1.
            Settle();
            DataRow row = MySql.GetDataTable("YB_CQJSMAIN").Rows[0];
            string res = null;
            Ui.Run(() => res = HisClass.Mz_CancelJs("C1", "C1", "", "门诊", row, "mz", 31m), Ui.Click("No"));
            Assert.Equal("", res);
            Assert.Equal(0, Convert.ToInt32(row["CZ"]));
            Ui.Run(() => res = HisClass.Mz_CancelJs("C1", "C1", "", "门诊", row, "mz", 31m), Ui.Click("Yes"));
            string[] parts = res.Split('|');
            Assert.Equal(new[] { "4403000001", "深圳测试医院", "Y001", "D001", "-11", "-20" }, parts.Take(6));
            Assert.Matches("^C1[0-9]{4}$", parts[6]);
            Assert.Equal(new[] { "mz", "0001", "管理员", "31" }, parts.Skip(7));
            Assert.Equal(1, Convert.ToInt32(row["CZ"]));
        }
    }
}
