/*
 * Wraps a native insurance engine, reached through InterfacClass, for outpatient registration,
 * settlement, code and drug downloads, reconciliation and card reading. The constructor reads
 * per-module connection settings from an ini file, opens an engine handle and logs in. Every
 * business call then goes through Run, which sends credentials, scalar parameters and optional
 * tables, executes a function number and fills the caller's output dictionary with strings or, for
 * keys ending in "list", DataTables. Settlement runs in a fixed order, MzDj, Mxsc and then Sf,
 * with each step reading the local registration row that UpLocaData stored for the step before it.
 * Cancellation goes the other way, Sfqx and then MzDjqx. All instances share a static code table,
 * loaded on first lookup.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ZnCommon.ZnClass;
using ZnCommon.MyDataConnection;
using Ipublic.Iclass;
using ZnybInterface.MainClass;

namespace CynoBex.MyClass
{
    /// <summary>
    /// HIS业务接口
    /// </summary>
    public class HisClass
    {
        /// <summary>
        /// 医保代码表
        /// </summary>
        public static DataTable _dtGZ_YBDMB = null;

        /// <summary>
        /// 句柄
        /// </summary>
        public int _handler
        {
            // A positive value means init produced a handle and the login call succeeded. Handler
            // sets it to 0 when login fails, and Run then does nothing and returns false.
            get;
            set;
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string _usr
        {
            get;
            set;
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string _pwd
        {
            get;
            set;
        }

        /// <summary>
        /// 医院编码
        /// </summary>
        public string _akb020
        {
            // Set only from the login reply in Handler. DownYpxx and QueryDz send it as akb020, so
            // those calls need a successful login first.
            get;
            set;
        }

        /// <summary>
        /// 模块(2:住院，3：门诊)
        /// </summary>
        public HisClass(int ilx)
        {
            // ilx is used as a suffix on every ini key, so ilx = 3 reads addr3, port3,
            // servletEntry3, sysCode3, usr3 and pwd3.
            Handler(ilx);
        }

        #region 口令初始化
        /// <summary>
        /// 口令初始化
        /// </summary>
        /// <param name="ilx">模块</param>
        public void Handler(int ilx)
        {
            // The second element of each pair is the default when the key is missing: usr falls
            // back to eight zeros and the rest to empty. The port entry must parse as an integer,
            // or Convert.ToInt32 throws before a handle is created.
            Dictionary<string, string> dictIni = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", new string[][] { 
                new string[]{"addr"+ilx,""},
                new string[]{"port"+ilx,""},
                new string[]{"servletEntry"+ilx,""},
                new string[]{"sysCode"+ilx,""},
                new string[]{"usr"+ilx,"00000000"},
                new string[]{"pwd"+ilx,""}
            });
            _usr = dictIni["usr" + ilx].Trim();//登录名
            _pwd = dictIni["pwd" + ilx].Trim();//密码
            // The handle must be stored before the login below, because Run refuses to call the
            // engine unless _handler is positive.
            _handler = InterfacClass.init(dictIni["addr" + ilx].Trim(), Convert.ToInt32(dictIni["port" + ilx].Trim()), dictIni["servletEntry" + ilx].Trim());
            Dictionary<string, string> dictPara = new Dictionary<string, string>() { 
                        {"sysCode",dictIni["sysCode" + ilx].Trim()}
                    };
            // None of these keys ends in "list", so Run reads every one of them back as a scalar
            // string through GetParaByName.
            Dictionary<string, object> dictRun = new Dictionary<string, object>() { 
                        {"sessionID",""},
                        {"usernm",""},
                        {"akb020",""},
                        {"akb021",""},
                        {"aka101",""}
                    };
            // Login goes through the same Run path as every other function. Because of
            // short-circuiting, IsFlag is reached only when Run succeeded. If either check fails,
            // the handle is reset to 0, which disables every later business call on this instance.
            if (!Run("F00.00.00.00", dictPara, ref dictRun) || !IsFlag())
            {
                _handler = 0;
            }
            else
            {
                // The hospital code comes from the login reply, not from the ini file.
                _akb020 = dictRun["akb020"].ToString().Trim();
            }
        }
        #endregion

        #region 获取返回参数
        /**
          * 函数名:getParaByName
          * 请求参数：
          *  serialkey: 引擎句柄
          *  key: 待取得的参数
          *  endbuf: 返回数据的缓冲
          *  返回参数：
          *  endbuf: 缓冲区数据
          *  函数返回值:
          *  0: 成功
          *  2: 无效的句柄
          *  3: 无效的参数名称
          *  4: 取得的数据非UTF-8格式，无法处理
          *  11: 无结果集可以获取
          *  12: 获取的结果集无记录
          *  13: 获取结点或属性的数据为空
          * 函数功能:
          *  在输入参数处理中，通过此方法取得指定的参数，
          *  在输出参数处理中，通过此方法取得结果集数据的记录数
          */
        public string GetParaByName(string key)
        {
            // The native call's return code (listed above) is not checked. The result is whatever
            // the call leaves in this freshly allocated 1024-byte buffer, converted and trimmed.
            byte[] buf = new byte[1024];
            InterfacClass.getParaByName(_handler, key, buf);
            return IpublicClass.ByteToString(buf).Trim();
        }
        #endregion

        #region 判断返回标志
        /// <summary>
        /// 判断是否OK
        /// </summary>
        /// <returns>是否OK</returns>
        private bool IsFlag()
        {
            // Reads the business result flag of the last executed function. It is only meaningful
            // after InterfacClass.process has run on the same handle.
            bool b = ZnGeneral.GetValueBool(GetParaByName("flag"));
            if (!b)
            {
                // When the flag is false, the engine's "cause" parameter is shown to the user, and
                // the caller still receives false.
                ZnGeneral.JbMess(this.GetParaByName("cause"));
            }
            return b;
        }
        #endregion

        #region 输入实参
        /// <summary>
        /// 输入实参
        /// </summary>
        /// <param name="dt">实参表</param>
        private void SjjSet(DataTable dt)
        {
            //七步法1.
            InterfacClass.startResultSetName(_handler, dt.TableName);
            // The order is fixed: start a result set named after dt.TableName, put every column of
            // a row, end the row, and end the set after the last row. The table name must be the
            // one the function expects, such as "zdlist", "mxlist" or "cflist". Every cell is sent
            // as trimmed text, so decimal columns are converted through GetValueString.
            foreach (DataRow dr in dt.Rows)
            {
                //七步法2
                foreach (DataColumn dc in dt.Columns)
                {
                    //七步法3
                    InterfacClass.putColData(_handler, dc.ColumnName, ZnGeneral.GetValueString(dr[dc.ColumnName]).Trim());
                }
                //七步法4
                InterfacClass.endcurRow(_handler);
            }
            //七步法5
            InterfacClass.endCurResultSet(_handler);
        }
        #endregion

        #region 根据输出参数名返回datatable
        /// <summary>
        /// 根据输出参数名返回datatable
        /// </summary>
        /// <param name="key">输出参数名</param>
        /// <param name="fielvalue">A|b|c</param>
        /// <returns>DataTable</returns>
        private DataTable SjjGet(string key, string fielvalue)
        {
            // The column list comes from the pipe-separated spec, so "aka063|akc227" yields a
            // table with two string columns. toResultSetName selects the named result set and
            // returns its row count n. For each of the n rows, every column is read into its own
            // 1024-byte buffer, the row is added, and nextRow advances the engine's cursor. When n
            // is zero, an empty table with the spec's columns is returned.
            DataTable dt = StringsToDt(fielvalue);
            //七步法11.
            int n = InterfacClass.toResultSetName(_handler, key);
            for (int i = 0; i < n; i++)
            {
                DataRow dr = dt.NewRow();
                //七步法12.
                foreach (DataColumn dc in dt.Columns)
                {
                    byte[] buf = new byte[1024];
                    InterfacClass.getColData(_handler, dc.ColumnName, buf);
                    dr[dc.ColumnName] = IpublicClass.ByteToString(buf).Trim();
                }
                //七步法13.
                dt.Rows.Add(dr);
                //七步法14.
                InterfacClass.nextRow(_handler);
            }
            return dt;
        }
        #endregion

        #region 医保运算
        /// <summary>
        /// 医保运算
        /// </summary>
        /// <param name="gnh">功能号</param>
        /// <param name="dictPara">文本类型实参</param>
        /// <param name="dictRun">输出参数字典，结果为字段名|列名|列名|列名</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool Run(string gnh, Dictionary<string, string> dictPara, ref Dictionary<string, object> dictRun)
        {
            // Convenience overload for functions that take no table inputs. It passes null tables,
            // so the table step is skipped.
            return Run(gnh, dictPara, null, ref dictRun);
        }

        /// <summary>
        /// 医保运算
        /// </summary>
        /// <param name="gnh">功能号</param>
        /// <param name="dictPara">文本类型实参</param>
        /// <param name="dtParas">表类型实参</param>
        /// <param name="dictRun">输出参数字典，结果为字段名|列名|列名|列名</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool Run(string gnh, Dictionary<string, string> dictPara, DataTable[] dtParas, ref Dictionary<string, object> dictRun)
        {
            // Without a valid handle nothing is sent or logged, and the method returns false
            // without showing a message.
            if (_handler > 0)
            {
                // Collects the function number, inputs and outputs. The finally block writes it to
                // the log on success, on failure and on exception.
                StringBuilder sbStringBuilder = new StringBuilder();
                sbStringBuilder.AppendLine("【输入】：" + gnh);
                try
                {
                    byte[] buf = new byte[1024];
                    // begin opens a new call on the handle. Credentials are put first, then the
                    // caller's scalar parameters in dictionary order.
                    InterfacClass.begin(_handler);
                    InterfacClass.putPara(_handler, "usr", _usr);
                    InterfacClass.putPara(_handler, "pwd", _pwd);
                    foreach (KeyValuePair<string, string> kv in dictPara)
                    {
                        InterfacClass.putPara(_handler, kv.Key, kv.Value);
                        sbStringBuilder.AppendLine(kv.Key + ":" + kv.Value);
                    }

                    #region 输入参数
                    // Tables are pushed after the scalar parameters and before process. Each table
                    // is also added to a DataSet only so it can be written as XML into the log,
                    // and that Add throws if the table already belongs to another DataSet.
                    if (dtParas != null)
                    {
                        DataSet ds = new DataSet();
                        //七步法6.
                        foreach (DataTable dt in dtParas)
                        {
                            SjjSet(dt);
                            ds.Tables.Add(dt);
                        }
                        StringWriter writer = new StringWriter();
                        XmlTextWriter xtw = new XmlTextWriter(writer);
                        ds.WriteXml(xtw);
                        sbStringBuilder.AppendLine(writer.ToString());
                    }
                    #endregion

                    sbStringBuilder.Append("【输出】");
                    //七步法7.
                    bool b = InterfacClass.process(_handler, gnh);
                    InterfacClass.getErrMsg(_handler, buf);
                    string s = IpublicClass.ByteToString(buf);
                    if (b && s.ToUpper() == "OK")
                    {
                        #region 获取输出参数
                        // Even after an engine-level OK, a false flag shows the engine's cause and
                        // leads to return false below.
                        if (IsFlag())
                        {
                            sbStringBuilder.AppendLine("：OK");
                            if (dictRun != null)
                            {
                                //七步法9.
                                string[] keyarray = new string[dictRun.Count];
                                dictRun.Keys.CopyTo(keyarray, 0);
                                foreach (string key in keyarray)
                                {
                                    // A key ending in "list", in any case, is treated as a result
                                    // set. Its current value must be a non-null pipe-separated
                                    // column spec, which is replaced by the DataTable from SjjGet.
                                    // Any other key gets the engine's scalar value as a string,
                                    // and its initial value is ignored. Keys shorter than four
                                    // characters are always scalars.
                                    if (key.Length >= 4 && key.Substring(key.Length - 4).ToLower() == "list")
                                    {
                                        dictRun[key] = SjjGet(key, dictRun[key].ToString());
                                    }
                                    else
                                    {
                                        dictRun[key] = GetParaByName(key);
                                    }
                                    sbStringBuilder.AppendLine(key + ":" + dictRun[key]);
                                }
                            }
                            // On this path every dictRun value is a string or a DataTable, which
                            // is why callers can call ToString on them.
                            return true;
                        }
                        #endregion
                    }
                    else
                    {
                        // When process itself failed, the fail reason replaces the error message.
                        // When process succeeded but the message was not OK, that message is the
                        // one shown.
                        buf = new byte[1024];
                        //七步法10.
                        if (!b)
                        {
                            InterfacClass.getFailReason(_handler, buf);
                            s = IpublicClass.ByteToString(buf);
                        }
                        ZnGeneral.JbMess("调用医保接口失败:\r\n" + s.Trim());
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    // The exception text is shown, the finally block logs, and execution falls
                    // through to the final return false.
                    ZnGeneral.JbMess(ex.ToString());
                }
                finally
                {
                    MyPublic.LogWrite(sbStringBuilder.ToString());
                }
            }
            return false;
        }
        #endregion

        #region 字符串转表
        /// <summary>
        /// 字符串转表
        /// </summary>
        /// <param name="strs"></param>
        /// <returns></returns>
        private DataTable StringsToDt(string strs)
        {
            // Splits on '|', trims each piece and skips empty pieces, so " a| b||c " becomes the
            // columns a, b and c. A repeated name makes Columns.Add throw. The returned table has
            // no TableName.
            DataTable dt = new DataTable();
            string[] s = strs.Split('|');
            foreach (string item in s)
            {
                string t = item.Trim();
                if (!string.IsNullOrEmpty(t))
                {
                    dt.Columns.Add(t, typeof(string));
                }
            }
            return dt;
        }
        #endregion

        #region 门诊处理
        /// <summary>
        /// 根据人身份证和社保号返回登记信息
        /// </summary>
        /// <param name="aaz500">社保号</param>
        /// <param name="aac002">身份证号</param>
        /// <returns>登记信息</returns>
        public Dictionary<string, object> QueryGrxx(string aaz500, string aac002)
        {
            // Both arguments are trimmed, so neither may be null.
            Dictionary<string, string> dictPara = new Dictionary<string, string>() { 
                {"aaz500",aaz500.Trim()},
                {"aac002",aac002.Trim()}
            };
            // The eight scalar entries start as null and come back as strings. The four list
            // entries carry column specs and come back as DataTables.
            Dictionary<string, object> dictRun = new Dictionary<string, object>() { 
                {"aac002",null},
                {"aac003",null},
                {"akc023",null},
                {"aac004_mc",null},
                {"akc087",null},
                {"akb041",null},
                {"akb042",null},
                {"bke384",null},
                {"cbxzlist","aab034_mc|aae140_mc|bkc001_mc|bkc026_mc"},
                {"dylist","aae140_mc|aka037_mc|ake053"},
                {"tmdjlist","aae140_mc|aaz149|aka121|akb020|aae019|bke361|aae030|aae031"},
                {"lwdjlist","aae140_mc|aab301|aab301_mc|akb021|bke174|aae030|aae031"}
            };
            // On failure, Run has already shown the reason, and null is returned instead of a
            // partly filled dictionary.
            if (!this.Run("F04.10.01.02", dictPara, ref dictRun))
            {
                return null;
            }
            else
            {
                return dictRun;
            }
        }
        #endregion

        #region 下载药品信息
        /// <summary>
        /// 下载药品信息
        /// </summary>
        /// <param name="dt">药品数据源</param>
        public void DownYpxx(ref DataTable dt)
        {
            // The caller's table is cleared and must already have every Y/A column written below.
            // dttemp is one variable passed by ref to every StrToWbPy call in this run.
            dt.Rows.Clear();
            DataTable dttemp = null;
            int i = 1;
            int rows = 100;
            // offset starts at 1 - rows, so the first += rows gives 1, then 101, 201 and so on,
            // one page of 100 rows per call.
            int offset = 0 - rows + 1;
            while (i > 0)
            {
                offset += rows;
                Dictionary<string, string> dictPara = new Dictionary<string, string>() { 
                    {"akb020",_akb020},
                    {"aae030","20100101"},
                    {"aae031",DateTime.Now.ToString("yyyyMMdd")},
                    {"offset",offset.ToString()},
                    {"rows",rows.ToString()}
                };
                Dictionary<string, object> dictRun = new Dictionary<string, object>() { 
                    {"itemcnt",null},
                    {"bmlist","bke045|bke046|aka074|aka070|aka067|bka001|aka069|bke171|bke235|aae013|aae100|bae018"}
                };
                // A failed call sets i to 0, and continue then ends the loop at the while check.
                if (!this.Run("F04.10.01.03", dictPara, ref dictRun))
                {
                    i = 0;
                    continue;
                }
                else
                {
                    // The loop repeats only while itemcnt, as returned by the last call, is
                    // positive, and the offset advances by one page each time.
                    i = ZnGeneral.GetValueInt(dictRun["itemcnt"]);
                    ZnGeneral.JbMess(i.ToString());
                    DataTable dtMx = dictRun["bmlist"] as DataTable;
                    if (dtMx != null && dtMx.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtMx.Rows)
                        {
                            DataRow drnew = dt.NewRow();
                            // The right-hand names are the engine's bmlist columns, the left-hand
                            // ones the caller's columns. YKA003 is filled first because YKA389
                            // below is derived from it.
                            drnew["YKA002"] = dr["bke045"];//医保编码
                            drnew["YKA003"] = dr["bke046"];//医保名称
                            drnew["AKA074"] = dr["aka074"];//规格型号
                            drnew["AKA070"] = dr["aka070"];//剂型
                            drnew["YKA295"] = dr["aka067"];//单位
                            drnew["YAA027"] = dr["bka001"];//可否报销
                            drnew["YKA096"] = dr["aka069"];//零售限价
                            drnew["YKA459_JM"] = dr["bke171"];//医保限价
                            drnew["YKA601"] = dr["bke235"];//招标备案价格
                            drnew["YKA606"] = dr["aae013"];//备注
                            drnew["YKA096_TJ"] = dr["aae100"];//同级基药
                            drnew["YKA459_TJ"] = dr["bae018"];//统筹基药
                            // Stores element 0 of what StrToWbPy returns for the item name.
                            drnew["YKA389"] = ZnGeneral.StrToWbPy(ref dttemp, drnew["YKA003"].ToString())[0];
                            dt.Rows.Add(drnew);
                        }
                    }
                }
            }
        }
        #endregion

        #region 下载代码
        /// <summary>
        /// 下载代码
        /// </summary>
        /// <param name="dt">医保代码表结构</param>
        public void DownDm(ref DataTable dt)
        {
            // The caller's table is cleared first and must have the AAA100 to AAA103 columns. The
            // static _dtGZ_YBDMB cache is not touched here.
            dt.Rows.Clear();
            Dictionary<string, string> dicCode = new Dictionary<string, string>()
            {
                {"AAC004","性别"},
                {"BKC026","待遇状态"},
                {"AAE140","险种类型"},
                {"BKE174","异地类型"},
                {"BKE241","对外接口方式"},
                {"AKA065","项目等级"},
                {"BKA010","项目比例"},
                {"AKA063","医疗发票类别"},
                {"AKE003","目录类别"},
                {"AKA070","剂型编码"},
                {"AKA101","医院等级"},
                {"AKA130","医疗类别"},
                {"BKC001","人员待遇类别"},
                {"AAZ149","病种编码"},
                {"AKA028","医疗机构结算类型"}
            };

            foreach (KeyValuePair<string, string> kv in dicCode)
            {
                Dictionary<string, string> dictPara = new Dictionary<string, string>() { 
                        {"aaa100",kv.Key}
                    };
                Dictionary<string, object> dictRun = new Dictionary<string, object>() { 
                        {"datalist","aaa100|aaa101|aaa102|aaa103"}
                    };
                if (this.Run("F04.10.09.01", dictPara, ref dictRun))
                {
                    DataTable dt1 = dictRun["datalist"] as DataTable;
                    if (dt1 != null && dt1.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt1.Rows)
                        {
                            // Rows with a blank aaa101 are skipped.
                            if (!string.IsNullOrEmpty(ZnGeneral.GetValueString(dr["aaa101"]).Trim()))
                            {
                                DataRow datanew = dt.NewRow();
                                datanew["AAA100"] = dr["aaa100"];//字段代码
                                datanew["AAA101"] = dr["aaa101"];//his字段代码
                                datanew["AAA102"] = dr["aaa102"];//医保字段代码
                                datanew["AAA103"] = dr["aaa103"];//字段代码
                                dt.Rows.Add(datanew);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 医保结算
        /// <summary>
        /// 医保结算
        /// </summary>
        /// <param name="sfzh">身份证号</param>
        /// <param name="shbzh">社会保障号</param>
        /// <param name="yllb">医疗类别</param>
        /// <param name="akc069">his编码(结算操作员)</param>
        /// <param name="akc066">操作员</param>
        /// <param name="jbbm">诊断ICD编码</param>
        /// <param name="jbmc">诊断ICD名称</param>
        /// <param name="aaz149">病种编码</param>
        /// <param name="bke286">病种付费方式</param>
        /// <param name="aka028">医疗机构结算类型</param>
        /// <param name="drGrid">当前数据行</param>
        /// <param name="dtCfq">处方期内的数据</param>
        /// <returns>成功返回结果集，失败返回null</returns>
        public Dictionary<string, object> Ybjs(string sfzh, string shbzh, string yllb, string akc069, string akc066, string jbbm, string jbmc, string aaz149, string bke286, string aka028, DataRow drGrid, DataTable dtCfq)
        {
            // Each step must succeed before the next runs. The registration row must exist with a
            // non-empty PRM_AKC190, and the detail upload must return a non-empty bke297.
            // Otherwise null is returned. A registration made by MzDj stays in place if Mxsc or Sf
            // then fails.
            DataRow drGzYbmain = MzDj(sfzh, shbzh, yllb, akc069, akc066, drGrid);
            if (drGzYbmain != null && !string.IsNullOrEmpty(drGzYbmain["PRM_AKC190"].ToString().Trim()))
            {
                string bke297 = Mxsc(drGrid, dtCfq, drGzYbmain, jbbm, jbmc);
                if (!string.IsNullOrEmpty(bke297))
                {
                    Dictionary<string, object> ds = Sf(drGzYbmain, bke297, aaz149, bke286, aka028);
                    if (ds != null)
                    {
                        return ds;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 撤销医保结算
        /// </summary>
        /// <param name="mzhzyh">门诊号/住院号</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool YbjsQx(string mzhzyh)
        {
            // Settlement is cancelled before registration because Sfqx reads PRM_YKA103 from the
            // local row that MzDjqx deletes on success. The reverse order would leave Sfqx with no
            // row to read.
            if (!Sfqx(mzhzyh))
            {
                return false;

            }
            if (!MzDjqx(mzhzyh))
            {
                return false;
            }
            ZnGeneral.JbMess("取消结算成功!");
            return true;
        }
        #endregion

        #region 2.医保门诊登记
        /// <summary>
        /// 医保门诊登记
        /// </summary>
        /// <returns></returns>
        private DataRow MzDj(string sfzh, string shbzh, string yllb, string akc069, string akc066, DataRow drGrid)
        {
            // ls, the prescription number, is the key of the local registration row and the prefix
            // of the local registration number.
            string akc190 = string.Empty, ls = drGrid["CF_CFH"].ToString().Trim();
            Dictionary<string, string> dictPara = new Dictionary<string, string>();
            dictPara.Add("aac003", drGrid["CF_XM"].ToString().Trim());
            dictPara.Add("aac002", sfzh);//身份证号
            dictPara.Add("aaz500", shbzh);//社会保障号
            // Split('.')[0] keeps the text before the first dot, so "11.abc" sends "11" and a
            // value without a dot is sent whole. The same rule applies to the operator fields
            // below.
            dictPara.Add("aka130", yllb.Split('.')[0]);//医疗类别
            // The .NET format "mmssffff" is minutes, seconds and ten-thousandths of a second. For
            // prescription "C100" at 10:23:45.6789 this gives "C10023456789".
            dictPara.Add("bke050", ls + DateTime.Now.ToString("mmssffff"));//本地登记号
            dictPara.Add("akf001", MyPublic.GetKsbm(drGrid["CF_KS"].ToString().Trim()));//科室编码
            dictPara.Add("akf002", drGrid["CF_KS"].ToString().Trim());//科室名称
            dictPara.Add("akc069", akc069.Split('.')[0]);//操作员编码
            dictPara.Add("akc066", akc066.Split('.')[0]);//操作员 
            dictPara.Add("akc192", ZnGeneral.GetDateTimeToString(drGrid["CF_CFRQ"], 8));
            Dictionary<string, object> dictRun = new Dictionary<string, object>()
            {
                {"akc190",null},
                {"bke050",null},
                {"aka130",null},
                {"bkc001",null},
                {"bkc026",null},
                {"bke174",null},
                {"aab034",null},
                {"bkf009",null},
                {"baz015",null},
                {"bke283",null},
                {"akb041",null},//账户余额
                {"akb042",null},//账户年度剩余金额
            };
            if (Run("F04.07.01.01", dictPara, ref dictRun))
            {
                // The registration number returned here is required by every later step. An empty
                // value is treated as failure even though Run succeeded.
                akc190 = ZnGeneral.GetValueString(dictRun["akc190"]).Trim();//医保中心返回的登记号，结算时要使用
                if (string.IsNullOrEmpty(akc190))
                {
                    ZnGeneral.JbMess("医保登记失败:登记流水号为空!");
                    return null;
                }
                else
                {
                    // Copies the values that were sent, plus the returned registration number,
                    // into local PRM_ columns. PRM_AAC001 holds the social security number sent as
                    // aaz500. MzDjqx, Mxsc and Sfqx later read these columns back from the local
                    // row.
                    Dictionary<string, string> dicGzYbmainData = new Dictionary<string, string>()
                    {
                        {"PRM_AKC190",akc190},
                        {"PRM_YKC280",dictPara["bke050"]},
                        {"PRM_AAC003",dictPara["aac003"]},
                        {"PRM_AAC002",dictPara["aac002"]},
                        {"PRM_AAC001",dictPara["aaz500"]},
                        {"PRM_AKA130",dictPara["aka130"]},
                        {"PRM_AAB001",dictPara["akf001"]},
                        {"PRM_AAB004",dictPara["akf002"]},
                        {"PRM_HISBH",dictPara["akc069"]},
                        {"PRM_YKD519",dictPara["akc066"]},
                        {"PRM_AAE036",dictPara["akc192"]},
                        {"PRM_AAC004",drGrid["CF_XB"].ToString().Trim()}
                    };
                    // Whatever row UpGzYbmain returns becomes drGzYbmain for Mxsc and Sf, and Ybjs
                    // checks it for null and for PRM_AKC190.
                    return UpLocaData.UpGzYbmain("m", ls, dicGzYbmainData);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 撤销医保门诊登记
        /// </summary>
        /// <param name="mzhzyh">门诊号/住院号</param>
        /// <returns>成功返回true,失败返回false</returns>
        private bool MzDjqx(string mzhzyh)
        {
            // Only the first local row for the number is used. No row means no reversal call is
            // made.
            DataTable dtZy = UpLocaData.GetGzYbmainDr(mzhzyh);
            if (dtZy.Rows.Count == 0)
            {
                ZnGeneral.JbMess("当前门诊住院号还没有医保登记!");
                return false;
            }
            DataRow dr = dtZy.Rows[0];
            // Sends back exactly the identifiers MzDj stored, including its local number bke050.
            Dictionary<string, string> dictPara = new Dictionary<string, string>()
            {
                {"aac003",dr["PRM_AAC003"].ToString().Trim()},
                {"aac002",dr["PRM_AAC002"].ToString().Trim()},
                {"aaz500",dr["PRM_AAC001"].ToString().Trim()},
                {"akc190",dr["PRM_AKC190"].ToString().Trim()},//登记号
                {"bke050",dr["PRM_YKC280"].ToString().Trim()},//本地登记号
                {"aka130",dr["PRM_AKA130"].ToString().Trim()}//医疗类别
            };
            Dictionary<string, object> dictRun = new Dictionary<string, object>()
            {
                {"akc190",null},
                {"bke050",null}
            };
            if (this.Run("F04.07.01.02", dictPara, ref dictRun))
            {
                //医保登记撤销成功后删除本地医保登记信息
                UpLocaData.DelGzYbmainRow(mzhzyh);
                return true;
            }
            return false;
        }
        #endregion

        #region 3.门诊处方明细上传
        /// <summary>
        /// 门诊处方明细上传
        /// </summary>
        /// <param name="drGrid">当前行</param>
        /// <param name="dtCfq">处方期所有数据</param>
        /// <param name="drGzYbmain">当前处方医保登记信息</param>
        /// <param name="jbbm">诊断ICD编码</param>
        /// <param name="jbmc">诊断ICD名称</param>
        /// <returns></returns>
        private string Mxsc(DataRow drGrid, DataTable dtCfq, DataRow drGzYbmain, string jbbm, string jbmc)
        {
            // itemcount is the number of prescription rows, which matches the number of mxlist
            // rows built below.
            Dictionary<string, string> dictPara = new Dictionary<string, string>()
            {
                {"aac003",drGzYbmain["PRM_AAC003"].ToString().Trim()},
                {"aac002",drGzYbmain["PRM_AAC002"].ToString().Trim()},
                {"aaz500",drGzYbmain["PRM_AAC001"].ToString().Trim()},
                {"akc190",drGzYbmain["PRM_AKC190"].ToString().Trim()},//登记号
                {"bke050",drGzYbmain["PRM_YKC280"].ToString().Trim()},//本地登记号
                {"aka130",drGzYbmain["PRM_AKA130"].ToString().Trim()},//医疗类别
                {"itemcount",dtCfq.Rows.Count.ToString()}
            };

            // One diagnosis row is always sent, with bke301 and bke302 fixed at "1" and the
            // caller's ICD code and name.
            DataTable dtZd = new DataTable() { TableName = "zdlist" };
            dtZd.Columns.Add("bke301", typeof(string));
            dtZd.Columns.Add("bke302", typeof(string));
            dtZd.Columns.Add("bke087", typeof(string));
            dtZd.Columns.Add("bke088", typeof(string));
            DataRow drZd = dtZd.NewRow();
            drZd["bke301"] = "1";
            drZd["bke302"] = "1";
            drZd["bke087"] = jbbm;
            drZd["bke088"] = jbmc;
            dtZd.Rows.Add(drZd);

            DataTable dtMx = new DataTable() { TableName = "mxlist" };
            dtMx.Columns.Add("bke045", typeof(string));//医保编码
            dtMx.Columns.Add("bke046", typeof(string));//医保名称
            dtMx.Columns.Add("aka074", typeof(string));//规格型号
            dtMx.Columns.Add("aka070", typeof(string));//剂型
            dtMx.Columns.Add("aka067", typeof(string));//单位
            dtMx.Columns.Add("akc225", typeof(decimal));//单价
            dtMx.Columns.Add("akc226", typeof(decimal));//数量
            dtMx.Columns.Add("akc227", typeof(decimal));//金额
            dtMx.Columns.Add("aka071", typeof(decimal));//执行频次
            dtMx.Columns.Add("aka072", typeof(string));//药嘱剂量
            dtMx.Columns.Add("aka073", typeof(string));//药嘱单位
            dtMx.Columns.Add("akc221", typeof(string));//费用发生时间
            dtMx.Columns.Add("akc229", typeof(decimal));//责任医师比例
            dtMx.Columns.Add("bkc116", typeof(string));//医院科室编码
            dtMx.Columns.Add("bkc115", typeof(string));//医师所属科室名称
            dtMx.Columns.Add("bkc006", typeof(string));//医师编码
            dtMx.Columns.Add("bkc007", typeof(string));//医师姓名
            foreach (DataRow dr in dtCfq.Rows)
            {
                DataRow drnew = dtMx.NewRow();
                drnew["bke045"] = dr["YPMC"];//医保编码
                drnew["bke046"] = dr["XY_YM"];//医保名称
                drnew["aka074"] = dr["XY_GG"];//规格型号
                // The dosage-form name from the prescription is turned into the insurance code
                // through the AKA070 category of the shared code table.
                drnew["aka070"] = GetYbdmbm("AKA070", dr["XY_JX"].ToString());//剂型
                drnew["aka067"] = dr["XY_DW"];//单位
                drnew["akc225"] = dr["XY_SJ"];//单价
                drnew["akc226"] = dr["XY_ZJL"];//数量
                drnew["akc227"] = dr["XY_SE"];//金额
                drnew["aka071"] = dr["XY_DJL"];//执行频次
                drnew["aka072"] = dr["ZY_CS"];//药嘱剂量
                drnew["aka073"] = dr["ZY_LX"];//药嘱单位
                // The fee time, department and doctor are copied from the current grid row, so
                // every detail row carries the same values.
                drnew["akc221"] = ZnGeneral.GetDateTimeToString(drGrid["CF_CFRQ"], 8);//费用发生时间
                drnew["akc229"] = dr["XY_TS"];//责任医师比例
                drnew["bkc116"] = MyPublic.GetKsbm(drGrid["CF_KS"].ToString().Trim());//医院科室编码
                drnew["bkc115"] = drGrid["CF_KS"].ToString().Trim();//医师所属科室名称
                drnew["bkc006"] = drGrid["CF_YS"].ToString().Trim();//医师编码
                // Element 3 of the array returned by GetYsbm for the department and doctor.
                drnew["bkc007"] = MyPublic.GetYsbm(drGrid["CF_KS"].ToString().Trim(), drGrid["CF_YS"].ToString().Trim())[3];//医师姓名
                dtMx.Rows.Add(drnew);
            }

            Dictionary<string, object> dictRun = new Dictionary<string, object>()
            {
                {"bke297",null},//结算信息表唯一性流水号
                {"bke050",null}//本地登记号
            };
            // Tables are pushed in array order, diagnosis first and then details. The empty string
            // returned on failure is what Ybjs treats as failure.
            if (this.Run("F04.07.01.03", dictPara, new DataTable[] { dtZd, dtMx }, ref dictRun))
            {
                return dictRun["bke297"].ToString().Trim();
            }
            return "";
        }
        #endregion

        #region 获取医保代码表编码
        /// <summary>
        /// 根据类型名称和编码名称来返回医保代码表的相应编码
        /// </summary>
        /// <param name="lx">类型名称</param>
        /// <param name="mc">编码名称</param>
        /// <returns>医保代码表的编码</returns>
        public string GetYbdmbm(string lx, string mc)
        {
            // Loaded once, on first use by either lookup, and shared by all instances through the
            // static field. Rows of category AAZ149 are excluded, so that category cannot be
            // looked up here.
            if (_dtGZ_YBDMB == null)
            {
                _dtGZ_YBDMB = MySql.GetDataTable("*", "GZ_YBDMB", "AAA100<>'AAZ149'");
            }
            // Single quotes are removed from the name so they cannot break the Select filter text.
            // The match is on category AAA100 and name AAA103, and the code is taken from AAA102.
            DataRow[] drs = _dtGZ_YBDMB.Select(string.Format("AAA100='{0}' and AAA103='{1}'", lx.Trim(), mc.Replace("'", "").Trim()));
            if (drs.Length > 0)
            {
                return drs[0]["AAA102"].ToString().Trim();
            }
            else
            {
                // When no name matches, the code of the first row in the same category is
                // returned. The category must have at least one cached row, or indexing the empty
                // result throws.
                return _dtGZ_YBDMB.Select(string.Format("AAA100='{0}'", lx.Trim()))[0]["AAA102"].ToString().Trim();
            }
        }
        /// <summary>
        /// 根据类型名称和编码来返回医保代码表的名称
        /// </summary>
        /// <param name="lx">类型名称</param>
        /// <param name="bm">编码</param>
        /// <returns>医保代码表的名称</returns>
        public string GetYbdmmc(string lx, string bm)
        {
            if (_dtGZ_YBDMB == null)
            {
                _dtGZ_YBDMB = MySql.GetDataTable("*", "GZ_YBDMB", "AAA100<>'AAZ149'");
            }
            // The reverse of GetYbdmbm: it matches category and code AAA102 and returns the name
            // AAA103.
            DataRow[] drs = _dtGZ_YBDMB.Select(string.Format("AAA100='{0}' and AAA102='{1}'", lx.Trim(), bm.Replace("'", "").Trim()));
            if (drs.Length > 0)
            {
                return drs[0]["AAA103"].ToString().Trim();
            }
            else
            {
                // When nothing matches, the input code is returned unchanged and untrimmed.
                return bm;
            }
        }
        #endregion

        #region 7.门诊处方结算上传
        /// <summary>
        /// 门诊处方结算上传
        /// </summary>
        /// <param name="drGzYbmain">当前处方医保登记信息</param>
        /// <param name="bke297">明细唯一流水号</param>
        /// <param name="aaz149">病种编码</param>
        /// <param name="bke286">病种付费方式</param>
        /// <param name="aka028">医疗机构结算类型</param>
        /// <returns></returns>
        private Dictionary<string, object> Sf(DataRow drGzYbmain, string bke297, string aaz149, string bke286, string aka028)
        {
            // bke298 follows the same scheme as MzDj's local number but uses the row's ZY_ZYH, for
            // example ZY_ZYH "Z9" at 10:23:45.6789 gives "Z923456789". bke284 and bke078 are sent
            // empty, and aae001 is the current year.
            Dictionary<string, string> dictPara = new Dictionary<string, string>()
            {
                {"aac003",drGzYbmain["PRM_AAC003"].ToString().Trim()},
                {"aac002",drGzYbmain["PRM_AAC002"].ToString().Trim()},
                {"aaz500",drGzYbmain["PRM_AAC001"].ToString().Trim()},
                {"akc190",drGzYbmain["PRM_AKC190"].ToString().Trim()},//登记号
                {"aka130",drGzYbmain["PRM_AKA130"].ToString().Trim()},
                {"bke298",drGzYbmain["ZY_ZYH"] + DateTime.Now.ToString("mmssffff")},//结算本地流水号
                {"aaz149",aaz149.Split('.')[0]},//病种编码
                {"bke284","" },//付费机制ID
                {"bke286",bke286.Split('.')[0]},//付费机制编码
                {"akc194",ZnGeneral.GetDateTimeToString(DateTime.Now,14)},
                {"bke078",""},
                {"aka028",aka028.Split('.')[0]},
                {"aae001",DateTime.Now.ToString("yyyy")},//年度
            };
            // A single cflist row carries the bke297 returned by the detail upload, which ties
            // this settlement to those details.
            DataTable dtcf = new DataTable() { TableName = "cflist" };
            dtcf.Columns.Add("bke297");
            DataRow drcf = dtcf.NewRow();
            drcf["bke297"] = bke297;
            dtcf.Rows.Add(drcf);
            Dictionary<string, object> dictRun = new Dictionary<string, object>()
            {
                {"aae072",null},
                {"bke298",null},
                {"aaz149",null},
                {"bkc001",null},
                {"bkc026",null},
                {"bke174",null},
                {"akc227",null},
                {"aka151",null},
                {"bkc040",null},
                {"bkc041",null},
                {"bkc102",null},
                {"aka150",null},
                {"bkc171",null},
                {"bkc014",null},
                {"aae011",null},
                {"akc087",null},
                {"invoice_jj",null},
                {"invoice_xj",null},
                {"invoice_zh",null},
                {"fplist","aka063|akc227|bkc008|bkc009|bkc010|bkc011"}
            };
            if (this.Run("F04.07.01.04", dictPara, new DataTable[] { dtcf }, ref dictRun))
            {
                // aae072 is the settlement id that Sfqx later sends to cancel and that QueryDz
                // uses to match local rows. An empty value is treated as failure.
                string sjbs = ZnGeneral.GetValueString(dictRun["aae072"]).Trim();
                if (string.IsNullOrEmpty(sjbs))
                {
                    ZnGeneral.JbMess("医保登记失败:登记流水号为空!");
                    return null;
                }
                else
                {
                    // All scalar outputs are strings after Run, so ToString is safe here. NUMS is
                    // normalised through GetValueInt.
                    Dictionary<string, string> dicGzYbmainData = new Dictionary<string, string>()
                    {
                        {"PRM_YKA103",dictRun["aae072"].ToString()},//医保返回的结算票据唯一性id-结算撤销时使用
                        {"PRM_YKC281",dictRun["bke298"].ToString()},//医院结算本地唯一id
                        {"PRM_YAB003",dictRun["aaz149"].ToString()},//病种编码
                        {"PRM_AKC021",dictRun["bkc001"].ToString()},//人员类别
                        {"PRM_YKC120",dictRun["bkc026"].ToString()},//人员待遇状态
                        {"PRM_YAB139",dictRun["bke174"].ToString()},//异地类型
                        {"PRM_YKA055",dictRun["akc227"].ToString()},//总金额
                        {"PRM_YKA058",dictRun["aka151"].ToString()},//医保支付金额
                        {"PRM_YKA056",dictRun["bkc040"].ToString()},//个人账户支付金额
                        {"PRM_YKA057",dictRun["bkc041"].ToString()},//个人现金支付金额
                        {"PRM_YKA248",dictRun["bkc102"].ToString()},//大额医疗补助支出
                        {"NUMS",ZnGeneral.GetValueInt(dictRun["aka150"]).ToString()},//发票处方份数
                        {"PRM_YKA110",dictRun["bkc171"].ToString()},//农合减免金额
                        {"PRM_AAC006",dictRun["bkc014"].ToString()},//结算日期
                        {"PRM_AAE011",dictRun["aae011"].ToString()},//经办人
                        {"PRM_AKC087",dictRun["akc087"].ToString()},//账户余额
                        {"PRM_001",dictRun["invoice_jj"].ToString()},
                        {"PRM_002",dictRun["invoice_xj"].ToString()},
                        {"PRM_003",dictRun["invoice_zh"].ToString()}
                    };
                    // The settlement results are written to the local row identified by the ZY_ZYH
                    // of the row MzDj returned, and the full dictRun, including the fplist table,
                    // goes back to the caller.
                    UpLocaData.UpGzYbmain("m", drGzYbmain["ZY_ZYH"].ToString(), dicGzYbmainData);
                    return dictRun;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 医保门诊/住院结算撤销
        /// </summary>
        /// <param name="mzhzyh">门诊号/住院号</param>
        /// <returns>成功返回true,失败返回false</returns>
        private bool Sfqx(string mzhzyh)
        {
            // Needs the local row written by MzDj and completed by Sf. aaz501 is sent empty. The
            // row is left in place, because MzDjqx removes it next.
            DataTable dtZy = UpLocaData.GetGzYbmainDr(mzhzyh);
            if (dtZy.Rows.Count == 0)
            {
                ZnGeneral.JbMess("当前门诊住院号还没有医保登记!");
                return false;
            }
            DataRow dr = dtZy.Rows[0];
            Dictionary<string, string> dictPara = new Dictionary<string, string>()
            {
                {"aac003",dr["PRM_AAC003"].ToString().Trim()},
                {"aac002",dr["PRM_AAC002"].ToString().Trim()},
                {"aaz501",""},//结算ID
                {"aaz500",dr["PRM_AAC001"].ToString().Trim()},//社会保障号
                {"aka130",dr["PRM_AKA130"].ToString().Trim()},//医疗类别
                {"akc190",dr["PRM_AKC190"].ToString().Trim()},//门诊登记记录ID-医保登记时返回的登记id
                {"aae072",dr["PRM_YKA103"].ToString().Trim()},//结算流水验证id-医院结算成功时返回的结算ID
                {"bke050",dr["PRM_YKC280"].ToString().Trim()}//医院本地流水验证id-医保登记时返回的登记本地记录
            };
            Dictionary<string, object> dictRun = new Dictionary<string, object>()
            {
                {"aae072",null},
                {"bke050",null}
            };
            if (this.Run("F04.07.01.05", dictPara, ref dictRun))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 门诊对账
        /// <summary>
        /// 门诊对账
        /// </summary>
        /// <param name="dtime1">开始时间</param>
        /// <param name="dtime2">结束时间</param>
        /// <param name="yllb">医疗类别</param>
        /// <param name="dtmx">对账数据结构</param>
        public Dictionary<string, object> QueryDz(DateTime dtime1, DateTime dtime2, string yllb, ref DataTable dtmx)
        {
            // The caller's table is cleared and must hold every PRM_ column set below plus ZY_ZYH
            // and NUMS. bke354 is always "Y".
            dtmx.Rows.Clear();
            Dictionary<string, string> dictPara = new Dictionary<string, string>()
            {
                {"akb020",_akb020},
                {"aae030",ZnGeneral.GetDateTimeToString(dtime1,8)},
                {"aae031",ZnGeneral.GetDateTimeToString(dtime2,8)},
                {"bke354","Y"},
                {"aka130",yllb.Split('.')[0]}
            };
            Dictionary<string, object> dictRun = new Dictionary<string, object>()
            {
                {"aaa198",null},
                {"aaa199",null},
                {"akb065",null},
                {"akb067",null},
                {"akb081",null},
                {"akb066",null},
                {"akb068",null},
                {"bke213",null},
                {"bke352",null},
                {"bke353",null},
                {"dzlist","aka130|akc190|aae072|akc227|bke355|bkc040|bkc041|bkc052|bke356|bke357|bae009"}
            };
            if (!this.Run("F04.07.03.01", dictPara, ref dictRun))
            {
                return null;
            }

            // Local settlements whose PRM_AAC006, the settlement date stored by Sf, falls within
            // the same range are compared as strings in the table filter.
            DataTable dtGZ_YBMAIN = MySql.GetDataTable("*", "GZ_YBMAIN", string.Format("PRM_AAC006>='{0}' AND PRM_AAC006<='{1}'", ZnGeneral.GetDateTimeToString(dtime1, 8), ZnGeneral.GetDateTimeToString(dtime2, 8)));
            DataTable dt = dictRun["dzlist"] as DataTable;
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    DataRow drnew = dtmx.NewRow();
                    drnew["PRM_AKC190"] = dr["akc190"];//医保登记号
                    drnew["PRM_YKA103"] = dr["aae072"];//结算id
                    drnew["PRM_AKA130"] = dr["aka130"];//医疗类别
                    drnew["PRM_YKA055"] = dr["akc227"];//总金额
                    drnew["PRM_YKA056"] = dr["bkc040"];//个人账户支出
                    drnew["PRM_YKA057"] = dr["bkc041"];//个人自付支出
                    drnew["PRM_YKA248"] = dr["bke355"];//大额医疗补助支出
                    drnew["PRM_004"] = dr["bkc052"];//伤残补助
                    drnew["PRM_005"] = dr["bke356"];//基金支付
                    drnew["PRM_006"] = dr["bke357"];//单位支付
                    drnew["PRM_AKC023"] = dr["bae009"];//费用结算业务数据档案编码
                    // A server row is matched to a local row only when both the registration
                    // number and the settlement id agree. Rows without a match are still added,
                    // with only the server-side columns filled.
                    var temp = dtGZ_YBMAIN.Select(string.Format("PRM_AKC190='{0}' AND PRM_YKA103='{1}'", dr["akc190"], dr["aae072"]));
                    if (temp.Length > 0)
                    {
                        drnew["ZY_ZYH"] = temp[0]["ZY_ZYH"];
                        drnew["PRM_AAC001"] = temp[0]["PRM_AAC001"];
                        drnew["PRM_HISBH"] = temp[0]["PRM_HISBH"];
                        drnew["PRM_YKD519"] = temp[0]["PRM_YKD519"];
                        drnew["PRM_YAB003"] = temp[0]["PRM_YAB003"];
                        drnew["PRM_AAC003"] = temp[0]["PRM_AAC003"];
                        drnew["PRM_AAC004"] = temp[0]["PRM_AAC004"];
                        drnew["PRM_AAC002"] = temp[0]["PRM_AAC002"];
                        drnew["PRM_AAB001"] = temp[0]["PRM_AAB001"];
                        drnew["PRM_AAB004"] = temp[0]["PRM_AAB004"];
                        drnew["PRM_AAC006"] = temp[0]["PRM_AAC006"];
                        drnew["PRM_AAE011"] = temp[0]["PRM_AAE011"];
                        drnew["PRM_AAE036"] = temp[0]["PRM_AAE036"];
                        drnew["PRM_YKA058"] = temp[0]["PRM_YKA058"];//医保支付金额
                        drnew["PRM_AKC087"] = temp[0]["PRM_AKC087"];//账户余额
                        drnew["PRM_001"] = temp[0]["PRM_001"];
                        drnew["PRM_002"] = temp[0]["PRM_002"];
                        drnew["PRM_003"] = temp[0]["PRM_003"];
                        drnew["PRM_AKC021"] = temp[0]["PRM_AKC021"];
                        drnew["PRM_YKC120"] = temp[0]["PRM_YKC120"];
                        drnew["PRM_YAB139"] = temp[0]["PRM_YAB139"];
                        drnew["PRM_YKC280"] = temp[0]["PRM_YKC280"];
                        drnew["PRM_YKC281"] = temp[0]["PRM_YKC281"];
                        drnew["NUMS"] = temp[0]["NUMS"];
                        drnew["PRM_YKA110"] = temp[0]["PRM_YKA110"];//农合减免金额
                    }
                    dtmx.Rows.Add(drnew);
                }
            }
            // Returns the scalar totals and the dzlist table. null means the server call failed,
            // and dtmx is then left empty.
            return dictRun;
        }
        #endregion

        #region 查询医保处方明细
        /// <summary>
        /// 查询医保处方明细
        /// </summary>
        /// <param name="drv">当前数据行</param>
        public void QueryFymx(DataRowView drv)
        {
            // Uses the registration number, settlement id and medical category stored on the
            // selected row.
            Dictionary<string, string> dictPara = new Dictionary<string, string>() { 
                {"akc190",drv["PRM_AKC190"].ToString().Trim()},
                {"aae072",drv["PRM_YKA103"].ToString().Trim()},
                {"aka130",drv["PRM_AKA130"].ToString().Trim()}
            };
            Dictionary<string, object> dictRun = new Dictionary<string, object>()
            {
                {"aae072",null},
                {"akc190",null},
                {"zdlist","bke301|bke302|bke087|bke088"},
                {"mxlist","aaz213|bke045|bke046|aka063|aka065|bka001|bke235|bka010|aka074|aka070|aka067|akc225|bke171|akc226|akc227|aka071|aka072|aka073|akc221|akc229|bkc006|bkc007|bke050"}
            };
            if (!this.Run("F04.10.02.07", dictPara, ref dictRun))
            {
                return;
            }
            // Nothing is shown when the call fails or returns no detail rows. Some requested
            // columns, such as aaz213 and bke050, are not copied into the display table.
            DataTable dtMx = dictRun["mxlist"] as DataTable;
            if (dtMx != null && dtMx.Rows.Count > 0)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("医保编码", typeof(string));
                dt.Columns.Add("项目名称", typeof(string));
                dt.Columns.Add("剂型", typeof(string));
                dt.Columns.Add("单位", typeof(string));
                dt.Columns.Add("单价", typeof(string));
                dt.Columns.Add("数量", typeof(string));
                dt.Columns.Add("金额", typeof(string));
                dt.Columns.Add("发票类别", typeof(string));
                dt.Columns.Add("项目等级", typeof(string));
                dt.Columns.Add("是否医保", typeof(string));
                dt.Columns.Add("项目比例", typeof(string));
                dt.Columns.Add("规格型号", typeof(string));
                dt.Columns.Add("医保限价", typeof(string));
                dt.Columns.Add("医生姓名", typeof(string));
                dt.Columns.Add("处方日期", typeof(string));
                foreach (DataRow dr in dtMx.Rows)
                {
                    DataRow drnew = dt.NewRow();
                    drnew["医保编码"] = dr["bke045"];//医保编码
                    drnew["项目名称"] = dr["bke046"];//医保名称
                    drnew["规格型号"] = dr["aka074"];//规格型号
                    drnew["剂型"] = dr["aka070"];//剂型
                    drnew["单位"] = dr["aka067"];//单位
                    drnew["单价"] = dr["akc225"];//单价
                    drnew["数量"] = dr["akc226"];//数量
                    drnew["金额"] = dr["akc227"];//金额
                    drnew["发票类别"] = dr["aka063"];//发票类别
                    drnew["项目等级"] = dr["aka065"];//项目等级
                    drnew["是否医保"] = dr["bka001"];//是否医保
                    drnew["项目比例"] = dr["bka010"];//项目比例
                    drnew["医保限价"] = dr["bke171"];//医保限价
                    drnew["医生姓名"] = dr["bkc007"];//医生姓名
                    drnew["处方日期"] = dr["akc221"];//处方日期
                    dt.Rows.Add(drnew);
                }
                // Shows the table in an 800 by 600 grid, titled with the row's registration
                // number, name and sex.
                ZnGeneral.GridShow(dt, 800, 600, "", "单据明细：" + drv["PRM_AKC190"] + "　" + drv["PRM_AAC003"] + "　" + drv["PRM_AAC004"]);
            }
        }
        #endregion

        /// <summary>
        /// 读医保卡号
        /// </summary>
        /// <returns>卡号</returns>
        public string ReadCar()
        {
            // The password bytes come from a fixed string in the default encoding and are passed
            // to both the open and the read call. A return value of 0 means success for each
            // device call.
            byte[] bpassword = System.Text.Encoding.Default.GetBytes("3500");
            byte[] warnmsg = new byte[1024], errmsg = new byte[1024];
            if (InterfacClass.ykt_opendevice(12, 9, 2, bpassword, warnmsg, errmsg) == 0)
            {
                byte[] cardno = new byte[1024], officeno = new byte[1024];
                if (InterfacClass.SSSE_GetYKTCardno(bpassword, cardno, officeno, warnmsg, errmsg) == 0)
                {
                    InterfacClass.ykt_closedevice(warnmsg, errmsg);
                    // The officeno buffer is returned, not cardno, after the device is closed.
                    return IpublicClass.ByteToString(officeno);
                }
                else
                {
                    // After a failed read, the error is shown and the device is still closed. A
                    // failure to close shows its own error.
                    errorts(warnmsg, errmsg);
                    if (InterfacClass.ykt_closedevice(warnmsg, errmsg) != 0)
                    {
                        errorts(warnmsg, errmsg);
                    }
                }
            }
            else
            {
                // When the device did not open, no close is attempted, and the empty string below
                // is returned.
                errorts(warnmsg, errmsg);
            }
            return "";
        }

        /// <summary>
        /// 取警告提示和异常说明
        /// </summary>
        /// <param name="warnmsg"></param>
        /// <param name="errmsg"></param>
        private void errorts(byte[] warnmsg, byte[] errmsg)
        {
            // Only the error buffer is converted and shown, and only when it holds text.
            string str = IpublicClass.ByteToString(errmsg);
            if (!string.IsNullOrEmpty(str))
            {
                ZnGeneral.JbMess(str);
            }
        }
    }
}
