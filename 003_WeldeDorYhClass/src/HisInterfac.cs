/*
 * Wraps a medical-insurance transaction interface for the hospital system. Each business method
 * builds an XML "input" document from a Hashtable of parameters, and optionally from a DataTable
 * written as dataset/row elements. It passes that document with a transaction code to
 * YhInterfac.Icall, then turns the reply's output node into a DataRow or DataTable, or reads a
 * result file into a table. Operator, hospital and region codes are read lazily from ZnIgdjm.ini,
 * and the GZ_YBDMB code table is loaded from the database and cached for code translation and
 * payment-type lists. Transactions 21, 22, 41, 42 and 48 call, then Iconfirm, then Icancel when
 * confirmation fails, and change local records through UpLocaData only after a confirmation. Fee
 * details are uploaded in batches of 50 through ZymxSc, GetMxScb and GetYb31.
 */
using Ipublic.Iclass;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using WeldeDor.YhModel;
using ZnCommon.ZnClass;
using ZnCommon.MyDataConnection;
namespace WeldeDor.YhClass
{
    public class HisInterfac
    {
        /// <summary>
        /// Single helper shared by every method here, both for building request XML and for parsing
        /// reply XML and download files.
        /// </summary>
        readonly XmlClass _xmlclass = new XmlClass();

        #region  --  变量声明  --

        #region 变量声明

        /// <summary>
        /// Backing fields for the lazily read properties below. A null or empty value makes the
        /// matching getter read its source again, so assigning an empty string restores the INI or
        /// database value on the next read.
        /// </summary>
        private string czybm;

        private string czyxm;

        private string hisbh;

        private string akb020;

        private string yab003;

        /// <summary>
        /// Cached copy of the GZ_YBDMB code table, filled on first use by _dtGZ_YBDMB and shared by
        /// UpDm and GetZffs.
        /// </summary>
        private DataTable dtGZ_YBDMB;


        /// <summary>
        /// Path of the result file that file-based transactions are parsed from; see _downFile for
        /// its default.
        /// </summary>
        private string downFile;


        #endregion

        #region 属性

        /// <summary>
        /// 入参
        /// </summary>
        public XmlElement _xmlRootInput
        {
            get
            {
                // The getter calls CreateXmlDocument on every access and stores nothing here. A
                // method that adds parameters therefore keeps the returned node in a local and
                // builds on that one node, instead of reading this property twice.
                return _xmlclass.CreateXmlDocument("GBK", "input");
            }
        }

        /// <summary>
        /// 入参
        /// </summary>
        public XmlDocument _xmlDoc
        {
            get
            {
                // Goes through _xmlRootInput, so the document comes from a new root call and
                // carries no parameters. It is used for transactions that send an empty input,
                // such as 02, 04, 05, 52 and 57.
                return _xmlRootInput.OwnerDocument;
            }
        }

        /// <summary>
        /// 操作员编码
        /// </summary>
        public string _czybm
        {
            get
            {
                if (string.IsNullOrEmpty(czybm))
                {
                    // Read from the INI only when the field is still null or empty. If the INI
                    // entry is empty too, every later get reads the file again.
                    czybm = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czybm", "");
                }
                return czybm;
            }
            set
            {
                czybm = value;
            }
        }


        /// <summary>
        /// 操作员姓名
        /// </summary>
        public string _czyxm
        {
            get
            {
                if (string.IsNullOrEmpty(czyxm))
                {
                    czyxm = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czyxm", "");
                }
                return czyxm;
            }
            set
            {
                czyxm = value;
            }
        }



   
        /// <summary>
        /// 医院编码
        /// </summary>
        public string _hisbh
        {
            get
            {
                if (string.IsNullOrEmpty(hisbh))
                {
                    // Reads key prm_hisbh; the other two institution codes below follow the same
                    // lazy pattern with keys prm_akb020 and prm_yab003.
                    hisbh = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "prm_hisbh", "");
                }
                return hisbh;
            }
            set
            {
                hisbh = value;
            }
        }

