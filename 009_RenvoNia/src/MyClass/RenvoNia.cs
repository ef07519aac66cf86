/*
 * Builds a medical-insurance menu in a host toolbar drop-down and supplies the data helpers its
 * items call. MenuClass.Add appends the items and separators, and each click handler either calls
 * a shared HisInterfac instance directly or opens a docked form through LoadDockForm. The three
 * download forms receive one of MyClass's GzGetYb methods as a callback. MyClass pulls catalogue
 * data from the interface and writes it to local tables, builds a prescription upload table and
 * copies HIS prescription rows into it, and reads a stored GZ_YBMAIN record to build the
 * parameters for a further interface call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using WeldeDor;

namespace RenvoNia.MyClass
{
	/// <summary>
	/// Holds the menu entries and their click handlers; everything is static, so no instance is
	/// needed.
	/// </summary>
	public class MenuClass
    {
        /// <summary>
        /// Created once when the class is first used and shared by every handler here; MyClass
        /// keeps its own separate instance.
        /// </summary>
        private static readonly WeldeDor.YhClass.HisInterfac _hisInterfac = new WeldeDor.YhClass.HisInterfac() ;
        /// <summary>
        /// Opens the inpatient settlement form as a docked form under the key "InYb".
        /// </summary>
        public static void InZy()
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new MyFrm.Frm5_1住院医保结算管理(), "InYb");
        }
        /// <summary>
        /// Items are added in a fixed order, with separators splitting them into groups: card
        /// password, the two information queries, settlement queries and printouts, the three
        /// downloads, code mapping, and the two HIS settlement queries. Each call appends to
        /// whatever tsddb already holds, so calling it twice shows every entry twice.
        /// </summary>
        public static void Add(ToolStripDropDownButton tsddb, Form[] mdiChildren, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel)
        {

            // tsmiA and mySep are reused for each new item; each is reassigned to a fresh object
            // before it is added, so earlier items are not changed.
            ToolStripMenuItem tsmiA;
            ToolStripSeparator mySep;
            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "社保卡密码修改";
            tsmiA.Click += new EventHandler(B修改密码_Click);
            tsddb.DropDownItems.Add(tsmiA);

            mySep = new ToolStripSeparator();
            tsddb.DropDownItems.Add(mySep);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "参保人员信息查询";
            tsmiA.Click += new EventHandler(B参保人员信息查询_Click);
            tsddb.DropDownItems.Add(tsmiA);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "定点机构信息查询";
            tsmiA.Click += new EventHandler(B定点机构信息查询_Click);
            tsddb.DropDownItems.Add(tsmiA);

            mySep = new ToolStripSeparator();
            tsddb.DropDownItems.Add(mySep);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "医保对账结算信息查询";
            tsmiA.Click += new EventHandler(B医保对账结算信息查询_Click);
            tsddb.DropDownItems.Add(tsmiA);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "医保住院出院病人一览表";
            tsmiA.Click += new EventHandler(B医保住院出院病人一览表_Click);
            tsddb.DropDownItems.Add(tsmiA);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "医保医疗费用结算单明细打印";
            tsmiA.Click += new EventHandler(B医保医疗费用结算单明细打印_Click);
            tsddb.DropDownItems.Add(tsmiA);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "医保医疗费用结算单汇总打印";
            tsmiA.Click += new EventHandler(B医保医疗费用结算单汇总打印_Click);
            tsddb.DropDownItems.Add(tsmiA);

            mySep = new ToolStripSeparator();
            tsddb.DropDownItems.Add(mySep);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "医保三大目录下载";
            tsmiA.Click += new EventHandler(B下载医保目录信息_Click);
            tsddb.DropDownItems.Add(tsmiA);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "疾病ICD下载";
            tsmiA.Click += new EventHandler(B疾病ICD下载_Click);
            tsddb.DropDownItems.Add(tsmiA);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "医保编码字典下载";
            tsmiA.Click += new EventHandler(B下载编码对照信息_Click);
            tsddb.DropDownItems.Add(tsmiA);

            mySep = new ToolStripSeparator();
            tsddb.DropDownItems.Add(mySep);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "贵州医保对码";
            tsmiA.Click += new EventHandler(B医保药品对码_Click);
            tsddb.DropDownItems.Add(tsmiA);

            mySep = new ToolStripSeparator();
            tsddb.DropDownItems.Add(mySep);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "HIS住院结算查询";
            tsmiA.Click += new EventHandler(BHIS住院结算查询_Click);
            tsddb.DropDownItems.Add(tsmiA);

            tsmiA = new ToolStripMenuItem();
            tsmiA.Text = "HIS门诊结算查询";
            tsmiA.Click += new EventHandler(BHIS门诊结算查询_Click);
            tsddb.DropDownItems.Add(tsmiA);
        }
        /// <summary>
        /// Passes the code string straight to the shared interface and ignores any result.
        /// </summary>
        private static void B修改密码_Click(object sender, EventArgs e)
        {
            _hisInterfac.GetYb02("02");
        }
        private static void B参保人员信息查询_Click(object sender, EventArgs e)
        {
            // The DataRow returned by GzGetYb03 is dropped; any display happens inside the form
            // that method passes in.
            MyClass.GzGetYb03();
        }
        private static void B定点机构信息查询_Click(object sender, EventArgs e)
        {
            // Nothing is shown when the interface returns null; otherwise the row goes to
            // ShowTsMess with the two numbers passed unchanged.
            DataRow dr = _hisInterfac.GetYb04("04");
            if (dr != null)
            {
                Ipublic.Iclass.IpublicClass.ShowTsMess(dr, 400, 320);
            }
        }
        /// <summary>
        /// The four settlement views share one form class and differ only in the code passed to its
        /// constructor. Each call also passes a distinct second string made of the form name plus
        /// that same code, for example "46" becomes "Frm8_1医保结算信息查询46".
        /// </summary>
        private static void B医保对账结算信息查询_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new MyFrm.Frm8_1医保结算信息查询("46"), "Frm8_1医保结算信息查询46");
        }
        private static void B医保住院出院病人一览表_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new MyFrm.Frm8_1医保结算信息查询("Q23A"), "Frm8_1医保结算信息查询Q23A");
        }
        private static void B医保医疗费用结算单明细打印_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new MyFrm.Frm8_1医保结算信息查询("Q99A"), "Frm8_1医保结算信息查询Q99A");
        }
        private static void B医保医疗费用结算单汇总打印_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new MyFrm.Frm8_1医保结算信息查询("Q99B"), "Frm8_1医保结算信息查询Q99B");

        }
        /// <summary>
        /// Each download form receives a caption, a table name, the filter text "1=1" and a MyClass
        /// method as a callback. The callbacks share the signature (ref DataTable, string) that
        /// lets them be passed this way. "GZ_YBXM" is also the table that GzGetYb91 rebuilds.
        /// </summary>
        private static void B下载医保目录信息_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new ZnybInterface.MainFrm.Frm医保信息下载("医保三大目录下载", "GZ_YBXM", "1=1", MyClass.GzGetYb91, ""), "医保三大目录下载");
        }
        private static void B疾病ICD下载_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new ZnybInterface.MainFrm.Frm医保信息下载("疾病ICD下载", "GZ_YBICD10", "1=1", MyClass.GzGetYb61, ""), "疾病ICD下载");
        }
        private static void B下载编码对照信息_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new ZnybInterface.MainFrm.Frm医保信息下载("医保编码字典下载", "GZ_YBDMB", "1=1", MyClass.GzGetYb57, ""), "医保编码字典下载");

        }
        /// <summary>
        /// The table and column names passed here (GZ_YBXM with yka002, yka003, yka389) are among
        /// the columns that GzGetYb91 requests, so the mapping form works on data that download
        /// writes.
        /// </summary>
        private static void B医保药品对码_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new ZnybInterface.MainFrm.Frm药品对码("GZ_YBXM", "yka002", "yka003", "yka389", 2, false), "B医保药品对码");

        }
        /// <summary>
        /// The inpatient and outpatient HIS queries use the same form class and differ only in the
        /// letter "Z" or "M" and in their key strings.
        /// </summary>
        private static void BHIS住院结算查询_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new MyFrm.Frm8_3HIS结算查询("Z"), "FrmHIS住院结算查询");
        }
        private static void BHIS门诊结算查询_Click(object sender, EventArgs e)
        {
            ZnybInterface.MainClass.LoadMenu.LoadDockForm(new MyFrm.Frm8_3HIS结算查询("M"), "FrmHIS门诊结算查询");
        }
    }
    /// <summary>
    /// Static helpers used by the menu and its forms: a key table, prescription table building, and
    /// wrappers around HisInterfac calls.
    /// </summary>
    public class MyClass
    {
        private static readonly WeldeDor.YhClass.HisInterfac _hisInterfac = new WeldeDor.YhClass.HisInterfac() ;
        /// <summary>
        /// Backing field for _hsGZ_YBMAIN; it stays null until the property is first read.
        /// </summary>
        private static System.Collections.Hashtable hsGZ_YBMAIN;
        public static System.Collections.Hashtable _hsGZ_YBMAIN
        {
            // The table is built lazily and built again whenever it is null or empty. Assigning
            // null or an empty Hashtable through the setter therefore brings back the defaults on
            // the next read.
            get
            {
                if (hsGZ_YBMAIN == null || hsGZ_YBMAIN.Count == 0)
                {
                    hsGZ_YBMAIN = GetHsGZ_YBMAIN();
                }
                return hsGZ_YBMAIN;
            }
            set
            {
                hsGZ_YBMAIN = value;
            }
        }

        /// <summary>
        /// Maps each key to a string equal to itself. Several keys, such as prm_akc190, prm_yab003
        /// and prm_aac001, are also column names that GzGetYb42 reads from GZ_YBMAIN. Each call
        /// returns a new Hashtable.
        /// </summary>
        private static System.Collections.Hashtable GetHsGZ_YBMAIN()
        {
            return new System.Collections.Hashtable() {   
                                {"mz","mz"},
                                {"zy_zyh","zy_zyh"},
                                {"prm_aac001","prm_aac001"},
                                {"prm_akc190","prm_akc190"},
                                {"prm_yka103","prm_yka103"},
                                {"prm_aka130","prm_aka130"},
                                {"prm_hisbh","prm_hisbh"},
                                {"prm_ykd519","prm_ykd519"},
                                {"prm_ykb065","prm_ykb065"},
                                {"prm_yab003","prm_yab003"},
                                {"prm_aac003","prm_aac003"},
                                {"prm_aac004","prm_aac004"},
                                {"prm_aac002","prm_aac002"},
                                {"prm_aab001","prm_aab001"},
                                {"prm_aab004","prm_aab004"},
                                {"prm_akc023","prm_akc023"},
                                {"prm_yka065","prm_yka065"},
                                {"prm_aac006","prm_aac006"},
                                {"prm_aae011","prm_aae011"},
                                {"prm_aae036","prm_aae036"},
                                {"prm_yka055","prm_yka055"},
                                {"prm_yka056","prm_yka056"},
                                {"prm_yka057","prm_yka057"},
                                {"prm_yka111","prm_yka111"},
                                {"prm_yka058","prm_yka058"},
                                {"prm_yka248","prm_yka248"},
                                {"prm_yka062","prm_yka062"},
                                {"prm_yke030","prm_yke030"},
                                {"prm_akc087","prm_akc087"},
                                {"prm_001","prm_001"},
                                {"prm_002","prm_002"},
                                {"prm_003","prm_003"},
                                {"prm_004","prm_004"},
                                {"prm_005","prm_005"},
                                {"prm_006","prm_006"},
                                {"prm_007","prm_007"},
                                {"prm_008","prm_008"},
                                {"prm_009","prm_009"},
                                {"prm_ykb037","prm_ykb037"},
                                {"prm_yka316","prm_yka316"},
                                {"prm_akc021","prm_akc021"},
                                {"prm_ykc120","prm_ykc120"},
                                {"prm_yab139","prm_yab139"},
                                {"prm_ykc280","prm_ykc280"},
                                {"prm_ykc281","prm_ykc281"},
                                {"prm_yka054","prm_yka054"},
                                {"prm_yae366","prm_yae366"},
                                {"prm_ykd523","prm_ykd523"},
                                {"prm_ykd524","prm_ykd524"},
                                {"nums","nums" },
                                {"prm_yka110","prm_yka110" },
                                {"js","js" },
                                {"ydbz","ydbz" },
                            };
        }

        /// <summary>
        /// Returns an empty table whose columns are all typed string, ready for rows filled by
        /// UpScCfq. Each call builds a new table, so callers do not share rows.
        /// </summary>
        public static System.Data.DataTable GetScCfq()
        {
            System.Data.DataTable dt1 = new System.Data.DataTable();
            dt1.Columns.Add("yka105", typeof(string));//医保处方号（传入程序中的值）
            dt1.Columns.Add("ykd125", typeof(string));//处方中的费用序号（明细序号）
            dt1.Columns.Add("ykd126", typeof(string));//药品通用名称
            dt1.Columns.Add("yka002", typeof(string));//药品商用名
            dt1.Columns.Add("yka003", typeof(string));//药品剂型
            dt1.Columns.Add("akc226", typeof(string));//项目等级
            dt1.Columns.Add("akc225", typeof(string));//药品费用单价
            dt1.Columns.Add("yka315", typeof(string));//药品数量
            dt1.Columns.Add("yka097", typeof(string));//药品开始使用日期
            dt1.Columns.Add("yka098", typeof(string));//药品结束使用日期
            dt1.Columns.Add("ykd102", typeof(string));//用药  次数
            dt1.Columns.Add("yka099", typeof(string));//每次剂量数
            dt1.Columns.Add("yka100", typeof(string));//每次剂量单位
            dt1.Columns.Add("yka101", typeof(string));//用药频次
            dt1.Columns.Add("ykd106", typeof(string));//用药天数
            dt1.Columns.Add("yka102", typeof(string));//用药途径
            dt1.Columns.Add("yke123", typeof(string));//执行科室代码
            dt1.Columns.Add("ykc141", typeof(string));//开单医师姓名
            dt1.Columns.Add("aae036", typeof(string));//处方日期
            dt1.Columns.Add("aae013", typeof(string));//备注
            dt1.Columns.Add("yke201", typeof(string));//领取药品单位
            dt1.Columns.Add("yka295", typeof(string));//药品销售单位
            dt1.Columns.Add("aka074", typeof(string));//药品规格说明
            dt1.Columns.Add("aka070", typeof(string));//国药准字批号
            dt1.Columns.Add("yae374", typeof(string));//药剂类型代码
            dt1.Columns.Add("yke009", typeof(string));//自费药品审批编号
            dt1.Columns.Add("yke186", typeof(string));//处方药标志
            return dt1;
        }

        /// <summary>
        /// drCfq must have the columns ID, xy_ym, ypmc, xy_xdwl, xy_sj, xy_se, XY_DW, XY_GG and
        /// XY_JX; a missing one throws when it is read. Values such as price and quantity are
        /// stored through the string columns. yka098, yka099, yka101, yka102, yke123, ykc141 and
        /// aae036 are not set here, so on a row fresh from NewRow they stay DBNull.
        /// </summary>
        public static void UpScCfq(ref System.Data.DataRow drSc, System.Data.DataRow drCfq)
        {
            drSc["yka105"] = drCfq["ID"];//医保处方号（传入程序中的值）
            drSc["ykd125"] = "";//处方明细流水号
            drSc["ykd126"] = drCfq["xy_ym"];//药品通用名称
            drSc["yka002"] = drCfq["ypmc"];//药品商用名
            drSc["yka003"] = "";//药品剂型
            drSc["akc226"] = drCfq["xy_xdwl"];//项目等级
            drSc["akc225"] = drCfq["xy_sj"];//药品费用单价
            drSc["yka315"] = drCfq["xy_se"];//药品数量
            drSc["yka097"] = "";//药品开始使用日期
            drSc["ykd102"] = "";//用药次数
            drSc["yka100"] = "";//每次剂量单位
            drSc["ykd106"] = "";//用药天数
            drSc["aae013"] = "";//备注
            drSc["yke201"] = "";//领取药品单位
            drSc["yka295"] = drCfq["XY_DW"];//药品销售单位
            drSc["aka074"] = drCfq["XY_GG"];//药品规格
            drSc["aka070"] = "";//国药准字批号
            drSc["yae374"] = drCfq["XY_JX"];//药剂类型代码
            drSc["yke009"] = "";//自费药品审批编号
            // Every row filled here is marked with "1" whatever drCfq holds.
            drSc["yke186"] = "1";//处方药标志
        }

        #region 医保
        /// <summary>
        /// Uses a new HisInterfac rather than the shared one. The casts give the null argument the
        /// type Hashtable for overload resolution.
        /// </summary>
        public static System.Data.DataRow GzGetYb03()
        {
            WeldeDor.YhClass.HisInterfac hi = new WeldeDor.YhClass.HisInterfac();
            return hi.GetYb03(
                                (Form)new MyFrm.Frm1_1参保人员信息查询(),
                                (System.Collections.Hashtable)null,
                                "03");
        }

        /// <summary>
        /// Asks the user first and returns with dt untouched on "no". Otherwise RunDataDel runs on
        /// GZ_YBXM before any page is fetched, and each page is then added row by row. When it
        /// finishes, the caller's dt is set to null through the ref parameter, unlike the other two
        /// download helpers, which leave dt filled.
        /// </summary>
        public static void GzGetYb91(ref System.Data.DataTable dt,string strLb="")
        {
            if (!ZnCommon.ZnClass.ZnGeneral.JbMess("下载数据库会花费很长时间,继续吗?", "yesno")) return;

            ZnCommon.MyDataConnection.RunSqlCommon.RunDataDel("GZ_YBXM");
            int i = 0;
            // 药品目录信息查询         
            // 获取统筹区域各种药品服务设施和医疗机构药品费用结算信息            
            string[] Items = {"yka002","yka003","yae036","yka001","ykd110","yka389","yka401",
                              "yka295","aka074","aka070","yaa027","yka007","yke100","yke054",
                              "yke103","aae013","yka096","yae375","yka284","yka233","yka601",
                              "yka603","yka604","yka606","yka609","yka459","yka096_lx","yka096_jm",
                              "yka459_lx","yka459_jm","yka096_tj","yka459_tj"};
            do
            {
                // The same table is reused for every page. Clearing it here keeps each page
                // from inserting earlier pages a second time.
                dt.Rows.Clear();
                // prm_aaalsh carries the page offset: pass 0 sends "0", pass 1 sends "5000" and
                // pass 2 sends "10000".
                System.Collections.Hashtable hs = new System.Collections.Hashtable()
                                                        { 
                                                            {"prm_aaalsh", (i * 5000).ToString()}, 
                                                            { "prm_outputfile", _hisInterfac._downFile }
                                                        };
                // Items lists the columns requested for each page; the download form and the
                // mapping form both rely on some of these names.
                _hisInterfac.GetYb91(hs, Items, null, ref dt, "91");
                // Set after the fetch so that the rows passed to RunDataAdd belong to a table
                // named GZ_YBXM, whatever name the interface gave it.
                dt.TableName = "GZ_YBXM";
                // Each row is written on its own. If a later page fails, the earlier pages stay
                // and the table is left partly filled.
                foreach (System.Data.DataRow dr in dt.Rows)
                    ZnCommon.MyDataConnection.RunSqlCommon.RunDataAdd(dr);

                i++;
                // The running total is the full pages before this one plus the current page. For
                // 12,300 rows, the pages hold 5000, 5000 and 2300, and the third message shows
                // (3-1)*5000+2300 = 12300.
                ZnCommon.ZnClass.ZnGeneral.JbMess(string.Format("下载完成({1}): {0} 条,单击确定继续下载!", (i - 1) * 5000 + dt.Rows.Count, i), 3);
            } while (dt.Rows.Count == 5000);
            ZnCommon.ZnClass.ZnGeneral.JbMess("所有数据下载更新成功!");
            dt = null;
        }

        /// <summary>
        /// Passes the caller's table straight through with the code "57"; strLb is not used.
        /// </summary>
        public static void GzGetYb57(ref System.Data.DataTable dt, string strLb = "")
        {
            _hisInterfac.GetYb57(ref dt, "57");
        }

        /// <summary>
        /// Sends only the interface's download file path as a parameter, with six upper-case column
        /// names to return, and fills the caller's dt through ref.
        /// </summary>
        public static void GzGetYb61(ref System.Data.DataTable dt, string strLb = "")
        {
            System.Collections.Hashtable hs = new System.Collections.Hashtable()
                                                    { 
                                                        { "prm_outputfile", _hisInterfac._downFile }
                                                    };
            string[] Items = { "YKE120", "YKE223", "YKE121", "YKA260", "YKA278", "AAE013" };
            _hisInterfac.GetYb61(hs, Items, null, ref dt, "61");
        }

        /// <summary>
        /// Returns false without calling the interface when no GZ_YBMAIN row matches. Otherwise it
        /// returns whatever GetYb42 returns, and drGrid may be replaced through ref.
        /// </summary>
        public static bool GzGetYb42(string mz, string mzhzyh, ref System.Data.DataRow drGrid)
        {
            // Single quotes are doubled and a null number becomes an empty string. For example,
            // A'1 gives the filter ZY_ZYH='A''1', and null gives ZY_ZYH=''.
            string strwhere = string.Format("ZY_ZYH='{0}'", (mzhzyh ?? "").Replace("'", "''"));
            System.Data.DataTable dt = ZnCommon.MyDataConnection.MySql.GetDataTable("*", "GZ_YBMAIN", strwhere);
            if (dt == null || dt.Rows.Count == 0) return false;

            // When several rows match, only the first is used. The operator code and name come
            // from the shared interface, and prm_aae013 is always the fixed note text.
            System.Collections.Hashtable hs = new System.Collections.Hashtable()
                                                    { 
                                                        { "prm_akc190", dt.Rows[0]["prm_akc190"] }, 
                                                        { "prm_yab003", dt.Rows[0]["prm_yab003"] }, 
                                                        { "prm_aka130", dt.Rows[0]["prm_aka130"] }, 
                                                        { "prm_yka103", dt.Rows[0]["prm_yka103"] }, 
                                                        { "prm_aae011", _hisInterfac._czybm }, 
                                                        { "prm_ykc141", _hisInterfac._czyxm }, 
                                                        { "prm_aae036", dt.Rows[0]["prm_aae036"] }, 
                                                        { "prm_aae013","费用有误" }, 
                                                        { "prm_ykb065", dt.Rows[0]["prm_ykb065"] }, 
                                                        { "prm_aac001", dt.Rows[0]["prm_aac001"] }, 
                                                    };
            return _hisInterfac.GetYb42(mz, mzhzyh, hs, ref drGrid, "42");
        }
        #endregion

    }
}
