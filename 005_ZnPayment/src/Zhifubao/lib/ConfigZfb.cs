using System;
using System.Security.Cryptography;
using ZnCommon;
using ZnCommon.ZnClass;

namespace ZnPayment.Zhifubao.lib
{
    /// <summary>
    /// 配置账号信息
    /// </summary>
    public class ConfigZfb
    {
        /// <summary>
        /// 支付宝公钥-从支付宝授权平台获取
        /// </summary>
        public static string alipay_public_key = System.Windows.Forms.Application.StartupPath + "\\certificate\\alipay_rsa_public_key.pem";
        /// <summary>
        /// 商户私钥，您的原始格式RSA私钥
        /// </summary>
        public static string merchant_private_key = System.Windows.Forms.Application.StartupPath + "\\certificate\\rsa_private_key.pem";

        /// <summary>
        /// 商户公钥，您的原始格式RSA公钥
        /// </summary>
        public static string merchant_public_key = System.Windows.Forms.Application.StartupPath + "\\certificate\\rsa_public_key.pem";

        /// <summary>
        /// 支付宝网关地址-新
        /// </summary>
        public static String serverUrl = "https://openapi.alipay.com/gateway.do";

        /// <summary>
        /// 支付宝网关地址-旧
        /// </summary>
        public static String mapiUrl = "https://mapi.alipay.com/gateway.do";

        /// <summary>
        /// 系统商选填 是否与api.alipay.com交互，该变量仅仅提供给系统商
        /// </summary>
        public static String monitorUrl = "http://mcloudmonitor.com/gateway.do";

        /// <summary>
        /// Same file name as WxConfig uses, so both wallets read their settings from the one
        /// encrypted file.
        /// </summary>
        private const string _strFileIni = "ZnZf.ini";

        /// <summary>
        /// Passed to the gateway client as its charset, so request text is encoded as GBK.
        /// </summary>
        public static String charset = "gbk";
        /// <summary>
        /// 签名方式
        /// </summary>
        public static String sign_type = "RSA";
        /// <summary>
        /// 支付宝分配给开发者的应用ID--从配置文件中获取
        /// </summary>
        static string appId;
        /// <summary>
        /// ZfbPayApi reads this each time it builds its client, so a value set later reaches it.
        /// </summary>
        public static string _appId
        {
            get
            {
                // An empty read is not cached, so each get reads the file again until a value is
                // found. Setting null or empty forces a re-read.
                if (string.IsNullOrEmpty(appId))
                {
                    appId = ZnReadWriteIniFile.IniReadN(_strFileIni, "ZF_APPID", ZnDecryptDesEncryptDes._newPass);
                }

                return appId;
            }
            set { appId = value; }
        }

        /// <summary>
        /// 支付宝分配的ID
        /// </summary>
        static string pid;
        public static string _pid
        {
            get
            {
                // Read again for every new order as seller_id. An empty result is not kept, so a
                // missing key is looked up on each call.
                if (string.IsNullOrEmpty(pid))
                {
                    pid = ZnReadWriteIniFile.IniReadN(_strFileIni, "ZF_PID", ZnDecryptDesEncryptDes._newPass);
                }
                return pid;
            }
            set { pid = value; }
        }
        /// <summary>
        /// 调用的接口版本，固定为：1.0
        /// </summary>
        public static String version = "1.0";
    }
}
