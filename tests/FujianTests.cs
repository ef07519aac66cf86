/*
 * Exercises HisClass and its outpatient form against the engine file fjengine.txt, which holds one
 * record per line. The first tab-separated field of a record is its type, such as user, person,
 * cbxz, drug, card or code, or the reg, settle and item records a settlement adds. The remaining
 * fields are key=value pairs. Each test rewrites that file and logs in with new HisClass(3). It
 * then checks what the class returns, what it shows through Ui.Messages, what it stores in
 * GZ_YBMAIN and which records remain in the engine file. The constructor seeds a valid user, one
 * insured person with an account of 50.00 and a 0.7 fund ratio, and two drug catalogue entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CynoBex.MyClass;
using CynoBex.MyFrm;
using Xunit;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace Znyb.Tests
{
    public class FujianTests
    {
        private static readonly string DataFile = Path.Combine(ZnReadWriteIniFile.AppPath, "fjengine.txt");
        /// <summary>
        /// The user record carries the login checked against usr and pwd, and akb020 is the
        /// hospital code the class is expected to keep after a successful login.
        /// </summary>
        private const string User = "user\tusr=00000000\tpwd=000000\tusernm=收费员\takb020=H35001\takb021=泉州医院\taka101=2";
        private const string Person = "person\taaz500=S001\taac002=350500198001010011\taac003=张三\taac004_mc=男\takc023=45\takc087=50.00\tbkc001=11\ttcbl=0.7";
        private const string Card = "card\tcardno=C1\tofficeno=S001";

        public FujianTests()
        {
            Db.Reset();
            // The static code table is reset so that GZ_YBDMB rows added by CodesAndMapping in
            // this test are the ones read.
            HisClass._dtGZ_YBDMB = null;
            Engine(User, Person, "cbxz\taaz500=S001\taab034_mc=泉州\taae140_mc=职工医保",
                "drug\tbke045=YB001\tbke046=阿莫西林胶囊\taka063=01\taka065=甲", "drug\tbke045=YB002\tbke046=注射费\taka063=05");
        }

        private static void Engine(params string[] lines) => File.WriteAllLines(DataFile, lines);
        /// <summary>
        /// Matching the type followed by a tab keeps one record type from also matching a longer
        /// type name that starts with the same letters.
        /// </summary>
        private static string[] Records(string type) => File.ReadAllLines(DataFile).Where(l => l.StartsWith(type + "\t")).ToArray();

        private static HisClass Login()
        {
            HisClass his = null;
            // The login is wrapped in Ui.Run so that any message it shows is captured, and the
            // assertion below requires none.
            Ui.Run(() => his = new HisClass(3));
            Assert.Empty(Ui.Messages);
            return his;
        }

        private static DataRow Prescription(string cfh)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "CF_CFH", "CF_XM", "CF_KS", "CF_XB", "CF_YS" }) dt.Columns.Add(c);
            dt.Columns.Add("CF_CFRQ", typeof(DateTime));
            return dt.Rows.Add(cfh, "张三", "内科", "男", "王医生", DateTime.Now);
        }

        /// <summary>
        /// Worked totals: A01 is 2 at 30 = 60 and B02 is 1 at 40 = 40, which gives the 100 that the
        /// form's 金额 column and the settlement amounts are expected to show.
        /// </summary>
        private static DataTable Charges()
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "XMBM", "XY_FYM", "XY_YM", "XY_GG", "XY_JX", "XY_DW", "ZY_CS", "ZY_LX" }) dt.Columns.Add(c);
            foreach (string c in new[] { "XY_XDWL", "XY_SJ", "XY_ZJL", "XY_SE", "XY_DJL", "XY_TS" }) dt.Columns.Add(c, typeof(decimal));
            dt.Rows.Add("A01", "西药", "阿莫西林胶囊", "0.25g*24", "胶囊剂", "盒", "0.5", "g", 2m, 30m, 2m, 60m, 3m, 1m);
            dt.Rows.Add("B02", "治疗", "注射费", "", "", "次", "", "", 1m, 40m, 1m, 40m, 1m, 1m);
            return dt;
        }

        /// <summary>
        /// Payment category 11 and the dosage codes are entered, with 胶囊剂 as 02, which the item
        /// record later carries as aka070=02. HIS items A01 and B02 are mapped to the catalogue
        /// codes YB001 and YB002.
        /// </summary>
        private static void CodesAndMapping()
        {
            Db.Add("GZ_YBDMB", "AAA100", "AKA130", "AAA102", "11", "AAA103", "普通门诊");
            Db.Add("GZ_YBDMB", "AAA100", "AKA070", "AAA102", "01", "AAA103", "片剂");
            Db.Add("GZ_YBDMB", "AAA100", "AKA070", "AAA102", "02", "AAA103", "胶囊剂");
            Db.Add("GZ_MZXMDMB", "YP_XMBM", "A01", "YP_YPBM", "YB001");
            Db.Add("GZ_MZXMDMB", "YP_XMBM", "B02", "YP_YPBM", "YB002");
        }

        /// <summary>A settlement of prescription cfh (100.00) made through HisClass.Ybjs.</summary>
        private static Dictionary<string, object> Settle(HisClass his, string cfh)
        {
            Dictionary<string, object> dict = null;
            Ui.Run(() => dict = his.Ybjs("", "S001", "11.普通门诊", "0001", "管理员", "J00", "感冒", "", "", "", Prescription(cfh),
                ZnZygl.Cls.YbZyClass.GetZyMxCl(Charges(), "医保")));
            Assert.Empty(Ui.Messages);
            return dict;
        }

        [Fact]
        public void Login_KeepsTheHospitalCode_AndAFailedLoginSilencesEveryLaterCall()
        {
            HisClass his = Login();
            Assert.True(his._handler > 0);
            Assert.Equal("H35001", his._akb020);

            // A wrong password must give a single message and leave _handler at 0. After that,
            // QueryGrxx returns null without showing anything.
            Engine(User.Replace("pwd=000000", "pwd=999"), Person);
            Ui.Run(() => his = new HisClass(3));
            Assert.Equal("用户名或密码错误", Ui.Messages.Single());
            Assert.Equal(0, his._handler);
            Ui.Run(() => Assert.Null(his.QueryGrxx("S001", "")));
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void QueryGrxx_GivesThePersonWithTheListsAsTables()
        {
            HisClass his = Login();
            // The person is looked up by ID number with the social security number left empty, and
            // the spaces around the ID number are expected to be ignored.
            Dictionary<string, object> dict = his.QueryGrxx("", " 350500198001010011 ");
            Assert.Equal("张三", dict["aac003"]);
            Assert.Equal("50.00", dict["akc087"]);
            DataTable cbxz = (DataTable)dict["cbxzlist"];
            Assert.Equal("职工医保", cbxz.Rows.Cast<DataRow>().Single()["aae140_mc"]);
            // List keys come back as DataTables with a fixed set of columns. A list the engine has
            // no records for, such as tmdjlist, gives an empty table rather than a missing key.
            Assert.Equal(new[] { "aab034_mc", "aae140_mc", "bkc001_mc", "bkc026_mc" }, cbxz.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Empty(((DataTable)dict["tmdjlist"]).Rows);

            Ui.Run(() => Assert.Null(his.QueryGrxx("S999", "")));
            Assert.Equal("无此参保人员", Ui.Messages.Single());
        }

        [Fact]
        public void Run_ReadsListKeysAsTables_AndTellsEngineFailuresFromRefusals()
        {
            HisClass his = Login();
            // A key whose value lists column names separated by "||" is filled with a table of
            // just those columns, with spaces trimmed from the names. Plain keys such as aac003
            // are overwritten with the engine's value.
            Dictionary<string, object> dict = new Dictionary<string, object> { { "aac003", "x" }, { "CbxzLIST", " aab034_mc || aae140_mc " } };
            Assert.True(his.Run("F04.10.01.02", new Dictionary<string, string> { { "aaz500", "S001" } }, ref dict));
            Assert.Equal("张三", dict["aac003"]);
            Assert.Equal(new[] { "aab034_mc", "aae140_mc" }, ((DataTable)dict["CbxzLIST"]).Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("泉州", ((DataTable)dict["CbxzLIST"]).Rows[0]["aab034_mc"]);

            dict = new Dictionary<string, object>();
            Ui.Run(() => Assert.False(his.Run("F99.00.00.00", new Dictionary<string, string>(), ref dict)));
            // An engine error such as an unknown function number is shown with a failure prefix. A
            // refusal for a registration that does not exist is shown as the engine's own text
            // alone, and both make Run return false.
            Assert.Equal("调用医保接口失败:\r\n无效的功能号:F99.00.00.00", Ui.Messages.Single());
            Ui.Run(() => Assert.False(his.Run("F04.07.01.02", new Dictionary<string, string> { { "akc190", "DJ9" } }, ref dict)));
            Assert.Equal("无此登记", Ui.Messages.Single());
        }

        [Fact]
        public void DownYpxx_FetchesPagesOfAHundredUntilAnEmptyPage()
        {
            // With 101 drugs the pages hold 100, then 1, then 0, and the empty page ends the loop.
            // Each page's count is shown as a message, in that order.
            Engine(new[] { User }.Concat(Enumerable.Range(1, 101).Select(i => "drug\tbke045=YB" + i + "\tbke046=阿莫西林\tbke171=1.5")).ToArray());
            HisClass his = Login();
            DataTable dt = MySql.GetDataTable("*", "GZ_YBXM", "1=2");
            // The blank row added here is not among the 101 rows afterwards, so the download
            // replaces what the table held.
            dt.Rows.Add();
            Ui.Run(() => his.DownYpxx(ref dt));
            Assert.Equal(new[] { "100", "1", "0" }, Ui.Messages);
            Assert.Equal(101, dt.Rows.Count);
            Assert.Equal("YB101", dt.Rows[100]["YKA002"]);
            Assert.Equal("1.5", dt.Rows[0]["YKA459_JM"]);
            // bke171 lands in YKA459_JM, and YKA389 is expected to hold the initials AMXL formed
            // from the name 阿莫西林.
            Assert.Equal("AMXL", dt.Rows[0]["YKA389"]);
        }

        [Fact]
        public void DownDm_FetchesEveryTypeAndDropsRowsWithoutHisCode()
        {
            // The second code record has an empty aaa101, which is the HIS code, so only two of
            // the three records are kept.
            Engine(User, "code\taaa100=AAC004\taaa101=1\taaa102=1\taaa103=男", "code\taaa100=AAC004\taaa101=\taaa102=9\taaa103=未知",
                "code\taaa100=AKA130\taaa101=11\taaa102=11\taaa103=普通门诊");
            HisClass his = Login();
            DataTable dt = MySql.GetDataTable("*", "GZ_YBDMB", "1=2");
            his.DownDm(ref dt);
            Assert.Equal(new[] { "AAC004:男", "AKA130:普通门诊" }, dt.Rows.Cast<DataRow>().Select(r => r["AAA100"] + ":" + r["AAA103"]));
        }

        [Fact]
        public void OutpatientForm_ReadsTheCardAndSettles()
        {
            // A card record is appended so that pressing B读卡 can fill the ID number from the
            // person it names.
            Engine(File.ReadAllLines(DataFile).Concat(new[] { Card }).ToArray());
            CodesAndMapping();
            Frm2_1门诊前台结算 form = new Frm2_1门诊前台结算(Prescription("CF1"), Charges());
            form.Show();
            Assert.Equal(100m, Ui.Hj((Control)Ui.Field(form, "myC1FlexGrid1"), "金额"));
            Ui.Press(form, "B读卡");
            Assert.Equal("350500198001010011", ((TextBox)Ui.Field(form, "T身份证号")).Text);
            ((TextBox)Ui.Field(form, "T诊断编码")).Text = "J00";
            Ui.Run(() => Ui.Press(form, "B结算"));
            Assert.StartsWith("结算成功！", Ui.Messages.Single());
            // 70% from the fund, the rest from the account as far as its 50.00 go
            Assert.Equal(100m, form._decYbjz);
            form.Close();

            DataRow dr = MySql.GetDataTable("*", "GZ_YBMAIN").Rows.Cast<DataRow>().Single();
            Assert.Equal("CF1", dr["ZY_ZYH"]);
            Assert.Equal("DJ000001", dr["PRM_AKC190"]);
            Assert.Equal("JS000001", dr["PRM_YKA103"]);
            // Worked split: the fund pays 70% of 100 = 70, and the account pays the remaining 30
            // out of its 50.00. Together they make the 100 in _decYbjz, and the four stored
            // amounts are expected to be 100, 100, 30 and 0.
            Assert.Equal(new[] { 100m, 100m, 30m, 0m }, new[] { "PRM_YKA055", "PRM_YKA058", "PRM_YKA056", "PRM_YKA057" }.Select(c => (decimal)dr[c]));
            Assert.Equal("11", dr["PRM_AKA130"]);
            // The sent item carries YB001 from the A01 mapping, aka070=02 from the 胶囊剂 dosage
            // code, and the doctor from the prescription's CF_YS.
            string item = Records("item").First();
            Assert.Contains("\tbke045=YB001\t", item);
            Assert.Contains("\taka070=02\t", item);
            Assert.Contains("\tbkc007=王医生", item);
        }

        [Fact]
        public void ReadCar_GivesTheSocialSecurityNumberOrTellsWhy()
        {
            HisClass his = Login();
            // Without a card record, ReadCar returns an empty string and says why. With one, it
            // returns the card's officeno.
            Ui.Run(() => Assert.Equal("", his.ReadCar()));
            Assert.Equal("卡座内无卡", Ui.Messages.Single());
            Engine(User, Card);
            Assert.Equal("S001", his.ReadCar());
        }

        [Fact]
        public void YbjsQx_CancelsSettlementThenRegistration()
        {
            CodesAndMapping();
            HisClass his = Login();
            // Before any settlement, cancelling finds no registration and returns false.
            Ui.Run(() => Assert.False(his.YbjsQx("CF1")));
            Assert.Equal("当前门诊住院号还没有医保登记!", Ui.Messages.Single());

            Settle(his, "CF1");
            Ui.Run(() => Assert.True(his.YbjsQx("CF1")));
            Assert.Equal("取消结算成功!", Ui.Messages.Single());
            Assert.Empty(MySql.GetDataTable("*", "GZ_YBMAIN").Rows);
            // A successful cancel removes the local GZ_YBMAIN row and the engine's settle, reg and
            // item records for the prescription.
            Assert.Empty(Records("settle").Concat(Records("reg")).Concat(Records("item")));
        }

        [Fact]
        public void QueryDz_ListsTheInsurersSettlementsWithTheLocalRecord()
        {
            CodesAndMapping();
            HisClass his = Login();
            Settle(his, "CF1");
            Settle(his, "CF2");
            // CF2's local row is deleted, so its line in the reconciliation has an empty ZY_ZYH
            // but still carries the insurer's settlement number JS000002.
            RunSqlCommon.RunDataDel("GZ_YBMAIN", "ZY_ZYH='CF2'");
            DataTable dtmx = MySql.GetDataTable("*", "GZ_YBMAIN", "1=2");
            Dictionary<string, object> dict = his.QueryDz(DateTime.Today, DateTime.Today, "11.普通门诊", ref dtmx);
            // Two settlements of 100.00 each give the 200.00 total.
            Assert.Equal("200.00", dict["akb065"]);
            Assert.Equal(new[] { "CF1", "" }, dtmx.Rows.Cast<DataRow>().Select(r => r["ZY_ZYH"].ToString()));
            Assert.Equal("JS000002", dtmx.Rows[1]["PRM_YKA103"]);
            Assert.Equal("张三", dtmx.Rows[0]["PRM_AAC003"]);

            // A day with no settlements leaves dtmx empty, so the rows from the previous call do
            // not survive.
            his.QueryDz(DateTime.Today.AddDays(1), DateTime.Today.AddDays(1), "11", ref dtmx);
            Assert.Empty(dtmx.Rows);
        }

        [Fact]
        public void QueryFymx_ShowsTheSettledDetails()
        {
            CodesAndMapping();
            HisClass his = Login();
            Settle(his, "CF1");
            DataView dv = MySql.GetDataTable("*", "GZ_YBMAIN").DefaultView;
            string[] names = null;
            Ui.Run(() => his.QueryFymx(dv[0]), f =>
            {
                names = ((DataTable)Ui.All(f).OfType<DataGridView>().Single().DataSource).Rows.Cast<DataRow>().Select(r => r["项目名称"] + ":" + r["金额"] + ":" + r["发票类别"]).ToArray();
                Ui.Close(f);
            });
            // Each settled line shows its name, its amount and the invoice class from the drug's
            // aka063: 01 for YB001 and 05 for YB002.
            Assert.Equal(new[] { "阿莫西林胶囊:60:01", "注射费:40:05" }, names);
        }
    }
}
