/*
 * P/Invoke declarations for szssc.dll: IniPort sets up the card port, and the two read functions
 * fill fixed-layout structures with the card's SSCID or its account amounts.
 */
using System.Runtime.InteropServices;

namespace ZnybIybShenZhen.MyClass
{
    public class ReadCar
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TSSCInfo
        {
            /// <summary>
            /// SSCID is marshalled inline as exactly 70 bytes, and Pack = 1 keeps the native layout
            /// free of padding.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 70)]
            public byte[] SSCID;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TMedicalAccountsInfo
        {
            public decimal Balance;
            public decimal SelfAmount;
            public decimal SSCAmount;
        }
        /// <summary>
        /// 取得读卡的端口号
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        [DllImport("szssc.dll")]
        public static extern int IniPort(int i);

        [DllImport("szssc.dll")]
        public static extern int rdInfo_SSCID(ref TSSCInfo Info);


        [DllImport("szssc.dll")]
        public static extern int rdInfo_MedecalAccount(ref TMedicalAccountsInfo Info);

    }
}
