/*
 * Wraps Newtonsoft.Json conversions between JSON text and plain objects, typed models, lists,
 * DataTables and JObjects. Each reader checks for null or empty input first and returns a fallback
 * instead of parsing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZnCommon.ZnClass;

namespace ZnybInhGuiZhou.MyClass
{
    public static class Json
    {
        public static object ToJson(string Json)
        {
            // Empty input returns an empty string, not null, so callers get a string object in
            // that case.
            return string.IsNullOrEmpty(Json) ? "" : JsonConvert.DeserializeObject(Json);
        }
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToModel<T>(string Json)
        {
            return string.IsNullOrEmpty(Json) ? default(T) : JsonConvert.DeserializeObject<T>(Json);
        }

        public static List<T> ToList<T>(string Json)
        {
            // Empty input gives null rather than an empty list, so callers must null-check.
            return string.IsNullOrEmpty(Json) ? null : JsonConvert.DeserializeObject<List<T>>(Json);
        }

        public static DataTable ToTable(string Json)
        {
            try
            {
                var Dt = string.IsNullOrEmpty(Json) ? null : JsonConvert.DeserializeObject<DataTable>(Json);
                if (Dt != null)
                { 
                    // A parsed table with no columns counts as no data and is returned as null,
                    // like empty input.
                    if (Dt.Columns.Count == 0)
                    {
                        Dt = null;
                    }
                }
                return Dt;
            }
            catch (Exception)
            {
                // When parsing fails, the raw JSON is passed to ZnGeneral.ShowTs, and the method
                // then returns null.
                ZnGeneral.ShowTs(Json, 800, 600);
            }
            return null;
        }

        public static JObject ToJObject(string Json)
        {

            // Empty input gives an empty object instead of throwing; "&nbsp;" is stripped before
            // parsing.
            return string.IsNullOrEmpty(Json) ? JObject.Parse("{}") : JObject.Parse(Json.Replace("&nbsp;",""));
        }
    }
}