        /// <summary>
        /// 机构编码
        /// </summary>
        public string _akb020
        {
            get
            {
                if (string.IsNullOrEmpty(akb020))
                {
                    akb020 = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "prm_akb020", "");
                }
                return akb020;
            }
            set
            {
                akb020 = value;
            }
        }

        /// <summary>
        /// 统筹区编码
        /// </summary>
        public string _yab003
        {
            get
            {
                if (string.IsNullOrEmpty(yab003))
                {
                    yab003 = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "prm_yab003", "");
                }
                return yab003;
            }
            set
            {
                yab003 = value;
            }
        }


        /// <summary>
        /// 读入GZ_YBDMB
        /// </summary>
        /// <returns></returns>
        public DataTable _dtGZ_YBDMB
        {
            get
            {
                // An empty table counts as not loaded, so a GZ_YBDMB table with no rows is queried
                // again on every access.
                if (dtGZ_YBDMB == null || dtGZ_YBDMB.Rows.Count == 0)
                {
                    // Loads every row. Only the columns aaa100, aaa102 and aaa103 are read in this
                    // class, by UpDm and GetZffs.
                    dtGZ_YBDMB = RunSqlCommon.GetDataTableSql("SELECT * FROM GZ_YBDMB", null, "", true);   
                }
                return dtGZ_YBDMB;
            }
            set
            {
                dtGZ_YBDMB = value;
            }
        }




        /// <summary>
        /// 下载文件路径
        /// </summary>
        public string _downFile
        {
            get
            {
                if (string.IsNullOrEmpty(downFile))
                {
                    // Defaults to YpItems.txt in the application's startup folder when no other
                    // path has been assigned.
                    downFile = Application.StartupPath + "\\YpItems.txt";
                }
                return downFile;
            }
            set
            {
                downFile = value;
            }
        }
        #endregion
        #endregion

        #region  --  共用方法  --
        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="jybh">交易编号</param>
        private bool RunYhi(string jybh)
        {
            // Sends an input with no parameters and reports only whether Icall succeeded; the
            // reply XML is discarded.
            YhScall scallModel = new YhScall(jybh, _xmlDoc.OuterXml);
            return YhInterfac.Icall(ref scallModel);
        }

        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="jybh">交易编号</param>
        /// <param name="drOut">返回结果集</param>
        private void RunYhi(string jybh, out DataRow drOut)
        {
            // Assigned first so the out value is null whenever Icall fails; callers test drOut for
            // null instead of a return value.
            drOut = null;
            YhScall scallModel = new YhScall(jybh, _xmlDoc.OuterXml);
            bool tempB = YhInterfac.Icall(ref scallModel);
            if (tempB)
            {
                // The reply's output node becomes one row, so a single-record reply is expected
                // here.
                drOut = _xmlclass.GetXmlToDr(scallModel.astr_jysc_xml, "output");
            }
        }


        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="jybh">交易编号</param>
        /// <param name="hs">传入参数</param>
        public bool RunYhi(string jybh, Hashtable hs)
        {
            // Held in a local because each read of _xmlRootInput goes through CreateXmlDocument
            // again; the parameters must land on the same root whose document is sent.
            XmlNode tempInput = _xmlRootInput;
            // Adds the Hashtable entries as children under the input root before serialising.
            _xmlclass.NewXmlNode(ref tempInput, hs);
            XmlDocument doc = tempInput.OwnerDocument;
            // A root with no owner document cannot be serialised, and the call reports false
            // without contacting the interface.
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                return YhInterfac.Icall(ref scallModel);
            }
            return false;
        }

        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="jybh">交易编号</param>
        /// <param name="hs">传入参数</param>
        /// <param name="drOut">返回结果集</param>
        public bool RunYhi(string jybh, Hashtable hs, out DataRow drOut)
        {
            drOut = null;
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hs);
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    // Only on success is the output node parsed into a row; on failure drOut stays
                    // null and false is returned.
                    drOut = _xmlclass.GetXmlToDr(scallModel.astr_jysc_xml, "output");
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="jybh">交易编号</param>
        /// <param name="hs">传入参数</param>
        /// <param name="dtrOut">返回结果集</param>
        public bool RunYhi(string jybh, Hashtable hs, out DataTable dtrOut)
        {
            dtrOut = null;
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hs);
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    // The double slashes select row elements at any depth under output and
                    // sqldata, giving one table row per row element.
                    dtrOut = _xmlclass.GetXmlToDt(scallModel.astr_jysc_xml, "output//sqldata//row");
                    return true;
                }
            }
            return false;
        }
        #endregion


        #region RunYBI


        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="hsValue">传入参数</param>
        /// <param name="fiels">获取字段名</param>
        /// <param name="pyFile">转拼音字段名</param>
        /// <param name="jybh">交易编号</param>
        /// <param name="dt">返回结果集</param>
        public void RunYhi(Hashtable hsValue, string[] fiels, string[] pyFile, string jybh, ref DataTable dt)
        {
            //指定文件存在 则删除
            if (File.Exists(_downFile))
            {
                // Removing the old file first means a file left by an earlier trade cannot be read
                // as this trade's result.
                File.Delete(_downFile);
            }
            if (RunYhi(jybh, hsValue))
            {
                // Parsed only after a successful call; on failure the caller's dt is left exactly
                // as it was passed in.
                _xmlclass.FileToDatatable(_downFile, fiels, pyFile, ref dt);
            }
        }

        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="hsValue">传入参数</param>
        /// <param name="fiels">获取字段名</param>
        /// <param name="jybh">交易编号</param>
        public DataTable RunYhi(Hashtable hsValue, string[] fiels,  string jybh)
        {
            //指定文件存在 则删除
            if (File.Exists(_downFile))
            {
                File.Delete(_downFile);
            }
            if  (RunYhi(jybh, hsValue))
            {
                // Returns the parsed file on success and null when the call fails, so callers must
                // test the result for null.
                return _xmlclass.FileToDatatable(_downFile, fiels);
            }
            return null;
        }



        #endregion

        #region  --  医保自定义调用交易  --

        /// <summary>
        /// 调用
        /// </summary>
        /// <param name="hs">传入参数</param>
        /// <param name="dt">传入集合</param>
        /// <param name="jybh">交易编号</param>
        public bool RunYhi(Hashtable hs, DataTable dt, string jybh)
        {
            //传入参数入参
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hs);
            // Creates a dataset element under the input root; the rows of dt are then written
            // beneath it, one row element per DataRow.
            XmlNode xmlDataset = _xmlclass.NewXmlNode(ref tempInput, "dataset");
            _xmlclass.NewXmlNode(ref xmlDataset, dt, "row");
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    // Success depends on Icall alone; no reply data is parsed and no confirmation
                    // is made.
                    return true;
                }
            }
            return false;
        }
        #endregion


        #region UpDm


        /// <summary>
        /// 转医保对码
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public void UpDm(ref DataRow dr)
        {
            // Translates every column of the row in place, using GZ_YBDMB as the lookup from raw
            // codes to display values.
            foreach (DataColumn col in dr.Table.Columns)
            {
                // The code category is the column name upper-cased with every "PRM_" removed, and
                // the cell value is the code. For example, column prm_aac004 holding "1" looks up
                // aaa100='AAC004' and aaa102='1'.
                DataRow[] drDm = _dtGZ_YBDMB.Select(string.Format("aaa100='{0}' and aaa102='{1}'", col.ColumnName.ToUpper().Replace("PRM_", ""), dr[col.ColumnName]));
                if (drDm.Length > 0)
                {
                    // Only the first match is used, and its aaa103 text, trimmed, replaces the
                    // cell; a column with no match keeps its raw value.
                    dr[col.ColumnName] = drDm[0]["aaa103"].GetValueString().Trim();
                }
            }
        }

        /// <summary>
        /// 转医保对码
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public void UpDm(ref DataTable dt)
        {
            // Applies the single-row translation to each row of the table in turn.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                UpDm(ref dr);
            }
        }


        #endregion


        #region  --  医保业务方法  --

        /// <summary>
        /// 修改操作员密码
        /// </summary>
        /// <param name="jybh">密码修改类型：02</param>
        public void GetYb02(string jybh = "02")
        {
            // Sends an empty input, and the success message appears only when Icall reports
            // success.
            if (RunYhi(jybh))
            {
                "密码修改成功!".JbMess(1);
            }
        }


        /// <summary>
        /// 读取医保IC卡
        /// </summary>
        /// <param name="frm">窗体 可以为空 空返回不显示界面.</param>
        /// <param name="hsSr">参数，有需要的传入 如果没有传入参数则从IC卡中获取</param>
        /// <param name="jybh">交易编号</param>
        public DataRow GetYb03(Form frm, Hashtable hsSr = null, string jybh = "03")
        {
            DataRow drOut;
            // Without parameters the card transaction is sent with an empty input; with parameters
            // they become the input children.
            if (hsSr == null)
            {
                RunYhi(jybh, out drOut);
            }
            else
            {
                RunYhi(jybh, hsSr, out drOut);
            }
            // Codes are translated only when both a row and a form are present, so a call with a
            // null form returns the untranslated row.
            if (drOut != null&&frm != null)
            {
                UpDm(ref drOut);
                // The row reaches the dialog through Tag. The form is shown modally and then
                // disposed, so the caller cannot show the same instance again.
                frm.Tag = drOut;
                frm.ShowDialog();
                frm.Dispose();
            }
            return drOut;
        }

        /// <summary>
        /// 查询个人累计信息
        /// </summary>
        /// <param name="hs">参数，有需要的传入 如果没有传入参数则从IC卡中获取</param>
        /// <param name="jybh">交易编号</param>
        public DataRow GetYb03a(Hashtable hs, string jybh = "03a")
        {
            DataRow drOut;
            RunYhi(jybh, hs, out drOut);
            if (drOut != null)
            {
                "查询个人累计成功!".JbMess(1);
            }
            return drOut;
        }


        /// <summary>
        /// 查询个人门诊特殊疾病登记信息
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="aac001Name">个人编码字段名称</param>
        /// <param name="hsSr">参数，有需要的传入 如果没有传入参数则从IC卡中获取</param>
        /// <param name="jybh">交易编号</param>
        /// <returns></returns>

        public DataRow GetYb03b(Form frm, string aac001Name, Hashtable hsSr = null, string jybh = "03b")
        {
            // Reads the card through GetYb03 with its default code 03, then forwards only the
            // personal-code column to transaction 03b. The row must contain the aac001Name column,
            // and a blank value stops the method with null before the second call.
            DataRow drOut = GetYb03(frm, hsSr);
            if (drOut != null && !string.IsNullOrEmpty(drOut[aac001Name].ToString().Trim()))
            {
                Hashtable hs = new Hashtable { { aac001Name, drOut[aac001Name].ToString().Trim() } };
                DataRow drOut2;
                // drOut2 stays null when the 03b call fails, and that null is what the caller
                // receives.
                RunYhi(jybh, hs, out drOut2);
                if (drOut2 != null)
                {
                    "查询个人门诊特殊疾病登记成功!".JbMess(1);
                }
                return drOut2;
            }
            return null;
        }
        /// <summary>
        /// 获取定点机构信息
        /// </summary>
        /// <param name="jybh">交易类型 04</param>
        public DataRow GetYb04(string jybh = "04")
        {
            DataRow drOut;
            RunYhi(jybh, out drOut);
            if (drOut != null)
            {
                "获取定点机构信息成功!".JbMess(1);
            }
            return drOut;
        }

        /// <summary>
        /// 获取定点机构开通支付类别
        /// </summary>
        /// <param name="jybh">交易类型 05</param>
        public DataRow GetYb05(string jybh = "05")
        {
            DataRow drOut;
            RunYhi(jybh, out drOut);
            if (drOut != null)
            {
                "获取定点机构开通支付类别!".JbMess(1);
            }
            return drOut;
        }


        /// <summary>
        /// 门诊人员照片同步（91）
        /// </summary>
        /// <param name="hsValue">传入参数</param>
        /// <param name="fiels">获取字段名</param>
        /// <param name="pyFile">转拼音字段名</param>
        /// <param name="jybh">交易编号</param>
        /// <param name="dt">返回结果集</param>
        public void GetYb91(Hashtable hsValue, string[] fiels, string[] pyFile, ref DataTable dt, string jybh = "91")
        {
            RunYhi(hsValue, fiels, pyFile, jybh, ref dt);
        }

        /// <summary>
        /// 门诊挂号信息查询
        /// </summary>
        /// <param name="hsValue">传入参数</param>
        /// <param name="fiels">获取字段名</param>
        /// <param name="pyFile">转拼音字段名</param>
        /// <param name="jybh">交易编号</param>
        /// <param name="dt">返回结果集</param>
        public void GetYb61(Hashtable hsValue, string[] fiels, string[] pyFile, ref DataTable dt, string jybh = "61")
        {
            RunYhi(hsValue, fiels, pyFile, jybh, ref dt);
        }

        /// <summary>
        /// 打印信息标识符获取交易57
        /// </summary>
        /// <param name="dt">返回结果集</param>
        /// <param name="jybh">交易编号</param>
        public void GetYb57(ref DataTable dt, string jybh = "57")
        {
            // Sends an empty input and, on success, copies the reply rows into the caller's table.
            YhScall scallModel = new YhScall(jybh, _xmlDoc.OuterXml);
            if (YhInterfac.Icall(ref scallModel))
            {
                DataTable dtOut = _xmlclass.GetXmlToDt(scallModel.astr_jysc_xml, "output/sqldata/row");
                // Existing rows are cleared but the schema is kept; reply columns that dt does not
                // define are ignored, and dt columns absent from the reply stay at their defaults.
                dt.Rows.Clear();  
                foreach (DataRow drout in dtOut.Rows)
                {
                    DataRow drIn = dt.NewRow();
                    foreach (DataColumn col in dtOut.Columns)
                    {
                        if (dt.Columns.Contains(col.ColumnName))
                        {
                            drIn[col.ColumnName] = drout[col.ColumnName];
                        }
                    }
                    dt.Rows.Add(drIn);
                }
            }
        }


        /// <summary>
        /// 获取医保日期（52）
        /// </summary>
        /// <param name="fiel"></param>
        /// <param name="jybh"></param>
        /// <returns></returns>
        public string GetYb52(string fiel, string jybh = "52")
        {
            // Fallback value: the local current time, formatted by the same GetDateTimeToString
            // call as the reply date, is returned if the call fails or brings back no rows.
            string strYwrq = DateTime.Now.GetDateTimeToString(19);
            YhScall scallModel = new YhScall(jybh, _xmlDoc.OuterXml);
            if (YhInterfac.Icall(ref scallModel))
            {
                DataTable dtOut = _xmlclass.GetXmlToDt(scallModel.astr_jysc_xml, "output/sqldata/row");
                if (dtOut != null && dtOut.Rows.Count > 0)
                {
                    // The first reply row supplies the date, read from the column named by fiel.
                    strYwrq = dtOut.Rows[0][fiel].GetValueDateTime().GetDateTimeToString(19);
                }
            }
            return strYwrq;
        }

        /// <summary>
        /// 处方明细信息登记
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="dtYpxx"></param>
        /// <param name="jybh"></param>
        public bool GetYb81(Hashtable hs, DataTable dtYpxx, string jybh = "81")
        {
            // Registration of prescription details uses the parameter-plus-dataset overload, so
            // each row of dtYpxx is sent as one row element.
            return (RunYhi(hs, dtYpxx, jybh));
        }


        /// <summary>
        /// 处方明细信息查询
        /// </summary>
        /// <param name="hsValue">传入参数</param>
        /// <param name="fiels">获取字段名</param>
        /// <param name="jybh">交易编号</param>
        /// <param name="dt">返回结果集</param>
        public void GetYb82(Hashtable hsValue, string[] fiels, ref DataTable dt, string jybh = "82")
        {
            RunYhi(hsValue, fiels, null, jybh, ref dt);
        }

        /// <summary>
        /// 处方信息登记
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="dtYpxx"></param>
        /// <param name="jybh"></param>
        public bool GetYb83(Hashtable hs, DataTable dtYpxx, string jybh = "83")
        {
            return (RunYhi(hs, dtYpxx, jybh));
        }

        /// <summary>
        /// 处方信息作废
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="dt"></param>
        /// <param name="jybh"></param>
        public bool GetYb84(Hashtable hs, DataTable dt, string jybh = "84")
        {
            return (RunYhi(hs, dt, jybh));
        }

        /// <summary>
        /// 门诊挂号登记(85)
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="jybh"></param>
        public bool GetYb85(Hashtable hs, string jybh = "85")
        {
            // Plain parameter call; no reply is parsed and no confirmation step follows.
            return (RunYhi(jybh, hs));
        }

        
        /// <summary>
        /// 挂号费退费登记  （87）
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="jybh"></param>
        public bool GetYb87(Hashtable hs, string jybh = "87")
        {
            return (RunYhi(jybh, hs));
        }
    
        /// <summary>
        /// 打印问诊单（交易A19）
        /// </summary>
        /// <param name="fiel">打印字段名称</param>
        /// <param name="jybh">交易编号</param>
        public void GetYbA19(string fiel, string jybh = "A19")
        {
            // The current operator code is sent under the key named by fiel, read lazily from the
            // INI through _czybm.
            Hashtable hsValue = new Hashtable { { fiel, _czybm } };
            RunYhi(jybh, hsValue);
        }

        /// <summary>
        /// 取打印收费票据信息（交易A20）
        /// </summary>
        /// <param name="fiel">打印字段名称</param>
        /// <param name="jybh">交易编号</param>
        public void GetYbA20(string fiel, string jybh = "A20")
        {
            Hashtable hsValue = new Hashtable { { fiel, _czybm } };
            RunYhi(jybh, hsValue);
        }



        /// <summary>
        /// 住院登记(交易21)
        /// </summary>
        /// <param name="zyh"></param>
        /// <param name="hsFiel">来源医院参数字段对应</param>
        /// <param name="hsValue">传入参数</param>
        /// <param name="drGrid">传入参数</param>
        /// <param name="jybh">交易编号</param>
        public DataRow GetYb21(string zyh, Hashtable hsFiel, Hashtable hsValue, ref DataRow drGrid, string jybh = "21")
        {
            // Exceptions from the call, the confirmation or the local update are caught and shown,
            // and the method then returns null.
            try
            {
                //入参
                XmlNode tempInput = _xmlRootInput;
                _xmlclass.NewXmlNode(ref tempInput, hsValue);
                XmlDocument doc = tempInput.OwnerDocument;
                if (doc != null)
                {
                    YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                    // Unlike GetYb23, this registration is confirmed before any local data
                    // changes.
                    if (YhInterfac.Icall(ref scallModel))
                    {

                        if (scallModel != null)
                        {
                            // Confirmation uses the serial and check fields returned in
                            // scallModel; only after it succeeds are the reply parsed and the
                            // local record written with type "z".
                            if (YhInterfac.Iconfirm(scallModel.astr_jylsh, scallModel.astr_jyyzm))
                            {
                                DataRow drout = _xmlclass.GetXmlToDr(scallModel.astr_jysc_xml, "output");
                                UpLocaData.UpGzYbmain("z", zyh, hsFiel, hsValue, drout, ref drGrid);
                                "住院办理成功!".JbMess(1);
                                return drout;
                            }
                            // A failed confirmation cancels the trade by its serial, so the
                            // insurer side does not keep an unconfirmed admission.
                            YhInterfac.Icancel(scallModel.astr_jylsh);
                            "住院办理失败!".JbMess();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                (jybh + "_住院办理失败!\r\n" + ex.Message).JbMess();
            }
            // Reached when the call fails, the confirmation fails or an exception is caught.
            return null;
        }

        /// <summary>
        /// 住院登记(交易23)
        /// </summary>
        /// <param name="zyh"></param>
        /// <param name="hsFiel">来源医院参数字段对应</param>
        /// <param name="hsValue">传入参数</param>
        /// <param name="drGrid">传入参数</param>
        /// <param name="jybh">交易编号</param>
        public DataRow GetYb23(string zyh, Hashtable hsFiel, Hashtable hsValue, ref DataRow drGrid, string jybh = "23")
        {
            DataRow drOut;
            // The modification is not confirmed; the local record is updated as soon as a reply
            // row comes back.
            RunYhi(jybh, hsValue, out drOut);
            if (drOut != null)
            {
                UpLocaData.UpGzYbmain("z", zyh, hsFiel, hsValue, drOut, ref drGrid);
                "入院修改成功!".JbMess(1);
            }
            return drOut;
        }

        /// <summary>
        /// 住院登记回退
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="drGrid">传入参数</param>
        /// <param name="jybh"></param>
        public bool GetYb22(Hashtable hs, ref DataRow drGrid, string jybh = "22")
        {
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hs);
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    if (scallModel != null)
                    {
                        // The local record is removed only after confirmation. drGrid must be
                        // non-null and carry ZY_ZYH and PRM_AKC190, since both are accessed
                        // unconditionally.
                        if (YhInterfac.Iconfirm(scallModel.astr_jylsh, scallModel.astr_jyyzm))
                        {
                            UpLocaData.DelGzYbmainRow(drGrid["ZY_ZYH"].ToString());
                            drGrid["PRM_AKC190"] = "";
                            "住院办理回退成功!".JbMess();
                            return true;
                        }
                        // On a failed confirmation the trade is cancelled and drGrid is left
                        // unchanged.
                        YhInterfac.Icancel(scallModel.astr_jylsh);
                        "住院办理回退不成功，请重试!".JbMess();
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// 出院登记(交易25)
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="jybh"></param>
        public void GetYb25(Hashtable hs, string jybh = "25")
        {
            if (RunYhi(jybh, hs))
            {
                "出院办理成功!".JbMess();
            }
        }

        /// <summary>
        /// 出院登记回退(交易26)
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="jybh"></param>
        public void GetYb26(Hashtable hs, string jybh = "26")
        {
            if (RunYhi(jybh, hs))
            {
                "出院回退成功!".JbMess();
            }
        }


        /// <summary>
        /// 住院费用明细登记（31）分批登记，每50记录调用一次
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="dtCfq"></param>
        /// <param name="hj"></param>
        /// <param name="drGrid"></param>
        /// <param name="jybh"></param>
        public DataTable GetYb31(Hashtable hs, DataTable dtCfq, decimal hj, ref DataRow drGrid, string jybh = "31")
        {
            // The input is the hs parameters plus one row element per row of dtCfq under a dataset
            // element.
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hs);
            XmlNode xmlDataset = _xmlclass.NewXmlNode(ref tempInput, "dataset");
            _xmlclass.NewXmlNode(ref xmlDataset, dtCfq, "row");
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    // The local record receives this batch's row count and the total hj. ZymxSc
                    // passes the sum over all detail rows, not just this batch.
                    UpLocaData.UpGzYbmain(ref drGrid, dtCfq.Rows.Count, hj);
                    // The reply holds one row per uploaded item; ZymxSc reads its message column
                    // to mark failed items.
                    DataTable dtout = _xmlclass.GetXmlToDt(scallModel.astr_jysc_xml, "output//sqldata//row");
                    return dtout;
                }
            }
            return null;
        }

        /// <summary>
        /// 住院费用明细删除
        /// </summary> 
        /// <param name="hs"></param>
        /// <param name="drGrid"></param>
        /// <param name="jybh"></param>
        public void GetYb33(Hashtable hs, ref DataRow drGrid, string jybh = "33")
        {
            if (RunYhi(jybh, hs))
            {
                // After a successful delete, the local count and amount are reset to zero.
                UpLocaData.UpGzYbmain(ref drGrid, 0,0);
                "住院费用明细删除成功!".JbMess();
            }
        }



        /// <summary>
        /// 住院预结算
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="ybName">医保要相加的字段</param>
        /// <param name="je">his传入金额合计</param>
        /// <param name="jybh"></param>
        public DataRow GetYb43(Hashtable hs, string ybName, decimal je, string jybh = "43")
        {
            DataRow drOut;
            RunYhi(jybh, hs, out drOut);
            if (drOut != null)
            {
                decimal dBxje;
                // Reimbursement is the sum of the reply columns named in ybName, and self-pay is
                // je minus that sum. For example, je 1000 with columns worth 300 and 200 gives
                // reimbursement 500 and self-pay 500.
                JsBxje(ybName, out dBxje, drOut);
                (@"住院预结算成功!" + $"\r\n\r\n费用总额：{je}" + $"\r\n\r\n报销金额：{dBxje}" + $"\r\n\r\n自付金额：{je - dBxje}").JbMess();
            }
            return drOut;
        }

        /// <summary>
        /// 住院结算
        /// </summary>
        /// <param name="zyh"></param>
        /// <param name="hsFiel">来源医院参数字段对应</param>
        /// <param name="hsValue">传入参数</param>
        /// <param name="ybName">医保要相加的字段</param>
        /// <param name="dBxje">返回报销金额</param>
        /// <param name="drGrid">住院结算时传入</param>
        /// <param name="jybh"></param>
        public DataRow GetYb41(string zyh, Hashtable hsFiel, Hashtable hsValue, string ybName, out decimal dBxje, ref DataRow drGrid, string jybh = "41")
        {
            // Both outputs start empty, so any failure path returns null with dBxje at 0.
            DataRow drOut = null;
            dBxje = 0;
            //入参
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hsValue);
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    // The reply row is parsed before confirmation. If confirmation fails, the trade
                    // is cancelled and null is returned with dBxje left at 0.
                    drOut = _xmlclass.GetXmlToDr(scallModel.astr_jysc_xml, "output");
                    if (drOut != null)
                    {
                        if (YhInterfac.Iconfirm(scallModel.astr_jylsh, scallModel.astr_jyyzm))
                        {
                            JsBxje(ybName, out dBxje, drOut);
                            // hsFiel must contain the key prm_yka055. Its value names the reply
                            // column whose amount is written, with the reimbursement, to the local
                            // inpatient record.
                            UpLocaData.UpZyFzxxb(drGrid, drOut[hsFiel["prm_yka055"].ToString()].GetValueDecimal(), dBxje, "");
                            // Written with type "z" after the amount update; the caller's drGrid
                            // row is passed by reference to UpGzYbmain.
                            UpLocaData.UpGzYbmain("z", zyh, hsFiel, hsValue, drOut, ref drGrid);
                            "住院结算成功!".JbMess(1);
                            return drOut;
                        }
                        YhInterfac.Icancel(scallModel.astr_jylsh);
                        "住院结算不成功，请重试!".JbMess();
                        drOut = null;
                    }
                }
            }
            return drOut;
        }

        /// <summary>
        /// 住院结算回退
        /// </summary>
        /// <param name="mz">Z:结算 M：补结算</param>
        /// <param name="mzhzyh">门诊号和住院号</param>
        /// <param name="hssr"></param>
        /// <param name="drGrid"></param>
        /// <param name="jybh"></param>
        public bool GetYb42(string mz, string mzhzyh, Hashtable hssr, ref DataRow drGrid, string jybh = "42")
        {
            //入参
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hssr);
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    if (scallModel != null)
                    {
                        if (YhInterfac.Iconfirm(scallModel.astr_jylsh, scallModel.astr_jyyzm))
                        {
                            // The comparison ignores case, so "Z" and "z" both take the inpatient
                            // branch. Any other value only shows the outpatient refund message.
                            if (mz.ToLower() == "z")
                            {
                                if (drGrid != null)
                                {
                                    // Clears the settlement amounts, remark and settlement number
                                    // shown in the caller's grid row. The null check means the
                                    // grid is optional for this branch.
                                    drGrid["GZZFY"] = 0;
                                    drGrid["fhbzje"] = 0;
                                    drGrid["cf_ybjz"] = 0;
                                    drGrid["BZ"] = "";
                                    drGrid["PRM_YKA103"] = "";
                                }
                                // Resets the inpatient record's amounts to zero, keyed by the
                                // number passed in mzhzyh.
                                UpLocaData.UpZyFzxxb(mzhzyh, 0, 0, "");
                            }
                            else
                            {
                                "请在HIS系统中做门诊退费处理!".JbMess();
                            }
                            // Runs for both branches once confirmation succeeds, so the local
                            // insurance record is updated even for outpatient reversals.
                            UpLocaData.UpGzYbmain(mzhzyh, ref drGrid);
                            "住院结算回退成功!".JbMess();
                            return true;
                        }
                        YhInterfac.Icancel(scallModel.astr_jylsh);
                        "住院结算回退不成功，请重试!".JbMess();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 费用明细冲红
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="jybh"></param>
        public void GetYb44(Hashtable hs, string jybh = "44")
        {
            // The success of the reversal is not reported to the caller or the user.
            RunYhi(jybh, hs);
        }

        /// <summary>
        /// 补偿结算
        /// </summary>
        /// <param name="mz">M：住院补贴</param>
        /// <param name="mzh">住院号</param>
        /// <param name="hsFiel">来源医院参数字段对应</param>
        /// <param name="hsValue">传入参数</param>
        /// <param name="dtCfq">处方集合</param>
        /// <param name="ybName">医保要相加的字段</param>
        /// <param name="dBxje">返回报销金额</param>
        /// <param name="jybh"></param>
        public DataRow GetYb48(string mz, string mzh, Hashtable hsFiel, Hashtable hsValue, DataTable dtCfq, string ybName, out decimal dBxje, string jybh = "48")
        {
            // Starts as null with dBxje 0; on a confirmed trade drOut keeps the parsed reply row
            // and is returned.
            DataRow drOut = null;
            dBxje = 0;
            //入参
            XmlNode tempInput = _xmlRootInput;
            _xmlclass.NewXmlNode(ref tempInput, hsValue);
            XmlNode xmlDataset = _xmlclass.NewXmlNode(ref tempInput, "dataset");
            _xmlclass.NewXmlNode(ref xmlDataset, dtCfq, "row");
            XmlDocument doc = tempInput.OwnerDocument;
            if (doc != null)
            {
                YhScall scallModel = new YhScall(jybh, doc.OuterXml);
                if (YhInterfac.Icall(ref scallModel))
                {
                    drOut = _xmlclass.GetXmlToDr(scallModel.astr_jysc_xml, "output");
                    if (drOut != null)
                    {
                        // As in settlement, a failed confirmation cancels the trade and returns null.
                        // dBxje stays 0 on failure.
                        if (YhInterfac.Iconfirm(scallModel.astr_jylsh, scallModel.astr_jyyzm))
                        {
                            JsBxje(ybName, out dBxje, drOut);
                            DataRow dr = null;
                            // Written with type "m" and a null grid row, so no grid is updated for
                            // this settlement.
                            UpLocaData.UpGzYbmain("m", mzh, hsFiel, hsValue, drOut, ref dr);
                            "门诊结算成功!".JbMess(1);
                        }
                        else
                        {
                            YhInterfac.Icancel(scallModel.astr_jylsh);
                            "补偿结算不成功，请重试!".JbMess();
                            drOut = null;
                        }
                    }
                }
            }
            return drOut;
        }

        /// <summary>
        /// 合计报销金额
        /// </summary>
        /// <param name="ybName"></param>
        /// <param name="dBxje"></param>
        /// <param name="drRun"></param>
        private static void JsBxje(string ybName, out decimal dBxje, DataRow drRun)
        {
            // Spaces are removed and the text is split on '+'. For example, "a + b" sums columns a
            // and b of the reply row.
            dBxje = 0;
            string[] Zhsjz1 = ybName.Replace(" ", "").Split('+');
            foreach (string str in Zhsjz1)
            {
                // Each name must exist in drRun; an empty ybName produces one empty name, which
                // does not match a column.
                dBxje += drRun[str].GetValueDecimal();
            }
        }

        /// <summary>
        /// 处方明细查询46
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="fiels"></param>
        /// <param name="jybh"></param>
        public DataTable GetYb46(Hashtable hsValue, string[] fiels, string jybh = "46")
        {
            // File-based query: the download file is deleted, the call is made and the file is
            // parsed into the listed fields, or null is returned on failure.
            return RunYhi(hsValue, fiels, jybh);
        }



        /// <summary>
        /// 住院业务取消登记QA23
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh"></param>
        /// <returns></returns>
        public DataTable GetYbQ23A(Hashtable hsValue, string[] fiels,string jybh = "Q23A")
        {
            return RunYhi(hsValue, fiels, jybh);
        }

        /// <summary>
        /// 床位费结算信息查询
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh">CW01</param>
        public DataRow GetYb71(Hashtable hsValue, string jybh = "71")
        {
            DataRow dr;
            // Returns the single reply row, or null when the call fails.
            RunYhi(jybh, hsValue, out dr);
            return dr;

        }
        /// <summary>
        /// 床位年龄更新标志更新
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh">CW02</param>
        public void GetYb72(Hashtable hsValue, string jybh = "72")
        {
            RunYhi(jybh, hsValue);
        }

        /// <summary>
        /// 床位年龄修改。
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh">CW03</param>
        public DataRow GetYb73(Hashtable hsValue, string jybh = "73")
        {
            DataRow dr;
            RunYhi(jybh, hsValue, out dr);
            return dr;
        }

        /// <summary>
        /// CW04	床位年龄分段申报查询
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh"></param>
        /// <returns></returns>
        public DataTable GetYb74(Hashtable hsValue, string jybh = "74")
        {
            DataTable dt;
            // Rows come from output//sqldata//row; the table is null when the call fails.
            RunYhi(jybh, hsValue, out dt);
            return dt;
        }

        /// <summary>
        /// 床位年龄分段作废
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh">CW05</param>
        public void GetYb75(Hashtable hsValue, string jybh = "75")
        {
            RunYhi(jybh, hsValue);

        }


     



        /// <summary>
        /// 耗材使用查询
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh">QQ99A</param>
        public DataTable GetYbQ99A(Hashtable hsValue,string[] fiels, string jybh = "Q99A")
        {
            return RunYhi(hsValue, fiels, jybh);
        }

        /// <summary>
        /// 门诊统筹外治疗登记
        /// </summary>
        /// <param name="hsValue"></param>
        /// <param name="jybh">QQ99B</param>
        public DataTable GetYbQ99B(Hashtable hsValue,string[] fiels, string jybh = "Q99B")
        {
            return RunYhi(hsValue, fiels, jybh);
        }
        #endregion

        /// <summary>
        /// 中心帐明细上传
        /// </summary>
        /// <param name="dtSc">生成的临时集合</param>
        /// <param name="hssr">传入参数</param>
        /// <param name="hsMxCfq">处方队字段对应</param>
        /// <param name="dtCfq">处方对</param>
        /// <param name="runLsh">处方对中流水号字段名称</param>
        /// <param name="drGrid"></param>
        public void ZymxSc(DataTable dtSc, Hashtable hssr, Hashtable hsMxCfq, DataTable dtCfq, string runLsh, ref DataRow drGrid)
        {
            // The progress bar is advanced once per batch and set to 100 after the last batch.
            MyProgressBar mypb = new MyProgressBar();

            // Batch size for the details upload.
            int rowMax = 50;

           

            // Number of batches, rounded up. For example, 120 detail rows gives 120/50 = 2.4,
            // which becomes 3 batches of 50, 50 and 20; zero rows gives no batches and the success
            // message.
            int iMax = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(dtCfq.Rows.Count) / rowMax));
            int startRow = 0;
            int iError = 0;
            //分50条读取集合上传
            for (int i = 0; i < iMax; i++)
            {
                //获取分批数据明细
                startRow = GetMxScb(ref dtSc, hsMxCfq, dtCfq, drGrid, rowMax, startRow);
                // GetMxScb refills dtSc with the next batch and returns the next start index. Each
                // batch is sent through GetYb31 with the XY_SE total of all rows in dtCfq, so
                // dtCfq must have XY_SE, ID and MESS columns.
                DataTable tempDt = GetYb31(hssr, dtSc, dtCfq.Compute("sum(XY_SE)","").GetValueDecimal(), ref drGrid);
                if (tempDt != null && tempDt.Rows.Count > 0)
                {
                    foreach (DataRow dr in tempDt.Rows)
                    {
                        // Each reply row is matched back to its detail row by ID, using the reply
                        // column named by runLsh; the value is placed in the filter without
                        // quotes.
                        DataRow[] drRun = dtCfq.Select($"ID={dr[runLsh]}");
                        if (drRun.Length > 0)
                        {
                            string mess = dr["message"].GetValueString().Trim();
                            if (!string.IsNullOrEmpty(mess))
                            {
                                // A non-empty reply message is stored on the matching detail row
                                // and counted. A batch whose call fails returns null and adds
                                // nothing to iError.
                                drRun[0]["MESS"] = mess;
                                iError++;
                            }
                        }
                    }
                }
                // Uses the batch index before it is incremented. With 3 batches this shows 0, 33
                // and 66, and the line after the loop sets 100.
                mypb.PtValue((int)(Convert.ToDecimal(i) / Convert.ToDecimal(iMax) * 100));
            }
            mypb.PtValue(100);
            // iError counts reply rows that carried a message, and it decides which closing
            // message is shown.
            if (iError == 0)
            {
                "住院费用明细上传成功！".JbMess();
            }
            else
            {
                $"{iError}条数据上传错误!".JbMess();
            }
        }

        /// <summary>
        /// 获取处方对的分批记录
        /// </summary>
        /// <param name="dtSc"></param>
        /// <param name="hsMxCfq"></param>
        /// <param name="dtCfq"></param>
        /// <param name="drGrid"></param>
        /// <param name="k"></param>
        /// <param name="startRow"></param>
        /// <returns></returns>
        public int GetMxScb(ref DataTable dtSc, Hashtable hsMxCfq, DataTable dtCfq, DataRow drGrid, decimal k, int startRow)
        {
            // The batch table is emptied first, so it holds only the rows of this batch.
            dtSc.Rows.Clear();

            // Loops k times whatever the row count. startRow always advances by k, so with 120
            // rows and startRow 100, rows 100 to 119 are copied and 150 is returned.
            for (int i = 0; i < k; i++)
            {
                if (startRow < dtCfq.Rows.Count)
                {
                    DataRow drCfq = dtCfq.Rows[startRow];
                    DataRow dr = dtSc.NewRow();
                    foreach (DictionaryEntry de in hsMxCfq)
                    {
                        // Each mapping value is either a constant or "source|column". A value with
                        // more than one '|' uses only its first two parts.
                        string[] value = de.Value.ToString().Split('|');
                        if(value.Length<2)
                        {
                            // A value with no '|' is written to the column as a literal constant.
                            dr[de.Key.ToString()] = value[0];
                        }
                        else
                        {
                            // "cfq" copies from the current detail row and "grid" from drGrid. Any
                            // other prefix leaves the target column at its default.
                            switch (value[0])
                            {
                                case "cfq":
                                    dr[de.Key.ToString()] = drCfq[value[1]];
                                    break;
                                case "grid":
                                    dr[de.Key.ToString()] = drGrid[value[1]];
                                    break;
                            }
                        }
                    }
                    dtSc.Rows.Add(dr);
                }
                startRow++;
            }
            // The next index to read; the caller passes it back in for the following batch.
            return startRow;
        }

     
        /// <summary>
        /// 取本地支付方式
        /// </summary>
        /// <param name="mz"></param>
        /// <param name="combo"></param>
        public void GetZffs(string mz, ComboBox combo)
        {
            // Takes the AKA130 entries of the cached code table as the candidate payment types.
            DataRow[] dr = _dtGZ_YBDMB.Select("aaa100='AKA130'");
            combo.Items.Clear();
            foreach (DataRow t in dr)
            {
                // Keeps entries whose aaa103 text contains mz. An empty mz matches every entry,
                // because IndexOf of an empty string returns 0.
                if (t["aaa103"].ToString().IndexOf(mz) != -1)
                    combo.Items.Add(t["aaa102"].ToString().Trim() + "." + t["aaa103"].ToString().Trim());
            }
            // Selects the first listed item so the combo box never starts blank when at least one
            // type matched.
            if (combo.Items.Count > 0)
                combo.Text = combo.GetItemText(combo.Items[0]);
        }
    }
}
