using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZnCommon.ZnClass
{
    /// <summary>
    /// DES 解密：Base64 文本，密钥与向量取 key 的前 8 个字节
    /// </summary>
    public static class ZnDecryptDesEncryptDes
    {
        /// <summary>
        /// 设置文件的密钥
        /// </summary>
        public static readonly string _newPass = "ZnSet#26";

        /// <summary>
        /// Uses the built-in settings-file key.
        /// </summary>
        public static string DecryptDes(string text)
        {
            return DecryptDes(text, _newPass);
        }
        /// <summary>
        /// 不是有效的密文时返回空串
        /// </summary>
        public static string DecryptDes(string text, string key)
        {
            try
            {
                // The key is padded with spaces or cut to eight characters before encoding. For
                // example, "abc" becomes "abc" plus five spaces, and the same eight bytes serve as
                // both key and IV.
                byte[] k = Encoding.UTF8.GetBytes(key.PadRight(8).Substring(0, 8));
                byte[] data = Convert.FromBase64String(text.Trim());
                // Uses DES's default mode and padding, so the ciphertext must have been made with
                // the same defaults and the same key-as-IV.
                using (DES des = DES.Create())
                using (ICryptoTransform tr = des.CreateDecryptor(k, k))
                    return Encoding.UTF8.GetString(tr.TransformFinalBlock(data, 0, data.Length));
            }
            catch (FormatException) { return ""; }
            catch (CryptographicException) { return ""; }
        }
    }
    /// <summary>
    /// 软件注册单位的解码。注册单位的密码算法不在本程序内，这里什么也解不出，返回空串。
    /// </summary>
    public static class ZnSoftDecrypt
    {
        public static string DecryptString(string text)
        {
            return "";
        }
    }
    public static class ZnPublicClass
    {
        /// <summary>
        /// 软件注册单位；本机没有注册单位
        /// </summary>
        public static readonly string StrDw = null;
    }
}
