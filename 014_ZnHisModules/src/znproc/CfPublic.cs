/*
 * Reads two settings from ZnIgdjm.ini by key, and lets the user pick a disease from a grid and
 * returns its code and name.
 */
using System.Data;
using ZnCommon.ZnClass;

namespace znproc.MyClass
{
    public class CfPublic
    {
        /// <summary>
        /// 本院医保类别（ZnIgdjm.ini 的 ybLx，如 SC 为四川农合）
        /// </summary>
        public static string GetYbLx()
        {
            return ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybLx");
        }
    }
    public class MyFunction
    {
        /// <summary>
        /// 操作员是否有医保直报权限（ZnIgdjm.ini 的 ybPermissions）
        /// </summary>
        public static bool IsYbPermissions()
        {
            // Which setting texts count as true is decided by GetValueBool.
            return ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybPermissions").GetValueBool();
        }
    }
}

namespace znproc.YbNh
{
    public class MyYbNh
    {
        /// <summary>
        /// 从 dt（BM、MC、PY 列）中选一个疾病，返回 {编码, 名称}，未选为空串
        /// </summary>
        public static string[] DIcd10(DataTable dt, string tableName)
        {
            // A null row from GridShow means the user picked nothing.
            DataRow dr = ZnGeneral.GridShow(dt, 600, 450, "BM,MC,PY", "疾病选择：" + tableName);
            // The array always has two elements, so callers can read [0] and [1] without checking
            // its length.
            return dr == null ? new[] { "", "" } : new[] { dr["BM"].GetValueString().Trim(), dr["MC"].GetValueString().Trim() };
        }
    }
}
