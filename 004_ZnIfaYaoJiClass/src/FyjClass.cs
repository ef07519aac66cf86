/*
 * Writes granule prescriptions to the tables of one of three dispensing-machine integrations,
 * chosen by a three-line encrypted INI file beside the executable. _strIfyj loads that choice
 * once, and DataMzFy branches on it. Each branch expands the prescription's item string into rows
 * and adds one row per granule drug. Two branches also add a header row first. The static tables
 * cache empty schemas between calls, so each is loaded only by the first branch that finds it
 * null.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using znproc.MyClass;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace ZnIfaYaoJi.Class {
    public class FyjClass {
        private static readonly MyCommon _mycommon = new MyCommon();
        /// <summary>
        /// Cached header-table schema, loaded lazily by whichever branch first needs it and reused
        /// for every later prescription.
        /// </summary>
        public static DataTable _dtMzFyZb { get; set; }

        public static DataTable _dtMzFyMx { get; set; }

        /// <summary>
        /// Backing value, filled at most once from the INI file or set directly through the setter.
        /// </summary>
        private static string strIfyj;

        public static string _strIfyj {
            get {
                // An empty value means nothing is cached, so the file is re-read on each get until
                // a valid name is stored.
                if (string.IsNullOrEmpty(strIfyj)) {
                    string ppath = Application.StartupPath + "\\ZnIfaYaoJi.ini";
                    if (File.Exists(ppath)) {
                        string[] str =
                        File.ReadAllLines(Application.StartupPath + "\\ZnIfaYaoJi.ini", Encoding.Default);
                        // Any line count other than three leaves the value null without a message,
                        // and the integration stays off.
                        if (str.Length == 3) {
                            bool isTrueOrNull = ZnGeneral.GetValueBool(ZnDecryptDesEncryptDes.DecryptDes(str[0])); //是否发药机
                            string strName = ZnDecryptDesEncryptDes.DecryptDes(str[1]); //发药机软件名字
                            string strIsDw = ZnSoftDecrypt.DecryptString(ZnDecryptDesEncryptDes.DecryptDes(str[2])); //是否为单位
                            // All three checks must pass: the decrypted flag, the unit string
                            // matching ZnPublicClass.StrDw, and a non-empty name.
                            if (isTrueOrNull && strIsDw == ZnPublicClass.StrDw && !string.IsNullOrEmpty(strName)) {
                                strIfyj = strName;
                            }
                            else {
                                // strIfyj stays null here, so every later get re-reads the file
                                // and shows this message again.
                                ZnGeneral.JbMess("发药机配置文件错误,请联系软件开发商!");
                            }
                        }
                    }
                }

                return strIfyj;
            }
            set {
                strIfyj = value;
            }
        }

        /// <summary>
        /// The always-false condition returns no rows, only the column schema, which is used to
        /// build new rows.
        /// </summary>
        private static DataTable GetMxb(string strTable) {
            return
            RunSqlCommon.GetDataTableSql(string.Format("SELECT * FROM {0} WHERE 1=2", strTable));
        }
        /// <summary>
        /// 是否符合剂数要求
        /// </summary>
        /// <param name="iJs"></param>
        /// <returns></returns>
        public static bool IsFyjJs(int iJs) {
            bool bl = true;
            // With no integration configured, any count is accepted.
            if (!string.IsNullOrEmpty(_strIfyj)) {
                if (_strIfyj=="黔西") {
                    // For example, 3 % 2 == 1 shows the message and returns false, while 4 passes.
                    if (iJs%2 == 1) {
                        ZnGeneral.JbMess("该处方为颗粒处方，剂数必须为偶数！");
                        bl = false;
                    }
                }
            }
            return bl;
        }
        /// <summary>
        /// 是否颗粒药瓶
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private static bool IsKlyp(DataRow dr) {
            // Removes spaces and turns full-width brackets into ASCII ones, so "颗 粒" written in
            // full-width brackets becomes "(颗粒)" and matches.
            string strTemp = dr["xy_ym"].ToString().Replace(" ", "").Replace("（", "(").Replace("）", ")");
            return strTemp.IndexOf("(颗粒)", StringComparison.Ordinal) != -1;
        }
        /// <summary>
        /// 处方写入
        /// </summary>
        /// <param name="drCfmxbx"></param>
        /// <param name="dtCfq"></param>
        public static void DataMzFy(DataRow drCfmxbx, DataTable dtCfq) {
            // Only prescriptions whose KL field is "颗" are sent. All others return with nothing
            // written.
            if (drCfmxbx["KL"].ToString() != "颗") {
                return;
            }
            // A name that matches no case writes nothing.
            switch (_strIfyj) {
                case "黔西":
                    F黔西(drCfmxbx, dtCfq);
                    break;
                case "农本方":
                    F农本方(drCfmxbx, dtCfq);
                    break;
                case "同仁堂":
                    F同仁堂(drCfmxbx, dtCfq);
                    break;
            }
        }
        private static void F黔西(DataRow drCfmxbx, DataTable dtCfq) {
            if (_dtMzFyMx == null) {
                _dtMzFyMx = GetMxb("FY_MZMXB");
            }
            // Clone copies only the columns, so the item string in CF_CFQX is parsed into an empty
            // table with dtCfq's layout.
            DataTable dtCfqQz = dtCfq.Clone();
            _mycommon.StringToDataTable(drCfmxbx["CF_CFQX"], dtCfqQz);
            foreach (DataRow dr in dtCfqQz.Rows) {
                if (IsKlyp(dr)) {
                    DataRow dr1 = _dtMzFyMx.NewRow();
                    dr1["CF_CFH"] = drCfmxbx["CF_CFH"];
                    dr1["XY_DJL"] = dr["XY_DJL"];
                    dr1["YP_XMBM"] = dr["XMBM"];
                    // This branch writes detail rows only, with no header row.
                    RunSqlCommon.RunDataAdd(dr1);
                }
            }
        }
        private static void F农本方(DataRow drCfmxbx, DataTable dtCfq) {
            if (_dtMzFyZb == null) {
                _dtMzFyZb = GetMxb("jkxx");
            }
            if (_dtMzFyMx == null) {
                _dtMzFyMx = GetMxb("cfmx");
            }
            DataRow dr = _dtMzFyZb.NewRow();
            dr["Cfid"] = drCfmxbx["CF_CFH"];
            dr["cfrq"] = drCfmxbx["CF_CFRQ"];
            dr["zycf"] = 0;
            dr["hzxm"] = drCfmxbx["CF_XM"];
            dr["ysxm"] = drCfmxbx["CF_YS"];
            // Any value other than "男" is stored as "女".
            dr["xb"] = drCfmxbx["CF_XB"].ToString() == "男" ? "男" : "女";
            dr["nl"] = drCfmxbx["CF_NL"];
            dr["cs"] = 3;
            dr["ts"] = 2;
            dr["fs"] = drCfmxbx["CF_TS"];
            dr["czsj"] = DateTime.Now;
            dr["sf"] = 1;
            RunSqlCommon.RunDataAdd(dr, true);

            DataTable dtCfqQz = dtCfq.Clone();
            _mycommon.StringToDataTable(drCfmxbx["CF_CFQX"], dtCfqQz);

            for (int i = 0; i < dtCfqQz.Rows.Count; i++) {
                DataRow dr1 = dtCfqQz.Rows[i];
                if (IsKlyp(dr1)) {
                    DataRow dr2 = _dtMzFyMx.NewRow();
                    dr2["cfid"] = drCfmxbx["CF_CFH"];
                    dr2["ypid"] = dr1["XMBM"];
                    dr2["ypmc"] = dr1["XY_YM"];
                    dr2["ypzl"] = dr1["XY_DJL"];
                    RunSqlCommon.RunDataAdd(dr2);
                }
            }
        }
        private static void F同仁堂(DataRow drCfmxbx, DataTable dtCfq) {
            if (_dtMzFyZb == null) {
                _dtMzFyZb = GetMxb("DATA_PRESCRIPTION");
            }
            if (_dtMzFyMx == null) {
                _dtMzFyMx = GetMxb("DATA_PRESCRIPTION_DETAIL");
            }
            // Remove throws if the column is absent, so the check keeps later calls from failing.
            // After removal, header rows carry no AUTOID field.
            if (_dtMzFyZb.Columns.Contains("AUTOID")) {
                _dtMzFyZb.Columns.Remove("AUTOID");
            }
            DataRow dr = _dtMzFyZb.NewRow();
            dr["ID"] = drCfmxbx["CF_CFH"];
            dr["NAME"] = drCfmxbx["CF_XM"];
            dr["SEX"] = drCfmxbx["CF_XB"].ToString() == "男" ? "男" : "女";
            int age = DateTime.Now.Year - ZnGeneral.GetValueDateTime(drCfmxbx["CF_CSRQ"]).Year;
            // Ages outside 0–150 are replaced with 1. Only the year part counts, so someone born
            // 40 calendar years ago gets 40 whatever the month.
            if (age < 0 || age > 150) {
                age = 1;
            }
            dr["AGE"] = age;
            dr["TELE"] = drCfmxbx["CF_DH"];
            dr["EMAIL"] = drCfmxbx["CF_YB"];
            dr["DEPARTMENT_NAME"] = drCfmxbx["CF_KS"];
            dr["DOCTOR_NAME"] = drCfmxbx["CF_YS"];
            dr["PRESCRIBE_TIME"] = drCfmxbx["CF_CFRQ"];
            dr["CREATOR_NAME"] = "null";
            dr["CREATION_TIME"] = drCfmxbx["CF_CFRQ"];
            dr["VALUER_NAME"] = drCfmxbx["CF_HJY"];
            dr["VALUATION_TIME"] = drCfmxbx["CF_CFRQ"];
            // Two per day, so a CF_TS of 7 gives 14.
            dr["QUANTITY"] = ZnGeneral.GetValueInt(drCfmxbx["CF_TS"]) * 2;
            dr["QUANTITY_DAY"] = drCfmxbx["CF_TS"];
            dr["PRICE_TOTAL"] = drCfmxbx["CF_BDYS"];
            dr["PAYMENT_TYPE"] = "自费";
            dr["PAYMENT_STATUS"] = "PAYED";
            dr["DATA_SOURCE"] = "HIS";
            dr["DEVICE_ID"] = "null";
            dr["PROCESS_STATUS"] = "NEW";
            dr["DESCRIPTION"] = drCfmxbx["CF_YZ"];
            RunSqlCommon.RunDataAdd(dr, true);

            DataTable dtCfqQz = dtCfq.Clone();
            _mycommon.StringToDataTable(drCfmxbx["CF_CFQX"], dtCfqQz);

            for (int i = 0; i < dtCfqQz.Rows.Count; i++) {
                DataRow dr1 = dtCfqQz.Rows[i];
                if (IsKlyp(dr1)) {
                    DataRow dr2 = _dtMzFyMx.NewRow();
                    dr2["ID"] = drCfmxbx["CF_CFH"];
                    // The number is the row's position among all parsed items, so skipped
                    // non-granule rows leave gaps: granules at positions 1 and 3 get NO values 1
                    // and 3.
                    dr2["NO"] = i + 1;
                    dr2["GRANULE_ID"] = dr1["XMBM"];
                    dr2["GRANULE_NAME"] = dr1["XY_YM"];
                    dr2["DOSE_HERB"] = dr1["XY_DJL"];
                    dr2["EQUIVALENT"] = 0;
                    dr2["DOSE"] = dr1["XY_DJL"];
                    // Dose times unit price, passed through GetDecimalRound2: 10 × 0.35 gives 3.5.
                    dr2["PRICE"] = ZnGeneral.GetDecimalRound2(ZnGeneral.GetValueDecimal(dr1["XY_DJL"])*ZnGeneral.GetValueDecimal(dr1["XY_SJ"]));
                    RunSqlCommon.RunDataAdd(dr2, true);
                }
            }
        }
    }
}
