/*
 * Checks UpLocaData's writes to the local insurer record, which is keyed by admission number, and
 * to zy_fzxxb. A record is created from the insurer's reply through a column map, then edited in
 * place, reset, updated and deleted. Each step is checked both in the stored row and in the grid
 * row passed by ref.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Ipublic.Iclass;
using Xunit;
using ZnCommon.MyDataConnection;

namespace Znyb.Tests
{
    public class UpLocaDataTests
    {
        /// <summary>
        /// Each test starts from an empty database.
        /// </summary>
        public UpLocaDataTests() => Db.Reset();

        private static DataRow Main(string zyh) => UpLocaData.GetGzYbmainDr(zyh).Rows[0];

        [Fact]
        public void UpGzYbmain_MapsInsurerFieldsThenEditsTheSameRecord()
        {
            // The run row stands for the insurer's reply, with padded text and a numeric string.
            DataTable run = new DataTable();
            run.Columns.Add("aac003");
            run.Columns.Add("yka055");
            run.Rows.Add(" 张三 ", "12.5");
            DataTable grid = new DataTable();
            grid.Columns.Add("ID");
            grid.Columns.Add("PRM_AAC003");
            grid.Columns.Add("PRM_YKA055", typeof(decimal));
            grid.Rows.Add("77", "", 0m);
            DataRow drGrid = grid.Rows[0];
            // Each key is a local prm_ column and each value is a reply column. DataRow lookup
            // ignores case, so "AAC003" finds aac003. akc190 is not in the reply, so its value
            // comes from the extra table.
            Hashtable hsFiel = new Hashtable { { "prm_aac003", "AAC003" }, { "prm_yka055", "yka055" }, { "prm_akc190", "akc190" } };

            // Asserted below: "MZ " is stored as "mz", the name is trimmed and "12.5" becomes a
            // decimal. The grid row takes the name but keeps its ID of 77.
            UpLocaData.UpGzYbmain("MZ ", "Z'1", hsFiel, new Hashtable { { "AKC190", "JZ9" } }, run.Rows[0], ref drGrid);
            DataRow saved = Main("Z'1");
            Assert.Equal("mz", saved["MZ"]);
            Assert.Equal("张三", saved["PRM_AAC003"]);
            Assert.Equal(12.5m, saved["PRM_YKA055"]);
            Assert.Equal("JZ9", saved["PRM_AKC190"]);
            Assert.Equal("Z'1", saved["ZY_ZYH"]);
            Assert.Equal("张三", drGrid["PRM_AAC003"]);
            Assert.Equal("77", drGrid["ID"]);

            run.Rows[0]["yka055"] = "3";
            // This overload edits the existing record, so there is still one row, and PRM_AKC190
            // keeps JZ9.
            UpLocaData.UpGzYbmain("zy", hsFiel, "Z'1", run.Rows[0]);
            Assert.Single(UpLocaData.GetGzYbmainDr("Z'1").Rows);
            Assert.Equal(3m, Main("Z'1")["PRM_YKA055"]);
            Assert.Equal("JZ9", Main("Z'1")["PRM_AKC190"]);
        }

        [Fact]
        public void UpGzYbmainReset_ZeroesMoneyKeepsCountsAndClearsTheSettlementNumber()
        {
            // Creates the record from name/value strings and returns the stored row.
            DataRow saved = UpLocaData.UpGzYbmain("zy", "Z2", new Dictionary<string, string> { { "PRM_YKA065", "100" }, { "NUMS", "2" }, { "PRM_YKA103", "JS1" }, { "PRM_AKC190", "JZ1" } });
            Assert.Equal("zy", saved["MZ"]);
            DataRow drGrid = UpLocaData.GetGzYbmainDr("Z2").Rows[0];
            // The reset zeroes the money column, keeps NUMS and PRM_AKC190, and empties the
            // settlement number, in the table and in the grid row.
            UpLocaData.UpGzYbmain("Z2", ref drGrid);
            DataRow after = Main("Z2");
            Assert.Equal(0m, after["PRM_YKA065"]);
            Assert.Equal(0m, drGrid["PRM_YKA065"]);
            Assert.Equal(2, after["NUMS"]);
            Assert.Equal("", after["PRM_YKA103"]);
            Assert.Equal("JZ1", after["PRM_AKC190"]);

            UpLocaData.UpGzYbmain(ref drGrid, 5, 7.5m);
            Assert.Equal(5, Main("Z2")["NUMS"]);
            Assert.Equal(7.5m, Main("Z2")["PRM_YKA055"]);

            // On an existing record, the type passed does not replace the stored "zy".
            UpLocaData.UpGzYbmain("mz", "Z2", new Dictionary<string, string> { { "PRM_AAC003", "李四" } });
            Assert.Equal("zy", Main("Z2")["MZ"]);
            UpLocaData.UpGzYbmain("zy", "Z2", new Dictionary<string, string>());
            UpLocaData.DelGzYbmainRow("Z2");
            Assert.Empty(UpLocaData.GetGzYbmainDr("Z2").Rows);
        }

        [Fact]
        public void UpZyFzxxb_StoresTotalReimbursementAndTheRestAsSelfPaid()
        {
            Db.Add("zy_fzxxb", "ZY_ZYH", "Z3");
            DataTable grid = new DataTable();
            foreach (string c in new[] { "xx_zyh", "BZ" }) grid.Columns.Add(c);
            foreach (string c in new[] { "GZZFY", "fhbzje", "cf_ybjz", "CF_GRJF" }) grid.Columns.Add(c, typeof(decimal));
            grid.Rows.Add("Z3");
            // 1000 minus 650 gives 350 self-paid; the apostrophe in BZ must be stored as given.
            UpLocaData.UpZyFzxxb(grid.Rows[0], 1000m, 650m, "结算'完成");
            DataRow dr = MySql.GetDataTable("*", "zy_fzxxb").Rows[0];
            Assert.Equal(350m, dr["CF_GRJF"]);
            Assert.Equal(650m, dr["cf_ybjz"]);
            Assert.Equal(650m, dr["fhbzje"]);
            Assert.Equal("结算'完成", dr["BZ"]);
            Assert.Equal(350m, grid.Rows[0]["CF_GRJF"]);
        }
    }
}
