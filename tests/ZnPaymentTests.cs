/*
 * Checks ZfbPayApi against a gateway where a payer code is authorized for an amount through
 * AlipayTradeImpl.Authorize. Each test writes the settings file with DES-encrypted ids and deletes
 * it in Dispose. RunPay charges only when the code is authorized for at least the amount, and uses
 * up the authorization. The trade numbers returned begin with the WX_MCHID value.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Com.Alipay.Business;
using Xunit;
using ZnCommon.ZnClass;
using ZnPayment.Zhifubao.lib;

namespace Znyb.Tests
{
    public class ZnPaymentTests : IDisposable
    {
        internal static readonly string Ini = Path.Combine(ZnReadWriteIniFile.AppPath, "ZnZf.ini");

        public ZnPaymentTests() => WriteSettings();
        public void Dispose() => File.Delete(Ini);

        /// <summary>The wallet settings file (the gateway client reads it at each payment).</summary>
        internal static void WriteSettings() =>
            File.WriteAllLines(Ini, new[] { "ZF_APPID=" + Des("2017000001"), "ZF_PID=" + Des("2088000001"), "WX_MCHID=" + Des("1480000001") });

        /// <summary>DES text as the settings files hold it (key and vector the first 8 bytes of the settings key).</summary>
        private static string Des(string text)
        {
            // The first 8 characters of _newPass, as UTF-8, serve as both the key and the vector.
            byte[] k = Encoding.UTF8.GetBytes(ZnDecryptDesEncryptDes._newPass.Substring(0, 8)), b = Encoding.UTF8.GetBytes(text);
            using (DES des = DES.Create())
            using (ICryptoTransform tr = des.CreateEncryptor(k, k))
                return System.Convert.ToBase64String(tr.TransformFinalBlock(b, 0, b.Length));
        }

        [Fact]
        public void RunPay_ChargesOnlyWhatThePayerConfirmed()
        {
            string unpaid = null, paid = null, again = null, more = null;
            Ui.Run(() => unpaid = ZfbPayApi.RunPay("门诊收费", 12.5m, "2812345"));
            // A code that is not authorized gives an empty string and the waiting-for-payment
            // message.
            Assert.Equal("", unpaid);
            Assert.Equal(new[] { "10003：等待用户付款" }, Ui.Messages);

            AlipayTradeImpl.Authorize("2812345", 20m);
            // Spaces around the title and code are trimmed. Repeating the same code gives an empty
            // string because the authorization is used up.
            Ui.Run(() => { paid = ZfbPayApi.RunPay(" 门诊收费 ", 12.5m, " 2812345 "); again = ZfbPayApi.RunPay("门诊收费", 12.5m, "2812345"); });
            string[] p = paid.Split('|');
            Assert.Equal(5, p.Length);
            // The trade number is the WX_MCHID setting 1480000001 followed by 20 digits.
            Assert.Matches(@"^1480000001\d{20}$", p[1]);
            Assert.Equal("", again);

            AlipayTradeImpl.Authorize("2812345", 20m);
            // 20.01 is over the 20 authorized, so nothing is charged.
            Ui.Run(() => more = ZfbPayApi.RunPay("门诊收费", 20.01m, "2812345"));
            Assert.Equal("", more);
            AlipayTradeImpl.Authorize("2812345", 20m);
            Ui.Run(() => paid = ZfbPayApi.RunPay("门诊收费", 20m, "2812345"));
            // Each payment gets a new trade number.
            Assert.NotEqual(p[1], paid.Split('|')[1]);
        }

        [Fact]
        public void Wallet_ChecksTitleAmountAndCodeBeforeTheGateway()
        {
            string[] r = new string[6];
            Ui.Run(() =>
            {
                r[0] = ZfbPayApi.RunPay(" ", 1m, "28");
                r[1] = ZfbPayApi.RunPay("药费", 0m, "28");
                r[2] = ZfbPayApi.RunPay("药费", 1m, " ");
                r[3] = ZfbPayApi.TradePrecreate(" ", 1m);
                r[4] = ZfbPayApi.TradePrecreate("药费", -1m);
                r[5] = ZfbPayApi.TradePrecreate("药费", 8m);
            });
            Assert.Equal(new[] { "商品标题不能为空！", "金额应大于0！", "授权码不能为空！", "商品标题不能为空！", "金额应大于0！" }, Ui.Messages);
            // Each input check returns an empty string and shows its message before any gateway
            // call.
            Assert.Equal(new[] { "", "", "", "", "" }, r.Take(5));
            // A valid precreate returns an empty first part, then the trade number, a non-empty
            // value and an empty last part.
            Assert.Matches(@"^\|1480000001\d{20}\|.+\|$", r[5]);
        }
    }
}
