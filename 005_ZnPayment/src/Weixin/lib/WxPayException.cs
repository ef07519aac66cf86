/*
 * Raised for WeChat Pay errors; carries only a message string.
 */
using System;
using System.Security.Cryptography;

namespace ZnPayment.Weixin.lib
{
    public class WxPayException : Exception 
    {
        public WxPayException(string msg) : 
            base(msg) 
        {

        }
    }
}
