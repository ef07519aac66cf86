/*
 * Wraps an external COM component, found by a ProgID read from an ini file, behind static methods
 * that call it by late binding. The first read of _inited creates the instance and runs its init
 * call. Every other method reads _inited first, so any of them can trigger that setup, and a
 * failed setup is tried again on the next read. Each call packs inputs and result slots into an
 * object array and marks the result slots as by-reference so InvokeMember copies the values back;
 * the slots are then read and a non-negative appcode counts as success. Exceptions are caught and
 * passed to ZnGeneral.JbMess instead of being thrown.
 */
using WeldeDor.YhModel;
using System;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using ZnCommon.ZnClass;

namespace WeldeDor.YhClass
{
    public class YhInterfac
    {
        /// <summary>
        /// Cached COM type shared by all the methods below.
        /// </summary>
        private static Type yhType;
        static public Type _yhType
        {
            get
            {
                if (yhType == null)
                {
                    // The ProgID is read from key ybType of ZnIgdjm.ini. The cache only holds once
                    // GetTypeFromProgID returns a type, so while the lookup yields null the ini
                    // file is read again on every access.
                    string progID = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybType", "");
                    yhType =Type.GetTypeFromProgID(progID);
                }
                return yhType;
            }
            set
            {
                yhType = value;
            }
        }

        private static object _yhObject;

        /// <summary>
        /// Backing flag. Iinit sets it true only after yh_interface_init returns a non-negative
        /// appcode; the public setter can also change it.
        /// </summary>
        static private bool inited = false;

        /// <summary>
        /// Reading this property triggers initialization: while inited is false, each read calls
        /// Iinit and stores its result.
        /// </summary>
        static public bool _inited
        {
            get
            {
                if (!inited)
                {
                    inited = Iinit();
                }
                return inited;
            }
            set
            {
                inited = value;
            }
        }
        /// <summary>
        /// Creates the COM instance and calls yh_interface_init with appcode and appmsg from a
        /// fresh YhSinit as by-reference slots. It assigns _inited through the setter, not the
        /// getter, so it does not call itself again.
        /// </summary>
        static private bool Iinit()
        {
            try
            {
                YhSinit yhSinit = new YhSinit();
                object[] args = new object[] { yhSinit.aint_appcode, yhSinit.astr_appmsg };
                _yhObject = Activator.CreateInstance(_yhType);
                // Both init arguments are flagged by-reference, so the component's output values
                // land back in args, where they are read below.
                ParameterModifier p = new ParameterModifier(2);
                p[0] = true;
                p[1] = true;
                ParameterModifier[] parameterModifiers = { p };
                _yhType.InvokeMember("yh_interface_init", BindingFlags.InvokeMethod, null, _yhObject, args, parameterModifiers, CultureInfo.CurrentCulture, null);
                yhSinit.aint_appcode = ZnGeneral.GetValueInt(args[0]);
                yhSinit.astr_appmsg = ZnGeneral.GetValueString(args[1]).Trim();
                // A non-negative appcode means success; for example, -1 falls through and the flag
                // is set false.
                if (yhSinit.aint_appcode >= 0)
                {
                    _inited = true;
                    return _inited;
                }
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
            }
            // Reached on a negative appcode or an exception. The flag stays false, so the next
            // read of _inited runs Iinit again.
            _inited = false;
            return false;
        }

        /// <summary>
        /// Calls yh_interface_destroy on the shared instance. Because the check reads _inited, a
        /// call made before any successful setup first runs Iinit. The flag is not cleared
        /// afterwards.
        /// </summary>
        static public void Idestroy()
        {
            try
            {
                if (_inited)
                {
                    _yhType.InvokeMember("yh_interface_destroy", BindingFlags.InvokeMethod, null, _yhObject, null);
                }
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
            }
        }

        /// <summary>
        /// Runs yh_interface_call with the transaction data in yhScall and writes the five output
        /// slots back into it. Returns true only for a non-negative appcode.
        /// </summary>
        static public bool Icall(ref YhScall yhScall)
        {
            bool ok = false;
            // The log text is started before the try, so the inputs are recorded even when init
            // fails or the call throws.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("交易编号：" + yhScall.astr_jybh);
            sb.AppendLine("交易输入：" + yhScall.astr_jysr_xml);
            try
            {
                if (_inited)
                {
                    object[] args = new object[] { yhScall.astr_jybh, yhScall.astr_jysr_xml, yhScall.astr_jylsh, yhScall.astr_jyyzm, yhScall.astr_jysc_xml, yhScall.aint_appcode, yhScall.astr_appmsg };
                    // The first two arguments are inputs; the other five are by-reference slots
                    // filled by the component, matched to args by position.
                    ParameterModifier p = new ParameterModifier(7);
                    p[0] = false;
                    p[1] = false;
                    p[2] = true;
                    p[3] = true;
                    p[4] = true;
                    p[5] = true;
                    p[6] = true;
                    ParameterModifier[] parameterModifiers = { p };
                    _yhType.InvokeMember("yh_interface_call", BindingFlags.InvokeMethod, null, _yhObject, args, parameterModifiers, CultureInfo.CurrentCulture, null);

                    // These indices must follow the order used to build args: 2 through 6 map to
                    // astr_jylsh, astr_jyyzm, astr_jysc_xml, aint_appcode and astr_appmsg.
                    yhScall.astr_jylsh = ZnGeneral.GetValueString(args[2]).Trim();
                    yhScall.astr_jyyzm = ZnGeneral.GetValueString(args[3]).Trim();
                    yhScall.astr_jysc_xml = ZnGeneral.GetValueString(args[4]).Trim();
                    yhScall.aint_appcode = ZnGeneral.GetValueInt(args[5]);
                    yhScall.astr_appmsg = ZnGeneral.GetValueString(args[6]).Trim();

                    sb.AppendLine("交易流水号：" + yhScall.astr_jylsh);
                    sb.AppendLine("交易校验码：" + yhScall.astr_jyyzm);
                    sb.AppendLine("交易输出：" + yhScall.astr_jysc_xml);
                    sb.AppendLine("交易标志：" + yhScall.aint_appcode);
                    sb.AppendLine("交易信息：" + yhScall.astr_appmsg);
                    if (yhScall.aint_appcode >= 0)
                        ok = true;
                }
                else
                {
                    ZnGeneral.JbMess("Icall:请先初始化医保接口！");
                }
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
            }
            finally
            {
                // Runs on every path, so each call writes its log text under yb_log beside the
                // executable, whether it succeeded, failed or threw.
                string filespath1 = Application.StartupPath + "\\yb_log";
                ZnGeneral.WriteLog(sb.ToString(), filespath1);
            }
            return ok;
        }

