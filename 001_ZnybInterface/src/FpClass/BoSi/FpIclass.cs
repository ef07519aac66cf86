/*
 * Builds an invoice from a patient's fee rows and sends it through the native invoicing interface,
 * then shows the interface's reply. FpUpMz takes outpatient prescription lines and FpUpZy takes
 * inpatient fee rows. Both map each fee name to an invoice code with GetFpbm, merge the lines that
 * share a code into rows of the static _dtfz table, and hand that table to FpUp. FpUp turns the
 * table into text, opens the connection, submits, and disconnects. The fee dictionary table and
 * _dtfz are static and shared across calls, so each upload clears _dtfz before filling it.
 */
using System;
using System.Text;
using ZnCfgl.Cls;
using System.Data;
using ZnYkgl.Frm;
using ZnCommon;
using ZnCommon.ZnClass;
using znproc.MyClass;
using ZnCommon.MyDataConnection;

namespace ZnybInterface.FpClass.BoSi
{
    public class FpIclass
    {
       static readonly Cfgl _cfgl = new Cfgl();
       static readonly MyCommon _myCommon = new MyCommon();

       /// <summary>
       /// Loaded from the database on first read. Setting it to null makes the next read reload it,
       /// which GetFpbm relies on after the user edits the mapping.
       /// </summary>
       static DataTable dtCF_DICTFYM;
       public static DataTable _dtCF_DICTFYM
       {
           get
           {
               if (dtCF_DICTFYM == null)
               {
                   dtCF_DICTFYM = MySql.GetDataTable("CF_DICTFYM");
               }
               return FpIclass.dtCF_DICTFYM;
           }
           set { dtCF_DICTFYM = value; }
       }
       static DataTable dtfz;
       /// <summary>
       /// Working table for grouping, one row per invoice code (xm) holding quantity (sl), standard
       /// (bz) and amount (je). It is created once with these columns and reused.
       /// </summary>
       public static DataTable _dtfz
       {
           get
           {
               if (dtfz == null)
               {
                   dtfz = new DataTable();
                   dtfz.Columns.Add("xm", typeof(string));
                   dtfz.Columns.Add("sl", typeof(decimal));
                   dtfz.Columns.Add("bz", typeof(decimal));
                   dtfz.Columns.Add("je", typeof(decimal));

               }
               return FpIclass.dtfz;
           }
           set { dtfz = value; }
       }
       private static int FpOpen()
       {
           return FpInterface.PConnect();
       }
       private static int FpClose()
       {
           return FpInterface.PDisConnect();
       }
       /// <summary>
       /// Each row becomes one line of tab-separated name=value fields. The separator is added only
       /// before lines after the first, so two rows give "line1\r\nline2" with no trailing break.
       /// The payer name goes in the header element and the lines go in the items element.
       /// </summary>
       private static void FpUp(string xm ,DataTable dtSfxm)
       {
           string sfxm = string.Empty;
           foreach(DataRow dr in dtSfxm.Rows )
           {
               if (!string.IsNullOrEmpty(sfxm))
               {
                   sfxm += "\r\n";
               }
               sfxm += string.Format("收费项目={0}\t计费数量={1}\t收费标准={2}\t金额={3}", dr["xm"], dr["sl"], dr["bz"], dr["je"]);
           }
           string jkrxxml = string.Format("缴款人或缴款单位={0}",xm);
           string Zrxml = string.Format("<&票据><&票据头>{0}</&票据头><&收费项目>{1}</&收费项目></&票据>", jkrxxml, sfxm);

           // A request is sent only when PConnect returns 1; any other result skips the upload
           // without a message.
           if (FpOpen() == 1)
           {
               // The 1024 capacity is the buffer the native call writes its reply into.
               StringBuilder sRes = new StringBuilder("", 1024);
               FpInterface.PZrPj(Zrxml, 2, "2000416", "", sRes);
               // The connection is closed before the reply is shown, so a modal message box does
               // not hold the session open.
               FpClose();
               ZnGeneral.JbMess(sRes.ToString().Trim ());
           }
       }

