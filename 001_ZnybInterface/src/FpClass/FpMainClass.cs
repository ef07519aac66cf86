/*
 * Entry points for uploading an invoice for an outpatient prescription (FpMz) or an inpatient stay
 * (FpZy). The string overloads look up the needed rows by number, report a miss, and pass on the
 * first match. The row overloads read the configured interface type, ask the user to confirm, and
 * dispatch to the matching implementation. Only "bosi" is handled, so any other configured type
 * does nothing after the confirmation.
 */
using System;
using System.Windows.Forms;
using znproc.MyClass;
using ZnYkgl.Frm;
using ZnCommon.ZnClass;
using ZnCfgl.IForm;
using ZnCfgl.Cls;

namespace ZnybInterface.FpClass
{
    public class FpMainClass
    {
        /// <summary>
        /// Read lazily from the ini key, trimmed and lowercased. An empty value is not cached, so
        /// the file is read again on every access until it holds a value.
        /// </summary>
        private static string fpInterfaceType;
        public static string _fpInterfaceType
        {
            get
            {
                if (string.IsNullOrEmpty(fpInterfaceType))
                {
                    fpInterfaceType = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "fpInterfaceType", "").Trim().ToLower();
                }
                return FpMainClass.fpInterfaceType;
            }
            set { fpInterfaceType = value; }
        }
        public static void FpMz(string cfh)
        {
            // Single quotes are doubled before the number is placed in the filter, and a null
            // number becomes an empty string.
            System.Data.DataTable dtCfmxbx = ZnCommon.MyDataConnection.MySql.GetDataTable("*", "CF_CFMXBX", string.Format("CF_CFH='{0}'", (cfh ?? string.Empty).Replace("'", "''")));

            if (dtCfmxbx.Rows.Count == 0)
            {
                ZnGeneral.JbMess("没有找到单据号:" + cfh);
                return;
            }
            FpMz(dtCfmxbx.Rows[0]);
        }
        public static void FpMz(System.Data.DataRow drCfmxbx)
        {
            // When no interface type is configured, uploading is silently off and no confirmation
            // is shown.
            if (string.IsNullOrEmpty(_fpInterfaceType)) return;
            if (!ZnGeneral.JbMess("要上传当前发票吗?", "yesno")) return;

            // The case label is lowercase because the getter lowercases the configured value.
            switch (_fpInterfaceType)
            {
                case "bosi":
                    BoSi.FpIclass.FpUpMz(drCfmxbx);
                    break;
            }
        }
        public static void FpZy(string zyh)
        {
            string zyhSql = (zyh ?? string.Empty).Replace("'", "''");
            // Both the information table and the fee table must have a row for the number. Each
            // miss names the table that lacked it.
            System.Data.DataTable dtBlxx = ZnCommon.MyDataConnection.MySql.GetDataTable("*", "tb_blfzxx1", string.Format("XX_ZYH='{0}'", zyhSql));
            if (dtBlxx.Rows.Count == 0)
            {
                ZnGeneral.JbMess("信息表没有找到住院号:" + zyh);
                return;
            }
            System.Data.DataTable dtFzxx = ZnCommon.MyDataConnection.MySql.GetDataTable("*", "zy_fzxxb", string.Format("zy_ZYH='{0}'", zyhSql));

            if (dtFzxx.Rows.Count == 0)
            {
                ZnGeneral.JbMess("费用表没有找到住院号:" + zyh);
                return;
            }
            FpZy(dtBlxx.Rows[0], dtFzxx.Rows[0]);
        }

        public static void FpZy(System.Data.DataRow drBlxx, System.Data.DataRow drFzxx)
        {
            if (string.IsNullOrEmpty(_fpInterfaceType)) return;
            if (!ZnGeneral.JbMess("要上传当前发票吗?", "yesno")) return;

            switch (_fpInterfaceType)
            {
                case "bosi":
                    BoSi.FpIclass.FpUpZy(drBlxx, drFzxx);
                    break;
            }
        }
    }
}
