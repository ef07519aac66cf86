/*
 * Parameter holders for five interface calls. All five classes carry aint_appcode and astr_appmsg.
 * Four of them take their inputs in the constructor. YhScall also carries astr_jylsh and
 * astr_jyyzm, the same names that YhSconfirm takes in its constructor. YhScancel takes only
 * astr_jylsh.
 */
namespace WeldeDor.YhModel
{
    /// <summary>
    /// 初始化 yh_interface_init 的出参
    /// </summary>
    public class YhSinit
    {
        public int aint_appcode;
        /// <summary>
        /// Starting as "" means the message is never null, even when the call leaves it unset.
        /// </summary>
        public string astr_appmsg = "";
    }

    /// <summary>
    /// 交易调用 yh_interface_call 的入参与出参
    /// </summary>
    public class YhScall
    {
        public string astr_jybh;
        public string astr_jysr_xml;
        /// <summary>
        /// These three results start empty, so a call that does not fill them leaves "" rather than
        /// null.
        /// </summary>
        public string astr_jylsh = "";
        public string astr_jyyzm = "";
        public string astr_jysc_xml = "";
        /// <summary>
        /// The code starts at 0 until the call sets it.
        /// </summary>
        public int aint_appcode;
        public string astr_appmsg = "";

        public YhScall(string jybh, string jysr_xml)
        {
            astr_jybh = jybh;
            astr_jysr_xml = jysr_xml;
        }
    }

    /// <summary>
    /// 交易确认 yh_interface_confirm
    /// </summary>
    public class YhSconfirm
    {
        public string astr_jylsh;
        public string astr_jyyzm;
        public int aint_appcode;
        public string astr_appmsg = "";

        public YhSconfirm(string jylsh, string jyyzm)
        {
            astr_jylsh = jylsh;
            astr_jyyzm = jyyzm;
        }
    }

    /// <summary>
    /// 交易取消 yh_interface_cancel
    /// </summary>
    public class YhScancel
    {
        public string astr_jylsh;
        public int aint_appcode;
        public string astr_appmsg = "";

        public YhScancel(string jylsh)
        {
            astr_jylsh = jylsh;
        }
    }

    /// <summary>
    /// 未确定交易查询 yh_interface_getuncertaintytrade
    /// </summary>
    public class YhSquery
    {
        public string astr_jybh;
        public string astr_jgxml = "";
        public int aint_appcode;
        public string astr_appmsg = "";

        public YhSquery(string jybh)
        {
            astr_jybh = jybh;
        }
    }
}
