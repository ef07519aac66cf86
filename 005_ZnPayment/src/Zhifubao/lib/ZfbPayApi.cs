/*
 * Runs Alipay face-to-face payments in two flows: barcode pay (RunPay, TradePay, BuildPayContent,
 * tradePay, RunMess) and QR precreate (TradePrecreate, BuildPrecreateContent, tradePrecreate,
 * RunMess). A successful call gives a pipe-delimited string, and a failed one gives
 * "code：message". The serviceClient property has an expression body, so each call builds a new
 * client from ConfigZfb's current values. Order numbers come from WxPayApi.GenerateOutTradeNo, so
 * both payment providers use the same numbering.
 */
using Aop.Api.Domain;
using Com.Alipay;
using Com.Alipay.Business;
using Com.Alipay.Domain;
using ZnCommon.ZnClass;
using ZnPayment.Weixin.lib;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ZnPayment.Zhifubao.lib
{
    /// <summary>
    /// 支付宝支付接口
    /// </summary>
    public class ZfbPayApi
    {
        /// <summary>
        /// alipay.trade.pay
        /// 当面付2.0，静态扫码条码付款API
        /// 
        /// </summary>
        private static IAlipayTradeService serviceClient => F2FBiz.CreateClientInstance(
            ConfigZfb.serverUrl, 
            ConfigZfb._appId,
            ConfigZfb.merchant_private_key,
            ConfigZfb.version,
            ConfigZfb.sign_type,
            ConfigZfb.alipay_public_key,
            ConfigZfb.charset);

        public static string RunPay(string subject, decimal total_amount, string auth_code)
        {
            string strResult = TradePay(subject, total_amount, auth_code);

            // A success string "|a|b|c|" splits into five parts: an empty first part, three fields
            // and an empty last part.
            string[] strRec = strResult.Split('|');

            // The validation messages from TradePay contain no '|', so they give one part and fall
            // to the error branch.
            if (strRec.Length == 5)
            {
                //out_trade_no：商城服务器订单编号
                //trade_no：支付宝订单编号
                //gmt_payment：付款时间
                //返回格式：|fa7712017110221291021361|2017110221001004390200148779|2017-11-02 21:29:15|
                return strResult;
            }
            else
            {
                // The caller gets "" for every failure; the reason reaches only the user, through
                // this modal box.
                MessageBox.Show(strResult, "系统提示");
                return "";
            }
        }

        /// <summary>
        /// A null subject or auth_code throws at Trim, before any of the checks below run.
        /// </summary>
        private static string TradePay(string subject, decimal total_amount, string auth_code)
        {
            subject = subject.Trim();
            auth_code = auth_code.Trim();

            if (string.IsNullOrEmpty(subject))
            {
                return "商品标题不能为空！";
            }
            // Zero and negative amounts are both rejected. The method returns a message rather
            // than throwing, so RunPay shows it.
            if (total_amount <= 0)
            {
                return "金额应大于0！";
            }

            if (string.IsNullOrEmpty(auth_code))
            {
                return "授权码不能为空！";
            }

            AlipayTradePayContentBuilder builder = BuildPayContent(subject, total_amount, auth_code);
            string out_trade_no = builder.out_trade_no;

            // The order number is checked after the builder is made because it comes from
            // GenerateOutTradeNo, not from the caller.
            if (string.IsNullOrEmpty(out_trade_no))
            {
                return "商户订单号不能为空！";
            }

            // 调用统一下单API
            AlipayF2FPayResult result = serviceClient.tradePay(builder);
            // 处理返回结果

            return RunMess(result);
        }

        private static string RunMess(AlipayF2FPayResult result)
        {
            // Only code "10000" takes the success path; every other code is formatted as an error.
            if (result.response.Code == "10000")
            {
                return "|" + result.response.OutTradeNo
                + "|" + result.response.TradeNo
                + "|" + result.response.GmtPayment
                + "|";
            }
            else
            {
                // The trimmed SubMsg is preferred; if it is empty, the trimmed Body is used, so a
                // code X with no SubMsg gives "X：" followed by the Body.
                string code = ZnGeneral.GetValueString(result.response.SubMsg).Trim();

                if (string.IsNullOrEmpty(code))
                {
                    code = ZnGeneral.GetValueString(result.response.Body).Trim();
                }

                return string.Format("{0}：{1}", result.response.Code, code);
            }
        }

        /// <summary>
        /// Gives "|out_trade_no|qr_code|" on success. Unlike the pay overload it has no Body
        /// fallback, so an empty SubMsg leaves just "code：".
        /// </summary>
        private static string RunMess(AlipayF2FPrecreateResult result)
        {
            if (result.response.Code == "10000")
            {
                return "|" + result.response.OutTradeNo + "|" + result.response.QrCode
                    + "|";
            }
            else
            {
                return string.Format("{0}：{1}", result.response.Code, result.response.SubMsg);
            }
        }

        private static AlipayTradePayContentBuilder BuildPayContent(string subject, decimal total_amount, string auth_code)
        {
            string out_trade_no = WxPayApi.GenerateOutTradeNo().Trim();

            AlipayTradePayContentBuilder builder = new AlipayTradePayContentBuilder();

            builder.out_trade_no = out_trade_no;
            builder.scene = "bar_code";
            builder.auth_code = auth_code;
            // The invariant culture keeps "." as the decimal separator on every machine; 12.5m
            // becomes "12.50" and 3.456m becomes "3.46".
            builder.total_amount = total_amount.ToString("0.00", CultureInfo.InvariantCulture);
            // The whole amount is marked discountable, with "0" undiscountable.
            builder.discountable_amount = builder.total_amount;
            builder.undiscountable_amount = "0";
            builder.operator_id = "test";
            builder.subject = subject;
            // The pay request uses a relative two-minute timeout, while the precreate request sets
            // an absolute time_expire.
            builder.timeout_express = "2m";
            builder.body = "";
            builder.store_id = "test store id";
            // seller_id is the ZF_PID entry, read through ConfigZfb._pid.
            builder.seller_id = ConfigZfb._pid;

            return builder;
        }

        //================================================

        public static string TradePrecreate(string subject, decimal total_amount)
        {
            // Unlike TradePay, validation failures show a message here and return "", but a
            // gateway error comes back as the "code：message" string without a message box.
            subject = subject.Trim();
            if (string.IsNullOrEmpty(subject))
            {
                MessageBox.Show("商品标题不能为空！");
                return "";
            }

            if (total_amount <= 0)
            {
                MessageBox.Show("金额应大于0！");
                return "";
            }

            AlipayTradePrecreateContentBuilder builder = BuildPrecreateContent(subject, total_amount);
            string out_trade_no = builder.out_trade_no;

            if (string.IsNullOrEmpty(out_trade_no))
            {
                MessageBox.Show("商户订单号不能为空！");
                return "";
            }

            // 调用统一下单API
            AlipayF2FPrecreateResult result = serviceClient.tradePrecreate(builder);

            // 处理返回结果

            return RunMess(result);
        }

        /// <summary>
        /// Unlike the pay builder, this sets no scene, auth_code or discountable_amount.
        /// </summary>
        private static AlipayTradePrecreateContentBuilder BuildPrecreateContent(string subject, decimal total_amount)
        {
            //必填参数
            string out_trade_no = WxPayApi.GenerateOutTradeNo().Trim();
            AlipayTradePrecreateContentBuilder builder = new AlipayTradePrecreateContentBuilder();

            builder.out_trade_no = out_trade_no;
            builder.total_amount = total_amount.ToString("0.00", CultureInfo.InvariantCulture);
            builder.undiscountable_amount = "0";
            builder.operator_id = "test";
            builder.subject = subject;
            // The expiry is one hour after the local clock, so 14:05:00 becomes 15:05:00.
            builder.time_expire = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss");
            builder.body = "";
            builder.store_id = "test store id";
            builder.seller_id = ConfigZfb._pid;

            return builder;
        }

    }
}
