/*
 * Static helpers for REST calls: HttpGet builds an escaped query string, HttpPost sends a JSON
 * body, and the Base64 pair converts field text. Each call creates and disposes its own UTF-8
 * WebClient, and web errors surface as WebException to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace ZnybInhGuiZhou.MyClass
{
    /// <summary>
    /// 农合中心的 REST 接口：GET 参数放在查询串里，POST 提交 JSON；字段的 Base64 按 UTF-8 编解码
    /// </summary>
    public class ResTfulApiClass
    {
        public static string HttpGet(string url, Dictionary<string, string> dict)
        {
            // Only values are escaped and nulls become empty, so {a:"x y", b:null} gives
            // a=x%20y&b=, and an empty dictionary still appends "?".
            string query = string.Join("&", dict.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? "")));
            using (WebClient wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                return wc.DownloadString(url + "?" + query);
            }
        }

        public static string HttpPost(string url, string json)
        {
            using (WebClient wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                return wc.UploadString(url, "POST", json);
            }
        }

        public static string StringToBase64(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? ""));
        }

        public static string Base64ToString(string str)
        {
            // Null input decodes to an empty string; text that is not Base64 throws
            // FormatException.
            return Encoding.UTF8.GetString(Convert.FromBase64String(str ?? ""));
        }
    }
}
