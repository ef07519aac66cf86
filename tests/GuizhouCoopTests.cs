/*
 * Exercises the Guizhou co-operative medical scheme code, GzXnhClass, and its forms against the
 * local XnhCentre HTTP service, which answers each call from the JSON written to
 * XnhCentre.DataFile. The constructor writes two members of family F01, the parent 王小明 and the
 * child 王小红 whose guardian is 王小明, together with two catalogue items. It then starts a fresh
 * centre, and Dispose stops it after each test. Tests drive the member search and outpatient
 * settlement forms through button presses. They call the static download, inpatient, matching and
 * cancel methods directly and check the tables, messages and centre records these leave.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;
using Znyb.Stubs;
using ZnCommon.MyDataConnection;
using ZnybInhGuiZhou.MyClass;
using ZnybInhGuiZhou.MyFrm;

namespace Znyb.Tests
{
    public class GuizhouCoopTests : IDisposable
    {
        /// <summary>
        /// Every GzXnhClass call in these tests passes this category label.
        /// </summary>
        private const string Lb = "黔合";
        private readonly XnhCentre _centre;

        /// <summary>
        /// The field names match the JSON the centre returns for getPersonInfo, and sexId 1 and 2
        /// are expected to show as 男 and 女.
        /// </summary>
        private static readonly object Person1 = new { memberNO = "M01", name = "王小明", familySysno = "F01", sexId = "1", idcardNo = "520101199001011234", age = "35", birthday = "1990-01-01", bookNo = "B01", guardianCardno = "", guardianName = "", familyAddress = "花溪村", ideName = "一般农户" };
        private static readonly object Person2 = new { memberNO = "M02", name = "王小红", familySysno = "F01", sexId = "2", idcardNo = "520101201501011111", age = "10", birthday = "2015-01-01", bookNo = "B01", guardianCardno = "520101199001011234", guardianName = "王小明", familyAddress = "花溪村", ideName = "学生" };
        /// <summary>
        /// Worked ratios: Y001 at ratio 0.8 and Z001 at ratio 1 drive the compensation sums
        /// asserted in the settlement tests.
        /// </summary>
        private static readonly object[] Items =
        {
            new { insureId = "Y001", name = "阿莫西林胶囊", spec = "0.25g*24", conf = "胶囊", unit = "盒", inputPyCode = "AMXLJN", projectType = "1", ratio = "0.8", price = "12.5" },
            new { insureId = "Z001", name = "一般诊疗费", spec = "", conf = "", unit = "次", inputPyCode = "YBZLF", projectType = "2", ratio = "1", price = "10" }
        };

        public GuizhouCoopTests()
        {
            Db.Reset();
            Data(new { getPersonInfo = new[] { Person1, Person2 }, updateLeechdom = Items });
            // Each test gets its own centre, so registrations and uploads from one test are not
            // seen by another.
            _centre = new XnhCentre("http://127.0.0.1:8617/");
        }

        public void Dispose() => _centre.Dispose();

        private static void Data(object data) => File.WriteAllText(XnhCentre.DataFile, JsonConvert.SerializeObject(data));

        private static string[] Col(DataTable dt, string col) => dt.Rows.Cast<DataRow>().Select(r => r[col].ToString()).ToArray();

        [Fact]
        public void PersonQuery_FindsByBookIdOrGuardianNumberAndHandsBackThePickedRow()
        {
            // Opening the form with book number B01 lists both family members.
            Frm查询参保人信息 form = new Frm查询参保人信息("B01");
            form.Show();
            BindingSource bs = (BindingSource)Ui.Field(form, "_bsRy");
            Assert.Equal(new[] { "王小明", "王小红" }, Col((DataTable)bs.DataSource, "姓名"));
            Assert.Equal(new[] { "男", "女" }, Col((DataTable)bs.DataSource, "性别"));

            ((ComboBox)Ui.Field(form, "myComboBox1")).SelectedIndex = 2;
            ((TextBox)Ui.Field(form, "T查询值")).Text = "520101199001011234";
            Ui.Press(form, "B查询");
            Assert.Equal(1, bs.Count);
            Ui.Press(form, "B确定");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("M02", form._drRun["成员编码"]);
            Assert.Equal("王小明", form._drRun["监护人姓名"]);

            ((ComboBox)Ui.Field(form, "myComboBox1")).SelectedIndex = 1;
            ((TextBox)Ui.Field(form, "T查询值")).Text = "B01";
            Ui.Run(() => Ui.Press(form, "B查询"));
            Assert.Equal("没有查到参合人员！", Ui.Messages.Single());
            form.Close();
        }

        /// <summary>
        /// Each charge supplies ID, XMBM, XY_YM, XY_XDWL quantity, XY_SJ price and XY_SE amount, in
        /// the order of cols. The department is mapped through GZ_NHDICT, and X1 and X2 are mapped
        /// to Y001 and Z001 through the drug and item tables.
        /// </summary>
        private static Frm贵州新农合门诊结算 Settlement(params object[][] charges)
        {
            Db.Add("GZ_NHDICT", "LB", "KS", "BM", "K01", "HISMC", "内科");
            Db.Add("GZ_YPXXB", "YP_XMBM", "X1", "YP_YPBM", "Y001");
            Db.Add("GZ_MZXMDMB", "YP_XMBM", "X2", "YP_YPBM", "Z001");
            DataTable cfmx = MySql.GetDataTable("*", "CF_CFMXBX", "1=2");
            cfmx.Rows.Add(cfmx.NewRow());
            cfmx.Rows[0]["CF_CFH"] = "C01";
            cfmx.Rows[0]["CF_KS"] = "内科";
            DataTable cfq = MySql.GetDataTable("*", "CF_CFQX", "1=2");
            foreach (object[] charge in charges)
            {
                DataRow dr = cfq.Rows.Add();
                string[] cols = { "ID", "XMBM", "XY_YM", "XY_XDWL", "XY_SJ", "XY_SE" };
                for (int i = 0; i < cols.Length; i++) dr[cols[i]] = charge[i];
            }
            Frm贵州新农合门诊结算 form = new Frm贵州新农合门诊结算(cfmx.Rows[0], cfq);
            form.Show();
            // The member is chosen in the search dialog by ID number, so the settlement form holds
            // 王小明 before it is returned.
            Ui.Run(() => Ui.Press(form, "B查询人员"), f =>
            {
                ((ComboBox)Ui.Field(f, "myComboBox1")).SelectedIndex = 1;
                ((TextBox)Ui.Field(f, "T查询值")).Text = "520101199001011234";
                Ui.Press(f, "B查询");
                Ui.Press(f, "B确定");
            });
            Assert.Equal("王小明", ((TextBox)Ui.Field(form, "T姓名")).Text);
            return form;
        }

        [Fact]
        public void OutpatientSettlement_RegistersSendsEachChargeAndTakesTheCompensation()
        {
            // Worked compensation: 25 × 0.8 = 20 for the capsules plus 10 × 1 = 10 for the
            // consultation fee gives 30.
            Frm贵州新农合门诊结算 form = Settlement(new object[] { 1, "X1", "阿莫西林胶囊", 2m, 12.5m, 25m }, new object[] { 2, "X2", "一般诊疗费", 1m, 10m, 10m });
            Ui.Run(() => Ui.Press(form, "B结算"));
            Assert.Equal(30m, form._decYbjz);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Contains("补偿金额：30", Ui.Messages.Single());
            // The clinic number is read from the first line of the success message, after the
            // full-width colon.
            string clinicNo = Ui.Messages.Single().Split('\r')[0].Split('：')[1];
            DataTable sent = GzXnhClass.cliDetailSeek(clinicNo, Lb);
            // The column name with its spaces is the one the detail query returns.
            Assert.Equal(new[] { "阿莫西林胶囊", "一般诊疗费" }, Col(sent, "HIS 项目名称 "));
            Assert.Equal(new[] { "C01" }, Col(GzXnhClass.clinicRegisterSeek("M01", "C01", Lb), "hisClinicNo"));
            form.Close();
        }

        [Fact]
        public void OutpatientSettlement_StopsAndCancelsTheRegisterWhenAChargeHasNoCoopCode()
        {
            // X9 has no mapping, so its line fails while the first line succeeds.
            Frm贵州新农合门诊结算 form = Settlement(new object[] { 1, "X1", "阿莫西林胶囊", 2m, 12.5m, 25m }, new object[] { 2, "X9", "未对码项目", 1m, 3m, 3m });
            Ui.Run(() => Ui.Press(form, "B结算"));
            Assert.Equal("有明细上传失败，见说明列！", Ui.Messages.Single());
            DataTable shown = (DataTable)((BindingSource)((DataGridView)Ui.Field(form, "myC1FlexGrid1")).DataSource).DataSource;
            Assert.Equal(new[] { "成功", "失败" }, Col(shown, "MESS"));
            // Because one line failed, nothing is compensated, and the clinic registration is
            // cancelled, so the register search finds nothing.
            Assert.Equal(0m, form._decYbjz);
            Assert.Null(GzXnhClass.clinicRegisterSeek("M01", "C01", Lb));
            form.Close();
        }

        [Fact]
        public void Downloads_FillTheirTablesWithDecodedValuesAndPlainLabels()
        {
            Data(new
            {
                updateDisease = new[] { new { icdAllno = "J18.9", icdName = "肺炎", inputcodePy = "FY" } },
                updateLeechdom = Items,
                feeClassDown = new[] { new { code = "01", name = "西药费" } },
                redeemTypeDownLoad = new[] { new { code = "11", name = "门诊统筹" } },
                officeCodeDown = new[] { new { code = "K01", name = "内科" } }
            });
            DataTable jb = MySql.GetDataTable("*", "GZ_DIICTJBXX", "1=2");
            // Each download fills its table from the matching key of the centre data. Disease
            // code, name and pinyin land in BM, MC and PY.
            GzXnhClass.updateDisease(ref jb, Lb);
            Assert.Equal("J18.9|肺炎|FY", string.Join("|", jb.Rows[0]["BM"], jb.Rows[0]["MC"], jb.Rows[0]["PY"]));

            DataTable xm = new DataTable();
            foreach (string c in new[] { "BM", "MC", "GG", "DW", "PY", "BBBL" }) xm.Columns.Add(c);
            GzXnhClass.updateLeechdom(ref xm, Lb);
            // An empty spec stays an empty string, and the ratio keeps its plain text form.
            Assert.Equal(new[] { "0.25g*24", "" }, Col(xm, "GG"));
            Assert.Equal(new[] { "0.8", "1" }, Col(xm, "BBBL"));

            DataTable dict = MySql.GetDataTable("*", "GZ_NHDICT", "1=2");
            GzXnhClass.feeClassDown(ref dict, Lb);
            GzXnhClass.redeemTypeDownLoad(ref dict, Lb);
            GzXnhClass.officeCodeDown(ref dict, Lb);
            // The three dictionary downloads append to one table, each labelling its rows with its
            // own LB.
            Assert.Equal(new[] { "药品诊疗分类", "补偿类别", "科室" }, Col(dict, "LB"));
            Assert.Equal(new[] { "西药费", "门诊统筹", "内科" }, Col(dict, "NHMC"));
        }

        [Fact]
        public void TreatmentModes_NumberRowsAcrossModesAndSkipModesWithoutDiseases()
        {
            // Dis builds one disease entry whose three fields share a suffix, so rows can be told
            // apart by that suffix.
            object Dis(string c) => new { treatCode = "T" + c, diseaseCode = "D" + c, diseaseName = "病" + c };
            Data(new
            {
                treatmentModeUpdate = new object[]
                {
                    new { code = "1", name = "手术", diseaseList = new[] { Dis("1"), Dis("2") } },
                    new { code = "2", name = "保守", diseaseList = new object[0] },
                    new { code = "3", name = "介入", diseaseList = new[] { Dis("3"), Dis("4"), Dis("5") } }
                }
            });
            DataTable dt = MySql.GetDataTable("*", "GZ_NHDICT", "1=2");
            // The blank row added here is not kept, since the IDs start at 1 with the first
            // disease.
            dt.Rows.Add(dt.NewRow());
            GzXnhClass.treatmentModeUpdate(ref dt, Lb);
            // Rows are numbered across modes: mode 1 gives rows 1 and 2, mode 2 with no diseases
            // gives none, and mode 3 gives rows 3 to 5. BM carries the mode code, and HISMC joins
            // treatCode, diseaseCode and diseaseName with tabs.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Col(dt, "ID"));
            Assert.Equal(new[] { "1", "1", "3", "3", "3" }, Col(dt, "BM"));
            Assert.Equal("T3\tD3\t病3", dt.Rows[2]["HISMC"]);
        }

        [Fact]
        public void Inpatient_RegistersUploadsShowingTheFailedLinesCalculatesAndLeaves()
        {
            // getInIpatient returns true while the member is not in hospital. After registration
            // it shows the patient and returns false.
            Assert.True(GzXnhClass.getInIpatient("M01", Lb));
            string sn = GzXnhClass.inpatientRegister(new Dictionary<string, string> { { "memberSysno", "M01" }, { "inpatientNo", "Z01" }, { "icdAllNo", "J18.9" } }, Lb);
            Ui.Run(() => Assert.False(GzXnhClass.getInIpatient("M01", Lb)));
            Assert.Contains("病人姓名:王小明", Ui.Messages.Single());
            Assert.Contains("登记流水号：" + sn, GzXnhClass.inpatientRegisterSeek("M01", "Z01", Lb));

            DataTable main = new DataTable();
            foreach (string c in new[] { "XX_MZYS", "PERSONID", "XX_XM", "sq_sfdm", "xx_ylzh", "COMPENSATIONINDEX", "ZY_ZYH" }) main.Columns.Add(c);
            main.Rows.Add("李医生", "B01", "王小明", "F01", "M01", sn, "Z01");
            DataTable cfq = new DataTable();
            foreach (string c in new[] { "ID", "XMBM", "YPMC", "XY_YM", "XY_GG", "XY_JX", "XY_DW", "XY_SJ", "XY_ZJL", "ZY_ZXSJ" }) cfq.Columns.Add(c);
            cfq.Rows.Add("1", "X1", "Y001", "阿莫西林胶囊", "0.25g*24", "胶囊", "盒", "12.5", "4", "2025-01-02");
            cfq.Rows.Add("2", "X9", "Q999", "未对码药", "", "", "支", "3", "1", "2025-01-02");
            bool isSent = true;
            DataTable failed = null;
            // The handlers first close the failure message and then read the grid of the window
            // listing each line's result.
            Ui.Run(() => isSent = GzXnhClass.uploadInpatientDetails(main.Rows[0], cfq, Lb), Ui.Close,
                f => { failed = (DataTable)Ui.All(f).OfType<DataGridView>().First().DataSource; Ui.Close(f); });
            Assert.False(isSent);
            Assert.Contains("明细上传失败", Ui.Messages[0]);
            // The mapped line is flagged 1, and the unmapped Q999 line is flagged 0 with the
            // centre's reason.
            Assert.Equal(new[] { "1", "0" }, Col(failed, "明细标志"));
            Assert.Equal("农合编码不存在", failed.Rows[1]["失败消息"]);

            Assert.Equal(new[] { "阿莫西林胶囊" }, Col(GzXnhClass.inpDetailSeek(sn, Lb), "HIS项目名称"));
            Assert.Equal(new[] { "Y001" }, Col(GzXnhClass.downFeeDetail(sn, Lb), "农合项目编码"));
            // Worked amount: only the Y001 line was accepted, at 12.5 × 4 = 50, and the 0.8 ratio
            // gives 40.
            Assert.Equal(40m, GzXnhClass.inpatientCalculate(new Dictionary<string, string> { { "inpatientSn", sn } }, Lb).calculateMoney);
            // After discharge the member can be admitted again. Cancelling the fees removes the
            // uploaded details, so the detail query gives null.
            Assert.True(GzXnhClass.leaveInpatientRegister(new Dictionary<string, string> { { "inpatientSn", sn } }, Lb));
            Assert.True(GzXnhClass.getInIpatient("M01", Lb));
            Assert.True(GzXnhClass.inUpAudit(sn, "1", "", Lb));
            Assert.Equal("1", GzXnhClass.auditingSeek(sn, "1", Lb).State);
            Assert.True(GzXnhClass.inpCancelFee(sn, Lb));
            Assert.Null(GzXnhClass.inpDetailSeek(sn, Lb));
            Assert.True(GzXnhClass.cancelInpatientRegister(sn, "撤销", Lb));
        }

        [Fact]
        public void RunMessAge_PassesSignOneAndShowsTheReasonOfAnyOther()
        {
            // Sign 1 passes silently and returns true, although matchSeek still shows the centre's
            // reply.
            Assert.True(GzXnhClass.matchUpdate("Y001", "X1", "阿莫西林胶囊", " ", "盒", "", 12.5m, Lb));
            Ui.Run(() => GzXnhClass.matchSeek("Y001", "X1", Lb));
            Assert.Contains("操作标志：1", Ui.Messages.Single());
            bool isRun = true;
            Ui.Run(() => isRun = GzXnhClass.matchUpdate("Q999", "X9", "未对码药", "", "", "", 1m, Lb));
            Assert.False(isRun);
            // Any other sign shows the sign and the centre's reason separated by a blank line, and
            // returns false.
            Assert.Equal("操作标志：0\r\n\r\n结果说明：农合编码不存在", Ui.Messages.Single());
            Ui.Run(() => isRun = GzXnhClass.cancelClinicRegister("MZ999", "", Lb));
            Assert.False(isRun);
            Assert.Contains("登记流水号不存在", Ui.Messages.Single());
        }

        [Fact]
        public void CallersDictionary_MayNotRepeatACredentialKey()
        {
            // The call is expected to throw ArgumentException when the caller's dictionary already
            // holds a key that the class supplies itself.
            Assert.Throws<ArgumentException>(() => GzXnhClass.clinicRegister(new Dictionary<string, string> { { "hospCode", "H002" } }, Lb));
            Assert.Throws<ArgumentException>(() => GzXnhClass.inpatientCalculate(new Dictionary<string, string> { { "userName", "x" } }, Lb));
        }

        [Fact]
        public void JsonToTable_GivesNullForEmptyInputAndShowsBadInput()
        {
            // Empty text and an empty JSON array both give null rather than an empty table.
            Assert.Null(Json.ToTable(""));
            Assert.Null(Json.ToTable("[]"));
            string shown = null;
            DataTable dt = new DataTable();
            // Text that is not JSON is shown as-is in a window, and null is returned.
            Ui.Run(() => dt = Json.ToTable("<html>错误</html>"), f => { shown = Ui.All(f).OfType<TextBox>().First().Text; Ui.Close(f); });
            Assert.Null(dt);
            Assert.Equal("<html>错误</html>", shown);
        }
    }
}
