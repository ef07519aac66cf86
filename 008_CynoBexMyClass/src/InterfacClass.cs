/*
 * P/Invoke declarations for FjEngine.dll, the engine, and FjCard.dll, the card reader. An engine
 * call uses the handle from init. It runs begin, then putPara for inputs, with input result sets
 * built by startResultSetName, putColData per column, endcurRow per row and endCurResultSet. Then
 * process runs with a function number; afterwards getErrMsg or getFailReason report a failure,
 * getParaByName reads outputs, and toResultSetName, getColData and nextRow walk the output rows. A
 * card read runs ykt_opendevice, then SSSE_GetYKTCardno, then ykt_closedevice.
 */
using System.Runtime.InteropServices;

namespace CynoBex.MyClass
{
    /// <summary>
    /// 医保引擎与读卡器接口。引擎调用七步法：begin、putPara、结果集输入、process、取输出参数、取结果集；
    /// 返回数据写入调用方给的缓冲区（1024 字节）。
    /// </summary>
    public class InterfacClass
    {
        /// <summary>
        /// 初始化引擎，返回句柄（0 失败）
        /// </summary>
        [DllImport("FjEngine.dll")]
        public static extern int init(string addr, int port, string servletEntry);
        [DllImport("FjEngine.dll")]
        public static extern int begin(int handler);
        /// <summary>
        /// No CharSet is given, so string keys and values are marshalled with the default ANSI
        /// conversion.
        /// </summary>
        [DllImport("FjEngine.dll")]
        public static extern int putPara(int handler, string key, string value);
        [DllImport("FjEngine.dll")]
        public static extern int startResultSetName(int handler, string name);
        [DllImport("FjEngine.dll")]
        public static extern int putColData(int handler, string key, string value);
        [DllImport("FjEngine.dll")]
        public static extern int endcurRow(int handler);
        [DllImport("FjEngine.dll")]
        public static extern int endCurResultSet(int handler);
        /// <summary>
        /// 按功能号提交
        /// </summary>
        [DllImport("FjEngine.dll")]
        public static extern bool process(int handler, string gnh);
        /// <summary>
        /// The native side fills the caller's byte buffer, and the caller must decode the bytes and
        /// trim them at the terminator.
        /// </summary>
        [DllImport("FjEngine.dll")]
        public static extern int getErrMsg(int handler, byte[] buf);
        [DllImport("FjEngine.dll")]
        public static extern int getFailReason(int handler, byte[] buf);
        [DllImport("FjEngine.dll")]
        public static extern int getParaByName(int handler, string key, byte[] buf);
        /// <summary>
        /// 定位到输出结果集，返回记录数
        /// </summary>
        [DllImport("FjEngine.dll")]
        public static extern int toResultSetName(int handler, string name);
        /// <summary>
        /// Reads one column of the current output row; call toResultSetName first, and nextRow
        /// moves to the next row.
        /// </summary>
        [DllImport("FjEngine.dll")]
        public static extern int getColData(int handler, string key, byte[] buf);
        [DllImport("FjEngine.dll")]
        public static extern int nextRow(int handler);

        /// <summary>
        /// 打开读卡器，0 成功
        /// </summary>
        [DllImport("FjCard.dll")]
        public static extern int ykt_opendevice(int port, int baud, int type, byte[] password, byte[] warnmsg, byte[] errmsg);
        /// <summary>
        /// 读卡号与社保号，0 成功
        /// </summary>
        [DllImport("FjCard.dll")]
        public static extern int SSSE_GetYKTCardno(byte[] password, byte[] cardno, byte[] officeno, byte[] warnmsg, byte[] errmsg);
        /// <summary>
        /// Takes no port or handle, only the two message buffers, so it pairs with the preceding
        /// ykt_opendevice.
        /// </summary>
        [DllImport("FjCard.dll")]
        public static extern int ykt_closedevice(byte[] warnmsg, byte[] errmsg);
    }
}
