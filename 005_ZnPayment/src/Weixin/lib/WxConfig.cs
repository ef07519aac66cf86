/*
 * Supplies WeChat Pay account settings as static properties that read lazily from the "ZnZf.ini"
 * file through ZnReadWriteIniFile.IniReadN, passing ZnDecryptDesEncryptDes._newPass with every
 * read. Each string property keeps its first non-empty read in a private static field, which
 * serves every later get for the life of the process. An empty read is not kept, so the file is
 * read again on the next get. A setter replaces the kept value, and setting null or "" sends the
 * next get back to the file. SSLCERT_PATH is the exception: it is built from the application start
 * folder, not read from the file.
 */
using System;
using ZnCommon.ZnClass;
using System.Windows.Forms;

namespace ZnPayment.Weixin.lib
{
    /**
	* 	配置账号信息
	*/

    public class WxConfig : object
    {
        /// <summary>
        /// 公众账号微信支付=true，开发者账号扫码支付=false
        /// </summary>
        public static Boolean ISOK
        {
            // The backing field is a nullable bool, so "not yet read" can be told apart from a
            // false that was already read.
            get
            {
                // The file is read on the first get only, so a value set in code stands.
                if (isok == null)
                {
                    // The string comparison is exact and case-sensitive, so "true", "True" or any
                    // other value gives false.
                    isok = ZnReadWriteIniFile.IniReadN(_strFileIni, "ISOK", ZnDecryptDesEncryptDes._newPass) == "TRUE";
                }
                return isok.Value;
            }
            // A value set here fills the cache, so the ISOK entry is never read after that.
            set { isok = value; }
        }
        /// <summary>
        /// ConfigZfb uses the same file name for its own keys, so both payment settings share one
        /// file.
        /// </summary>
        private const string _strFileIni = "ZnZf.ini";

        /// <summary>
        /// 公众号微信支付
        /// </summary>
        private static bool? isok;

        /// <summary>
        /// 开发者账号扫码支付
        /// </summary>
        private static string appid;

        /// <summary>
        /// 开发者账号扫码支付
        /// </summary>
        public static string APPID
        {
            // Callers see an empty string or null whenever the WX_APPID read gives nothing, with
            // no error raised.
            get
            {
                // The check is IsNullOrEmpty rather than null, so an empty entry is read from the
                // file again on every get until it holds a value.
                if (string.IsNullOrEmpty(appid))
                {
                    appid = ZnReadWriteIniFile.IniReadN(_strFileIni, "WX_APPID", ZnDecryptDesEncryptDes._newPass);
                }
                return appid;
            }
            // Setting null or "" drops the override; the next get reads WX_APPID again.
            set { appid = value; }
        }

        /// <summary>
        /// 公众账号微信支付
        /// </summary>
        private static string mchid;

        /// <summary>
        /// 公众账号微信支付
        /// </summary>
        public static string MCHID
        {
            get
            {
                // Same caching rule as APPID: an empty WX_MCHID read is retried on the next get.
                if (string.IsNullOrEmpty(mchid))
                {
                    mchid = ZnReadWriteIniFile.IniReadN(_strFileIni, "WX_MCHID", ZnDecryptDesEncryptDes._newPass);
                }
                return mchid;
            }
            set { mchid = value; }
        }

        /// <summary>
        /// KEY
        /// </summary>
        private static string key;

        /// <summary>
        /// 扫码
        /// </summary>
        public static string KEY
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                {
                    // The WX_KEY entry goes through the same decrypting read as the other entries.
                    key = ZnReadWriteIniFile.IniReadN(_strFileIni, "WX_KEY", ZnDecryptDesEncryptDes._newPass);
                }
                return key;
            }
            set { key = value; }
        }

        /// <summary>
        /// 微信账号ID
        /// </summary>
        public static string id = "";

        /// <summary>
        /// 公众账号微信支付
        /// </summary>
        private static string appsecret;

        /// <summary>
        /// 公众账号微信支付
        /// </summary>
        public static string APPSECRET
        {
            get
            {
                if (string.IsNullOrEmpty(appsecret))
                {
                    // WX_APPSECRET is read only while the cached value is null or empty.
                    appsecret = ZnReadWriteIniFile.IniReadN(_strFileIni, "WX_APPSECRET", ZnDecryptDesEncryptDes._newPass);
                }
                return appsecret;
            }
            set { appsecret = value; }
        }

        /// <summary>
        /// 证书路径
        /// </summary>
        private static string sslcert_path;

        /// <summary>
        /// 证书路径
        /// </summary>
        public static string SSLCERT_PATH
        {
            get
            {                
                // No file entry is consulted for the certificate path; only the setter can change
                // it.
                if (string.IsNullOrEmpty(sslcert_path))
                {
                    // For a start folder of C:\App this gives
                    // C:\App\certificate\apiclient_cert.p12, built by plain string concatenation.
                    sslcert_path = Application.StartupPath + "\\certificate\\apiclient_cert.p12";
                }
                return sslcert_path;
            }
            set { sslcert_path = value; }
        }

        /// <summary>
        /// 证书密码
        /// </summary>
        private static string sslcert_password;

        /// <summary>
        /// 证书密码
        /// </summary>
        public static string SSLCERT_PASSWORD
        {
            get
            {
                if (string.IsNullOrEmpty(sslcert_password))
                {
                    // The certificate password is read from the file the same way, while the
                    // certificate path above is not.
                    sslcert_password = ZnReadWriteIniFile.IniReadN(_strFileIni, "WX_SSLCERT_PASSWORD", ZnDecryptDesEncryptDes._newPass);
                }
                return sslcert_password;
            }
            set { sslcert_password = value; }
        }

        //=======【异步通知url设置】===================================
        /**
		 * 接收微信支付异步通知回调地址
		 */
        public const String NOTIFY_URL = "http://paysdk.weixin.qq.com/example/ResultNotifyPage.aspx";

        /// <summary>
        /// IP地址
        /// </summary>
        private static string ip;

        /// <summary>
        /// IP地址
        /// </summary>
        public static string IP
        {
            get
            {
                if (string.IsNullOrEmpty(ip))
                {
                    // The entry name is WX_USER_IP, while the property is IP.
                    ip = ZnReadWriteIniFile.IniReadN(_strFileIni, "WX_USER_IP", ZnDecryptDesEncryptDes._newPass);
                }
                return ip;
            }
            set { ip = value; }
        }

        //=======【代理服务器设置】===================================
        /// <summary>
        /// 代理服务器IP和端口号
        /// </summary>
        public const String PROXY_URL = "http://10.152.18.220:8080";

        /// <summary>
        /// 测速上报等级
        /// 接口调用上报等级，默认紧错误上报（注意：上报超时间为【1s】，上报无论成败【永不抛出异常】，
        /// 不会影响接口调用流程），开启上报之后，方便微信监控请求调用的质量，建议至少
        /// 开启错误上报。
        /// 上报等级，0.关闭上报; 1.仅错误出错上报; 2.全量上报
        /// </summary>
        public const Int32 REPORT_LEVENL = 1;

        /// <summary>
        /// 日志等级
        /// 日志等级，0.不输出日志；1.只输出错误信息; 2.输出错误和正常信息; 3.输出错误信息、正常信息和调试信息
        /// </summary>
        public const Int32 LOG_LEVENL = 3;



    }
}
