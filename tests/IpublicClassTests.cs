/*
 * Unit tests for the static helpers in IpublicClass, each building small DataTables, ComboBoxes or
 * BindingSources by hand and checking the result. The cases cover the message box built from a
 * row, combo lists filled from GZ_YBDMB code rows, combo selection by code, the row-selection and
 * admission guards, pipe-separated reply parsing, copying mapped columns between rows, and
 * comparing fee totals.
 */
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ipublic.Iclass;
using Xunit;

namespace Znyb.Tests
{
    public class IpublicClassTests
    {
        [Fact]
        public void ShowTsMess_ShowsEachColumnOfTheRowOnItsOwnLine()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("金额");
            dt.Rows.Add(" 张三 ", "12.5");
            string shown = null;
            // The callback reads the first RichTextBox in the form it is given and then closes
            // that form.
            Ui.Run(() => IpublicClass.ShowTsMess(dt.Rows[0]), f => { shown = Ui.All(f).OfType<RichTextBox>().First().Text; Ui.Close(f); });
            // Each value is expected trimmed (" 张三 " becomes 张三) on its own line after its column
            // name; carriage returns are stripped first so the check holds for either line-ending
            // style.
            Assert.Equal("姓名：张三\n金额：12.5\n", shown.Replace("\r", ""));
        }

        [Fact]
        public void SetCombobox_ListsTheCodesOfOneTypeInCodeOrder()
        {
            Db.Reset();
            Db.Add("GZ_YBDMB", "AAA100", "AKA130", "AAA102", "2", "AAA103", "住院");
            Db.Add("GZ_YBDMB", "AAA100", "AKA130", "AAA102", "1", "AAA103", "门诊");
            Db.Add("GZ_YBDMB", "AAA100", "AKA130", "AAA102", "3", "AAA103", "");
            Db.Add("GZ_YBDMB", "AAA100", "AKA130", "AAA102", "4", "AAA103", "生育");
            Db.Add("GZ_YBDMB", "AAA100", "AAC004", "AAA102", "1", "AAA103", "男");
            ComboBox combo = new ComboBox();
            // With AAA102 4 excluded by the extra condition and the blank-first flag true, the
            // expected list is an empty entry, then code.name in code order, 1 before 2; the
            // code-3 row with an empty name and the AAC004 row do not appear.
            IpublicClass.SetCombobox(combo, "AKA130", "and AAA102<>'4'", true);
            Assert.Equal(new[] { "", "1.门诊", "2.住院" }, combo.Items.Cast<string>());
            Assert.Equal("", combo.Text);

            // Without the leading blank entry, the first item, 1.门诊, becomes the selected text.
            IpublicClass.SetCombobox(combo, "AKA130", "", false);
            Assert.Equal("1.门诊", combo.Text);
            // a quote in the type stays inside the literal
            IpublicClass.SetCombobox(combo, "AKA'130", "", false);
            Assert.Empty(combo.Items);
        }

        [Fact]
        public void SetComboValue_MatchesTheCodeBeforeTheDot()
        {
            ComboBox combo = new ComboBox();
            combo.Items.AddRange(new object[] { "11.甲", "1.乙", "1.丙" });
            // Only the whole code before the dot matches, so 11.甲 is passed over and the first of
            // the two 1 entries is chosen.
            IpublicClass.SetComboValue(combo, "1");
            Assert.Equal("1.乙", combo.Text);
            // A code with no matching item leaves the previous selection in place.
            IpublicClass.SetComboValue(combo, "9");
            Assert.Equal("1.乙", combo.Text);
        }

        [Fact]
        public void IsSeleRowAndIsRydj_RefuseNoRowAndPatientsNotAdmitted()
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "prm_akc190", "zy_zyh", "XX_XM", "XX_XB", "XX_NL" }) dt.Columns.Add(c);
            BindingSource bs = new BindingSource { DataSource = dt };
            DataRow dr = null;
            bool ok = true;
            // With an empty list there is no current row, so IsSeleRow returns false after exactly
            // one prompt.
            Ui.Run(() => ok = IpublicClass.IsSeleRow(bs, ref dr));
            Assert.False(ok);
            Assert.Equal("请选择记录后继续！", Ui.Messages.Single());

            // A prm_akc190 holding only a space counts as not admitted: IsRydj returns false and
            // sets dr to null; once the column holds a visit number it returns true with the
            // current row.
            dt.Rows.Add(" ", "Z1", "李四", "男", "30");
            Ui.Run(() => ok = IpublicClass.IsRydj(bs, ref dr));
            Assert.False(ok);
            Assert.Null(dr);
            Assert.Contains("还没有办理入院", Ui.Messages.Single());

            dt.Rows[0]["prm_akc190"] = "JZ01";
            Assert.True(IpublicClass.IsRydj(bs, ref dr));
            Assert.Same(dt.Rows[0], dr);
        }

        [Fact]
        public void ReplyParsing_PairsNamesWithValuesAndLeavesShortRowsEmpty()
        {
            // Names and values are split on | and trimmed; only names with a value are kept,
            // giving a→1 and b→2, so c and the repeated a add nothing.
            var dict = IpublicClass.StringToDictionary("a | b|c|a", " 1|2 ");
            Assert.Equal(2, dict.Count);
            Assert.Equal("2", dict["b"]);

            DataTable dt = null;
            IpublicClass.StringToDataTable("aac001|aac003|akc021", new[] { "001|张三|在职", "002" }, ref dt);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("张三", dt.Rows[0]["aac003"]);
            Assert.Equal("002", dt.Rows[1]["aac001"]);
            Assert.Equal(System.DBNull.Value, dt.Rows[1]["aac003"]);
        }

        [Fact]
        public void ReplDrGrid_CopiesOnlyPairsWhoseColumnsExist()
        {
            DataTable src = new DataTable();
            src.Columns.Add("aac003");
            src.Rows.Add("王五");
            DataTable grid = new DataTable();
            grid.Columns.Add("XX_XM");
            grid.Columns.Add("XX_XB");
            grid.Rows.Add("", "女");
            DataRow drGrid = grid.Rows[0];
            // Each pair maps a grid column to a source column: XX_XB keeps 女 because aac004 is
            // absent from the source, and the XX_NL pair must not fail even though the grid lacks
            // that column.
            IpublicClass.ReplDrGrid(src.Rows[0], new Hashtable { { "XX_XM", "aac003" }, { "XX_XB", "aac004" }, { "XX_NL", "aac003" } }, ref drGrid);
            Assert.Equal("王五", drGrid["XX_XM"]);
            Assert.Equal("女", drGrid["XX_XB"]);
        }

        [Fact]
        public void CheckYyMxFy_WarnsOnlyWhenRoundedAmountsDiffer()
        {
            DataTable cfq = new DataTable();
            cfq.Columns.Add("xy_se", typeof(decimal));
            // The lines sum to 10.004 + 2.34 = 12.344, matching zy_yyje, so no warning is
            // expected; once the total is set to 12.5 the two differ and exactly one warning is
            // expected.
            cfq.Rows.Add(10.004m);
            cfq.Rows.Add(2.34m);
            DataTable fz = new DataTable();
            fz.Columns.Add("zy_yyje", typeof(decimal));
            fz.Rows.Add(12.344m);
            Ui.Run(() => IpublicClass.CheckYyMxFy(fz.Rows[0], cfq));
            Assert.Empty(Ui.Messages);
            fz.Rows[0]["zy_yyje"] = 12.5m;
            Ui.Run(() => IpublicClass.CheckYyMxFy(fz.Rows[0], cfq));
            Assert.Contains("不符", Ui.Messages.Single());
        }
    }
}