        /// <summary>
        /// Calls yh_interface_confirm with the two given values. The returned appcode and appmsg go
        /// into a local YhSconfirm, so the caller only gets the success flag.
        /// </summary>
        static public bool Iconfirm(string astr_jylsh, string astr_jyyzm)
        {
            bool ok = false;
            try
            {
                if (_inited)
                {
                    YhSconfirm yhSconfirm = new YhSconfirm(astr_jylsh, astr_jyyzm);
                    object[] args = new object[] { yhSconfirm.astr_jylsh, yhSconfirm.astr_jyyzm, yhSconfirm.aint_appcode, yhSconfirm.astr_appmsg };
                    // Only the last two slots, appcode and appmsg, are by-reference.
                    ParameterModifier p = new ParameterModifier(4);
                    p[0] = false;
                    p[1] = false;
                    p[2] = true;
                    p[3] = true;
                    ParameterModifier[] parameterModifiers = { p };
                    _yhType.InvokeMember("yh_interface_confirm", BindingFlags.InvokeMethod, null, _yhObject, args, parameterModifiers, CultureInfo.CurrentCulture, null);
                    yhSconfirm.aint_appcode = ZnGeneral.GetValueInt(args[2]);
                    yhSconfirm.astr_appmsg = ZnGeneral.GetValueString(args[3]).Trim();
                    if (yhSconfirm.aint_appcode >= 0)
                        ok = true;
                }
                else
                {
                    ZnGeneral.JbMess("请先初始化医保接口！");
                }
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
            }
            return ok;
        }
       
        /// <summary>
        /// Follows the same pattern as Iconfirm with a single input, calling yh_interface_cancel.
        /// Returns true only for a non-negative appcode.
        /// </summary>
        static public bool Icancel(string astr_jylsh)
        {
            bool ok = false;
            try
            {
                if (_inited)
                {
                    YhScancel yhScancel = new YhScancel(astr_jylsh);
                    object[] args = new object[] { yhScancel.astr_jylsh, yhScancel.aint_appcode, yhScancel.astr_appmsg };
                    ParameterModifier p = new ParameterModifier(3);
                    p[0] = false;
                    p[1] = true;
                    p[2] = true;
                    ParameterModifier[] parameterModifiers = { p };
                    _yhType.InvokeMember("yh_interface_cancel", BindingFlags.InvokeMethod, null, _yhObject, args, parameterModifiers, CultureInfo.CurrentCulture, null);
                    yhScancel.aint_appcode = ZnGeneral.GetValueInt(args[1]);
                    yhScancel.astr_appmsg = ZnGeneral.GetValueString(args[2]).Trim();
                    if (yhScancel.aint_appcode >= 0)
                        ok = true;
                }
                else
                {
                    ZnGeneral.JbMess("请先初始化医保接口！");
                }

            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
            }
            return ok;
        }
        /// <summary>
        /// Calls yh_interface_getuncertaintytrade for the given value and returns the filled
        /// YhSquery. Returns null when init is missing, when the call throws, or when appcode is
        /// negative.
        /// </summary>
        static public  YhSquery Igetuncertaintytrade(string astr_jybh)
        {
            try
            {
                if (_inited)
                {
                    YhSquery yhSquery = new YhSquery(astr_jybh);
                    object[] args = new object[] { yhSquery.astr_jybh, yhSquery.astr_jgxml, yhSquery.aint_appcode, yhSquery.astr_appmsg };
                    // Slot 1, astr_jgxml, is by-reference along with appcode and appmsg, so the
                    // component returns its result text there.
                    ParameterModifier p = new ParameterModifier(4);
                    p[0] = false;
                    p[1] = true;
                    p[2] = true;
                    p[3] = true;
                    ParameterModifier[] parameterModifiers = { p };
                    _yhType.InvokeMember("yh_interface_getuncertaintytrade", BindingFlags.InvokeMethod, null, _yhObject, args, parameterModifiers, CultureInfo.CurrentCulture, null);
                    // Unlike the other outputs, this value is taken with ToString and not trimmed.
                    // A null slot throws here and ends in the catch, which returns null.
                    yhSquery.astr_jgxml = args[1].ToString();
                    yhSquery.aint_appcode = ZnGeneral.GetValueInt(args[2]);
                    yhSquery.astr_appmsg = ZnGeneral.GetValueString(args[3]).Trim();
                    if (yhSquery.aint_appcode >= 0)
                        return yhSquery;
                }
                else
                {
                    ZnGeneral.JbMess("请先初始化医保接口！");
                }
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
            }
            return null;
        }
    }
}
