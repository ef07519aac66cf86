/*
 * Checks the start form and the static entry points of MzClass for each region chosen in
 * ZnIgdjm.ini. Before each test, the constructor empties the database, loads the insurer type
 * named by the ybType key, and writes a card-reader file with one insured person. Dispose writes
 * back the ini text that was read at construction, so the keys changed by Set last for one test
 * only. Each test picks a region with Set and drives the code through Ui.Run, which answers modal
 * dialogs as its timer finds them. The test then checks the recorded dialogs and messages, the ref
 * amounts and the stored rows. Every test here rewrites the same ini file, and the assembly turns
 * off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WeldeDor.YhClass;
using Xunit;
using ZnCommon.MyControl;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnybInterface.MainClass;
using ZnybStart;
using ZnZygl.Frm;

namespace Znyb.Tests
{
    /// <summary>The host's calls into the suite, for the region set in ZnIgdjm.ini.</summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Resolved once, under the application folder; every test edits this one file in place.
        /// </summary>
        private static readonly string Ini = Path.Combine(ZnReadWriteIniFile.AppPath, "ZnIgdjm.ini");
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the file before any
        /// test changes it; Dispose writes it back.
        /// </summary>
        private readonly string _saved = File.ReadAllText(Ini);

        public StartTests()
        {
            // Reset deletes the database file named after "Data Source=" in the connection string
            // and calls GetConstring again, so each test starts with empty tables. The Db.Add rows
            // below rely on that.
            Db.Reset();
            // Type.GetType returns null for an empty or unresolved name, so a missing ybType
            // leaves _yhType null rather than failing here.
            YhInterfac._yhType = Type.GetType(ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybType", ""));
            // Each [person] field appears both plain and with a prm_ prefix. The card number 1001,
            // the age 46 and the employer text asserted in the QueryGrxx test all come from this
            // file.
            File.WriteAllText(Path.Combine(ZnReadWriteIniFile.AppPath, "YinHai.ini"), "card=1001\n[person]\nprm_aac001=1001\naac001=1001\naac003=张三\naac004=1\n" +
                "aac006=1980-01-01\naac002=520101198001010011\naab003=钢厂\naab004=钢厂路\naac084=1\nakc021_cn=在职\nyke112=46\naac012=职工\n" +
                "prm_aac003=张三\nprm_aac006=1980-01-01\nprm_akc023=46\nprm_aac004=1\nprm_aac002=520101198001010011\nprm_aab004=钢厂路\nprm_akc021=11\n");
        }

        /// <summary>
        /// xUnit calls Dispose after every test, pass or fail, so the next test sees the original
        /// ini.
        /// </summary>
        public void Dispose() => File.WriteAllText(Ini, _saved);

        /// <summary>Sets keys of ZnIgdjm.ini (restored after the test).</summary>
        private static void Set(params string[] pairs)
        {
            // Set takes pairs of key then value; an odd number of arguments throws at pairs[i +
            // 1].
            List<string> lines = File.ReadAllLines(Ini).ToList();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                // Any existing line for the key is dropped wherever it sits, and the new one is
                // appended at the end. Each key therefore appears once, in whatever section ends
                // the file. A line with a space before "=" does not match and stays.
                lines.RemoveAll(l => l.StartsWith(pairs[i] + "="));
                lines.Add(pairs[i] + "=" + pairs[i + 1]);
            }
            File.WriteAllLines(Ini, lines);
        }

        [Fact]
        public void Start_OpensWithTheConfiguredRegionsMenu()
        {
            // The menu that opens first must be the inpatient settlement entry, and clicking it
            // must open exactly one MDI child of that type.
            Set("ybnhType", "医保", "ybInterface", "ybGuiZhou");
            using (FrmStart start = new FrmStart())
            {
                start.Show();
                string[] items = start._menuYb.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                Assert.Equal("住院医保结算", items[0]);
                Assert.Contains("参保人员信息查询", items);
                start._menuYb.DropDownItems[0].PerformClick();
                Assert.IsType<RenvoNia.MyFrm.Frm5_1住院医保结算管理>(start.MdiChildren.Single());
            }
            // Only ybInterface changes here; ybnhType stays as set above, and with this interface
            // the menu has no items.
            Set("ybInterface", "ybFuJianSheng");
            using (FrmStart start = new FrmStart())
                Assert.Empty(start._menuYb.DropDownItems);
        }

        [Fact]
        public void Start_RunsTheHostsCallsIntoTheSuite()
        {
            // Tool items 1 to 3 are the host's calls, and each is driven through Ui.Run with
            // replies in the order its dialogs open.
            Set("ybnhType", "医保", "ybInterface", "ybHeBeiHengShui", "fpInterfaceType", "BoSi");
            // The prescription items are stored as XML in CF_CFQX of prescription C1, so the first
            // tool item can load them when given the number C1.
            DataTable items = new ZnCfgl.Cls.Cfgl().GetCfqNew();
            items.Rows.Add(items.NewRow());
            items.Rows[0]["XY_YM"] = "阿莫西林";
            items.Rows[0]["XY_SE"] = 10m;
            StringWriter xml = new StringWriter();
            items.WriteXml(xml);
            Db.Add("CF_CFMXBX", "CF_CFH", "C1", "CF_XM", "张三", "CF_CFQX", xml.ToString());
            using (FrmStart start = new FrmStart())
            {
                start.Show();
                ToolStripItemCollection tool = Ui.All(start).OfType<ToolStrip>().First().Items;
                // Replies in order: type C1 and accept, cancel the next dialog, then answer No to
                // the upload question. The 10 in the summary is the one item's XY_SE.
                Ui.Run(() => tool[1].PerformClick(), Ui.Input("C1"), Ui.Close, Ui.Click("No"));
                Assert.Equal(new[] { "合计：10　医保支付：0　现金：10", "要上传当前发票吗?" }, Ui.Messages);

                string[] buttons = null;
                // The reply collects the dialog's button texts, leaving out MyButtonRzz buttons,
                // and then cancels it.
                Ui.Run(() => tool[2].PerformClick(), f => { buttons = Ui.All(f).OfType<Button>().Where(b => !(b is MyButtonRzz)).Select(b => b.Text).ToArray(); Ui.Close(f); });
                Assert.IsType<FrmRydjEdit>(Ui.Dialogs.Single());
                Assert.Equal(new[] { "读卡", "诊断" }, buttons);

                // a payment code the payer has not confirmed charges nothing
                ZnPaymentTests.WriteSettings();
                // The reply types the amount and then the payment code. The settings file is
                // deleted before the assertion, so a failing check does not leave it behind.
                Ui.Run(() => tool[3].PerformClick(), Ui.Input("12.5"), Ui.Input("2812345"));
                File.Delete(ZnPaymentTests.Ini);
                Assert.Equal("10003：等待用户付款", Ui.Messages.Single());
            }
        }

        [Fact]
        public void Mzsf_OpensTheRegionsSettlementFormAndTakesItsInsurerPart()
        {
            // One prescription row and one item worth 10 serve every region in the loop.
            Db.Add("CF_CFMXBX", "CF_CFH", "C1", "CF_XM", "张三");
            DataRow drCfmxbx = MySql.GetDataTable("CF_CFMXBX").Rows[0];
            DataTable dtCfq = new ZnCfgl.Cls.Cfgl().GetCfqNew();
            dtCfq.Rows.Add(dtCfq.NewRow());
            dtCfq.Rows[0]["XMBM"] = "A01";
            dtCfq.Rows[0]["XY_SE"] = 10m;
            // Each entry lists the ybnhType, ybInterface and nhInterface values, then the
            // settlement form Mzsf must open. The last entry pairs the co-op type with an
            // insurance-interface form.
            var regions = new[]
            {
                ("医保", "ybYinHai", "nhGuiZhou", typeof(RenvoNia.MyFrm.Frm2_1门诊前台结算)),
                ("医保", "ybPanZhiHua", "nhGuiZhou", typeof(RenvoNia.MyFrm.Frm2_1门诊前台结算)),
                ("医保", "ybGuangXiGuiGang", "nhGuiZhou", typeof(RenvoNia.MyFrm.Frm2_1门诊前台结算)),
                ("医保", "ybGuiZhou", "nhGuiZhou", typeof(RenvoNia.MyFrm.Frm2_1门诊前台结算)),
                ("医保", "ybXingTai", "nhGuiZhou", typeof(DrareTo.MyFrm.Frm门诊结算)),
                ("医保", "ybFuJianSheng", "nhGuiZhou", typeof(CynoBex.MyFrm.Frm2_1门诊前台结算)),
                ("医保", "ybShenZhen", "nhGuiZhou", typeof(ZnybIybShenZhen.MyFrm.Frm深圳市门诊医保结算)),
                ("农合", "ybYinHai", "nhGuiZhou", typeof(ZnybInhGuiZhou.MyFrm.Frm贵州新农合门诊结算)),
                ("农合", "ybYinHai", "nhWelroFen", typeof(ZnybInhWelroFen.MyFrm.Frm广西北流新农合门诊结算)),
                ("农合", "ybYinHai", "nhChongQing", typeof(ZnybInhChongQing.MyFrm.Frm重庆医保门诊结算)),
                ("农合", "ybYinHai", "nhAnHuiLinQuan", typeof(ZnybInhAnHuiLinQuan.MyFrm.Frm2_1门诊前台结算)),
                // with the Sichuan co-op, outpatients settle on the insurance interface
                ("农合", "ybXingTai", "nhSiChuan", typeof(DrareTo.MyFrm.Frm门诊结算)),
            };
            foreach (var r in regions)
            {
                Set("ybnhType", r.Item1, "ybInterface", r.Item2, "nhInterface", r.Item3);
                // Starting at 5 shows that Mzsf overwrites the insurer part: with the dialog
                // cancelled, it comes back as 0.
                decimal dYbjsje = 5;
                // No replies are given, so Ui.Run cancels every dialog that opens.
                Ui.Run(() => MzClass.Mzsf(drCfmxbx, dtCfq, ref dYbjsje, null));
                Assert.Contains(Ui.Dialogs, f => f.GetType() == r.Item4);
                Assert.Equal(0, dYbjsje);
            }
            // This interface has no settlement form: no dialog opens and the ref amount keeps its
            // 5.
            Set("ybnhType", "医保", "ybInterface", "ybHeBeiHengShui");
            decimal unchanged = 5;
            Ui.Run(() => MzClass.Mzsf(drCfmxbx, dtCfq, ref unchanged, null));
            Assert.Empty(Ui.Dialogs);
            Assert.Equal(5, unchanged);
        }

        /// <summary>
        /// The card number starts as "旧", so callers can tell whether QueryGrxx cleared it,
        /// overwrote it or left it alone.
        /// </summary>
        private static FrmRydjEdit Query(string[] ini, params Action<Form>[] replies)
        {
            Set(ini);
            FrmRydjEdit frm = new FrmRydjEdit();
            frm.T医疗证号.Text = "旧";
            Ui.Run(() => MzClass.QueryGrxx(frm), replies);
            return frm;
        }

        /// <summary>
        /// With no replies, every dialog QueryGrxx opens is cancelled.
        /// </summary>
        private static FrmRydjEdit Query(params string[] ini) => Query(ini, new Action<Form>[0]);

        [Fact]
        public void QueryGrxx_FillsTheAdmissionFormFromTheRegionsCard()
        {
            // These values come from the card file written in the constructor. Reading them also
            // makes the card-number box read-only.
            FrmRydjEdit frm = Query("ybnhType", "医保", "ybInterface", "ybYinHai");
            Assert.Equal(new[] { "1001", "张三", "男", "钢厂", "退休", "医保" }, new[] { frm.T医疗证号.Text, frm.T患者姓名.Text, frm.T性别.Text, frm.T单位地址.Text, frm.T人员属性.Text, frm.T付款方式.Text });
            Assert.True(frm.T医疗证号.ReadOnly);
            // Later calls change only ybInterface; ybnhType keeps the value set by the first call,
            // because Set leaves other keys alone.
            frm = Query("ybInterface", "ybPanZhiHua");
            Assert.Equal(new[] { "1001", "钢厂路", "在职" }, new[] { frm.T医疗证号.Text, frm.T家庭住址.Text, frm.T人员属性.Text });
            frm = Query("ybInterface", "ybGuangXiGuiGang");
            // Ui.Dialogs holds only the dialogs from the last Run, so this is the single dialog of
            // this query.
            Assert.IsType<RenvoNia.MyFrm.Frm1_1参保人员信息查询>(Ui.Dialogs.Single());
            Assert.Equal(new[] { "1001", "46", "职工" }, new[] { frm.T医疗证号.Text, frm.T年龄.Text, frm.T人员属性.Text });
            frm = Query("ybInterface", "ybGuiZhou");
            Assert.Equal(new[] { "1001", "46", "钢厂路" }, new[] { frm.T医疗证号.Text, frm.T年龄.Text, frm.T单位地址.Text });

            // This region reads key=value lines from dblib.txt; the reply clicks the button whose
            // text starts with "读取".
            File.WriteAllLines(Path.Combine(ZnReadWriteIniFile.AppPath, "dblib.txt"), new[] { "个人编号=370001", "姓名=李四", "出生日期=1990-05-06", "IC卡号=C01" });
            frm = Query(new[] { "ybInterface", "ybXingTai" }, Ui.Click("读取"));
            Assert.Equal(new[] { "370001", "李四", "C01" }, new[] { frm.T医疗证号.Text, frm.T患者姓名.Text, frm.myTextBox2.Text });
            Assert.Equal(new DateTime(1990, 5, 6), frm.T出生日期.Value.Date);

            // The stub centre answers from this JSON file while the using block runs. The reply
            // searches by the book number B01 and then confirms.
            File.WriteAllText(Znyb.Stubs.XnhCentre.DataFile, "{\"getPersonInfo\":[{\"memberNO\":\"M01\",\"name\":\"王小明\",\"sexId\":\"1\",\"bookNo\":\"B01\",\"familySysno\":\"F01\",\"idcardNo\":\"520101199001011234\",\"birthday\":\"1990-01-01\",\"familyAddress\":\"花溪村\",\"ideName\":\"一般农户\"}]}");
            using (new Znyb.Stubs.XnhCentre("http://127.0.0.1:8617/"))
                frm = Query(new[] { "ybnhType", "农合", "nhInterface", "nhGuiZhou" }, f =>
                {
                    ((TextBox)Ui.Field(f, "T查询值")).Text = "B01";
                    Ui.Press(f, "B查询");
                    Ui.Press(f, "B确定");
                });
            Assert.Equal(new[] { "M01", "F01", "王小明", "黔合" }, new[] { frm.T医疗证号.Text, frm.myTextBox1.Text, frm.T患者姓名.Text, frm.T付款方式.Text });
            // The reply answers two prompts from the stub service, both with the same number.
            using (BeiliuTests.Service())
                frm = Query(new[] { "nhInterface", "nhWelroFen" }, f => { BeiliuTests.Ask(f, "H001"); BeiliuTests.Ask(f, "H001"); });
            Assert.Equal(new[] { "H001", "李四", "男", "40", "北流市民安镇", "已参合", "农合" }, new[] { frm.T医疗证号.Text, frm.T患者姓名.Text, frm.T性别.Text, frm.T年龄.Text, frm.T家庭住址.Text, frm.T人员属性.Text, frm.T付款方式.Text });

            // no interface held: nothing read, the old number is cleared
            foreach (string[] ini in new[] { new[] { "ybnhType", "医保", "ybInterface", "ybHeBeiHengShui" }, new[] { "ybnhType", "农合", "nhInterface", "nhAnHuiLinQuan" } })
            {
                frm = Query(ini);
                Assert.Equal("", frm.T医疗证号.Text);
                Assert.Single(Ui.Messages);
            }
            // nhInterface is set to nullOld and ybLx to SC. After the opened query dialog is
            // cancelled, the payment method reads "现金".
            frm = Query("nhInterface", "nullOld", "ybLx", "SC");
            Assert.IsType<ZnybInhSiChuan.ScFrm.Frm查询参保人信息>(Ui.Dialogs.Single());
            Assert.Equal("现金", frm.T付款方式.Text);

            // When ybPermissions is 0, QueryGrxx stops with one message and keeps the old card
            // number.
            frm = Query("ybPermissions", "0");
            Assert.Equal("您没有医保直报权限！", Ui.Messages.Single());
            Assert.Equal("旧", frm.T医疗证号.Text);
        }

        [Fact]
        public void YinHaiRegion_ReadsAndSettlesThePersonUnderItsCentresNames()
        {
            // This card file replaces the one from the constructor and adds tcbl and yka065;
            // aac084 is now 0.
            File.WriteAllText(Path.Combine(ZnReadWriteIniFile.AppPath, "YinHai.ini"), "card=1001\ntcbl=0.8\n[person]\naac001=1001\naac003=张三\naac004=1\naac006=1980-01-01\naac002=520101198001010011\naab003=钢厂\naac084=0\nyka065=10\n");
            // A code-table row for AKA130 with code 11, which the settlement reads by the centre's
            // names.
            Db.Add("GZ_YBDMB", "AAA100", "AKA130", "AAA102", "11", "AAA103", "普通门诊");
            FrmRydjEdit frm = Query("ybnhType", "医保", "ybInterface", "ybYinHai");
            Assert.Equal(new[] { "1001", "张三", "在职" }, new[] { frm.T医疗证号.Text, frm.T患者姓名.Text, frm.T人员属性.Text });

            Db.Add("CF_CFMXBX", "CF_CFH", "C1", "CF_XM", "张三", "CF_CFRQ", DateTime.Now);
            DataTable dtCfq = new ZnCfgl.Cls.Cfgl().GetCfqNew();
            // Three item rows of 10, 20 and 30, 60 in all; Mzsf is expected to return 58 as the
            // insurer part.
            foreach (decimal se in new[] { 10m, 20m, 30m }) dtCfq.Rows.Add(null, "西药", null, "A01", "阿莫西林", null, null, "盒", 1m, null, null, se, se);
            decimal dYbjsje = 0;
            string person = null;
            // The reply is queued with BeginInvoke, so reading the card, capturing the person
            // label and settling run after the dialog has finished showing.
            Ui.Run(() => MzClass.Mzsf(MySql.GetDataTable("CF_CFMXBX").Rows[0], dtCfq, ref dYbjsje, null), f => f.BeginInvoke((Action)(() =>
            {
                Ui.Press(f, "B读卡");
                person = ((Label)Ui.Field(f, "T人员信息")).Text;
                Ui.Press(f, "B结算");
            })));
            Assert.Equal("个人编号：1001　姓名：张三", person);
            Assert.Equal("门诊结算成功!", Ui.Messages.Single());
            Assert.Equal(58m, dYbjsje);
            // Settling writes exactly one GZ_YBMAIN row, and its settlement number starts with
            // "JS".
            Assert.StartsWith("JS", MySql.GetDataTable("GZ_YBMAIN").Rows.Cast<DataRow>().Single()["PRM_YKA103"].ToString());
        }

        [Fact]
        public void Dicd_PicksFromTheRegionsIcdTable()
        {
            // Each region keeps its ICD codes in its own table with its own column names; one row
            // is added to each.
            Db.Add("YH_ICD10", "AKA120", "A01", "AKA121", "伤寒", "AKA020", "SH");
            Db.Add("GZ_DIICTJBXX", "BM", "B01", "MC", "水痘", "PY", "SD");
            Db.Add("tb_icd10mc", "BM", "C01", "MC", "流感", "ZJM", "LG");
            Action<Form> pickFirst = f =>
            {
                DataGridView grid = Ui.All(f).OfType<DataGridView>().First();
                // OnCellDoubleClick is protected, so reflection calls it for cell (0, 0), just as
                // a double-click on the first row would.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
            };
            foreach (var r in new[] { ("ybYinHai", "A01", "伤寒"), ("nhGuiZhou", "B01", "水痘"), ("ybXingTai", "C01", "流感") })
            {
                // The interface name goes into both keys; an "nh" prefix picks the co-op type, and
                // anything else picks insurance.
                Set("ybnhType", r.Item1.StartsWith("nh") ? "农合" : "医保", "ybInterface", r.Item1, "nhInterface", r.Item1);
                MyTextBox tDm = new MyTextBox(), tMc = new MyTextBox();
                Ui.Run(() => MzClass.Dicd(tDm, tMc), pickFirst);
                Assert.Equal(r.Item2, tDm.Text);
                Assert.Equal(r.Item3, tMc.Text);
            }
        }

        [Fact]
        public void LocalRecords_KeepTheCoveredAmountAndTheRefundMark()
        {
            // The apostrophe in the admission number checks that the updates quote values.
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z'1");
            // Worked example: 1200.50 total with 800 covered gives 400.50 self-paid. The covered
            // 800 goes into both fhbzje and cf_ybjz.
            MzClass.UpZyBsje("Z'1", 1200.50m, 800m, "临泉");
            DataRow dr = MySql.GetDataTable("zy_fzxxb").Rows[0];
            Assert.Equal(new object[] { 1200.50m, 800m, 800m, 400.50m, "临泉" }, new[] { dr["GZZFY"], dr["fhbzje"], dr["cf_ybjz"], dr["CF_GRJF"], dr["BZ"] });
            // ZY_ZYH is aliased to xx_zyh, the column name the row overload reads.
            DataTable grid = MySql.GetDataTable("ZY_ZYH AS xx_zyh,GZZFY,fhbzje,cf_ybjz", "zy_fzxxb");
            // Calling with 100 and 60 updates GZZFY and cf_ybjz but leaves CF_GRJF at 400.50 and
            // BZ unchanged. The grid row's fhbzje becomes 60.
            MzClass.UpZyBsje(grid.Rows[0], 100m, 60m);
            dr = MySql.GetDataTable("zy_fzxxb").Rows[0];
            Assert.Equal(new object[] { 100m, 60m, 400.50m, "临泉" }, new[] { dr["GZZFY"], dr["cf_ybjz"], dr["CF_GRJF"], dr["BZ"] });
            Assert.Equal(60m, grid.Rows[0]["fhbzje"]);

            // Two rows share the serial number L1. Cancelling through the first row marks only
            // that one, and the passed row is updated as well.
            Db.Add("YB_CQJSMAIN", "JYLSH", "L1", "CZ", 0);
            Db.Add("YB_CQJSMAIN", "JYLSH", "L1", "CZ", 0);
            DataTable query = MySql.GetDataTable("YB_CQJSMAIN");
            MzClass.UpLocaDataCancel("L1", query.Rows[0]);
            Assert.Equal(new object[] { 1, 0 }, MySql.GetDataTable("CZ", "YB_CQJSMAIN", "", "ID").Rows.Cast<DataRow>().Select(r => r["CZ"]));
            Assert.Equal(1, query.Rows[0]["CZ"]);
            // An unknown serial number with a null row must return without throwing.
            MzClass.UpLocaDataCancel("none", null);
        }
    }
}