       /// <summary>
       /// Parses the prescription detail text in cf_cfqx into a table shaped by GetCfqNew.
       /// Quantities (xy_zjl) and amounts (XY_SE) are then summed per invoice code.
       /// </summary>
       public static void FpUpMz(DataRow drCfmxbx)
       {
           DataTable dtCl = _cfgl.GetCfqNew();
           _myCommon.StringToDataTable(drCfmxbx["cf_cfqx"], dtCl);
           _dtfz.Rows.Clear();

           foreach (DataRow drCl in dtCl.Rows)
           {
               string fpbm = GetFpbm(drCl["XY_FYM"].ToString());
               DataRow[] dras = _dtfz.Select(string.Format("xm='{0}'", fpbm));
               DataRow dr ;
               if (dras.Length == 0)
               {
                   dr = _dtfz.NewRow ();
                   dr["xm"] = fpbm;
                   _dtfz.Rows.Add (dr);
               }
               else
               {
                   dr = dras[0];
               }
               // Example: two drugs mapping to code 5 with quantities 2 and 3 and amounts 10 and 6
               // give one row with sl=5 and je=16.
               dr["sl"] = ZnGeneral.GetDecimalRound4(dr["sl"]) + ZnGeneral.GetDecimalRound4(drCl["xy_zjl"]);
               dr["je"] = ZnGeneral.GetDecimalRound4(dr["je"]) + ZnGeneral.GetDecimalRound4(drCl["XY_SE"]);
               
               // bz is set to the running amount total, so it equals je rather than a unit price.
               dr["bz"] = dr["je"];
           }

           FpIclass.FpUp(drCfmxbx["CF_XM"].ToString (), _dtfz);
       }
       /// <summary>
       /// Loads the fee rows whose glid matches the inpatient header ID. Here sl counts fee rows
       /// per code instead of summing a quantity column.
       /// </summary>
       public static void FpUpZy(DataRow drBlxx, DataRow drFzxx)
       {
           _dtfz.Rows.Clear();
           string cmd = string.Format(@"SELECT * FROM zy_fyb WHERE glid={0}",drFzxx["ID"]);
           DataTable dtCl = ZnCommon.MyDataConnection.RunSqlCommon.GetDataTableSql(cmd, null, "", true);
           foreach (DataRow drCl in dtCl.Rows)
           {
               // Rows named "合计" are summary lines, and skipping them keeps their totals from
               // being added twice.
               if (drCl["yp_fym"].ToString() == "合计") continue;
               string fpbm = GetFpbm(drCl["yp_fym"].ToString());
               DataRow[] dras = _dtfz.Select(string.Format("xm='{0}'", fpbm));
               DataRow dr;
               if (dras.Length == 0)
               {
                   dr = _dtfz.NewRow();
                   dr["xm"] = fpbm;
                   _dtfz.Rows.Add(dr);
               }
               else
               {
                   dr = dras[0];
               }
               dr["sl"] = ZnGeneral.GetDecimalRound4(dr["sl"]) + 1;
               dr["je"] = ZnGeneral.GetDecimalRound4(dr["je"]) + ZnGeneral.GetDecimalRound4(drCl["fy_je"]);
               dr["bz"] = dr["je"];
           }

           FpIclass.FpUp(drBlxx["XX_XM"].ToString(), _dtfz);
       }
       /// <summary>
       /// Loops until the trimmed fee name has a dictionary entry, then returns that entry's
       /// trimmed ID. On a miss, it shows the name, opens the mapping form modally, and clears the
       /// cache so the next pass re-reads the table. The loop ends only when a match exists.
       /// </summary>
       private static string GetFpbm(string fym)
       {
           while (true)
           {
               DataRow[] dra = _dtCF_DICTFYM.Select(string.Format("FYM='{0}'", fym.Trim()));
               if (dra.Length == 0)
               {
                   ZnGeneral.JbMess(string.Format("HIS费用名称:{0}\r\n没有找到对应的发票编码,请添加!", fym));
                   FrmFymSetBrow frm = new FrmFymSetBrow();
                   frm.ShowDialog();
                   frm.Dispose();
                   _dtCF_DICTFYM = null;
               }
               else return dra[0]["ID"].ToString().Trim();
           }
       }
    }
}
