using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace ZnCommon.MyCommon.MyCommonClass
{
    public static class ModelClass<T>
    {
        /// <summary>
        /// 以 T 的公共字段和属性为列，每个对象一行
        /// </summary>
        public static DataTable ModelToDataTable(List<T> list)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            List<MemberInfo> members = new List<MemberInfo>();
            foreach (FieldInfo fi in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                members.Add(fi);
                dt.Columns.Add(fi.Name, fi.FieldType);
            }
            foreach (PropertyInfo pi in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                members.Add(pi);
                dt.Columns.Add(pi.Name, pi.PropertyType);
            }
            foreach (T item in list)
            {
                DataRow dr = dt.NewRow();
                foreach (MemberInfo m in members)
                    dr[m.Name] = (m is FieldInfo ? ((FieldInfo)m).GetValue(item) : ((PropertyInfo)m).GetValue(item, null)) ?? System.DBNull.Value;
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
