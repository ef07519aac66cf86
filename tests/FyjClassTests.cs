using System.Data;
using System.IO;
using Xunit;
using ZnCfgl.Cls;
using ZnCommon.MyDataConnection;
using ZnIfaYaoJi.Class;

namespace Znyb.Tests
{
    public class FyjClassTests
    {
        [Fact]
        public void DispensingMachine_WithoutTheSitesLicenceSendsNothing()
        {
            Db.Reset();
            DataTable items = new Cfgl().GetCfqNew();
            DataRow item = items.Rows.Add();
            item["XMBM"] = "Y01";
            item["XY_YM"] = "当归(颗粒)";
            item["XY_DJL"] = 12m;
            StringWriter sw = new StringWriter();
            items.WriteXml(sw);
            Db.Add("CF_CFMXBX", "CF_CFH", "C1", "CF_XM", "张三", "CF_TS", 3, "KL", "颗", "CF_CFQX", sw.ToString());
            DataRow dr = MySql.GetDataTable("CF_CFMXBX").Rows[0];

            // No licence for this site: the machine counts as not installed, so nothing is sent and
            // the even-dose rule of its vendor is not applied.
            Ui.Run(() => { FyjClass.DataMzFy(dr, new Cfgl().GetCfqNew()); Assert.True(FyjClass.IsFyjJs(3)); });
            Assert.Empty(Ui.Messages);
            Assert.True(string.IsNullOrEmpty(FyjClass._strIfyj));
            Assert.Equal(0, MySql.GetDataTable("FY_MZMXB").Rows.Count + MySql.GetDataTable("jkxx").Rows.Count + MySql.GetDataTable("DATA_PRESCRIPTION").Rows.Count);
        }
    }
}
