/*
 * Runs the insurance flows in MyHisClass and the outpatient settlement form against a service that
 * answers from a key=value data file, and checks the returned hashtables, database rows, message
 * texts and the business codes written to the day's log. Each test gets a reset database, no log
 * for the day and the default person below, so Sent sees only that test's calls. Tests that need
 * other answers call Service again before acting. Service(null) removes the file, and every call
 * then reports that the service returned nothing. The Form actions passed to Ui.Run are handed the
 * dialogs the call opens, and Ui.Messages holds the message texts shown.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DrareTo.MyClass;
using DrareTo.MyFrm;
using Xunit;
using ZnCommon.MyControl;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace Znyb.Tests
{
    public class XingtaiTests
    {
        /// <summary>
        /// The date is fixed when the class is first used, and Sent and the log assertions all read
        /// this one path.
        /// </summary>
        private static readonly string Log = Path.Combine(ZnReadWriteIniFile.AppPath, "yb_log", DateTime.Now.ToString("yyyyMMdd") + ".log");

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        public XingtaiTests()
        {
            Db.Reset();
            // Deleting the log keeps earlier tests' calls out of the code list that Sent compares.
            File.Delete(Log);
            // Default answer: person 370001 with a 10.00 total split into 6.00 fund, 1.50 account
            // and 2.50 cash, and two special-disease code/name pairs joined by '|'.
            Service("个人编号=370001", "IC卡号=C01", "姓名=张三", "人员类别=在职", "单位名称=钢厂", "转外门诊符合基本医疗=9",
                "医疗费用总额=10.00", "统筹支付金额=6.00", "个人帐户支付金额=1.50", "现金支付金额=2.50", "特病信息=A1|甲|B2|乙");
        }

        /// <summary>The data file the service stand-in answers from (none: the service is not reachable).</summary>
        private static void Service(params string[] lines)
        {
            string file = Path.Combine(ZnReadWriteIniFile.AppPath, "dblib.txt");
            // A null list deletes the file instead of writing an empty one, which is how a test
            // makes the service return nothing.
            if (lines == null) File.Delete(file);
            else File.WriteAllLines(file, lines);
        }

        /// <summary>The business codes sent to the service, in order.</summary>
        private static string[] Sent() => Regex.Matches(File.ReadAllText(Log), @"业务类型:(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

        /// <summary>
        /// Clicks the read button of whatever dialog it is given, so the card dialogs return the
        /// service's person.
        /// </summary>
        private static Action<Form> Read => Ui.Click("读取");

        [Fact]
        public void OutpatientSettlement_ReadsTheCardSettlesInTwoStepsAndRollsBack()
        {
            // WHERE 1=2 returns the table's columns with no rows, so the rows below are built in
            // memory only.
            DataTable cfq = RunSqlCommon.GetDataTableSql("SELECT * FROM CF_CFQX WHERE 1=2");
            cfq.Rows.Add(cfq.NewRow());
            // The two amounts add up to 10.00, the same total the service reports.
            cfq.Rows[0]["XY_SE"] = 8.5m;
            cfq.Rows.Add(cfq.NewRow());
            cfq.Rows[1]["XY_SE"] = 1.5m;
            DataTable cf = RunSqlCommon.GetDataTableSql("SELECT * FROM CF_CFMXBX WHERE 1=2");
            cf.Rows.Add(cf.NewRow());
            cf.Rows[0]["CF_CFH"] = "C1";
            cf.Rows[0]["CF_XM"] = "张三";
            Frm门诊结算 form = new Frm门诊结算(cf.Rows[0], cfq);
            form.Show();

            // Settling before the card is read only shows the read-card-first message.
            Ui.Run(() => Ui.Press(form, "B结算"));
            Assert.Equal("请先读卡!", Ui.Messages.Single());
            Ui.Run(() => Ui.Press(form, "B读卡"), Read);
            Assert.Equal("370001", ((TextBox)Ui.Field(form, "T个人编号")).Text);

            // Answering No to the confirmation settles nothing, and _decYbjz stays 0.
            Ui.Run(() => Ui.Press(form, "B结算"), Ui.Click("No"));
            Assert.Equal(0m, form._decYbjz);
            Ui.Run(() => Ui.Press(form, "B结算"), Ui.Click("Yes"));
            Assert.Contains("现金支付金额:2.50", Ui.Messages[0]);
            Assert.Equal("门诊结算成功!", Ui.Messages[1]);
            // The insurer part is 7.5, which is the 10.00 total less the 2.50 cash, or 6.00 fund
            // plus 1.50 account.
            Assert.Equal(7.5m, form._decYbjz);

            // Rolling back after confirming returns _decYbjz to 0.
            Ui.Run(() => Ui.Press(form, "B回退"), Ui.Click("Yes"));
            Assert.Equal("门诊结算回退成功!", Ui.Messages.Last());
            Assert.Equal(0m, form._decYbjz);
            // The whole list is compared, so any added, dropped or reordered call across the read,
            // both settlement attempts and the rollback fails the test.
            Assert.Equal(new[] { "AB31KC01", "BB310001", "BC311002", "BB310000", "BB310001", "BC311002", "CC311002", "DC311002", "BB310000" }, Sent());
            // The input parameters are joined with '|': personal number, prescription number, 11,
            // prescription number again, then the operator.
            Assert.Contains("业务入参:370001|C1|11|C1|管理员|", File.ReadAllText(Log));
            form.Close();
        }

        [Fact]
        public void PersonReading_GivesEveryFieldInTheServiceOrderOrNothing()
        {
            Hashtable ht = null;
            // An empty number makes the call open the read dialog. The result holds 80 entries,
            // far more than the file sets, so every field is present whether or not the service
            // filled it.
            Ui.Run(() => ht = MyHisClass.Dryjbxxhzh(""), Read);
            Assert.Equal(80, ht.Count);
            Assert.Equal(new object[] { "370001", "C01", "张三", "在职", "钢厂", "9" },
                new[] { "个人编号", "IC卡号", "姓名", "人员类别", "单位名称", "转外门诊符合基本医疗" }.Select(k => ht[k]));

            // Closing the dialog without reading gives null.
            Ui.Run(() => ht = MyHisClass.Dryjbxxhzh("370001"), Ui.Close);
            Assert.Null(ht);
            // another person: the service's text is shown and the dialog stays until cancelled
            Ui.Run(() => ht = MyHisClass.Dryjbxxhzh("999"), f => f.BeginInvoke((Action)(() => { Read(f); Ui.Close(f); })));
            Assert.Null(ht);
            Assert.Equal("无此参保人员:999", Ui.Messages.Single());
        }

        [Fact]
        public void Failures_ShowTheServiceTextOrTheCodeAndGiveNoData()
        {
            // Both variables start with non-default values, so the assertions prove the calls
            // really returned null and false.
            Hashtable hs = new Hashtable();
            bool sx = true;
            Ui.Run(() => hs = MyHisClass.Mzjs0("999", "C1", "11", "C1", "", "C01"));
            Assert.Null(hs);
            Assert.Equal("无此参保人员:999", Ui.Messages.Single());

            // With no data file, both calls show -1 with the service's no-return text, and the log
            // records -1.
            Service(null);
            Ui.Run(() => { hs = MyHisClass.Dqryfsxx("370001"); sx = MyHisClass.Dryspxx("370001", "1", "", "C01"); });
            Assert.Null(hs);
            Assert.False(sx);
            Assert.Equal(new[] { "-1:医保无返回值", "-1:医保无返回值" }, Ui.Messages);
            Assert.Contains("医保返回:-1--", File.ReadAllText(Log));
        }

        [Fact]
        public void SetHashtable_MatchesByPositionWithoutTheEndMarker()
        {
            // An empty value string gives null, not an empty table.
            Assert.Null(MyHisClass.SetHashtable("a|b", ""));
            // A last value of XX comes back as an empty string.
            Hashtable hs = MyHisClass.SetHashtable("a|b|c", "1|2|XX");
            Assert.Equal(new object[] { "1", "2", "" }, new[] { "a", "b", "c" }.Select(k => hs[k]));
            // Values beyond the keys are dropped: one key with three values gives one entry.
            hs = MyHisClass.SetHashtable("a", "1|2|3");
            Assert.Equal("1", hs["a"]);
            Assert.Single(hs);
        }

        [Fact]
        public void SpecialDiseases_ArePairsOfCodeAndNameToPickFrom()
        {
            string[] picked = null;
            // Selects the second grid row, then sends Enter through Control's protected OnKeyDown
            // by reflection to accept it.
            Action<Form> second = f =>
            {
                DataGridView grid = Ui.All(f).OfType<DataGridView>().First();
                grid.CurrentCell = grid.Rows[1].Cells[0];
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { new KeyEventArgs(Keys.Enter) });
            };
            // A1|甲|B2|乙 is read as two code/name rows, and picking the second returns B2 with its
            // name.
            Ui.Run(() => picked = MyHisClass.Dryyspgdtsbxx("370001", "C01"), second);
            Assert.Equal(new[] { "B2", "乙" }, picked);

            // An empty special-disease field gives null and a message instead of an empty picker.
            Service("个人编号=370001", "特病信息=");
            Ui.Run(() => picked = MyHisClass.Dryyspgdtsbxx("370001", "C01"));
            Assert.Null(picked);
            Assert.Equal("当前患者无特病信息!", Ui.Messages.Single());
        }

        [Fact]
        public void InpatientSettlement_StoresTheInsurerPartAndRollBackClearsIt()
        {
            // Cash of 300.00 against the 1000 stay total.
            Service("个人编号=370001", "现金支付金额=300.00");
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z1", "ZY_YYJE", 1000m);
            Db.Add("KC21", "AKC190", "Z1", "CKC126", 700m);
            Hashtable hs = MyHisClass.Zyjs1("370001", "Z1", "21", "D1", "1", 0m, "", 1000.00m, "C01");
            Assert.Equal("1000.00", hs["医疗费总额"]);
            DataRow fz = MySql.GetDataTable("*", "zy_fzxxb").Rows[0];
            // 700 is both KC21's CKC126 and the 1000 total less the 300 cash, and CF_GRJF keeps
            // the 300.
            Assert.Equal(new object[] { 1000m, 700m, 700m, 300m }, new[] { "GZZFY", "fhbzje", "cf_ybjz", "CF_GRJF" }.Select(c => fz[c]));
            Assert.StartsWith("1000.00|", fz["BZ"].ToString());

            MyC1FlexGrid grid = new MyC1FlexGrid();
            MyHisClass.SetGrid(grid, new BindingSource { DataSource = MySql.GetDataTable("*", "zy_fzxxb") });
            // SetGrid gives the grid 22 columns for this table and turns editing off.
            Assert.Equal(22, grid.Columns.Count);
            Assert.False(grid.AllowEditing);

            // The rollback zeroes the stored insurer amounts, clears BZ and zeroes CKC126 in KC21.
            Ui.Run(() => hs = MyHisClass.Zyjsht("370001", "Z1", "D1", "C01"));
            Assert.Equal("住院结算回退成功!", Ui.Messages.Single());
            fz = MySql.GetDataTable("*", "zy_fzxxb").Rows[0];
            Assert.Equal(new object[] { 0m, 0m, "" }, new[] { "GZZFY", "cf_ybjz", "BZ" }.Select(c => fz[c]));
            Assert.Equal(0m, MySql.GetDataTable("*", "KC21").Rows[0]["CKC126"]);
        }

        [Fact]
        public void Maternity_AdmitsSettlesAndPrintsWithTheRequestValues()
        {
            Service("个人编号=370001", "生育医疗费定额补贴金额=1500", "姓名=李娟");
            Ui.Run(() => MyHisClass.Syrydj("370001", "Z2", "BA1", "C01"));
            Assert.Equal("生育入院登记成功!", Ui.Messages.Single());
            // The total comes back as the request's 2000, while the subsidy 1500 comes from the
            // service.
            Hashtable hs = MyHisClass.Syzyjs1("370001", "Z2", "D2", "BA1", "2000", "C01");
            Assert.Equal(new object[] { "2000", "1500" }, new[] { "医疗费总额", "生育医疗费定额补贴金额" }.Select(k => hs[k]));
            hs = MyHisClass.Dysyjsd("370001", "Z2", "D2", "C01");
            // The print data carries the stay and document numbers from the request, the name from
            // the service and the operator.
            Assert.Equal(new object[] { "Z2", "D2", "李娟", "管理员" }, new[] { "住院号", "单据号", "姓名", "经办人" }.Select(k => hs[k]));
        }
    }
}
