/*
 * Declares the native invoicing library's exported functions for P/Invoke. Each returns an int
 * status and writes its text result into a caller-supplied StringBuilder. FpIclass calls PConnect,
 * PZrPj and PDisConnect in that order.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace ZnybInterface.FpClass.BoSi
{
    public class FpInterface
    {
        [DllImport("KpJk.dll")]
        public static extern int PConnect();
        [DllImport("KpJk.dll")]
        public static extern int PDisConnect();

        /// <summary>
        /// ZrTxt is the tagged invoice text built by FpUp. vRes must already have capacity for the
        /// reply, since the native side fills it in place.
        /// </summary>
        [DllImport("KpJk.dll")]
        public static extern int PZrPj(string ZrTxt, int isPrt, string PjLx, string Bz, StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PDelPj(string Flag, StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PGetPjMc(StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PGetCurPj(string Pj, StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PGetCardh(StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PGetCurPh(string Pj, StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PGetKpr(StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PGetTzh(StringBuilder vRes);

        [DllImport("KpJk.dll")]
        public static extern int PSetTzh(string aTzh, StringBuilder vRes);
    }
}
