/*
 * Reads key=value settings files from the directory of this assembly. Every IniReadN call parses
 * the whole file again through ReadAll. Missing files or keys give "" or the caller's defaults,
 * and values can optionally be DES-decrypted through ZnDecryptDesEncryptDes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZnCommon.ZnClass
{
    /// <summary>
    /// 读程序目录下的设置文件，每行 key=value
    /// </summary>
    public static class ZnReadWriteIniFile
    {
        /// <summary>
        /// 程序所在目录
        /// </summary>
        public static string AppPath
        {
            // This is the folder of this library's assembly file, which is not necessarily the
            // folder of the running program.
            get { return Path.GetDirectoryName(typeof(ZnReadWriteIniFile).Assembly.Location); }
        }
        private static Dictionary<string, string> ReadAll(string file)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string path = Path.Combine(AppPath, file);
            // A missing file reads as an empty dictionary, not as an error.
            if (!File.Exists(path)) return dict;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int i = line.IndexOf('=');
                // Only the first "=" splits the line, so values may contain "=". Lines with no "="
                // or with nothing before it are skipped, and a repeated key keeps its last value.
                // Keys are matched without regard to case.
                if (i > 0) dict[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            return dict;
        }
        public static string IniReadN(string file, string key)
        {
            return IniReadN(file, key, "");
        }
        /// <summary>
        /// pass 不为空时，存的是用 pass 加密的 DES 文本，读出后解密
        /// </summary>
        public static string IniReadN(string file, string key, string pass)
        {
            string value;
            if (!ReadAll(file).TryGetValue(key, out value)) value = "";
            // An empty value is returned as is without decrypting; a value that fails to decrypt
            // also comes back as "".
            return string.IsNullOrEmpty(pass) || value == "" ? value : ZnDecryptDesEncryptDes.DecryptDes(value, pass);
        }
        /// <summary>
        /// keys 为 {键, 默认值} 对，没有的键取默认值
        /// </summary>
        public static Dictionary<string, string> IniReadN(string file, string[][] keys)
        {
            Dictionary<string, string> all = ReadAll(file);
            // Unlike ReadAll, the result uses the default case-sensitive comparer, so callers must
            // read it back with the exact key spelling they passed in.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string[] key in keys)
            {
                string value;
                // Each inner array needs at least two items: the key and its default.
                dict[key[0]] = all.TryGetValue(key[0], out value) ? value : key[1];
            }
            return dict;
        }
    }
}
