/*
 * Checks HisInterfac against a component whose answers come from YinHai.ini, written by Data: a
 * card number, a fund share, a list of refused transaction codes, a hospital, two people and
 * download sections. Each test resets the database and rewrites the file with nothing refused.
 * Admissions, settlements and uploads keep their state in GZ_YBMAIN and zy_fzxxb, and the grid row
 * from Grid. A test that needs a visit number admits first through Admit, then passes that row and
 * number to later calls. Refused confirmations must leave no row in the list returned by
 * Igetuncertaintytrade.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WeldeDor.YhClass;
using Xunit;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace Znyb.Tests
{
    public class YinHaiTests
    {
        private readonly HisInterfac _hi;

        public YinHaiTests()
        {
            Db.Reset();
            // as the start does: ybType names the component's stand-in
            YhInterfac._yhType = Type.GetType(ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybType", ""));
            Data("");
            // Downloads are written to this temp file and read back from the same path.
            _hi = new HisInterfac { _downFile = Path.Combine(Path.GetTempPath(), "YpItems.txt") };
        }

        /// <summary>Writes the stand-in's data file: the card, the fund share, two people and download rows.</summary>
        private static void Data(string refuse, string card = "1001")
        {
            // refuse names transaction codes whose confirmation fails, as in RefusedConfirm. An
            // empty card makes card reading return null.
            File.WriteAllText(Path.Combine(ZnReadWriteIniFile.AppPath, "YinHai.ini"),
                $"card={card}\ntcbl=0.8\nrefuse={refuse}\n[hospital]\nprm_akb020=H01\n" +
                "[person]\nprm_aac001=1001\nprm_aac003=张三\nprm_aac004=1\nprm_yka065=100\n" +
                "[person]\nprm_aac001=1002\nprm_aac003=李四\nprm_aac004=2\n" +
                "[91]\nyka002\tyka003\nX1\t阿莫西林\nX2\t青霉素\n[46]\nyka105\tyka315\n7\t12.5\n" +
                "[57]\naaa100\taaa102\taaa103\nAKA130\t21\t普通住院\nAKA130\t11\t普通门诊\n");
        }

        private static DataRow Grid(string zyh)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "ZY_ZYH", "xx_zyh", "PRM_AKC190", "PRM_AAC003", "PRM_YKA103", "BZ" }) dt.Columns.Add(c);
            foreach (string c in new[] { "NUMS", "PRM_YKA055", "GZZFY", "fhbzje", "cf_ybjz", "CF_GRJF" }) dt.Columns.Add(c, typeof(decimal));
            // The two values fill ZY_ZYH and xx_zyh, and every other column starts as DBNull.
            return dt.Rows.Add(zyh, zyh);
        }

        /// <summary>
        /// Maps each field to itself, so values keep the component's names in the outputs.
        /// </summary>
        private static readonly Hashtable HsFiel = new Hashtable
        {
            { "prm_aac001", "prm_aac001" }, { "prm_akc190", "prm_akc190" }, { "prm_aka130", "prm_aka130" },
            { "prm_aac003", "prm_aac003" }, { "prm_yka103", "prm_yka103" }, { "prm_yka055", "prm_yka055" }
        };

        /// <summary>
        /// Throws if the stay has no GZ_YBMAIN row, since Rows[0] is read without a check.
        /// </summary>
        private static object Main(string zyh, string field) => MySql.GetDataTable("*", "GZ_YBMAIN", $"ZY_ZYH='{zyh}'").Rows[0][field];

        /// <summary>Admits person 1001 under zyh with its stay in zy_fzxxb; returns the visit number.</summary>
        private string Admit(string zyh, ref DataRow drGrid)
        {
            // The stay row has to exist before admission, which stores its results against it.
            Db.Add("zy_fzxxb", "ZY_ZYH", zyh);
            // A ref parameter cannot be used inside a lambda, so the row goes through a local and
            // is copied back.
            DataRow g = drGrid;
            Ui.Run(() => _hi.GetYb21(zyh, HsFiel, new Hashtable { { "prm_aac001", "1001" }, { "prm_aka130", "21" } }, ref g));
            drGrid = g;
            return drGrid["PRM_AKC190"].ToString();
        }

        [Fact]
        public void CardRead_MapsCodesWhenAFormShowsTheRow()
        {
            // Maps sex code 1 to its text, which only the form view uses.
            Db.Add("GZ_YBDMB", "AAA100", "AAC004", "AAA102", "1", "AAA103", "男");
            // Without a form, the raw code 1 is returned.
            Assert.Equal("1", _hi.GetYb03(null)["prm_aac004"]);
            Form frm = new Form();
            DataRow shown = null;
            // With a form, the row handed to the dialog through Tag shows the mapped text.
            Ui.Run(() => _hi.GetYb03(frm), f => { shown = (DataRow)f.Tag; Ui.Close(f); });
            Assert.Equal("张三", shown["prm_aac003"]);
            Assert.Equal("男", shown["prm_aac004"]);
            Assert.Equal("李四", _hi.GetYb03(null, new Hashtable { { "prm_aac001", "1002" } })["prm_aac003"]);
            // An empty card in the file gives null.
            Data("", card: "");
            Assert.Null(_hi.GetYb03(null));
        }

        [Fact]
        public void RefusedConfirm_CancelsTheTradeAndWritesNothing()
        {
            // Refusing 21 fails the admission, writes no GZ_YBMAIN row and leaves no open trade.
            Data("21");
            DataRow drGrid = Grid("Z22");
            Admit("Z22", ref drGrid);
            Assert.Equal("住院办理失败!", Ui.Messages.Single());
            Assert.Empty(MySql.GetDataTable("*", "GZ_YBMAIN", "ZY_ZYH='Z22'").Rows);
            Assert.DoesNotContain("<row>", YhInterfac.Igetuncertaintytrade("21").astr_jgxml);

            // With only 41 refused, admission succeeds but settlement fails: null result, bxje 0,
            // and PRM_YKA103 stays empty.
            Data("41");
            string akc190 = Admit("Z22", ref drGrid);
            decimal bxje = -1;
            DataRow drOut = null;
            Ui.Run(() => drOut = _hi.GetYb41("Z22", HsFiel, new Hashtable { { "prm_akc190", akc190 } }, "prm_yka248", out bxje, ref drGrid));
            Assert.Null(drOut);
            Assert.Equal(0, bxje);
            Assert.Equal("住院结算不成功，请重试!", Ui.Messages.Single());
            Assert.Equal("", Main("Z22", "PRM_YKA103").ToString());
            Assert.DoesNotContain("<row>", YhInterfac.Igetuncertaintytrade("41").astr_jgxml);

            Data("48");
            DataTable dtCfq = new DataTable();
            dtCfq.Columns.Add("yka315");
            dtCfq.Rows.Add("50");
            // drOut starts as a row, so the Null assertion proves GetYb48 returned null.
            drOut = new DataTable().NewRow();
            Ui.Run(() => drOut = _hi.GetYb48("m", "CF22", HsFiel, new Hashtable { { "prm_aac001", "1001" } }, dtCfq, "prm_yka248", out bxje));
            Assert.Null(drOut);
            Assert.Equal("补偿结算不成功，请重试!", Ui.Messages.Single());
            Assert.DoesNotContain("<row>", YhInterfac.Igetuncertaintytrade("48").astr_jgxml);
        }

        [Fact]
        public void ZymxSc_UploadsInBatchesOf50AndCountsRefusedRows()
        {
            DataRow drGrid = Grid("Z31");
            string akc190 = Admit("Z31", ref drGrid);
            DataTable dtCfq = new DataTable();
            dtCfq.Columns.Add("ID", typeof(int));
            dtCfq.Columns.Add("XY_SE", typeof(decimal));
            dtCfq.Columns.Add("MESS");
            for (int i = 1; i <= 101; i++) dtCfq.Rows.Add(i, 2m);
            DataTable dtSc = new DataTable();
            foreach (string c in new[] { "yka105", "yka315", "akc190" }) dtSc.Columns.Add(c);
            // "cfq|X" reads column X of the dtCfq row, and "grid|X" reads column X of drGrid.
            Hashtable hsMx = new Hashtable { { "yka105", "cfq|ID" }, { "yka315", "cfq|XY_SE" }, { "akc190", "grid|PRM_AKC190" } };
            Hashtable hssr = new Hashtable { { "prm_akc190", akc190 } };
            string log = Path.Combine(Application.StartupPath, "yb_log", DateTime.Now.ToString("yyyyMMdd") + ".log");
            // Splitting on the transaction-31 marker gives one more piece than its count, and a
            // missing log counts as 1 piece.
            int calls = File.Exists(log) ? File.ReadAllText(log).Split(new[] { "交易编号：31" }, 0).Length : 1;

            Ui.Run(() => _hi.ZymxSc(dtSc, hssr, hsMx, dtCfq, "yka105", ref drGrid));
            Assert.Equal("住院费用明细上传成功！", Ui.Messages.Single());
            // 101 rows in batches of 50 need three calls: 50, 50 and 1.
            Assert.Equal(calls + 3, File.ReadAllText(log).Split(new[] { "交易编号：31" }, 0).Length);
            Assert.Equal(1, Main("Z31", "NUMS").GetValueInt());
            // 202 is 101 rows at 2 each.
            Assert.Equal(202m, Main("Z31", "PRM_YKA055").GetValueDecimal());

            // After dropping one row and adding ID 200, the 100 rows already uploaded are refused
            // as duplicates and marked in MESS. The new row is accepted, so its MESS stays DBNull.
            dtCfq.Rows.RemoveAt(3);
            dtCfq.Rows.Add(200, 1m);
            Ui.Run(() => _hi.ZymxSc(dtSc, hssr, hsMx, dtCfq, "yka105", ref drGrid));
            Assert.Equal("100条数据上传错误!", Ui.Messages.Single());
            Assert.Equal("明细重复上传", dtCfq.Rows[0]["MESS"]);
            Assert.Equal(DBNull.Value, dtCfq.Rows[100]["MESS"]);
        }

        [Fact]
        public void Downloads_ReadTheWrittenFileAndTheCodes()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("yka002");
            dt.Columns.Add("yka003");
            // Of the two rows in the [91] section, only the second ends up in dt.
            _hi.GetYb91(new Hashtable { { "prm_aaalsh", "1" }, { "prm_outputfile", _hi._downFile } }, new[] { "yka002", "yka003" }, null, ref dt);
            Assert.Equal("青霉素", dt.Rows.Cast<DataRow>().Single()["yka003"]);
            // The price comes back as the text 12.5.
            DataTable dt46 = _hi.GetYb46(new Hashtable { { "prm_outputfile", _hi._downFile } }, new[] { "yka105", "yka315" });
            Assert.Equal("12.5", dt46.Rows[0]["yka315"]);

            DataTable dm = MySql.GetDataTable("*", "GZ_YBDMB", "1=2");
            // Saving the downloaded code rows lets GetZffs read them from GZ_YBDMB.
            _hi.GetYb57(ref dm);
            foreach (DataRow dr in dm.Rows) RunSqlCommon.RunDataAdd(dr);
            ComboBox combo = new ComboBox();
            // For 住院 only the 21 entry is listed, not the 11 one, and it is also selected.
            new HisInterfac().GetZffs("住院", combo);
            Assert.Equal(new[] { "21.普通住院" }, combo.Items.Cast<string>());
            Assert.Equal("21.普通住院", combo.Text);
        }

        [Fact]
        public void Rules_GetMxScbJsBxjeAndUpDm()
        {
            DataTable dtCfq = new DataTable();
            dtCfq.Columns.Add("ID");
            for (int i = 0; i < 5; i++) dtCfq.Rows.Add("C" + i);
            DataTable dtSc = new DataTable();
            foreach (string c in new[] { "a", "b", "c", "d" }) dtSc.Columns.Add(c);
            dtSc.Rows.Add("old");
            DataRow grid = Grid("G1");
            Hashtable map = new Hashtable { { "a", "cfq|ID" }, { "b", "grid|ZY_ZYH" }, { "c", "K" }, { "d", "x|ID" } };
            // Starting at index 2 and taking 2 rows gives C2 and C3 and returns the next index, 4.
            // The old row is cleared, K has no '|' and is used as is, and the unknown source x
            // leaves d empty.
            Assert.Equal(4, _hi.GetMxScb(ref dtSc, map, dtCfq, grid, 2, 2));
            Assert.Equal(new[] { "C2|G1|K|", "C3|G1|K|" }, dtSc.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            // Start 3 with count 4 returns 7 even though only C4 exists, and one row is written.
            Assert.Equal(7, _hi.GetMxScb(ref dtSc, map, dtCfq, grid, 3, 4));
            Assert.Single(dtSc.Rows);

            // JsBxje is private static, so it is called by reflection. args[1] receives the sum.
            MethodInfo js = typeof(HisInterfac).GetMethod("JsBxje", BindingFlags.NonPublic | BindingFlags.Static);
            DataTable dtOut = new DataTable();
            dtOut.Columns.Add("akc260");
            dtOut.Columns.Add("akc261");
            object[] args = { "akc260 + akc261", 0m, dtOut.Rows.Add("120.50", "30") };
            js.Invoke(null, args);
            // 120.50 + 30 gives 150.50.
            Assert.Equal(150.50m, args[1]);
            args[0] = "akc260+akc999";
            // A column missing from the row makes the evaluation throw.
            Assert.ThrowsAny<Exception>(() => js.Invoke(null, args));

            Db.Add("GZ_YBDMB", "AAA100", "AAC004", "AAA102", "2", "AAA103", "女");
            DataTable dt = new DataTable();
            dt.Columns.Add("prm_aac004");
            dt.Columns.Add("aac004");
            dt.Rows.Add("2", "2");
            dt.Rows.Add("9", "1");
            _hi.UpDm(ref dt);
            // Both columns named after the AAC004 code are mapped, so 2 becomes 女 in each. Codes 9
            // and 1 are not in GZ_YBDMB and stay as they are.
            Assert.Equal(new[] { "女|女", "9|1" }, dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }
    }
}
