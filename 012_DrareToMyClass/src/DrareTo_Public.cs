/*
 * Wraps one native insurance-service entry point in a single call path and builds patient lookup,
 * data transfer, settlement, rollback, maternity and print operations on top of it. Most
 * operations pass a business code and a pipe-joined parameter string to Irun. Irun calls the DLL,
 * logs the exchange and shows a message, then returns the raw reply, or an empty string when the
 * result code is nonzero. Callers then either test the reply for emptiness or map its
 * pipe-separated values onto a fixed list of field names through SetHashtable, so a null table
 * stands for failure or an empty reply. A few steps also write local tables: UpDjh stores a
 * document number, while inpatient settlement and its rollback record or reset uploaded amounts.
 * SetGrid lays out the inpatient list grid.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using C1.Win.C1FlexGrid;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;
using ZnCommon.MyDataConnection;
using ZnybInterface.MainClass;
using ZnCommon;
using DrareTo.MyFrm;

namespace DrareTo.MyClass
{
    /// <summary>
    /// 本地医保独立接口
    /// </summary>
    public class XtInterfacClass
    {
        /// <summary>
        /// 医保新接口
        /// </summary>
        /// <param name="strType">业务标示</param>
        /// <param name="strParamete">输入参数</param>
        /// <param name="strReturn">医保返回值</param>
        /// <param name="strCard">医保卡信息</param>
        [DllImport("dblib.dll", EntryPoint = "comminterface")]
        private static extern int comminterface(string strType, string strParamete, StringBuilder strReturn, string strCard);

        /// <summary>
        /// 医保接口运行
        /// </summary>
        /// <param name="strType">业务标示</param>
        /// <param name="strParamete">输入参数</param>
        /// <param name="strOkMess">成功提示信息</param>
        public static string Irun(string strType, string strParamete, string strCard, string strOkMess = "")
        {
            string strRun = string.Empty;

            //创建一个字符数组，接受医保服务返回的值(无返回参数时,给一个默认长度)(20191217)
            System.Text.StringBuilder sb = new System.Text.StringBuilder(1024);

            //医保密码及医保IC卡IC卡
            string strGrmm = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "IsCred");//是否用卡
            // When the ini key IsCred reads "0", the literal "0" is passed as the card argument
            // instead of strCard; any other value passes the caller's card unchanged.
            strGrmm = strGrmm == "0" ? "0" : strCard;

            //调用医保服务(20191217)
            int iret = comminterface(strType, strParamete, sb, strGrmm);
            // The reply is taken from the buffer before the result code is checked, so the log
            // below records whatever text the DLL wrote, even on failure.
            strRun = sb.ToString();

            //医保调用log记录
            WriteLog(strType, strParamete, strCard, strRun, iret);

            // Result code 0 is success and the reply is returned unchanged; the success message
            // appears only when the caller supplied one, e.g. Rydj passes "入院登记成功!".
            if (iret == 0)
            {
                //医保成功
                if (!string.IsNullOrEmpty(strOkMess))
                {
                    ZnGeneral.JbMess(strOkMess);
                }
            }
            else
            {
                //医保失败
                //医保返回值判断
                if (!string.IsNullOrEmpty(strRun))
                {
                    // On failure the DLL's own reply text is used as the error message.
                    ZnGeneral.JbMess(strRun);
                }
                else
                {
                    // With no reply text only the code is shown, e.g. a code of -1 gives
                    // "-1:医保无返回值".
                    ZnGeneral.JbMess(iret + ":医保无返回值");
                }

                // Clearing the reply makes an empty string the only failure signal callers see,
                // whether they test IsNullOrEmpty or get null back from SetHashtable; a successful
                // call that wrote no text looks the same.
                strRun = string.Empty;
            }


            // Never null: either the buffer text or string.Empty.
            return strRun;
        }

        /// <summary>
        /// 医保服务调用log记录
        /// </summary>
        private static void WriteLog(string strType, string strParamete, string strCard, string strRun, int ireturn)
        {
            // Each call produces one four-line log entry holding the business code, the parameter
            // string, the card passed in by the caller (not the substituted "0"), and the result
            // code joined to the reply with "--".
            StringBuilder SBuilder = new StringBuilder();
            SBuilder.AppendLine("业务类型:" + strType);
            SBuilder.AppendLine("业务入参:" + strParamete);
            SBuilder.AppendLine("居民医疗证号:" + strCard);
            SBuilder.AppendLine("医保返回:" + ireturn + "--" + strRun);

            MyPublic.LogWrite(SBuilder.ToString());
        }
    }

    /// <summary>
    /// 本地医保独立接口交互操作
    /// </summary>
    public class MyHisClass
    {
        //操作员
        public static readonly string _strJbr = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czy");


        /// <summary>
        /// Writes the document number to the in-memory grid row and to zy_fzxxb for that row's
        /// inpatient number, so the grid shows the new value without reloading; the row must have
        /// DJH and zy_zyh columns.
        /// </summary>
        public static void UpDjh(DataRow drGrid, string strDjh)
        {
            drGrid["DJH"] = strDjh;
            // Both values go through SqlText before being placed inside single quotes.
            RunSqlCommon.RunMysql(string.Format("UPDATE zy_fzxxb SET DJH='{1}' WHERE zy_zyh='{0}'", SqlText(drGrid["zy_zyh"]), SqlText(strDjh)), "");
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlText(object value)
        {
            // Doubles backslashes and single quotes so a value stays inside its quoted SQL
            // literal, e.g. O'Neil becomes O''Neil and a trailing \ becomes \\; a null or DBNull
            // value converts to an empty string.
            return Convert.ToString(value).Replace("\\", "\\\\").Replace("'", "''");
        }

        #region 医保新接口

        /// <summary>
        /// 医保Irun返回结果拆分为Hashtable
        /// </summary>
        /// <param name="strFiel">医保返回字段名</param>
        /// <param name="strRun">医保返回值</param>
        public static Hashtable SetHashtable(string strFiel, string strRun)
        {
            // An empty reply, which is what Irun returns on failure, gives null rather than an
            // empty table; callers treat null as failure.
            if (string.IsNullOrEmpty(strRun)) { return null; }

            Hashtable hs = null;
            string[] strFieArray = strFiel.Split('|');//医保返回字段名
            // Every "|XX" is removed before splitting, so that marker never becomes a value.
            string[] strRunArray = strRun.Replace("|XX", "").Split('|');//医保返回值

            hs = new Hashtable();
            // Mapping is positional: the i-th name gets the i-th value, fewer values leave the
            // remaining names with empty strings, and extra values are dropped. Example: names
            // "A|B|C" and reply "1|2|XX" become "1|2", giving A=1, B=2, C="".
            for (int i = 0; i < strFieArray.Length; i++)
            {
                string strField = string.Empty;
                if (strRunArray.Length > i)
                {
                    strField = strRunArray[i];
                }
                // Hashtable.Add throws ArgumentException on a repeated key, so each field-name
                // list must hold unique names.
                hs.Add(strFieArray[i], strField);
            }
            return hs;
        }


        /// <summary>
        /// 医保Irun返回的哈希表转换为文本
        /// </summary>
        public static string HashtableToString(Hashtable hs)
        {
            StringBuilder sb = new StringBuilder();
            if (hs != null)
            {
                // Hashtable enumeration order does not follow insertion, so lines do not come out
                // in the field-definition order.
                foreach (DictionaryEntry dic in hs)
                {
                    sb.AppendLine(string.Format("{0}：{1}", dic.Key, dic.Value));
                }
            }

            // A null table yields an empty string.
            return sb.ToString();
        }

        /// <summary>
        /// 读取患者基本医疗保险信息汇总(20180606)
        /// </summary>
        public static Hashtable Dryjbxxhzh(string strGrbh = "")
        {
            //人员信息界面
            Frm读人员信息 frmRyjbxxForm = new Frm读人员信息(strGrbh);
            // The dialog performs the read, with strGrbh passed through (empty by default); only
            // an OK result with a nonempty _strRun produces a table, while cancel or an empty
            // reply give null.
            if (frmRyjbxxForm.ShowDialog() == DialogResult.OK)
            {
                string strRun = frmRyjbxxForm._strRun;//医保返回字符串

                if (!string.IsNullOrEmpty(strRun))
                {
                    //返回字段定义
                    string strGrid = "个人编号|身份证号|单位编号|IC卡号|姓名|性别|出生日期|人员类别|参保日期|人员状态|变更日期|定点医院1|定点医院2|定点医院3|定点医院4|定点医院5|出院日期|住院状态|预留字段1|预留字段2|预留字段3|区号|单位类型|预留字段4|公务员|缴费月数|职务级别|定点医院名1|定点医院名2|定点医院名3|慢性病医院1|慢性病医院2|慢性病医院3|慢性病医院4|慢性病医院5|定点医院名4|定点医院名5|老医保编号|单位名称|行政级别|预留字段5|预留字段6|灵活就业标志|逻辑卡号|预留字段7|职工居民区分标志|个人ID|单位ID|参加工作日期|年度|历年结转|本年注入|刷新时间|费用合计|住院次数|帐户支出|统筹支出|个人支付|自费|结转金累计|住院统筹|门诊大病统筹|门诊特殊统筹累计|门诊特殊疾病起付标准累计|家庭病床累计|符合基本医疗累计|进入统筹累计|预留字段8|公务员统筹累计|预留字段9|居民普通门诊统筹支付累计|预留字段10|住院符合基本医疗|慢性病起付标准|居民普通门诊统筹符合基本医疗|大型检查统筹累计|大型检查符合基本医疗|门诊特殊病符合基本医疗|转外门诊统筹累计|转外门诊符合基本医疗";

                    // The form is disposed once _strRun has been copied; the other paths dispose
                    // it further down.
                    frmRyjbxxForm.Dispose();
                    // The name list fixes the positional layout of the reply, so inserting or
                    // removing one name shifts every later field.
                    return SetHashtable(strGrid, strRun);
                }
            }
            frmRyjbxxForm.Dispose();
            return null;
        }

        /// <summary>
        /// 读取当前人封锁信息
        /// </summary>
        public static Hashtable Dqryfsxx(string strGrbh)
        {
            //医保服务调用(读取当前人封锁信息)
            string strRun = XtInterfacClass.Irun("AB31KC08", strGrbh, strGrbh);

            //返回字段定义
            string strGrid = "封锁标志|封锁开始时间|封锁结束时间|封锁原因|封锁级别";

            // The person number is sent both as the parameter and as the card argument; the reply
            // is mapped to the five lock fields.
            return SetHashtable(strGrid, strRun);
        }

        /// <summary>
        /// 删除门诊和住院上传数据
        /// </summary>
        /// <param name="strGrbh">个人编号</param>
        /// <param name="strMzzyh">门诊自编号或住院号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strCard">医保卡号</param>
        public static bool Sccwsj(string strGrbh, string strMzzyh, string strDjh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB310000", strGrbh + "|" + strMzzyh + "|" + strDjh, strCard);

            // Success is judged only by a nonempty reply; Irun has already shown any error text.
            return !string.IsNullOrEmpty(strRun);
        }

        /// <summary>
        /// 门诊和住院数据传输,住院状态为：01=门诊、02=住院[体检功能也用为传输]
        /// </summary>
        /// <param name="strGrbh">个人编号</param>
        /// <param name="strMzzyh">门诊自编号或住院号</param>
        /// <param name="strCard">医保卡号</param>
        public static bool Ybsjcs(string strGrbh, string strMzzyh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB310001", strGrbh + "|" + strMzzyh, strCard);

            // Same rule as Sccwsj: a nonempty reply means the transfer was accepted.
            return !string.IsNullOrEmpty(strRun);
        }

        /// <summary>
        /// 读取药品等级信息
        /// BB31KA02
        /// </summary>
        /// <param name="strBm">Irun(类型:BB31KA02 参数以“|”分割,1.医院药品代码)</param>
        /// <param name="strCard">医保账户信息</param>
        public static Hashtable Dqypxx(string strBm, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB31KA02", strBm, strCard);

            //返回字段定义
            string strGrid = "费用等级|门诊自付比例|住院自付比例|药品最高限价|费用类别|限制性用药标志|限制性用药说明|是否儿童用药标志";

            // Missing trailing values in the drug-grade reply come back as empty strings, not
            // missing keys.
            return SetHashtable(strGrid, strRun);
        }

        /// <summary>
        /// 读取诊疗项目信息
        /// BB31KA03
        /// </summary>
        /// <param name="strBm">Irun(类型:BB31KA03 参数以“|”分割,1.医院诊疗项目代码)</param>
        /// <param name="strCard">医保账户信息</param>
        public static Hashtable Dqzlxx(string strBm, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB31KA03", strBm, strCard);

            //返回字段定义
            string strGrid = "费用等级|门诊自付比例|住院自付比例|最高限价|限价标志|特殊诊疗标志|特殊诊疗限价|门诊费用类别|住院费用类别|体内置换材料标志";

            // Same ten-field layout as Dqsyzlxx, under a different business code.
            return SetHashtable(strGrid, strRun);
        }

        /// <summary>
        /// 医保患者是否存在输血记录
        /// </summary>
        /// <param name="strSplb">输血种类1全血2成分输血3其他</param>
        /// <param name="strCard">医保账户信息</param>
        public static bool Dryspxx(string strGrbh, string strSplb, string Spjbbm, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB31KC20", strGrbh + "|" + strSplb + "|" + Spjbbm, strCard);
            // On failure Irun returns an empty string, so the split yields one empty element and
            // the result is false; only a first field of exactly "1" gives true.
            string[] strRunArray = strRun.Split('|');//医保返回值
            if (strRunArray[0] == "1")
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 读取医疗特病信息
        /// </summary>
        public static string[] Dryyspgdtsbxx(string strGrbh, string strCard)
        {
            string[] strArray = null;

            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB31TSXX", strGrbh, strCard);
            // The "|XX" marker is stripped as in SetHashtable.
            strRun = strRun.Replace("|XX", "");
            strArray = strRun.Split('|');//医保返回值
            if (strArray.Length == 0)
            {
                return null;
            }

            // The reply alternates code and name: even indexes hold disease codes, odd ones the
            // name for the code before it, e.g. "A01|名称1|B02|名称2" gives two rows.
            DataTable dt = new DataTable();
            dt.Columns.Add("病种编码", typeof(string));
            dt.Columns.Add("病种名称", typeof(string));

            DataRow dr = null;
            for (int i = 0; i < strArray.Length; i++)
            {
                string strRun1 = ZnGeneral.GetValueString(strArray[i]).Trim();
                if (i % 2 == 0)
                {
                    // An empty code adds no row; an empty reply from a failed call therefore ends
                    // with no rows.
                    if (string.IsNullOrEmpty(strRun1)) { continue; }
                    dr = dt.NewRow();
                    dr["病种编码"] = strRun1;
                    dt.Rows.Add(dr);
                }
                else
                {
                    // A name that appears before any code is dropped, since dr is still null.
                    if (dr != null) { dr["病种名称"] = strRun1; }
                }
            }

            if (dt.Rows.Count > 0)
            {
                // With rows present the user picks one from a 400x200 list, and the result is the
                // picked code and name; a null row from GridShow gives null.
                DataRow drA = ZnGeneral.GridShow(dt, 400, 200, "");
                if (drA != null)
                {
                    return new string[] { drA["病种编码"].ToString(), drA["病种名称"].ToString() };
                }
                return null;
            }
            // Reached when no code was found, including after a failed call.
            ZnGeneral.JbMess("当前患者无特病信息!");
            return null;
        }

        /// <summary>
        /// 读取医疗药品审批信息
        /// </summary>
        /// <param name="strJbbm">疾病代码</param>
        /// <param name="strYpbm">药品编码</param>
        /// <param name="strCard">医保INCARD</param>
        public static bool Djbypdzxx(string strJbbm, string strYpbm, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB31ZK06", strJbbm + "|" + strYpbm, strCard);
            // As in Dryspxx, an empty failure reply splits to one empty element, so only a first
            // field of "1" means approved.
            string[] strRunArray = strRun.Split('|');//医保返回值
            if (strRunArray[0] == "1")
            {
                return true;
            }

            return false;
        }

        #region 门诊
        /// <summary>
        /// 门诊结算0 BC311002
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzZyh">门诊号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strJtcyGrbh">家庭成员个人编号</param>
        /// <param name="strCard">医保卡号</param>
        public static Hashtable Mzjs0(string strGrbh, string strMzZyh, string strYllb, string strDjh, string strJtcyGrbh, string strCard)
        {
            // Mzjs0 and Mzjs1 differ only in the business code; the parameter layout and reply
            // layout are shared.
            return Mzjs("BC311002", strGrbh, strMzZyh, strYllb, strDjh, strJtcyGrbh, strCard);
        }
        /// <summary>
        /// 门诊结算1 CC311002
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzZyh">门诊编号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strJtcyGrbh">家庭成员个人编号</param>
        /// <param name="strCard">医保卡号</param>
        public static Hashtable Mzjs1(string strGrbh, string strMzZyh, string strYllb, string strDjh, string strJtcyGrbh, string strCard)
        {
            return Mzjs("CC311002", strGrbh, strMzZyh, strYllb, strDjh, strJtcyGrbh, strCard);
        }
        /// <summary>
        /// Sends "grbh|mzzyh|yllb|djh|operator|family-member number". The operator is _strJbr, read
        /// once from czy in ZnIgdjm.ini when the class is first used, so ini edits made after that
        /// are not seen by this process.
        /// </summary>
        private static Hashtable Mzjs(string strGgh, string strGrbh, string strMzZyh, string strYllb, string strDjh, string strJtcyGrbh, string strCard)
        {
            Hashtable hs = null;

            //医保服务调用
            string strRun = XtInterfacClass.Irun(strGgh, strGrbh + "|" + strMzZyh + "|" + strYllb + "|" + strDjh + "|" + _strJbr + "|" + strJtcyGrbh, strCard);

            //返回字段定义
            string strGrid = "医疗费用总额|符合基本医疗保险费用金额|符合基本医疗保险外自费金额|特检自付金额|特检统筹支付金额|特治自付金额|特治统筹支付金额|个人帐户支付金额|统筹支付金额|现金支付金额|公务员补助支出金额|结算后IC卡余额|帐户应支付|进入大病部分|大病支付金额|超过大病封顶线|本年历次大病支付累计|备注";

            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 门诊结算回退
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzZyh">门诊号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strCard">医保卡号</param>
        public static Hashtable Mzjsht(string strGrbh, string strMzZyh, string strDjh, string strCard)
        {
            // Outpatient rollback uses the shared three-field rollback in MzZyht and, unlike
            // Zyjsht, changes no local table.
            return MzZyht("DC311002", strGrbh, strMzZyh, strDjh, strCard);
        }

        #endregion

        #region 普通住院
        /// <summary>
        /// 入院登记 CC311001
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzzyh">门诊号</param>
        /// <param name="strCard">医保卡号</param>
        public static bool Rydj(string strGrbh, string strMzzyh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("CC311001", strGrbh + "|" + strMzzyh, strCard, "入院登记成功!");

            // Irun shows "入院登记成功!" only on code 0; the result is true only for a nonempty reply.
            return !string.IsNullOrEmpty(strRun);
        }
        /// <summary>
        /// 入院登记回退 DC311001
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzzyh">门诊号</param>
        /// <param name="strCard">医保卡号</param>
        public static bool Rydjht(string strGrbh, string strMzzyh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("DC311001", strGrbh + "|" + strMzzyh, strCard, "入院登记回退成功!");

            // Same rule as Rydj, with its own success message.
            return !string.IsNullOrEmpty(strRun);
        }

        /// <summary>
        /// 普通住院结算0
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzZyh">住院号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strZffs">支付方式</param>
        /// <param name="strZhzfje">个付金额</param>
        /// <param name="strJtcyGrbh">家庭成员个人编号</param>
        /// <param name="strCard">医保卡号</param>
        public static Hashtable Zyjs0(string strGrbh, string strMzZyh, string strYllb, string strDjh, string strZffs, decimal strZhzfje, string strJtcyGrbh, decimal strHisylfze, string strCard, ref string jsfy)
        {
            // This variant only hands the raw reply back through jsfy and uploads nothing locally;
            // compare Zyjs1.
            return Zyjs("BC311003", strGrbh, strMzZyh, strYllb, strDjh, strZffs, strZhzfje, strJtcyGrbh, strHisylfze, strCard, ref jsfy);
        }
        /// <summary>
        /// 住院结算1
        /// </summary>
        public static Hashtable Zyjs1(string strGrbh, string strMzZyh, string strYllb, string strDjh, string strZffs, decimal strZhzfje, string strJtcyGrbh, decimal decHisylfze, string strCard)
        {
            // jsfy receives the raw reply so it can be stored together with the amounts.
            string jsfy = string.Empty;
            Hashtable hs = Zyjs("CC311003", strGrbh, strMzZyh, strYllb, strDjh, strZffs, strZhzfje, strJtcyGrbh, decHisylfze, strCard, ref jsfy);
            //医保金额上传
            if (hs != null)
            {
                // The insurance-paid part is the HIS total minus the reply's cash part, e.g. a
                // total of 1000.00 and 现金支付金额 of 300.00 give 700.00.
                decimal decYbzf = decHisylfze - ZnGeneral.GetValueDecimal(hs["现金支付金额"]);
                // Runs only when the service returned a reply, so a failed settlement records
                // nothing.
                MzClass.UpZyBsje(strMzZyh, decHisylfze, decYbzf, jsfy);
            }
            return hs;
        }
        /// <summary>
        /// Sends "grbh|zyh|yllb|djh|operator|payment mode|account amount|family-member number|HIS
        /// total". The decimals are concatenated with their current-culture string form, which
        /// keeps their scale, e.g. 12.50m gives "12.50".
        /// </summary>
        private static Hashtable Zyjs(string strGgh, string strGrbh, string strMzZyh, string strYllb, string strDjh, string strZffs, decimal strZhzfje, string strJtcyGrbh, decimal strHisylfze, string strCard, ref string jsfy)
        {
            Hashtable hs = null;

            //医保服务调用
            string strRun = XtInterfacClass.Irun(strGgh, strGrbh + "|" + strMzZyh + "|" + strYllb + "|" + strDjh + "|" + _strJbr + "|" + strZffs + "|" + strZhzfje + "|" + strJtcyGrbh + "|" + strHisylfze, strCard);
            // jsfy is set even when Irun fails, in which case it holds an empty string.
            jsfy = strRun;
            //返回字段定义
            string strGrid = "医疗费总额|医保外自费金额|乙类自费金额|贫困人口起付线报销|贫困人口基本医疗提高|特治自付金额|特治统筹支付金额|起付标准自付金额|分段自付金额|超过统筹封顶线个人自付金额|历次符合基本医疗保险累计金额|符合基本医疗保险费用金额|预留字段|进入统筹费用金额|帐户支付金额|统筹支付金额|现金支付金额|公务员补助支出金额|结算后IC卡余额|起付线标准|帐户应支付|本年住院次数|进入大病部分|大病支付金额|超过大病封顶线|本年历次大病支付累计|备注|医院负担金额|贫困人口大病报销|贫困人口大病提高一段报销|贫困人口大病提高四段报销|贫困人口民政救助|备注1|备注2|备注3|备注4|备注5";

            // Reply layout for both inpatient settlement codes.
            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 住院结算0回退
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzZyh">住院号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strCard">医保卡号</param>
        public static Hashtable Zyjsht(string strGrbh, string strMzZyh, string strDjh, string strCard)
        {
            // The local reset below runs only after the service accepted the rollback (non-null
            // table); on failure nothing local changes and Irun has already shown the error.
            Hashtable hs = MzZyht("DC311003", strGrbh, strMzZyh, strDjh, strCard);
            //医保回退把数据库里已上传医保金额改成0
            if (hs != null)
            {
                // Sets the uploaded amount CKC126 to 0 in KC21 for every row with this inpatient
                // number.
                RunSqlCommon.RunMysql(string.Format("UPDATE KC21 SET CKC126=0 WHERE AKC190='{0}'", SqlText(strMzZyh)), "");
                // Then resets the amounts recorded by Zyjs1 to zero, with empty reply text.
                MzClass.UpZyBsje(strMzZyh, 0, 0, "");
                ZnGeneral.JbMess("住院结算回退成功!");
            }
            return hs;
        }

        #region 公用方法 门诊结算和结算回退

        /// <summary>
        /// 门诊住院结算和结算回退公用方法
        /// </summary>
        /// <param name="strGnh">功能号</param>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzZyh">门诊号或住院号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strCard">医保IC卡卡号</param>
        private static Hashtable MzZyht(string strGnh, string strGrbh, string strMzZyh, string strDjh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun(strGnh, strGrbh + "|" + strMzZyh + "|" + strDjh + "|" + _strJbr, strCard);

            //返回字段定义
            string strGrid = "医疗费用总额|现金支付金额|结算后IC卡余额";

            // Three-field rollback reply shared by outpatient DC311002 and inpatient DC311003.
            return SetHashtable(strGrid, strRun);
        }
        #endregion
        /// <summary>
        /// 住院结算打印
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        /// <param name="strMzZyh">住院号</param>
        /// <param name="strDjh">单据号</param>
        /// <param name="strCard">医保卡号</param>
        public static Hashtable Zyjsddy(string strGrbh, string strMzZyh, string strDjh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB310003", strGrbh + "|" + strMzZyh + "|" + strDjh + "|" + _strJbr, strCard);

            //转Hashtable
            string strGrid = "医保中心名称|医院住院号|单据号|定点医院名称|科室|出院次数|患者姓名|住院号|入院日期|出院日期|住院天数|个人编号|IC卡号|人员类别|是否公务员|床位费|西药|中成药|中草药|化验|检查|治疗|放射|手术|血费|输氧|冷暖|其他|合计|实收金额|甲类药费|甲类诊疗|标准床费|乙类药费|乙类诊疗|自费药费|自费诊疗|超标床费|起付标准|其他自费|进入统筹基金金额|统筹基金支付|本年度统筹基金支付|进入大病基金金额|大病基金支付|本年度大病基金支付|基本医疗自付金额|公务员基金支付|本次结算后负担余额|自付自费金额合计|其中个人账户支付|本次支付后个人账户余额|个人支付现金|押金|退或补现金|经办人|结算日期";

            // Settlement-slip reply used for printing only; nothing local is updated.
            return SetHashtable(strGrid, strRun);
        }

        #endregion

        /// <summary>
        /// 用药等级
        /// </summary>
        public static Hashtable Dqsyypxx(string strHisnm, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB51MA02", strHisnm, strCard);

            //返回字段定义
            string strGrid = "费用等级登记|门诊自付比例|住院自付比例|药品最高限价|费用类别";

            // The five-field drug-grade reply for the maternity code BB51MA02.
            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 诊疗项目等级
        /// </summary>
        public static Hashtable Dqsyzlxx(string strHisnm, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB51MA03", strHisnm, strCard);

            //返回字段定义
            string strGrid = "费用等级|门诊自付比例|住院自付比例|最高限价|限价标志|特殊诊疗标志|特殊诊疗限价|门诊费用类别|住院费用类别|体内置换材料标志";

            // Same ten-field layout as Dqzlxx, under the maternity code.
            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 读取生育备案信息 BB51MC01
        /// </summary>
        /// <param name="strGrbh">个人编号</param>
        /// <param name="strYllb">1=生育医疗费、2=生育待遇</param>
        public static Hashtable Dqsysbxx(string strGrbh, string strYllb, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB51MC01", strGrbh + "|" + strYllb, strCard);

            //返回字段定义
            string strGrid = "生育备案证号|经办时间|审批状态";

            // strYllb selects the filing type, per the parameter note: 1 for medical costs, 2 for
            // benefits.
            return SetHashtable(strGrid, strRun);
        }

        /// <summary>
        /// 读取当前人封锁信息
        /// </summary>
        public static Hashtable Dqsydwfsxx(string strGrbh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("AB51KC08", strGrbh, strCard);

            //返回字段定义
            string strGrid = "封锁标志|封锁开始时间|封锁结束时间|封锁原因|封锁级别";

            // Same layout as Dqryfsxx, but uses code AB51KC08 and takes a separate card argument.
            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 生育数据传输
        /// </summary>
        public static void Sysjcs(string strGrbh, string strMzzyh, string strCard)
        {
            //医保服务调用
            XtInterfacClass.Irun("BB510001", strGrbh + "|" + strMzzyh, strCard, "生育数据传输成功!");
        }

        /// <summary>
        /// 生育数据删除
        /// </summary>
        public static void Sysccwsj(string strGrbh, string strMzzyh,string strDjh, string strCard)
        {
            //医保服务调用
            XtInterfacClass.Irun("BB510000", strGrbh + "|" + strMzzyh + "|"+ strDjh, strCard, "生育数据删除成功!");
        }
        /// <summary>
        /// 生育入院登记
        /// </summary>
        public static void Syrydj(string strGrbh, string strMzzyh, string strSybazh, string strCard)
        {
            //医保服务调用
            XtInterfacClass.Irun("CC511001", strGrbh + "|" + strMzzyh + "|" + strSybazh, strCard, "生育入院登记成功!");
        }
        /// <summary>
        /// Maternity admission rollback; like the other maternity transfer and registration calls,
        /// it discards the reply and relies on Irun's messages, so callers get no success flag.
        /// </summary>
        public static void Syrydjht(string strGrbh, string strMzzyh, string strCard)
        {
            //医保服务调用
            XtInterfacClass.Irun("DC511001", strGrbh + "|" + strMzzyh, strCard, "生育入院登记回退成功!");
        }

        /// <summary>
        /// 生育住院结算0
        /// </summary>
        public static Hashtable Syzyjs0(string strGrbh, string strMzzyh, string strDjh, string strSybazh, string strYlfze, string strCard)
        {
            // The 0 and 1 maternity settlements differ only in the business code.
            return Syzyjs("BC511003", strGrbh, strMzzyh, strDjh, strSybazh, strYlfze, strCard);
        }

        /// <summary>
        /// 生育住院结算1
        /// </summary>
        public static Hashtable Syzyjs1(string strGrbh, string strMzzyh, string strDjh, string strSybazh, string strYlfze, string strCard)
        {
            return Syzyjs("CC511003", strGrbh, strMzzyh, strDjh, strSybazh, strYlfze, strCard);
        }

        /// <summary>
        /// Unlike Zyjs, the total arrives as a preformatted string and the operator comes last:
        /// "grbh|zyh|djh|filing number|total|operator".
        /// </summary>
        private static Hashtable Syzyjs(string strGnh, string strGrbh, string strMzzyh, string strDjh, string strSybazh, string strYlfze, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun(strGnh, strGrbh + "|" + strMzzyh + "|" + strDjh + "|" + strSybazh + "|" + strYlfze + "|" + _strJbr, strCard);

            //返回字段定义
            string strGrid = "医疗费总额|生育医疗费定额补贴限额|生育医疗费定额补贴金额|个人自付|起付线";

            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 生育结算回退
        /// </summary>
        public static Hashtable Sytf(string strGrbh, string strMzzyh, string strDjh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("DC511002", strGrbh + "|" + strMzzyh + "|" + strDjh + "|" + _strJbr, strCard);

            //返回字段定义
            string strGrid = "医疗费用总额|现金支付金额";

            // Two-field rollback reply; no local table is reset, unlike Zyjsht.
            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 读取生育项目价格信息
        /// BB31KA04
        /// </summary>
        public static Hashtable Sytf(string Hisnm, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB31KA04", Hisnm, strCard);

            //返回字段定义
            string strGrid = "费用等级|费用类别|本地价格|中心价格";

            // This Sytf overload shares its name with the maternity rollback but takes two
            // arguments and reads item price information; the compiler picks the overload by
            // argument count.
            return SetHashtable(strGrid, strRun);
        }
        /// <summary>
        /// 生育结算单打印
        /// </summary>
        /// <param name="strGrbh">个人编号(医保卡号)</param>
        public static Hashtable Dysyjsd(string strGrbh, string strMzzyh, string strDjh, string strCard)
        {
            //医保服务调用
            string strRun = XtInterfacClass.Irun("BB511002", strGrbh + "|" + strMzzyh + "|" + strDjh + "|" + _strJbr, strCard);

            //返回字段定义
            string strGrid = "医院名称|住院号|单据号|个人编号|姓名|科室|入院日期|出院日期|住院天数|床位费|中草药|接生费|手术费|冷暖费|治疗费|婴儿费|血费|西药|检查|医疗|氧气|中成|化验|放射|监护|其他|总费用|补贴标准|补贴金额|现金支付|预交金|经办人|结算日期";

            // Maternity settlement-slip reply used for printing; its layout is positional like
            // every other list.
            return SetHashtable(strGrid, strRun);
        }
        #endregion

        #region 表格栏(20191217)
        /// <summary>
        /// The order of these calls is the display order; each binds one field of bs to a caption,
        /// a width in pixels and an alignment keyword.
        /// </summary>
        public static void SetGrid(MyC1FlexGrid myC1FlexGrid1, BindingSource bs)
        {
            MyC1GridClass.C1GridCs(myC1FlexGrid1);

            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "ZY_ZYH", "住院号", 60, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_CWH", "床位号", 70, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_YLZH", "个人编号", 100, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_XM", "病人姓名", 60, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_XB", "性别", 40, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_NL", "年龄", 60, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "SQ_SFDM", "单位编号", 80, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "AKA130", "医疗类别", 60, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "zkc282", "报销类别", 60, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "ZZYS", "主治医生", 60, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_RYRQ", "入院时间", 125, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_RYKB", "入院科别", 70, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_CYRQ", "出院日期", 125, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "ZY_YYJE", "已用金额", 65, "右", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "CF_YBJZ", "报销金额", 65, "右", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "CF_GRJF", "自付金额", 65, "右", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_LXRXM", "联系人", 70, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_LXRDH", "联系人电话", 80, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_RYZD", "入院诊断编码", 80, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "XX_MJZZD", "入院诊断名称", 100, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "QZZD_DM", "出院诊断编码", 80, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, bs, false, "QZZD_MC", "出院诊断名称", 100, "左", "");

            // The grid is read-only, and OwnerDraw makes C1FlexGrid raise its OwnerDrawCell event
            // for cells so that custom painting can be attached.
            myC1FlexGrid1.ExtendLastCol = false;
            myC1FlexGrid1.AllowEditing = false;
            myC1FlexGrid1.DrawMode = DrawModeEnum.OwnerDraw;
        }
        #endregion
    }
}
