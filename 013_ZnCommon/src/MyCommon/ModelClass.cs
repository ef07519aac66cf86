/*
 * Turns a list of objects into a DataTable named after T. Each public instance field becomes one
 * column of the field's type, properties are ignored, and each item becomes one row; an empty list
 * gives columns and no rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace ZnCommon.MyCommon.MyCommonClass
{
    public static class ModelClass<T>
    {
        /// <summary>
        /// 以 T 的公共字段为列，每个对象一行
        /// </summary>
        public static DataTable ModelToDataTable(List<T> list)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo fi in fields)
                dt.Columns.Add(fi.Name, fi.FieldType);
            foreach (T item in list)
            {
                DataRow dr = dt.NewRow();
                foreach (FieldInfo fi in fields)
                    dr[fi.Name] = fi.GetValue(item) ?? System.DBNull.Value;
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
