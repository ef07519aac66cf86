/*
 * Drives the shared Ipublic forms through their buttons and checks what their BindingSources and
 * grids hold afterwards. The settlement query and inpatient management forms hand the chosen row
 * back in form.Tag after a confirmation or check, and leave Tag null when refused. The fee-upload
 * form is reached through a small subclass that sets its protected row and payment type, and
 * FrmMzClass.DataRefresh is called directly on a grid hosted in a throwaway form.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ipublic.Ifrm;
using Ipublic.Imz;
using Ipublic.Izy;
using Xunit;
using ZnCommon.MyControl;
using ZnCommon.MyDataConnection;

namespace Znyb.Tests
{
    public class IpublicFormsTests
    {
        public IpublicFormsTests() => Db.Reset();

        /// <summary>
        /// Returns the column as text for each row the BindingSource currently exposes, so its
        /// filter and sort order show in the result.
        /// </summary>
        private static string[] Listed(BindingSource bs, string col) => bs.List.Cast<DataRowView>().Select(r => r[col].ToString()).ToArray();

        [Fact]
        public void SettlementQuery_ListsOneTypeWithinTheDatesAndHandsBackTheRowToCancel()
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // Only M1 and M2 are outpatient (MZ = mz) and dated today; Z1 is inpatient and M0 lies
            // outside today's range. The list therefore holds M1 and M2, and their PRM_YKA065
            // total is 10 + 5.5 = 15.5.
            Db.Add("GZ_YBMAIN", "ZY_ZYH", "M1", "MZ", "mz", "PRM_AAE036", today + " 08:00:00", "PRM_YKA065", 10m);
            Db.Add("GZ_YBMAIN", "ZY_ZYH", "M2", "MZ", "mz", "PRM_AAE036", today + " 23:00:00", "PRM_YKA065", 5.5m);
            Db.Add("GZ_YBMAIN", "ZY_ZYH", "Z1", "MZ", "zy", "PRM_AAE036", today + " 09:00:00", "PRM_YKA065", 100m);
            Db.Add("GZ_YBMAIN", "ZY_ZYH", "M0", "MZ", "mz", "PRM_AAE036", "2018-01-28 08:00:00", "PRM_YKA065", 1m);
            Frm_PublicHis结算查询 form = new Frm_PublicHis结算查询 { _mz = "mz" };
            form.Show();
            Ui.Press(form, "B获取数据");
            BindingSource bs = (BindingSource)Ui.Field(form, "_bsMain");
            Assert.Equal(new[] { "M1", "M2" }, Listed(bs, "ZY_ZYH"));
            Assert.Equal(15.5m, Ui.Hj((MyC1FlexGrid)Ui.Field(form, "myC1FlexGrid1"), "PRM_YKA065"));

            // Answering No leaves form.Tag null; answering Yes puts the current DataRowView, M1,
            // in Tag.
            Ui.Run(() => Ui.Press(form, "B取消结算"), Ui.Click("No"));
            Assert.Null(form.Tag);
            Ui.Run(() => Ui.Press(form, "B取消结算"), Ui.Click("Yes"));
            Assert.Equal("M1", ((DataRowView)form.Tag)["ZY_ZYH"]);
            form.Close();
        }

        /// <summary>
        /// Builds the inpatient management form over four zy_fzxxb rows: Z1 and Z2 are 医保 with ybbs
        /// 0 and 1, Z3 has ybbs 2, and Z4 has another payment type. Only Z1 has a GZ_YBMAIN record
        /// (visit JZ1, settlement JS1), and Z2 has no card number.
        /// </summary>
        private static Frm_public住院医保结算管理系统 ManagementForm()
        {
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z1", "ybbs", 0, "cf_fkfs", "医保", "ZY_YYJE", 100m, "CF_GRJF", 40m);
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z2", "ybbs", 1, "cf_fkfs", "医保", "ZY_YYJE", 50m, "CF_GRJF", 50m);
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z3", "ybbs", 2, "cf_fkfs", "医保", "ZY_YYJE", 7m);
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z4", "ybbs", 0, "cf_fkfs", "农合", "ZY_YYJE", 9m);
            Db.Add("tb_blfzxx1", "XX_ZYH", "Z1", "XX_XM", "张三", "XX_PYM", "ZS", "XX_YLZH", "Y1");
            Db.Add("tb_blfzxx1", "XX_ZYH", "Z2", "XX_XM", "李四", "XX_PYM", "LS", "XX_YLZH", "");
            Db.Add("GZ_YBMAIN", "ZY_ZYH", "Z1", "PRM_AKC190", "JZ1", "PRM_YKA103", "JS1");
            Frm_public住院医保结算管理系统 form = new Frm_public住院医保结算管理系统();
            form.Show();
            Ui.Press(form, "B刷新");
            return form;
        }

        [Fact]
        public void InpatientManagement_ListsThisPaymentTypeAndSearches()
        {
            Frm_public住院医保结算管理系统 form = ManagementForm();
            BindingSource bs = (BindingSource)Ui.Field(form, "_bsZyxx");
            // Only Z1 and Z2 are listed, Z2 first, with the joined visit number on Z1; the 已用金额
            // total is 100 + 50.
            Assert.Equal(new[] { "Z2", "Z1" }, Listed(bs, "ZY_ZYH"));
            Assert.Equal("JZ1", Listed(bs, "PRM_AKC190")[1]);
            Assert.Equal(150m, Ui.Hj(form.myC1FlexGrid1, "已用金额"));

            ((TextBox)Ui.Field(form, "T检索")).Text = " ls ";
            Assert.Equal(new[] { "Z2" }, Listed(bs, "ZY_ZYH"));
            Assert.Equal(50m, Ui.Hj(form.myC1FlexGrid1, "已用金额"));
            // Showing all clears the search box and brings both rows back.
            Ui.Press(form, "B全部显示");
            Assert.Equal(2, bs.Count);
            Assert.Equal("", ((TextBox)Ui.Field(form, "T检索")).Text);
            form.Close();
        }

        [Fact]
        public void InpatientManagement_ChecksTheRowBeforeEachAction()
        {
            Frm_public住院医保结算管理系统 form = ManagementForm();
            BindingSource bs = (BindingSource)Ui.Field(form, "_bsZyxx");
            bs.Position = 1; // Z1: admitted and settled
            // Each action on Z1 is refused with one message and Tag stays null: admission because
            // it is already admitted, cancellation because it is settled, and discharge because
            // the discharge date is empty. Compensation settlement passes and hands back the
            // DataRow.
            foreach (var check in new[] { ("B入院办理", "已办理入院"), ("B取消入院办理", "已结算"), ("B出院办理", "出院日期为空") })
            {
                Ui.Run(() => Ui.Press(form, check.Item1));
                Assert.Null(form.Tag);
                Assert.Contains(check.Item2, Ui.Messages.Single());
            }
            Ui.Press(form, "B补偿结算");
            Assert.Equal("Z1", ((DataRow)form.Tag)["ZY_ZYH"]);

            // For Z2, admission fails first on the empty card number and fee upload on the missing
            // admission; once a card number is set, admission hands back its row.
            bs.Position = 0; // Z2: not admitted, no card number
            Ui.Run(() => Ui.Press(form, "B入院办理"));
            Assert.Contains("医疗证号为空", Ui.Messages.Single());
            Ui.Run(() => Ui.Press(form, "B费用上传"));
            Assert.Null(form.Tag);
            Assert.Contains("还没有办理入院", Ui.Messages.Single());
            ((DataRowView)bs.Current)["XX_YLZH"] = "Y2";
            Ui.Press(form, "B入院办理");
            Assert.Equal("Z2", ((DataRow)form.Tag)["ZY_ZYH"]);
            form.Close();
        }

        [Fact]
        public void InpatientManagement_EditsTheVisitNumber()
        {
            Frm_public住院医保结算管理系统 form = ManagementForm();
            BindingSource bs = (BindingSource)Ui.Field(form, "_bsZyxx");
            bs.Position = 1;
            string start = null;
            // The callback records the input box's starting text (the current JZ1) and enters a
            // value containing a quote; the new number must reach both the bound row and GZ_YBMAIN
            // intact.
            Ui.Run(() => Ui.Press(form, "B修改就诊编号"), f => { start = Ui.All(f).OfType<TextBox>().First().Text; Ui.Input("JZ'2")(f); });
            Assert.Equal("JZ1", start);
            Assert.Equal("修改成功！", Ui.Messages.Single());
            Assert.Equal("JZ'2", ((DataRowView)bs.Current)["PRM_AKC190"]);
            Assert.Equal("JZ'2", MySql.GetDataTable("*", "GZ_YBMAIN").Rows[0]["PRM_AKC190"]);
            form.Close();
        }

        /// <summary>
        /// Sets the protected fields the upload form reads: the patient's grid row and the payment
        /// type.
        /// </summary>
        private class UploadForm : Frm_Public住院费用上传
        {
            public UploadForm(DataRow dr)
            {
                _drFzxxb = dr;
                _yblx = "医保";
            }
        }

        [Fact]
        public void FeeUpload_ShowsTheUnsentChargesWithTheirCodesAndHandsThemOn()
        {
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_YPBM", "YB-A01");
            Db.Add("GZ_MZXMDMB", "YP_XMBM", "B02", "YP_YPBM", "ZL-B02");
            // Of the glid 7 charges, the SC1-marked line and the zero-amount C03 line are expected
            // to be left out, as is the glid 8 row; the remaining 10 + 20 give the 30 total. A01
            // takes its code from GZ_YPXXB and B02 from GZ_MZXMDMB.
            Db.Add("zy_cfq", "glid", 7, "cke572", "", "XMBM", "A01", "XY_SE", 10m);
            Db.Add("zy_cfq", "glid", 7, "XMBM", "B02", "XY_SE", 20m);
            Db.Add("zy_cfq", "glid", 7, "cke572", "SC1", "XMBM", "A01", "XY_SE", 5m);
            Db.Add("zy_cfq", "glid", 7, "XMBM", "C03", "XY_SE", 0m);
            Db.Add("zy_cfq", "glid", 8, "XMBM", "A01", "XY_SE", 3m);
            DataTable fz = new DataTable();
            foreach (string c in new[] { "ID", "XX_XM", "XX_XB", "XX_NL", "XX_ZYH", "XX_CYKB", "XX_CWH", "ZZYS" }) fz.Columns.Add(c);
            fz.Columns.Add("zy_yyje", typeof(decimal));
            fz.Rows.Add("7", "张三", "男", "40", "Z7", "内科", "12", "王医生", 30m);
            UploadForm form = new UploadForm(fz.Rows[0]);
            form.Show();
            Ui.Run(() => Ui.Press(form, "B刷新"));
            Assert.Empty(Ui.Messages);
            BindingSource bs = (BindingSource)Ui.Field(form, "_bsZyCfq");
            Assert.Equal(new[] { "YB-A01", "ZL-B02" }, Listed(bs, "YPMC"));
            Assert.Equal(30m, Ui.Hj((MyC1FlexGrid)Ui.Field(form, "myC1FlexGrid1"), "金额"));
            Assert.Contains("床位号:12　科室:内科", ((ToolStripLabel)Ui.Field(form, "T提示")).Text);

            Ui.Run(() => form.B未上传费用上传.PerformClick(), Ui.Click("Yes"));
            // After the Yes confirmation, Tag holds a table of the two listed charges.
            Assert.Equal(2, ((DataTable)form.Tag).Rows.Count);
            form.Close();
        }

        [Fact]
        public void OutpatientCharges_GridShowsEachChargeWithItsInsuranceCode()
        {
            Db.Add("GZ_YPXXB", "YP_XMBM", "A01", "YP_YPBM", "YB-A01");
            // There are two blank CF_CFQX rows: A01 maps to YB-A01, while X99 has no mapping and
            // gets an empty YPMC; the amounts total 8.5 + 1.5 = 10. The caller's row keeps YPMC as
            // DBNull, so the returned table is not the one passed in.
            DataTable cfq = RunSqlCommon.GetDataTableSql("SELECT * FROM CF_CFQX WHERE 1=2");
            cfq.Rows.Add(cfq.NewRow().ItemArray);
            cfq.Rows[0]["XMBM"] = "A01";
            cfq.Rows[0]["XY_SE"] = 8.5m;
            cfq.Rows.Add(cfq.NewRow().ItemArray);
            cfq.Rows[1]["XMBM"] = "X99";
            cfq.Rows[1]["XY_SE"] = 1.5m;
            using (Form host = new Form())
            {
                MyC1FlexGrid grid = new MyC1FlexGrid();
                host.Controls.Add(grid);
                host.Show();
                DataTable shown = FrmMzClass.DataRefresh(grid, cfq, "医保");
                Assert.Equal(new object[] { "YB-A01", "" }, shown.Rows.Cast<DataRow>().Select(r => r["YPMC"]));
                Assert.True(shown.Columns.Contains("MESS"));
                Assert.Equal(10m, Ui.Hj(grid, "金额"));
                Assert.Equal(10, grid.Columns.Count);
                Assert.Equal(DBNull.Value, cfq.Rows[0]["YPMC"]);
            }
        }
    }
}
