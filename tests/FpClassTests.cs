/*
 * Checks FpMainClass receipt sending against an in-memory database and the terminal file KpJk.txt,
 * whose second field is the next receipt number. Each test seeds the fee-name dictionary
 * CF_DICTFYM and stores either an outpatient prescription or inpatient fee rows. It then runs FpMz
 * or FpZy through Ui.Run, with handlers that answer the dialogs the call opens. Afterwards it
 * checks the per-category totals left in FpIclass._dtfz, the messages shown and the number written
 * back to the terminal file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZnCommon.ZnClass;
using ZnybInterface.FpClass;
using ZnybInterface.FpClass.BoSi;

namespace Znyb.Tests
{
    public class FpClassTests : IDisposable
    {
        private static readonly string Terminal = Path.Combine(ZnReadWriteIniFile.AppPath, "KpJk.txt");

        public FpClassTests()
        {
            Db.Reset();
            // The dictionary table is held in a static field, so it is cleared here to make each
            // test read the rows it adds below rather than rows a previous test left.
            FpIclass._dtCF_DICTFYM = null;
            // The second field, 00000007, is the receipt number expected in the success message,
            // and a sent receipt must advance it to 00000008.
            File.WriteAllText(Terminal, "2000416 00000007\n");
            Db.Add("CF_DICTFYM", "ID", "01", "FYM", "西药费");
            // Two fee names share ID 01, so their quantities and amounts are added into one
            // receipt category.
            Db.Add("CF_DICTFYM", "ID", "01", "FYM", "中成药费");
            Db.Add("CF_DICTFYM", "ID", "02", "FYM", "检查费");
            Db.Add("CF_DICTFYM", "ID", "04", "FYM", "床位费");
        }
        public void Dispose() => File.Delete(Terminal);

        /// <summary>The host keeps the prescription items in CF_CFQX as the XML of the item table.</summary>
        private static void Prescription(string cfh, params object[] items)
        {
            DataTable dt = new DataTable("CF_CFQX");
            dt.Columns.Add("XY_FYM");
            dt.Columns.Add("XY_ZJL", typeof(decimal));
            dt.Columns.Add("XY_SE", typeof(decimal));
            // Items come in threes, as fee name, XY_ZJL quantity and XY_SE amount, and each three
            // becomes one row of the item table.
            for (int i = 0; i < items.Length; i += 3) dt.Rows.Add(items[i], items[i + 1], items[i + 2]);
            StringWriter sw = new StringWriter();
            dt.WriteXml(sw);
            Db.Add("CF_CFMXBX", "CF_CFH", cfh, "CF_XM", "张三", "CF_CFQX", sw.ToString());
        }
        /// <summary>
        /// Each category row is rendered as code:quantity:sum:amount with at most two decimals, so
        /// 4.70 reads 4.7 and 20.00 reads 20.
        /// </summary>
        private static string[] Totals() => FpIclass._dtfz.Rows.Cast<DataRow>().Select(r => string.Format("{0}:{1:0.##}:{2:0.##}:{3:0.##}", r["xm"], r["sl"], r["bz"], r["je"])).ToArray();

        [Fact]
        public void FpMz_SendsTheTotalsOfEachReceiptCategoryToTheTerminal()
        {
            Prescription("C1", "西药费", 2m, 3.5m, "检查费", 1m, 20m, "中成药费", 1m, 1.2m);
            Ui.Run(() => FpMainClass.FpMz("C1"), Ui.Click("Yes"));
            // Worked case: 西药费 (2 for 3.5) and 中成药费 (1 for 1.2) both map to 01, giving quantity 3
            // and amount 4.7, and 检查费 (1 for 20) maps to 02. The receipt therefore has two
            // categories and a total of 24.70.
            Assert.Equal(new[] { "01:3:4.7:4.7", "02:1:20:20" }, Totals());
            Assert.Equal("开票成功 票据号:00000007 缴款人:张三 项目:2 金额:24.70", Ui.Messages.Last());
            Assert.Equal("2000416 00000008", File.ReadAllText(Terminal).Trim());
        }

        [Fact]
        public void Upload_AsksStaffAndHasEveryFeeNameMappedBeforeSending()
        {
            Prescription("C1", "西药费", 1m, 2m);
            // C9 has no prescription row, so the only message is the not-found notice and no
            // question is asked.
            Ui.Run(() => FpMainClass.FpMz("C9"));
            Assert.Equal(new[] { "没有找到单据号:C9" }, Ui.Messages);
            // Answering No leaves the confirmation as the only message, and the terminal number
            // stays at 00000007.
            Ui.Run(() => FpMainClass.FpMz("C1"), Ui.Click("No"));
            Assert.Single(Ui.Messages);
            Assert.Equal("2000416 00000007", File.ReadAllText(Terminal).Trim());

            // Inpatient: each fee line counts one, the 合计 row is left out, and an unknown fee name
            // is mapped in the dialog before the receipt goes.
            Db.Add("tb_blfzxx1", "XX_ZYH", "Z1", "XX_XM", "李四");
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z1");
            Db.Add("zy_fyb", "glid", 1, "yp_fym", "床位费", "fy_je", 10m);
            Db.Add("zy_fyb", "glid", 1, "yp_fym", "护理费", "fy_je", 3m);
            Db.Add("zy_fyb", "glid", 1, "yp_fym", "床位费", "fy_je", 5m);
            Db.Add("zy_fyb", "glid", 1, "yp_fym", "合计", "fy_je", 18m);
            // The handlers answer in order: Yes to the confirmation, OK to the missing-code notice
            // for 护理费, and then the mapping dialog, where code 03 is added before the form is
            // closed.
            Ui.Run(() => FpMainClass.FpZy("Z1"), Ui.Click("Yes"), Ui.Click("OK"), f =>
            {
                ((TextBox)Ui.Field(f, "T发票编码")).Text = "03";
                ((TextBox)Ui.Field(f, "T费用名称")).Text = "护理费";
                Ui.Press(f, "B添加");
                f.Close();
            });
            Assert.Equal("HIS费用名称:护理费\r\n没有找到对应的发票编码,请添加!", Ui.Messages[1]);
            // 床位费 10 and 5 fall under 04 with count 2 and amount 15, and 护理费 3 falls under the
            // newly mapped 03. The 合计 row of 18 is not counted, so the receipt total is 15 + 3 =
            // 18.00.
            Assert.Equal(new[] { "04:2:15:15", "03:1:3:3" }, Totals());
            Assert.Equal("开票成功 票据号:00000007 缴款人:李四 项目:2 金额:18.00", Ui.Messages.Last());

            // With the terminal off line nothing is sent and nothing more is said.
            File.Delete(Terminal);
            Ui.Run(() => FpMainClass.FpMz("C1"), Ui.Click("Yes"));
            Assert.Single(Ui.Messages);
        }
    }
}
