// Stand-in for the Alipay face-to-face payment SDK (Com.Alipay…, Aop.Api.Domain) that
// ZnPayment.Zhifubao.lib.ZfbPayApi calls. No gateway is called. It is a billing stand-in: a
// charge is unpaid (code 10003) unless the payer's code has been authorised by a caller's own
// AlipayTradeImpl.Authorize; a request without an app id is refused (40001).
using System;
using System.Collections.Generic;
using Aop.Api.Domain;
using Com.Alipay.Business;
using Com.Alipay.Domain;

namespace Com.Alipay
{
    public static class F2FBiz
    {
        public static IAlipayTradeService CreateClientInstance(string serverUrl, string appId, string merchant_private_key,
            string version, string sign_type, string alipay_public_key, string charset)
        {
            // Only appId reaches the client; the real SDK uses the server URL, keys, sign type and
            // charset to sign each request and send it to the gateway.
            return new AlipayTradeImpl(appId);
        }
    }
}

namespace Com.Alipay.Business
{
    public interface IAlipayTradeService
    {
        AlipayF2FPayResult tradePay(AlipayTradePayContentBuilder builder);
        AlipayF2FPrecreateResult tradePrecreate(AlipayTradePrecreateContentBuilder builder);
    }

    public class AlipayTradeImpl : IAlipayTradeService
    {
        private static readonly Dictionary<string, decimal> authorized = new Dictionary<string, decimal>();
        private static int seq;
        private readonly string appId;

        public AlipayTradeImpl(string appId)
        {
            this.appId = appId;
        }

        /// <summary>The payer showing auth_code confirms one payment of up to amount.</summary>
        public static void Authorize(string auth_code, decimal amount)
        {
            lock (authorized) authorized[auth_code] = amount;
        }

        public AlipayF2FPayResult tradePay(AlipayTradePayContentBuilder builder)
        {
            AlipayTradePayResponse r = new AlipayTradePayResponse { OutTradeNo = builder.out_trade_no };
            decimal amount, limit;
            decimal.TryParse(builder.total_amount, out amount);
            lock (authorized)
            {
                if (string.IsNullOrEmpty(appId))
                    Refuse(r, "40001", "缺少必选参数 app_id");
                else if (authorized.TryGetValue(builder.auth_code, out limit) && amount <= limit)
                {
                    authorized.Remove(builder.auth_code);
                    r.Code = "10000";
                    // The trade number and payment time are made locally from the clock and a
                    // counter, where the real SDK takes them from the gateway's answer.
                    r.TradeNo = DateTime.Now.ToString("yyyyMMdd") + (++seq).ToString("D8");
                    r.GmtPayment = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                    Refuse(r, "10003", "等待用户付款");
            }
            return new AlipayF2FPayResult { response = r };
        }

        public AlipayF2FPrecreateResult tradePrecreate(AlipayTradePrecreateContentBuilder builder)
        {
            AlipayTradePrecreateResponse r = new AlipayTradePrecreateResponse { OutTradeNo = builder.out_trade_no };
            if (string.IsNullOrEmpty(appId))
            {
                r.Code = "40001";
                r.SubMsg = "缺少必选参数 app_id";
            }
            else
            {
                r.Code = "10000";
                r.QrCode = string.Format("alipay-f2f:{0}:{1}", builder.out_trade_no, builder.total_amount);
            }
            return new AlipayF2FPrecreateResult { response = r };
        }

        private static void Refuse(AlipayTradePayResponse r, string code, string msg)
        {
            r.Code = code;
            r.SubMsg = msg;
            r.Body = string.Format("{{\"code\":\"{0}\",\"sub_msg\":\"{1}\",\"out_trade_no\":\"{2}\"}}", code, msg, r.OutTradeNo);
        }
    }
}

namespace Com.Alipay.Domain
{
    public class AlipayTradePayContentBuilder
    {
        public string out_trade_no, scene, auth_code, total_amount, discountable_amount, undiscountable_amount,
            operator_id, subject, timeout_express, body, store_id, seller_id;
    }

    public class AlipayTradePrecreateContentBuilder
    {
        public string out_trade_no, total_amount, undiscountable_amount, operator_id, subject, time_expire, body,
            store_id, seller_id;
    }

    public class AlipayF2FPayResult
    {
        public AlipayTradePayResponse response;
    }

    public class AlipayF2FPrecreateResult
    {
        public AlipayTradePrecreateResponse response;
    }
}

namespace Aop.Api.Domain
{
    public class AlipayTradePayResponse
    {
        public string Code { get; set; }
        public string SubMsg { get; set; }
        public string Body { get; set; }
        public string OutTradeNo { get; set; }
        public string TradeNo { get; set; }
        public string GmtPayment { get; set; }
    }

    public class AlipayTradePrecreateResponse
    {
        public string Code { get; set; }
        public string SubMsg { get; set; }
        public string OutTradeNo { get; set; }
        public string QrCode { get; set; }
    }
}
