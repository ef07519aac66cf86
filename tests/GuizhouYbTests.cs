/*
 * Exercises the Guizhou insurance menu, forms and settlement flow against YinHai.ini, which holds
 * the card, the fund ratio tcbl and the person and hospital values. Sections named by transaction
 * number supply table replies: [61] ICD codes, [57] code dictionary and [46] settlement list. Each
 * test resets the database, selects the insurance type from ZnIgdjm.ini, rewrites that file and
 * seeds the three payment categories. Menu items are found by text on a menu built by
 * MenuClass.Add. Tests then press form buttons and check messages, the GZ_YBMAIN row, zy_fzxxb
 * amounts and the call log.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ipublic.Izy;
using RenvoNia.MyClass;
using RenvoNia.MyFrm;
using WeldeDor.YhClass;
using Xunit;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnybInterface.MainFrm;

namespace Znyb.Tests
{
    public class GuizhouYbTests
    {
        public GuizhouYbTests()
        {
            Db.Reset();
            // The type named by ybType in ZnIgdjm.ini is set before any menu or form is built, so
            // they use the Guizhou implementation.
            YhInterfac._yhType = Type.GetType(ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybType", ""));
            File.WriteAllText(Path.Combine(ZnReadWriteIniFile.AppPath, "YinHai.ini"),
                "card=1001\ntcbl=0.8\nrefuse=\n[hospital]\nprm_akb020=H52\n" +
                "[person]\nprm_aac001=1001\nprm_aac003=张三\nprm_aac004=1\nprm_yka065=10\nprm_ykb065=1\nprm_yab003=520100\n" +
                "[61]\nyke120\tyke223\tyke121\nJ00\t1\t感冒\nK29\t1\t胃炎\n" +
                "[57]\naaa100\taaa102\taaa103\nAKA130\t21\t普通住院\nAKA130\t22\t特殊住院\nAKA130\t11\t普通门诊\n" +
                "[46]\nakc190\tyka103\taac001\taac003\taka130\taae036\tyka055\tyka248\takc087\nMZ1\tJS1\t1001\t张三\t11\t20240101\t50\t40\t10\n");
            // These payment categories let the admission record 21 by default and the change
            // record 22.
            foreach (string[] dm in new[] { new[] { "21", "普通住院" }, new[] { "22", "特殊住院" }, new[] { "11", "普通门诊" } })
                Db.Add("GZ_YBDMB", "AAA100", "AKA130", "AAA102", dm[0], "AAA103", dm[1]);
        }

        /// <summary>
        /// A fresh menu is built for each lookup, and Single fails if no item, or more than one
        /// item, has the given text.
        /// </summary>
        private static ToolStripItem Item(string text)
        {
            ToolStripDropDownButton menu = new ToolStripDropDownButton();
            MenuClass.Add(menu, null, null);
            return menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        private static T Opened<T>() where T : Form => Application.OpenForms.OfType<T>().Single();

        private static DataTable Shown(Form form) => (DataTable)Ui.All(form).OfType<DataGridView>().First().DataSource;

        private static object Main(string field) => MySql.GetDataTable("*", "GZ_YBMAIN").Rows[0][field];

        [Fact]
        public void Menu_EachItemOpensOrRunsWhatItNames()
        {
            Ui.Run(() => Item("社保卡密码修改").PerformClick());
            Assert.Equal("密码修改成功!", Ui.Messages.Single());
            DataTable card = null;
            Ui.Run(() => Item("参保人员信息查询").PerformClick(), f => { card = Shown(f); Ui.Close(f); });
            Assert.Contains(card.Rows.Cast<DataRow>(), r => r["项目"] + "=" + r["内容"] == "prm_aac003=张三");
            Ui.Run(() => Item("定点机构信息查询").PerformClick());
            Assert.Equal("获取定点机构信息成功!", Ui.Messages.Single());

            // Each pair is a menu text and the title of the form it is expected to open.
            foreach (var open in new[] { ("医保对账结算信息查询", "医保结算信息查询46"), ("医保住院出院病人一览表", "医保结算信息查询Q23A"),
                ("医保医疗费用结算单明细打印", "医保结算信息查询Q99A"), ("医保医疗费用结算单汇总打印", "医保结算信息查询Q99B"),
                ("医保三大目录下载", "医保三大目录下载"), ("疾病ICD下载", "疾病ICD下载"), ("医保编码字典下载", "医保编码字典下载"),
                ("贵州医保对码", "医保对码"), ("HIS住院结算查询", "HIS住院结算查询"), ("HIS门诊结算查询", "HIS门诊结算查询") })
            {
                Item(open.Item1).PerformClick();
                // The last open form is taken as the one the click just opened.
                Form form = Application.OpenForms.Cast<Form>().Last();
                Assert.Equal(open.Item2, form.Text);
                form.Close();
            }
        }

        [Fact]
        public void Downloads_ReplaceTheSavedRowsAndShowThem()
        {
            Item("疾病ICD下载").PerformClick();
            Frm医保信息下载 form = Opened<Frm医保信息下载>();
            // Downloading twice still leaves two rows both on screen and in GZ_YBICD10, so the
            // second download replaces the rows of the first.
            for (int i = 0; i < 2; i++)
            {
                Ui.Run(() => Ui.Press(form, "B下载"));
                Assert.Equal("下载完成：2 条", Ui.Messages.Single());
            }
            Assert.Equal(new[] { "J00:感冒", "K29:胃炎" }, Shown(form).Rows.Cast<DataRow>().Select(r => r["YKE120"] + ":" + r["YKE121"]));
            Assert.Equal(2, MySql.GetDataTable("GZ_YBICD10").Rows.Count);
            form.Close();

            // The older AAC004 row is absent from the shown rows afterwards, so only the three
            // codes from [57] are listed.
            Db.Add("GZ_YBDMB", "AAA100", "AAC004", "AAA102", "9", "AAA103", "旧");
            Item("医保编码字典下载").PerformClick();
            form = Opened<Frm医保信息下载>();
            Ui.Run(() => Ui.Press(form, "B下载"));
            Assert.Equal(new[] { "21", "22", "11" }, Shown(form).Rows.Cast<DataRow>().Select(r => r["AAA102"].ToString()));
            form.Close();
        }

        [Fact]
        public void CatalogueDownload_WritesThePagesThroughTheDataLayer()
        {
            // The catalogue comes from [91] with four rows. The first message asks to continue,
            // and Messages[1] reports page 1.
            File.AppendAllText(Path.Combine(ZnReadWriteIniFile.AppPath, "YinHai.ini"),
                "[91]\nyka002\tyka003\tyae036\nX1\t阿莫西林\t1\nX2\t青霉素\t1\nX3\t感冒灵\t2\nX4\t针灸\t3\n");
            Item("医保三大目录下载").PerformClick();
            Frm医保信息下载 form = Opened<Frm医保信息下载>();
            Ui.Run(() => Ui.Press(form, "B下载"), Ui.Click("Yes"));
            Assert.Equal("下载完成(1): 4 条,单击确定继续下载!", Ui.Messages[1]);
            Assert.Equal(new[] { "X1:阿莫西林:1", "X2:青霉素:1", "X3:感冒灵:2", "X4:针灸:3" },
                Shown(form).Rows.Cast<DataRow>().Select(r => r["YKA002"] + ":" + r["YKA003"] + ":" + r["YAE036"]));
            form.Close();
        }

        [Fact]
        public void SettlementQuery_ShowsWhatTheCentreWrites()
        {
            Item("医保对账结算信息查询").PerformClick();
            Frm8_1医保结算信息查询 form = Opened<Frm8_1医保结算信息查询>();
            Ui.Press(form, "B查询");
            DataRow dr = Shown(form).Rows.Cast<DataRow>().Single();
            Assert.Equal("JS1", dr["yka103"]);
            Assert.Equal("张三", dr["aac003"]);
            form.Close();
        }

        /// <summary>Zhang San's stay Z1 (150.00 in charges A01 and B02), listed by the menu's InZy and admitted there.</summary>
        private static Frm5_1住院医保结算管理 Admitted(int charges = 2)
        {
            // With the default two charges, A01 is 100 and B02 is 50, for 150 in all. For any
            // other count, every charge is a 1.00 A01 line, so 150 charges also total 150. Only
            // A01 is mapped, to YB-A01.
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z1", "ybbs", 0, "cf_fkfs", "医保", "ZY_YYJE", charges == 2 ? 150m : charges, "ZZYS", "王医生");
            Db.Add("tb_blfzxx1", "XX_ZYH", "Z1", "XX_XM", "张三", "XX_YLZH", "1001", "XX_CYKB", "内科", "XX_CYRQ", DateTime.Today);
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_YPBM", "YB-A01");
            for (int i = 0; i < charges; i++)
                Db.Add("zy_cfq", "glid", 1, "XMBM", charges == 2 && i == 1 ? "B02" : "A01", "XY_YM", "阿莫西林", "XY_SE", charges == 2 ? 100m - 50m * i : 1m, "ZY_ZXSJ", DateTime.Today);
            // InZy opens the inpatient management form listing the stay, and the admission is
            // expected to report success with no other message.
            MenuClass.InZy();
            Frm5_1住院医保结算管理 form = Opened<Frm5_1住院医保结算管理>();
            Ui.Run(() => Ui.Press(form, "B入院办理"));
            Assert.Equal("住院办理成功!", Ui.Messages.Single());
            return form;
        }

        private static DataRow Current(Frm5_1住院医保结算管理 form) => ((DataRowView)((BindingSource)Ui.Field(form, "_bsZyxx")).Current).Row;

        private static void Upload(Form form) => ((Frm_Public住院费用上传)form).B未上传费用上传.PerformClick();

        [Fact]
        public void Inpatient_AdmissionChangeDischargeAndCancel()
        {
            Frm5_1住院医保结算管理 form = Admitted();
            // The admission stores a registration number starting with ZY and payment category 21
            // by default.
            Assert.StartsWith("ZY", Current(form)["PRM_AKC190"].ToString());
            Assert.Equal("21", Main("PRM_AKA130"));

            ((ToolStripComboBox)Ui.Field(form, "C支付类别")).Text = "22.特殊住院";
            // Choosing 22.特殊住院 and pressing the change button must rewrite PRM_AKA130 to 22.
            Ui.Run(() => Ui.Press(form, "B入院办理修改"));
            Assert.Equal("入院修改成功!", Ui.Messages.Single());
            Assert.Equal("22", Main("PRM_AKA130"));

            Ui.Run(() => { Ui.Press(form, "B出院办理"); Ui.Press(form, "B取消出院办理"); });
            Assert.Equal(new[] { "出院办理成功!", "出院回退成功!" }, Ui.Messages);

            Ui.Run(() => Ui.Press(form, "B取消入院办理"));
            Assert.Equal("住院办理回退成功!", Ui.Messages.Single());
            // Cancelling the admission clears the registration number on the listed row and
            // removes the GZ_YBMAIN row.
            Assert.Equal("", Current(form)["PRM_AKC190"]);
            Assert.Empty(MySql.GetDataTable("GZ_YBMAIN").Rows);
            form.Close();
        }

        [Fact]
        public void Inpatient_FeesPreSettlementSettlementAndItsCancel()
        {
            Frm5_1住院医保结算管理 form = Admitted();
            // the upload form is answered from its own message loop, where the next dialogs can be answered too
            Ui.Run(() => Ui.Press(form, "B费用上传"), f => f.BeginInvoke((Action)(() => { Upload(f); Ui.Close(f); })), Ui.Click("Yes"));
            Assert.Equal("住院费用明细上传成功！", Ui.Messages.Last());

            // the fund pays 80% of 150.00, the account its 10.00
            Ui.Run(() => Ui.Press(form, "ToolFj1"));
            // Worked: 80% of 150 = 120 from the fund plus the 10.00 account gives 130, so the
            // patient pays 150 − 130 = 20.
            Assert.Contains("报销金额：130", Ui.Messages.Single());
            Ui.Run(() => Ui.Press(form, "B补偿结算"));
            Assert.Equal("住院结算成功!", Ui.Messages.Single());
            Assert.Equal(130m, Current(form)["CF_YBJZ"]);
            Assert.Equal(20m, MySql.GetDataTable("zy_fzxxb").Rows[0]["CF_GRJF"].GetValueDecimal());
            Assert.StartsWith("JS", Main("PRM_YKA103").ToString());

            Ui.Run(() => Ui.Press(form, "B取消补偿结算"));
            Assert.Equal("住院结算回退成功!", Ui.Messages.Single());
            // Cancelling the settlement empties the settlement number and sets cf_ybjz back to 0.
            Assert.Equal("", Main("PRM_YKA103"));
            Assert.Equal(0m, MySql.GetDataTable("zy_fzxxb").Rows[0]["cf_ybjz"].GetValueDecimal());

            Ui.Run(() => Ui.Press(form, "B取消上传费用"));
            Assert.Equal("住院费用明细删除成功!", Ui.Messages.Single());
            Assert.Equal(0, Main("NUMS").GetValueInt());
            form.Close();
        }

        [Fact]
        public void FeeUpload_SendsBatchesOf100WithTheMappedCodeAndCountsRefusedRows()
        {
            Frm5_1住院医保结算管理 form = Admitted(150);
            string log = Path.Combine(Application.StartupPath, "yb_log", DateTime.Now.ToString("yyyyMMdd") + ".log");
            // Splitting on the transaction marker gives one more piece than there are calls, so
            // only the difference between two counts is meaningful.
            Func<int> calls = () => File.ReadAllText(log).Split(new[] { "交易编号：31" }, 0).Length;
            int before = calls();
            Frm6_3住院费用上传 upload = new Frm6_3住院费用上传(Current(form));
            upload.Show();
            Ui.Run(() => Upload(upload), Ui.Click("Yes"));
            Assert.Equal("住院费用明细上传成功！", Ui.Messages.Last());
            // 150 lines in batches of 100 make two transaction 31 calls, and the log shows A01
            // sent as its mapped code YB-A01.
            Assert.Equal(before + 2, calls());
            Assert.Contains("<yka002>YB-A01</yka002>", File.ReadAllText(log));
            Assert.Equal(50, Main("NUMS").GetValueInt());
            Assert.Equal(150m, Main("PRM_YKA055"));

            // Uploading the same rows again has every one refused, and the reason is kept in the
            // MESS column of the table in upload.Tag.
            Ui.Run(() => Upload(upload), Ui.Click("Yes"));
            Assert.Equal("150条数据上传有误!", Ui.Messages.Last());
            Assert.Equal("明细重复上传", ((DataTable)upload.Tag).Rows[149]["MESS"]);
            upload.Close();
            form.Close();
        }

        [Fact]
        public void Outpatient_SettlesThenTheHisQueryCancelsIt()
        {
            DataRow cf = MySql.GetDataTable("*", "CF_CFMXBX", "1=2").NewRow();
            cf["CF_CFH"] = "CF1";
            cf["CF_XM"] = "张三";
            cf["CF_KS"] = "内科";
            cf["CF_CFRQ"] = DateTime.Now;
            DataTable cfq = RunSqlCommon.GetDataTableSql("SELECT * FROM CF_CFQX WHERE 1=2");
            // Two A01 lines of 60 and 40 give 100 in all.
            foreach (decimal se in new[] { 60m, 40m }) cfq.Rows.Add(null, "西药", null, "A01", "阿莫西林", null, null, "盒", 1m, null, null, se, se);
            Frm2_1门诊前台结算 frm = new Frm2_1门诊前台结算(cf, cfq);
            frm.Show();
            Assert.Equal("11.普通门诊", ((ComboBox)Ui.Field(frm, "C支付类别")).Text);
            Ui.Run(() => Ui.Press(frm, "B结算"));
            // Settling before reading the card is refused with a prompt.
            Assert.Equal("请先读卡！", Ui.Messages.Single());
            Ui.Run(() => Ui.Press(frm, "B读卡"));
            Ui.Run(() => Ui.Press(frm, "B结算"));
            Assert.Equal("门诊结算成功!", Ui.Messages.Single());
            // Worked: 80% of 100 = 80 from the fund plus the 10.00 account gives 90.
            Assert.Equal(90m, frm._decYbjz);
            Assert.Equal("11", Main("PRM_AKA130"));
            frm.Close();

            Item("HIS门诊结算查询").PerformClick();
            Frm8_3HIS结算查询 query = Opened<Frm8_3HIS结算查询>();
            Ui.Press(query, "B获取数据");
            Ui.Run(() => Ui.Press(query, "B取消结算"), Ui.Click("Yes"));
            // Cancelling asks for confirmation, reminds the user to refund in HIS and then reports
            // the rollback, after which the settlement number is empty.
            Assert.Equal(new[] { "真的要取消结算吗？", "请在HIS系统中做门诊退费处理!", "住院结算回退成功!" }, Ui.Messages);
            Assert.Equal("", Main("PRM_YKA103"));
            query.Close();
        }
    }
}
