/*
 * Shared helpers for the interface code. They read the chosen interface from ZnIgdjm.ini, look up
 * 科室 and 医生 codes in GZ_NHDICT, append rows between DataTables by column name, and convert strings
 * to and from the short arrays the interfaces pass.
 */
using System;
using System.Data;
using System.Linq;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;

namespace ZnybInterface.MainClass
{
    public class MyPublic
    {
        private static InterfaceType.InterfaceEnum ReadEnum(string key)
        {
            InterfaceType.InterfaceEnum value;
            // Enum.TryParse here is case-sensitive and also accepts numbers, so "3" gives
            // ybXingTai. A blank or unknown name gives nullOld.
            return Enum.TryParse(ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", key), out value) ? value : InterfaceType.InterfaceEnum.nullOld;
        }
        /// <summary>
        /// 医保接口（ZnIgdjm.ini 的 ybInterface）
        /// </summary>
        public static InterfaceType.InterfaceEnum _ybInterfaceEnum
        {
            // Both properties read the ini file again on every access, and nothing is cached.
            get { return ReadEnum("ybInterface"); }
        }
        /// <summary>
        /// 农合接口（ZnIgdjm.ini 的 nhInterface）
        /// </summary>
        public static InterfaceType.InterfaceEnum _nhInterfaceEnum
        {
            get { return ReadEnum("nhInterface"); }
        }
        /// <summary>
        /// 本机所用接口：付款方式 ybnhType 为“医保”（或未设）时取医保接口，否则取农合接口
        /// </summary>
        public static InterfaceType.InterfaceEnum GetInterfaceEnum()
        {
            string ybnhType = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybnhType");
            // Any value other than blank or "医保" selects the 农合 interface. For example, "农合" gives
            // _nhInterfaceEnum.
            return ybnhType == "" || ybnhType == "医保" ? _ybInterfaceEnum : _nhInterfaceEnum;
        }
        /// <summary>
        /// 将 dtSource 的行追加到 dt，只复制两表都有的列
        /// </summary>
        public static void DtToDt(DataTable dtSource, ref DataTable dt)
        {
            // Columns found only in dt keep their default value in each new row, and columns found
            // only in dtSource are dropped. Each row is added with state Added.
            foreach (DataRow drSource in dtSource.Rows)
            {
                DataRow dr = dt.NewRow();
                foreach (DataColumn dc in dtSource.Columns)
                    if (dt.Columns.Contains(dc.ColumnName)) dr[dc.ColumnName] = drSource[dc];
                dt.Rows.Add(dr);
            }
        }
        public static void LogWrite(string text)
        {
            ZnGeneral.WriteLog(text, "yb_log");
        }
        /// <summary>
        /// 科室编码：GZ_NHDICT 中 LB='KS'、HISMC 为科室名称的 BM，没有为空
        /// </summary>
        public static string GetKsbm(string ks)
        {
            return GetDict("KS", ks);
        }
        /// <summary>
        /// {科室编码, 科室名称, 医生编码, 医生姓名}；医生编码为 GZ_NHDICT 中 LB='YS' 的 BM
        /// </summary>
        public static string[] GetYsbm(string ks, string ys)
        {
            // The array order is fixed: 科室编码, 科室名称, 医生编码, 医生姓名. A code with no dictionary entry is
            // "".
            return new[] { GetKsbm(ks), ks, GetDict("YS", ys), ys };
        }
        private static string GetDict(string lb, string hismc)
        {
            DataTable dt = RunSqlCommon.GetDataTableSql("SELECT BM FROM GZ_NHDICT WHERE LB=@lb AND HISMC=@mc",
                new System.Collections.Generic.Dictionary<string, object> { { "@lb", lb }, { "@mc", hismc } });
            // When several rows match, the first row's BM is used, trimmed. The lookup is
            // parameterised, so the names are never spliced into the SQL.
            return dt.Rows.Count == 0 ? "" : dt.Rows[0]["BM"].GetValueString().Trim();
        }
        /// <summary>
        /// 接口的字符串以 short[] 传递，每个元素一个字符
        /// </summary>
        public static short[] StringToShorts(string str)
        {
            // Each UTF-16 char becomes one short, so "AB" gives {65, 66}. A null string gives an
            // empty array. Chars above 0x7FFF become negative shorts, but the cast back to char
            // restores them.
            return (str ?? "").Select(c => (short)c).ToArray();
        }
        /// <summary>
        /// 到第一个 0 为止
        /// </summary>
        public static string ShortsToString(short[] shorts)
        {
            // Reading stops at the first zero, so {65, 66, 0, 67} gives "AB". A null array gives
            // "".
            return new string((shorts ?? new short[0]).TakeWhile(s => s != 0).Select(s => (char)s).ToArray());
        }
    }
}
