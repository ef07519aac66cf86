/*
 * Builds a 商户订单号 from the merchant number, the current time to the millisecond, and a three-digit
 * counter shared across threads.
 */
using System;
using System.Threading;

namespace ZnPayment.Weixin.lib
{
    public class WxPayApi
    {
        private static int seq;

        /// <summary>
        /// 商户订单号：商户号 + 时间（到毫秒）+ 3 位序号，本程序内不重复
        /// </summary>
        public static string GenerateOutTradeNo()
        {
            // Interlocked makes each call get its own counter value. Modulo 1000 keeps it in three
            // digits, so the 1001st call gives "001".
            int n = Interlocked.Increment(ref seq) % 1000;
            return string.Format("{0}{1:yyyyMMddHHmmssfff}{2:D3}", WxConfig.MCHID, DateTime.Now, n);
        }
    }
}
