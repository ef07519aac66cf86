/*
 * Connects the hospital system to a remote insurance web service. Each public method reads the
 * connection settings for a category label from ZnIgdjm.ini and puts the credentials into a
 * parameter dictionary. It adds the call's own fields, sends the dictionary by HttpGet to the base
 * URL plus an endpoint name, and turns the JSON reply into a model, a list or a DataTable.
 * Returned tables have their cells Base64-decoded and their columns renamed to display labels
 * before they go back to the caller. Results that carry a status flag become a bool, and failures
 * are shown in a message box. The only shared state is the static czyxm cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Newtonsoft.Json;
using ZnCommon.ZnClass;
using ZnybInhGuiZhou.MyFrm;
using ZnybInhGuiZhou.Model;

using System.Collections;


namespace ZnybInhGuiZhou.MyClass
{
    public class GzXnhClass
    {
        #region IniGlobal2
        /// <summary>
        /// Maps the category label to the prefix of the ini keys. "黔合" and "农合" share the prefix
        /// "Xnh". An unknown label gives an empty prefix, so the getters then read the bare keys
        /// "WebService", "UserName" and so on. For example, "异地农合" gives "Ynh", and GetStrUrl then
        /// reads the key "YnhWebService".
        /// </summary>
        private static string GetNhlb(string strLb)
        {
            string _strLb = string.Empty;
            switch (strLb)
            {
                case "百合":
                    _strLb = "bnh";
                    break;
                case "黔合":
                    _strLb = "Xnh";
                    break;
                case "农合":
                    _strLb = "Xnh";
                    break;
                case "异地农合":
                    _strLb = "Ynh";
                    break;

            }
            return _strLb;
        }
        public static string GetStrUrl(string strLb)
        {
            // The trailing slashes are removed and one slash is added back, so a base ending in
            // "//" or in no slash both end in exactly one "/". An endpoint name can then be
            // appended directly. A missing key yields just "/".
            string strUrl = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", GetNhlb(strLb) + "WebService", "").TrimEnd(new char[] { '/' });
            strUrl = strUrl + "/";
            return strUrl;
        }

        /// <summary>
        /// This getter and the three below read the ini file on every call with no caching. They
        /// share the key prefix from GetNhlb, so a change to that mapping moves all four settings
        /// together.
        /// </summary>
        public static string GetUserName(string strLb)
        {
            return ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", GetNhlb(strLb) + "UserName", "");
        }

        public static string GetUserPwd(string strLb)
        {
            return ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", GetNhlb(strLb) + "UserPwd", "");
        }

        public static string GetCcenterNo(string strLb)
        {
            return ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", GetNhlb(strLb) + "CenterNo", "");
        }

        public static string GetHospCode(string strLb)
        {
            return ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", GetNhlb(strLb) + "HospCode", "");
        }
        /// <summary>
        /// A static cache of the operator name, shared by every caller in the process.
        /// </summary>
        private static string czyxm;
        /// <summary>
        /// 操作员姓名
        /// </summary>
        public static string _czyxm
        {
            get
            {
                // The ini file is read only while the cache is null or empty. An empty ini value
                // is therefore read again on every access.
                if (string.IsNullOrEmpty(czyxm))
                {
                    czyxm = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czyxm", "");
                }
                return czyxm;
            }
            set
            {
                // Setting null or an empty string makes the next get fall back to the ini value.
                czyxm = value;
            }

        }
        /// <summary>
        /// Used by most endpoints. It gives the three credentials from GetSysDict3 plus hospCode,
        /// in a fresh dictionary that the caller may extend.
        /// </summary>
        private static Dictionary<string, string> GetSysDict4(string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict3(strLb);
            dictPrar.Add("hospCode", GetHospCode(strLb));
            return dictPrar;
        }
        private static Dictionary<string, string> GetSysDict3(string strLb)
        {
            // A new dictionary is built on each call, so keys added by one request never leak into
            // another.
            Dictionary<string, string> dictPrar = new Dictionary<string, string>
            {
                { "userName", GetUserName(strLb)},
                { "userPwd", GetUserPwd(strLb)},
                { "centerNo", GetCcenterNo(strLb)}
            };
            return dictPrar;
        }
        /// <summary>
        /// Merges caller-supplied fields into the credential set. The credential keys are inserted
        /// first. Dictionary.Add throws ArgumentException if the caller's dictionary already holds
        /// userName, userPwd, centerNo or hospCode.
        /// </summary>
        private static Dictionary<string, string> GetSysDict4(Dictionary<string, string> dict, string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            foreach (KeyValuePair<string, string> pair in dict)
            {
                dictPrar.Add(pair.Key, pair.Value);
            }
            return dictPrar;
        }

        #region 执行SQL并判断成功与否
        /// <summary>
        /// Gives true only when the reply parsed and sign is exactly "1". Any other sign shows the
        /// sign and reason to the user and gives false. A null model, meaning the reply did not
        /// parse, gives false with no message.
        /// </summary>
        private static bool RunMessAge(runModel model)
        {
            bool boolRun = false;
            if (model != null)
            {
                if (model.sign == "1")
                {
                    boolRun = true;
                }
                else
                {
                    ZnGeneral.JbMess(string.Format("操作标志：{0}\r\n\r\n结果说明：{1}", model.sign, model.reason));
                }
            }
            return boolRun;
        }

        #endregion

        /// <summary>
        /// Decodes every cell of every row in place through ResTfulApiClass.Base64ToString. DBNull
        /// cells are passed as their empty ToString text. Columns must accept a string value,
        /// because each decoded string is written back into the same column by name.
        /// </summary>
        private static void DtBase64ToString(ref DataTable dtNew)
        {
            for (int i = 0; i < dtNew.Rows.Count; i++)
            {
                DataRow drNew = dtNew.Rows[i];
                foreach (DataColumn dc in dtNew.Columns)
                {
                    drNew[dc.ColumnName] = ResTfulApiClass.Base64ToString(drNew[dc.ColumnName].ToString());
                }
            }
        }

        /// <summary>
        /// Renames only the columns that exist, so mapping keys missing from the reply are skipped
        /// silently. Hashtable order is not defined. If a new name matches another existing column,
        /// the DataColumn rename throws DuplicateNameException.
        /// </summary>
        private static void ReplaceDtCol(ref DataTable dt, Hashtable hs)
        {
            foreach (DictionaryEntry de in hs)
            {
                if (dt.Columns.Contains(de.Key.ToString()))
                {
                    dt.Columns[de.Key.ToString()].ColumnName = de.Value.ToString();
                }
            }
        }

        #endregion

        #region 楚雄农合

        public static string GetKsbm(string strKs)
        {
            // Trimming and then doubling single quotes keeps the name inside the quoted filter
            // literal. For example, A'B is looked up as A''B.
            strKs = strKs.Trim();
            DataTable dt = ZnCommon.MyDataConnection.MySql.GetDataTable("*", "GZ_NHDICT",string.Format("LB='KS' AND  HISMC='{0}'",strKs.Replace("'", "''")));
            // A name with no dictionary row shows a message saying where the name must be added
            // and returns an empty string. Otherwise the BM of the first matching row is returned.
            if (dt.Rows.Count == 0)
            {
                ZnGeneral.JbMess(string.Format("未找到科室:{0}!\r\n请在“表Gz_NHDICT->KS->HISMC”中,添加科室名称“{0}”", strKs ));
                return "";
                
            }
            else
                return dt.Rows[0]["BM"].ToString().Trim();
        }

        /// <summary>
        /// 远程匹配信息—药品|诊疗HISMC，BM是实际的编码
        /// </summary>
        /// <param name="code">新农合编码值</param>
        /// <param name="hisCode">HIS内部代码</param>
        /// <param name="hisName">HIS药品名称</param>
        /// <param name="hisSpec">HIS药品规格</param>
        /// <param name="hisUnit">HIS药品单位</param>
        /// <param name="hisConf">HIS药品剂型</param>
        /// <param name="hisPrice">HIS药品价格</param>
        public static bool matchUpdate(string code, string hisCode, string hisName, string hisSpec, string hisUnit, string hisConf, decimal hisPrice, string strLb)
        {
            // code, hisCode, hisName, hisSpec and hisConf are trimmed and must not be null. A spec
            // or form that is blank after trimming is sent as "无". hisUnit is sent untrimmed and
            // may be empty. The price text comes from decimal.ToString under the current culture.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);

            dictPrar.Add("code", code.Trim());
            dictPrar.Add("hisCode", hisCode.Trim());
            dictPrar.Add("hisName", hisName.Trim());
            dictPrar.Add("hisSpec", string.IsNullOrEmpty(hisSpec.Trim()) ? "无" : hisSpec.Trim());
            dictPrar.Add("hisUnit", hisUnit); //单位可以为空
            dictPrar.Add("hisConf", string.IsNullOrEmpty(hisConf.Trim()) ? "无" : hisConf.Trim());
            dictPrar.Add("hisPrice", hisPrice.ToString());

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "matchUpdate", dictPrar);
            ZnybInhGuiZhou.Model.runModel model = Json.ToModel<ZnybInhGuiZhou.Model.runModel>(strJson);
            // Success is decided by RunMessAge, so a refused match has already been shown to the
            // user when false comes back.
            return RunMessAge(model);

        }

        /// <summary>
        /// 根据新农合项目编码查询his对照—根据国家医保目录匹配对照
        /// </summary>
        /// <param name="code">项目编码</param>
        /// <param name="hisCode">HIS内部代码，可选</param>
        public static void matchSeek(string code, string hisCode, string strLb)
        {
            // Returns nothing. A parsed reply shows CheckState and reason whatever their values
            // are, and a reply that does not parse shows nothing.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);

            dictPrar.Add("code", code.Trim());
            dictPrar.Add("hisCode", hisCode.Trim());

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "matchSeek", dictPrar);
            ZnIGzXnh.Model.matchSeekModel model = Json.ToModel<ZnIGzXnh.Model.matchSeekModel>(strJson);
            if (model != null)
            {
                ZnGeneral.JbMess(string.Format("操作标志：{0}\r\n\r\n结果说明：{1}", model.CheckState, model.reason));
            }

        }

        /// <summary>
        /// 疾病同步—HISMC，BM  是实际的编码
        /// </summary>
        /// <param name="dt">疾病表,要和远程一致</param>
        public static void updateDisease(ref DataTable dt, string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            // LastTime is sent as an empty string rather than a date.
            dictPrar.Add("LastTime", "");

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "updateDisease", dictPrar);


            // A null table leaves dt untouched. Otherwise the three source columns must exist,
            // because Columns[name] returns null for a missing column and setting its ColumnName
            // would throw.
            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
           dtSource.Columns["icdAllno"].ColumnName = "BM";
           dtSource.Columns["icdName"].ColumnName = "MC";
           dtSource.Columns["inputcodePy"].ColumnName = "PY";
           // Decoding runs after the renames. It works on every column whatever its name, so the
           // order only matters for the later copy into dt by MyPublic.DtToDt.
           DtBase64ToString(ref dtSource);
                ZnybInterface.MainClass.MyPublic.DtToDt(dtSource, ref dt);
            }
        }
        /// <summary>
        /// “农合项目同步接口”-白马-国标
        /// </summary>
        public static void updateLeechdom(ref DataTable dt,string strLb)
        {
            // Follows the same flow as updateDisease. All nine renamed columns must be present in
            // the reply, and the target names match the columns that the caller's dt is expected
            // to take through DtToDt.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("LastTime", "");
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "updateLeechdom", dictPrar);
           
            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                dtSource.Columns["insureId"].ColumnName = "BM";
                dtSource.Columns["name"].ColumnName = "MC";
                dtSource.Columns["spec"].ColumnName = "GG";
                dtSource.Columns["conf"].ColumnName = "JX";
                dtSource.Columns["unit"].ColumnName = "DW";
                dtSource.Columns["inputPyCode"].ColumnName = "PY";
                dtSource.Columns["projectType"].ColumnName = "ISJY";
                dtSource.Columns["ratio"].ColumnName = "BBBL";
                dtSource.Columns["price"].ColumnName = "DJXJ";
                DtBase64ToString(ref dtSource);
                ZnybInterface.MainClass.MyPublic.DtToDt(dtSource, ref dt);
            }
        }

        /// <summary>
        /// 疾病同步-白马
        /// </summary>
        /// <param name="LastTime">上次更新时间</param>
        public static List<ZnIGzXnh.Model.updateDiseaseModel> updateDiseaseByPage(string LastTime, int start, int skip)
        {
            // The category is fixed to "黔合" whatever the caller is using. LastTime is trimmed, so
            // it must not be null. start and skip are sent as decimal text for paging.
            string strLb = "黔合";
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("LastTime", LastTime.Trim());
            dictPrar.Add("start", start.ToString());
            dictPrar.Add("skip", skip.ToString());

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "updateDiseaseByPage", dictPrar);
            List<ZnIGzXnh.Model.updateDiseaseModel> listSource = new List<ZnIGzXnh.Model.updateDiseaseModel>();
            // The empty list created above is replaced by the parse result, so the method may
            // still return null when the reply does not parse.
            listSource = Json.ToList<ZnIGzXnh.Model.updateDiseaseModel>(strJson);
            return listSource;

        }

        /// <summary>
        /// 费用分类接口-白马中心下载分类
        /// </summary>
        public static void feeClassDown(ref DataTable dt,string strLb)
        {
            // Uses GetSysDict3, so this request carries no hospCode.
            Dictionary<string, string> dictPrar = GetSysDict3(strLb);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "feeClassDown", dictPrar);
            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                dtSource.Columns["code"].ColumnName = "BM";
                dtSource.Columns["name"].ColumnName = "NHMC";
                // The LB column is added before decoding, so its empty cells go through
                // Base64ToString too. The fixed label is written afterwards, so it is never
                // decoded.
                dtSource.Columns.Add("LB", typeof(string));

                DtBase64ToString(ref dtSource);
                foreach (DataRow drNew in dtSource.Rows)
                {
                    drNew["LB"] = "药品诊疗分类";
                }
            

                ZnybInterface.MainClass.MyPublic.DtToDt(dtSource, ref dt);
            }

        }
        /// <summary>
        /// 补偿类别-白马中心
        /// </summary>
        public static void redeemTypeDownLoad(ref DataTable dt,string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            // Follows the same flow as feeClassDown, but with hospCode and an empty year. Every
            // row is tagged with the label "补偿类别".
            dictPrar.Add("year", "");//与webservice比较新增加year，否则json缺少错误
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "redeemTypeDownLoad", dictPrar);
            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                dtSource.Columns["code"].ColumnName = "BM";
                dtSource.Columns["name"].ColumnName = "NHMC";
                dtSource.Columns.Add("LB", typeof(string));

                DtBase64ToString(ref dtSource);
                foreach (DataRow drNew in dtSource.Rows)
                {
                    drNew["LB"] = "补偿类别";
                }


                ZnybInterface.MainClass.MyPublic.DtToDt(dtSource, ref dt);
            }

        }

        public static void officeCodeDown(ref DataTable dt,string strLb)
        {
            // Follows the same flow as feeClassDown, with hospCode included. Every row is tagged
            // with the label "科室".
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "officeCodeDown", dictPrar);
            DataTable dtSource = Json.ToTable(strJson);

            if (dtSource != null)
            {
                dtSource.Columns["code"].ColumnName = "BM";
                dtSource.Columns["name"].ColumnName = "NHMC";
                dtSource.Columns.Add("LB", typeof(string));

                DtBase64ToString(ref dtSource);
                foreach (DataRow drNew in dtSource.Rows)
                {
                    drNew["LB"] = "科室";
                }


                ZnybInterface.MainClass.MyPublic.DtToDt(dtSource, ref dt);
            }
        }
       
        /// <summary>
        /// 严州农合
        /// </summary>
        public static void treatmentModeUpdate(ref DataTable dt, string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            // Sends the current calendar year taken from the local clock.
            dictPrar.Add("Year", System.DateTime.Now.Year.ToString());
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "treatmentModeUpdate", dictPrar);
           
            List<ZnIGzXnh.Model.treatmentModeUpdateModel> listBank = Json.ToList<ZnIGzXnh.Model.treatmentModeUpdateModel>(strJson);
            if (listBank != null)
            {
                // dt is cleared only when the reply parsed, so a failed call keeps the old rows.
                // dt must already have ID, LB, BM, NHMC and HISMC columns, because rows are
                // written straight in without DtToDt.
                dt.Rows.Clear();
                // i numbers the rows from 1 across all modes, not within each mode. For example,
                // modes with 2, 0 and 3 diseases give rows numbered 1 to 5, and the empty mode
                // adds none.
                int i=1;
                foreach (ZnIGzXnh.Model.treatmentModeUpdateModel bankModel in listBank)
                {
                    // A mode whose diseaseList is empty adds no row at all. A null diseaseList
                    // would throw on Count.
                    if (bankModel.diseaseList.Count > 0)
                    {
                        for (int k = 0; k < bankModel.diseaseList.Count; k++)
                        {
                            ZnIGzXnh.Model.diseaseListModel disModel = bankModel.diseaseList[k];
                            DataRow drNew = dt.NewRow();
                            drNew["ID"] = i;
                            drNew["LB"] = "治疗方式";
                            drNew["BM"] = bankModel.code;
                            drNew["NHMC"] = bankModel.name;
                            // HISMC packs the treatment code, disease code and disease name into
                            // one tab-separated string. Anything reading it back must split on the
                            // tab.
                            drNew["HISMC"] = disModel.treatCode + "\t" + disModel.diseaseCode + "\t" + disModel.diseaseName;
                            dt.Rows.Add(drNew);
                            i++;
                        }
                    }

                }
            }
        }
        #endregion

        #region 门诊
        /// <summary>
        /// 群众基本信息查询接口
        /// </summary>
        public static System.Data.DataRow getPersonInfo( string strValue="")
        {
            // Opens the lookup dialog with strValue pre-filled. The chosen row is returned only
            // when the dialog ends with OK, and null otherwise. The form is disposed after its row
            // has been read.
            DataRow drRes = null;
            Frm查询参保人信息 frm = new Frm查询参保人信息(strValue);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                drRes = frm._drRun;
            }
            frm.Dispose();

            return drRes;
        }

        public static DataTable getPersonInfo(Dictionary<string, string> dict1, string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            // dict1 must contain the keys bookno, idcardno and guardianCardno, or the indexer
            // throws KeyNotFoundException. The year sent is the current one.
            dictPrar.Add("bookno", dict1["bookno"]);
            dictPrar.Add("idcardno", dict1["idcardno"]);
            dictPrar.Add("guardianCardno", dict1["guardianCardno"]);
            dictPrar.Add("year", System.DateTime.Now.Year.ToString());

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "getPersonInfo", dictPrar);

            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                foreach (DataRow drP in dtSource.Rows)
                {
                    // Runs after decoding, so it compares the plain text. "1" becomes 男, and any
                    // other value, empty included, becomes 女. The reply must have a sexId column.
                    drP["sexId"] = drP["sexId"].ToString().Trim()=="1"?"男":"女";
                }
                Hashtable htNew = new Hashtable();
                htNew.Add("memberNO", "成员编码");
                htNew.Add("name", "姓名");
                htNew.Add("countryTeamCode", "辖区编码");
                htNew.Add("familySysno", "家庭编码");
                htNew.Add("sexId", "性别");
                htNew.Add("idcardNo", "身份证");
                htNew.Add("age", "年龄");
                htNew.Add("birthday", "出生日期");
                htNew.Add("bookNo", "医疗证号");
                htNew.Add("guardianCardno", "监护人身份证号");
                htNew.Add("guardianName", "监护人姓名");
                htNew.Add("familyAddress", "家庭住址");
                htNew.Add("tel", "电话号码");
                htNew.Add("ideName", "个人身份属性名称");

                ReplaceDtCol(ref dtSource, htNew);
            }
            return dtSource;
        }

        /// <summary>
        /// 门诊登记
        /// </summary>
        public static string clinicRegister(Dictionary<string, string> dictPrar,string strLb)
        {
            // The caller's fields are merged after the credentials. The returned registration
            // number is trimmed, and an empty string means the reply did not parse.
            Dictionary<string, string> dictPrarN = GetSysDict4(dictPrar,strLb);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "clinicRegister", dictPrarN);
            clinicRegisterModel model = Json.ToModel<clinicRegisterModel>(strJson);
            string clinicNo = string.Empty;
            if (model != null)
            {
                clinicNo = model.ClinicNo.Trim();
            }
            
            return clinicNo;
        }

        /// <summary>
        /// 门诊登记信息查询
        /// </summary>
        /// <param name="memberSysNo">个人系统编号N</param>
        /// <param name="hisClinicNo">医院登记号N</param>
        public static DataTable clinicRegisterSeek(string memberSysNo, string hisClinicNo,string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("memberSysNo", memberSysNo);
            dictPrar.Add("hisClinicNo", hisClinicNo);


            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "clinicRegisterSeek", dictPrar);

            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                Hashtable hs = new Hashtable();
                hs.Add("clinicNo", "登记流水号");
                hs.Add("familySysno", "家庭编号");
                hs.Add("memberSysno", "个人编号");
                hs.Add("memberName", "个人姓名");
                hs.Add("firstIcdNo", "黔合疾病诊断");

                // The tabs in this label are part of the column name, so code that looks the
                // column up must use the same text.
                hs.Add("clinicDate", "就\t诊日\t期");
                ReplaceDtCol(ref dtSource, hs);
            }
            return dtSource;
        }

        /// <summary>
        /// Cancels a registration by its clinic number with a reason. The outcome and any message
        /// come from RunMessAge.
        /// </summary>
        public static bool cancelClinicRegister(string clinicNo, string cancelCause, string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("clinicNo", clinicNo);
            dictPrar.Add("cancelCause", cancelCause);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cancelClinicRegister", dictPrar);
            runModel model = Json.ToModel<runModel>(strJson);
            return RunMessAge(model);
        }

        #region 门诊补偿

        /// <summary>
        /// 门诊补偿明细数据上传
        /// </summary>
        public static bool cliDetailInput(Dictionary<string, string> dictPrar, string strLb)
        {
            // Success is judged only by a non-empty DETAIL_ID. No sign is checked and nothing is
            // shown on failure.
            bool isSucess = true;
            Dictionary<string, string> dict1 = GetSysDict4(dictPrar, strLb);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cliDetailInput", dict1);


            cliDetailInputModel model = Json.ToModel<cliDetailInputModel>(strJson);
            if (model == null || string.IsNullOrEmpty(model.DETAIL_ID))
            {
                isSucess = false;
            }
            return isSucess;

        }
        

        /// <summary>
        /// 门诊费用清空
        /// </summary>
        /// <param name="clinicNo">登记流水号</param>
        public static bool cliCancelFee(string clinicNo, string strLb)
        {
            // Clears the uploaded fees of a registration. The outcome and any message come from
            // RunMessAge.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("clinicNo", clinicNo);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cliCancelFee", dictPrar);
            runModel model = Json.ToModel<runModel>(strJson);
            return RunMessAge(model);

        }
        /// <summary>
        /// 门诊试算—白马中心便是门诊费用接入接口
        /// </summary>
        /// <param name="clinicNo">登记流水号</param>
        /// <param name="redeemNo">医院补偿单号</param>
        public static clinicCalculateModel clinicCalculate(string clinicNo,string redeemNo, string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("clinicNo", clinicNo);
            dictPrar.Add("redeemNo", redeemNo);
            // By the parameter notes below, type "2" asks for a trial calculation rather than a
            // saved one. leaveDate is still filled from the local clock through
            // GetDateTimeToString.
            dictPrar.Add("type", "2");//农合，保险,当type为1时要求传
            dictPrar.Add("leaveDate", ZnGeneral.GetDateTimeToString(System.DateTime.Now, 19));//农合，保险,当type为1时要求传
            //医院补偿单号（这里不能冲突）（最大长度[0,20]）YN
            //● leaveDate 住院离院时间 格式 yyyy-MM-dd HH:mm:ss（精确到秒）如果补偿标志位type=1，此项必传N
            //● type 补偿标志位 nteger 补偿标志，1-保存数据补偿，其它为试算Y[0,10]
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "clinicCalculate", dictPrar);

            // The model is returned unchecked and may be null, so the caller has to test it before
            // reading amounts.
            clinicCalculateModel model = Json.ToModel<clinicCalculateModel>(strJson);
            return model;
        }       

        /// <summary>
        /// 门诊撤销补偿
        /// </summary>
        /// <param name="clinicNo">登记流水号</param>
        public static bool cancelCLinicRedeem(string clinicNo, string strLb)
        {
            // Reverses an outpatient compensation by clinic number. The outcome comes from
            // RunMessAge.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("clinicNo", clinicNo);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cancelCLinicRedeem", dictPrar);
            runModel model = Json.ToModel<runModel>(strJson);
            return RunMessAge(model);
        }

        #endregion

        #endregion

        #region 门诊补偿查询

        /// <summary>
        /// 查询（门诊待保存补偿信息）—住院农合结算_个人明细查询
        /// </summary>
        /// <param name="year">年度</param>
        /// <param name="bookNo">电子凭证 如果电子凭证和身份证号 都为空，则根据登记流水号查询</param>
        /// <param name="cardNo">身份证号</param>
        /// <param name="clinicNo">登记流水号 如果登记号为空，则按照电子凭证和身份证查询</param>
        public static DataTable getClinicInfo(string year, string bookNo, string cardNo, string clinicNo, string strLb)
        {
            // All four search fields are sent as given, empty ones included, and the service
            // chooses how to search from which ones are filled.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("year", year);
            dictPrar.Add("bookNo", bookNo);
            dictPrar.Add("cardNo", cardNo);
            dictPrar.Add("clinicNo", clinicNo);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "getClinicInfo", dictPrar);

            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                Hashtable hs = new Hashtable();
                hs.Add("sign", "标识");
                hs.Add("memberNo", "成员编码");
                hs.Add("name", "成员姓名");
                hs.Add("bookNo", "医疗证号");
                hs.Add("sexName", "性别");
                hs.Add("birthday", "出生日期");
                hs.Add("masterName", "户主姓名");
                hs.Add("relationName", "与户主关系");
                hs.Add("identityName", "个人身份");
                hs.Add("idCard", "身份证号");
                hs.Add("currYearRedeemCount", "当前已补偿次数");
                hs.Add("currYearTotal", "本年成员已补偿总医疗费用");
                hs.Add("currYearEnableMoney", "本年成员已补偿总保内费用");
                hs.Add("currYearReddemMoney", "本年成员已补偿金额");
                hs.Add("familyNo", "家庭编码");
                hs.Add("address", "家庭住址");
                hs.Add("doorPropName", "户属性");
                hs.Add("joinPropName", "参合属性");
                hs.Add("currFamilyRedeemCount", "本年家庭已补偿次数");
                hs.Add("currFamilyTotal", "本年家庭已补偿总医疗费用");
                hs.Add("currFamilyEnableMoney", "本年家庭已补偿保内费用");
                hs.Add("currFamilyReddemMoney", "本年家庭已补偿金额");

                hs.Add("totalCosts", "本次总医疗费用");
                hs.Add("enableMoney", "本次保内费用");
                hs.Add("essentialMedicineMoney", "本次费用国基费用");
                hs.Add("provinceMedicineMoney", "本次费用省补基费用");
                hs.Add("startMoney", "本次补偿扣除起付线金额");
                hs.Add("calculateMoney", "本次补偿试算金额");
                hs.Add("familyAccountPay", "其中：家庭账户支付金额");
                hs.Add("poolingAccounts", "其中：统筹支付金额");

                hs.Add("redeemTypeName", "补偿类型名称");
                hs.Add("isSpecial", "是否为单病种补偿");
                hs.Add("isPaul", "是否实行保底补偿");
                hs.Add("anlagernMoney", "追补金额");
                hs.Add("fundPayMoney", "单病种费用定额");
                hs.Add("hospAssumeMoney", "医疗机构承担费用");
                hs.Add("personalPayMoney", "单病种个人自付费用");

                hs.Add("YFmedicalAid", "民政优抚医疗补助");
                hs.Add("CXmedicalAid", "民政城乡医疗救助");
                hs.Add("materialMoney", "高额材料限价超额费用");
                hs.Add("familyAccountMoney", "家庭账户余额");


                // Only the columns the reply contains are renamed, so a service that leaves out a
                // field returns a table without that label.
                ReplaceDtCol(ref dtSource, hs);
            }
            return dtSource;
        }

        #region 门诊费用信息查询

        /// <summary>
        /// 门诊费用信息查询
        /// </summary>
        /// <param name="clinicNo">登记流水号N</param>
        public static DataTable cliDetailSeek(string clinicNo, string strLb)
        {
            // Follows the same flow as the other queries. Every label here except "金额" ends in a
            // trailing space, so columns must be looked up with that space included.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("clinicNo", clinicNo);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cliDetailSeek", dictPrar);

            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                Hashtable hs = new Hashtable();
                hs.Add("detailed", "明细序号 ");
                hs.Add("clinicNo", "登记流水号 ");
                hs.Add("clinicRxno", "处方流水号 ");
                hs.Add("insureId", "农合药品编码 ");
                hs.Add("hisLeechdomCode", "his 项目编码 ");
                hs.Add("name", "HIS 项目名称 ");
                hs.Add("spec", "HIS 项目规格 ");
                hs.Add("unit", "HIS 项目单位 ");
                hs.Add("conf", "HIS 项目剂型 ");
                hs.Add("price", "HIS 项目单价 ");
                hs.Add("quantity", "HIS 项目数量 ");
                hs.Add("useDate", "使用日期 ");
                hs.Add("enableRation", "可报比例 ");
                hs.Add("enableMoney", "可报金额 ");
                hs.Add("classNo", "分类代码 ");
                hs.Add("money", "金额");
                ReplaceDtCol(ref dtSource, hs);

            }
            return dtSource;
        }

        #endregion

        /// <summary>
        /// 结算门诊补偿查询
        /// </summary>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        public static DataTable settleClinicRedeemInquiry(string startDate, string endDate, string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            // The date strings are sent exactly as given, with no parsing or formatting.
            dictPrar.Add("startDate", startDate);
            dictPrar.Add("endDate", endDate);
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "settleClinicRedeemInquiry", dictPrar);

            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                Hashtable hs = new Hashtable();
                hs.Add("registerno", "门诊登记号");
                hs.Add("redeemno", "补偿单号");
                hs.Add("redeemDate", "补偿日期");
                hs.Add("bookno", "医疗证号");
                hs.Add("name", "患者姓名");
                hs.Add("cardNo", "身份证号");
                hs.Add("icdno", "疾病诊断");
                hs.Add("redeemType", "补偿类型");
                hs.Add("inDate", "就诊时间");
                hs.Add("totalCost", "总医疗费用");
                hs.Add("totalEnableFee", "总可补偿范围内费用");
                hs.Add("totalActualRedeem", "实际补偿金额");
                hs.Add("refuseMoney", "单人次扣减金额");
                hs.Add("refuseReason", "单人次扣减原因");
                hs.Add("familyAccountPay", "其中家庭账户支付");
                hs.Add("poolingAccounts", "其中门诊统筹支付");
                
                ReplaceDtCol(ref dtSource, hs);
            }


            return dtSource;
        }

        #endregion

        #region 住院
        /// <summary>
        /// 住院补偿_病人是否住院状态查询接口（入院前调用）
        /// </summary>
        /// <param name="memberSysno">个人系统编号</param>
        public static bool getInIpatient(string memberSysno, string strLb)
        {
            // true means the service reports sign "0" and admission may go ahead. Any other sign
            // shows the current admission details and gives false. A reply that does not parse
            // also gives false, with no message.
            bool check = false;
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("memberSysno", memberSysno);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "getInIpatient", dictPrar);

            getInIpatientModel model = Json.ToModel<getInIpatientModel>(strJson);
            if (model != null)
            {
                if (model.sign == "0")
                {
                    check = true;
                }
                else
                {
                    ZnGeneral.JbMess(string.Format("病人现在是住院状态:\r\n病人姓名:{0}\r\n医疗机构:{1}\r\n入院日期:{2}\r\n疾病诊断:{3}", model.memberName, model.hospCode, model.officeDate, model.icdAllNo));
                }
            }
            return check;
        }

        /// <summary>
        /// 住院登记接口
        /// </summary>
        public static string inpatientRegister(Dictionary<string, string> dictPrar, string strLb )
        {
            // Mirrors clinicRegister for inpatients. It returns the trimmed inpatientSn, or an
            // empty string when the reply does not parse.
            Dictionary<string, string> dict1 = GetSysDict4(dictPrar,strLb);
            
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "inpatientRegister", dict1);
            inpatientRegisterModel model = Json.ToModel<inpatientRegisterModel>(strJson);
            string inpatientSn = string.Empty;
            if (model != null)
            {
                inpatientSn = model.inpatientSn.Trim();
            }
            return inpatientSn;
        }

        /// <summary>
        /// 住院登记信息查询
        /// </summary>
        /// <param name="memberSysNo">个人系统编号</param>
        /// <param name="inpatientNo">住院号</param>
        public static string inpatientRegisterSeek(string memberSysNo, string inpatientNo, string strLb)
        {
            // Returns a multi-line summary for display, or an empty string when the reply does not
            // parse. The hospital number line echoes the argument, not a field of the reply.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("memberSysNo", memberSysNo);
            dictPrar.Add("inpatientNo", inpatientNo);


            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "inpatientRegisterSeek", dictPrar);
            inpatientRegisterSeekModel model = Json.ToModel<inpatientRegisterSeekModel>(strJson);
            string result = string.Empty;
            if (model != null)
            {
                StringBuilder sbStr = new StringBuilder();
                sbStr.AppendLine("住院号：" + inpatientNo);
                sbStr.AppendLine("登记流水号：" + model.inpatientSn);
                sbStr.AppendLine("家庭编号：" + model.familySysno);
                sbStr.AppendLine("个人编号：" + model.memberSysno);
                sbStr.AppendLine("个人姓名：" + model.memberName);
                sbStr.AppendLine("疾病诊断：" + model.icdAllNo);
                sbStr.AppendLine("入院日期：" + model.officeDate);
                result=sbStr.ToString();

            }
            return result;
        }


        /// <summary>
        /// 住院登记费用清空
        /// </summary>
        /// <param name="inpatientSn">登记流水号</param>
        /// <param name="cancelCause">取消原因</param>
        public static bool cancelInpatientRegister(string inpatientSn, string cancelCause,string strLb)
        {
            // Cancels an inpatient registration with a reason. The outcome comes from RunMessAge.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("inpatientSn", inpatientSn);
            dictPrar.Add("cancelCause", cancelCause);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cancelInpatientRegister", dictPrar);
            runModel model = Json.ToModel<runModel>(strJson);
            return RunMessAge(model);
        }


        /// <summary>
        /// 黔合住院补偿明细数据上传接口
        /// </summary>
        /// <param name="drMain">住院基本信息</param>
        /// <param name="dtCfq">要上传的处方清单</param>
        public static bool uploadInpatientDetails(DataRow drMain, DataTable dtCfq, string strLb)
        {
            //  1.inpatientSn 登记流水号   12-1   String(20)  住院登记时返回的值
            // 4.hisDetailCode	HIS 医疗费用明细编码  0-20  String(20) 同一次清单不能重复传

            DataRow[] drCfp = dtCfq.Select("", "");
            // An empty filter and sort select every row in the table's order, so both overloads
            // share one upload path.
            return uploadInpatientDetails(drMain, drCfp, strLb);
        }


        /// <summary>
        /// The only call here that sends a POST with a JSON body. Every value, credentials and row
        /// count included, is Base64-encoded before serialization. drMain must have XX_MZYS,
        /// PERSONID, XX_XM, sq_sfdm, xx_ylzh, COMPENSATIONINDEX and ZY_ZYH.
        /// </summary>
        public static bool uploadInpatientDetails(DataRow drMain, DataRow[] drCfpA, string strLb)
        {
            bool isSucess = false;
            ZyCfqZbModel zbModel = new ZyCfqZbModel();
            zbModel.userName = ResTfulApiClass.StringToBase64(GetUserName(strLb));
            zbModel.userPwd = ResTfulApiClass.StringToBase64(GetUserPwd(strLb));
            zbModel.centerNo = ResTfulApiClass.StringToBase64(GetCcenterNo(strLb));
            zbModel.hospCode = ResTfulApiClass.StringToBase64(GetHospCode(strLb));

            zbModel.doctor = ResTfulApiClass.StringToBase64(drMain["XX_MZYS"].ToString());
            zbModel.bookNo = ResTfulApiClass.StringToBase64(drMain["PERSONID"].ToString());
            zbModel.name = ResTfulApiClass.StringToBase64(drMain["XX_XM"].ToString());
            zbModel.familyNo = ResTfulApiClass.StringToBase64(drMain["sq_sfdm"].ToString());//成员所在户的编码
            zbModel.memberNo = ResTfulApiClass.StringToBase64(drMain["xx_ylzh"].ToString());//参合成员个人成员编码

            zbModel.inpatientSn = ResTfulApiClass.StringToBase64(drMain["COMPENSATIONINDEX"].ToString());
            // rows is the number of detail rows, sent as encoded text. An empty array sends "0"
            // and an empty list.
            zbModel.rows = ResTfulApiClass.StringToBase64(drCfpA.Length.ToString());

            List<ZyCfqMxModel> ls = new List<ZyCfqMxModel>();
            for (int i = 0; i < drCfpA.Length; i++)
            {
                DataRow drCfp = drCfpA[i];
                ZyCfqMxModel sc_mx = new ZyCfqMxModel();

                // The ID column becomes hisDetailCode, so per the note above the IDs must be
                // distinct within one upload.
                sc_mx.hisDetailCode = ResTfulApiClass.StringToBase64(drCfp["ID"].ToString());
                sc_mx.hisMedicineCode = ResTfulApiClass.StringToBase64(drCfp["XMBM"].ToString());
                sc_mx.medicineCode = ResTfulApiClass.StringToBase64(drCfp["YPMC"].ToString());
                sc_mx.medicineName = ResTfulApiClass.StringToBase64(drCfp["XY_YM"].ToString());
                sc_mx.spec = ResTfulApiClass.StringToBase64(drCfp["XY_GG"].ToString());
                sc_mx.conf = ResTfulApiClass.StringToBase64(drCfp["XY_JX"].ToString());
                sc_mx.unit = ResTfulApiClass.StringToBase64(drCfp["XY_DW"].ToString());
                sc_mx.price = ResTfulApiClass.StringToBase64(drCfp["XY_SJ"].ToString());
                sc_mx.quantity = ResTfulApiClass.StringToBase64(drCfp["XY_ZJL"].ToString());
                sc_mx.useDate = ResTfulApiClass.StringToBase64(drCfp["ZY_ZXSJ"].ToString());
                // recipeID comes from the main row, so every detail in one upload carries the same
                // value.
                sc_mx.recipeID = ResTfulApiClass.StringToBase64(drMain["ZY_ZYH"].ToString());
                ls.Add(sc_mx);

            }
            zbModel.InpatientDetailList = ls;

            string jsonCfq = Json.ToJson(zbModel);
            string strJson = ResTfulApiClass.HttpPost(GetStrUrl(strLb) + "uploadInpatientDetails", jsonCfq);
            ZyCfqRunZbModel model = Json.ToModel<ZyCfqRunZbModel>(strJson);
            // A reply that does not parse gives false with no message. Otherwise the per-detail
            // result table is built, and the reply must carry a non-null InpatientDetailResultList
            // for the loop.
            if (model != null)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("HIS明细编号", typeof(string));
                dt.Columns.Add("农合明细流水号", typeof(string));
                dt.Columns.Add("药品可报比例", typeof(string));
                dt.Columns.Add("药品可报金额", typeof(string));
                dt.Columns.Add("基药", typeof(string));
                dt.Columns.Add("中药", typeof(string));
                dt.Columns.Add("明细标志", typeof(string));
                dt.Columns.Add("失败消息", typeof(string));
                foreach (ZyCfqRunMxModel md in model.InpatientDetailResultList)
                {
                    DataRow dr = dt.NewRow();
                    dr["HIS明细编号"] = md.hisDetailCode;
                    dr["农合明细流水号"] = md.detailNo;
                    dr["药品可报比例"] = md.enableRatio;
                    dr["药品可报金额"] = md.enableMoney;
                    dr["基药"] = md.essentialMedicine;
                    dr["中药"] = md.chineseMedicine;
                    dr["明细标志"] = md.success;
                    dr["失败消息"] = md.message;
                    dt.Rows.Add(dr);

                }
                // The overall success flag decides the result. The summary message is shown either
                // way, and the per-detail table is shown only on failure, so its messages are
                // seen.
                isSucess = model.success == "1" ? true : false;
                ZnGeneral.JbMess(string.Format("住院流水号：{0}\r\n处理标志：{1}\r\n返回信息：{2}", model.inpatientSn, model.success == "1" ? "明细上传成功" : "明细上传失败", model.message));
                if (!isSucess)
                {
                    ZnGeneral.GridShow(dt, "");
                }
            }
            return isSucess;
        }















        /// <summary>
        /// 费用冲销
        /// </summary>
        /// <param name="inpatientSn">登记流水号</param>
        public static bool inpCancelFee(string inpatientSn, string strLb)
        {
            // Reverses the uploaded inpatient fees. The outcome comes from RunMessAge.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("inpatientSn", inpatientSn);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "inpCancelFee", dictPrar);
            runModel model = Json.ToModel<runModel>(strJson);
            return RunMessAge(model);
        }

        /// <summary>
        /// 住院费用信息查询
        /// </summary>
        /// <param name="inpatientSn">登记流水号N</param>
        public static DataTable inpDetailSeek(string inpatientSn,string strLb)
        {
            // Follows the same flow as cliDetailSeek, but these labels have no trailing spaces.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("inpatientSn", inpatientSn);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "inpDetailSeek", dictPrar);

            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                Hashtable hs = new Hashtable();
                hs.Add("detailed", "明细序号");
                hs.Add("inpatientSn", "就诊号");
                hs.Add("inpatientRxno", "住院处方流水号");
                hs.Add("insureId", "农合项目编码");
                hs.Add("classNo", "农合费用分类代码");
                hs.Add("name", "HIS项目名称");
                hs.Add("spec", "HIS项目规格");
                hs.Add("unit", "HIS项目单位");
                hs.Add("conf", "HIS项目剂型");
                hs.Add("price", "HIS项目单价");
                hs.Add("quantity", "HIS项目数量");
                hs.Add("money", "金额(=数量*单价)");
                hs.Add("useDate", "使用日期");
                hs.Add("enableRation", "可报比例");
                hs.Add("enableMoney", "可报金额");
                ReplaceDtCol(ref dtSource, hs);
            }
            return dtSource;
        }

        #region 住院离院

        /// <summary>
        /// 离院登记
        /// </summary>
        public static bool leaveInpatientRegister(Dictionary<string, string> dictPrar, string strLb)
        {
            // Uses the same rule as RunMessAge, applied to leaveInpatientRegisterModel: only sign
            // "1" counts as success.
            Dictionary<string, string> dict1 = GetSysDict4(dictPrar,strLb);
            
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "leaveInpatientRegister", dict1);
            leaveInpatientRegisterModel model = Json.ToModel<leaveInpatientRegisterModel>(strJson);
            bool isSucess = false;
            if (model != null)
            {
                if (model.sign == "1")
                {
                    isSucess = true;
                }
                else
                {
                    ZnGeneral.JbMess(string.Format("操作标志：{0}\r\n\r\n结果说明：{1}", model.sign, model.reason));
                }
            }
            return isSucess;
        }
        /// <summary>
        /// 离院登记备案
        /// </summary>
        /// <param name="inpatientSn">登记流水号</param>
        /// <param name="type">审核类型 1新农合审核</param>
        /// <param name="reason">退回原因</param>
        public static bool inUpAudit(string inpatientSn, string type, string reason, string strLb)
        {
            // Success is read from State, not sign. Only "1" passes, and other values show State
            // and reason.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("inpatientSn", inpatientSn);
            dictPrar.Add("type", type);
            dictPrar.Add("reason", reason);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "inUpAudit", dictPrar);
            inUpAuditModel model = Json.ToModel<inUpAuditModel>(strJson);
            bool isSucess = false;
            if (model != null)
            {
                if (model.State == "1")
                {
                    isSucess = true;
                }
                else
                {
                    ZnGeneral.JbMess(string.Format("操作标志：{0}\r\n\r\n结果说明：{1}", model.State, model.reason));
                }
            }
            return isSucess;
        }
        /// <summary>
        /// 离院登记撤销
        /// </summary>
        /// <param name="inpatientSn">登记流水号</param>
        /// <param name="reason">撤销原因</param>
        public static bool cancelLeaveInpatientRegister(string inpatientSn, string reason,string strLb)
        {
            // Cancels a discharge registration with a reason. The outcome comes from RunMessAge.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("inpatientSn", inpatientSn);
            dictPrar.Add("reason", reason);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cancelLeaveInpatientRegister", dictPrar);
            runModel model = Json.ToModel<runModel>(strJson);
            return RunMessAge(model);
        }

        /// <summary>
        /// 审核信息查询接口
        /// </summary>
        /// <param name="inpatientSn">登记流水号</param>
        /// <param name="typeNo">审核编码</param>
        public static auditingSeekModel auditingSeek(string inpatientSn, string typeNo,string strLb)
        {
            // Returns the parsed model, or null, with no message. Judging the audit state is left
            // to the caller.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("inpatientSn", inpatientSn);
            dictPrar.Add("typeNo", typeNo);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "auditingSeek", dictPrar);
            auditingSeekModel model = Json.ToModel<auditingSeekModel>(strJson);
            return model;
        }

        #endregion

        #region 住院结算与清空



        /// <summary>
        /// 费用试算接口-费用结束接入接口
        /// </summary>
        public static inpatientCalculateModel inpatientCalculate(Dictionary<string, string> dictBak, string strLb)
        {
            // The caller's fields are merged after the credentials. The result may be null when
            // the reply does not parse.
            Dictionary<string, string> dictPrar = GetSysDict4(dictBak,strLb);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "inpatientCalculate", dictPrar);
            
            inpatientCalculateModel model = Json.ToModel<inpatientCalculateModel>(strJson);
            return model;
        }

        /// <summary>
        /// 住院补偿撤销
        /// </summary>
        /// <param name="inpatientSn">登记流水号</param>
        public static bool cancelInpatientRedeem(string inpatientSn, string strLb)
        {
            // Reverses an inpatient compensation. The outcome comes from RunMessAge.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("inpatientSn", inpatientSn);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "cancelInpatientRedeem", dictPrar);
            runModel model = Json.ToModel<runModel>(strJson);
            return RunMessAge(model);
        }

        /// <summary>
        /// 查询（待保存补偿信息）—住院农合结算_个人明细查询
        /// </summary>
        /// <param name="year">年度</param>
        /// <param name="redeemNobookNo">医疗证号 如果医疗证号和身份证号 都为空，则根据登记流水号查询</param>
        /// <param name="cardNo">身份证号</param>
        /// <param name="inpatientNo">登记流水号 如果登记号为空，则按照医疗证和身份证查询</param>
        public static List<zyjsgrcxModel> getInpatientInfo(string year, string redeemNobookNo, string cardNo, string inpatientNo,string strLb)
        {
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("year", year);
            // The value is sent under the key "redeemNobookNo" exactly as named.
            dictPrar.Add("redeemNobookNo", redeemNobookNo);
            dictPrar.Add("cardNo", cardNo);
            dictPrar.Add("inpatientNo", inpatientNo);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "getInpatientInfo", dictPrar);

            // The reply is read as a JSON array through ToModel, not ToTable. No Base64 decoding
            // or renaming is applied, so the model fields hold whatever the service sent.
            List<zyjsgrcxModel> model = Json.ToModel<List<zyjsgrcxModel>>(strJson);

            return model;
        }

        /// <summary>
        /// 结算住院补偿查询
        /// </summary>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        public static DataTable settleRedeemInquiry(string startDate, string endDate, string strLb)
        {
            // Follows the same flow as settleClinicRedeemInquiry, with inpatient-specific labels.
            Dictionary<string, string> dictPrar = GetSysDict4(strLb);
            dictPrar.Add("startDate", startDate);
            dictPrar.Add("endDate", endDate);
            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "settleRedeemInquiry", dictPrar);

            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                Hashtable hs = new Hashtable
                {
                    { "registerno", "新农合登记号" },
                    { "redeemno", "补偿单号" },
                    { "redeemDate", "补偿日期" },
                    { "bookno", "医疗证号" },
                    { "cardNo", "身份证号" },
                    { "name", "参合患者" },
                    { "icdno", "疾病诊断" },
                    { "redeemType", "补偿类型" },
                    { "inDate", "入院时间" },
                    { "OutDate", "出院时间" },
                    { "totalCost", "总医疗费用" },
                    { "totalEnableFee", "总可补偿费用" },
                    { "totalActualRedeem", "实际补偿金额" },
                    { "refuseMoney", "单人次扣减金额" },
                    { "refuseReason", "单人次扣减原因" },
                    { "isCII", "是否进入大病保险" },
                    { "CIIEligibleCosts", "大病保险合规费用" },
                    { "CIIStartMoney", "本次大病起付线" },
                    { "CIICalculateMoney", "本次大病补偿金额" }
                };

                ReplaceDtCol(ref dtSource, hs);
            }
            return dtSource;
        }



        /// <summary>
        /// 费用下载接口，张数不能太多，一般不超过100张
        /// </summary>
        /// <param name="inpatientSnList">登记流水号</param>
        public static DataTable downFeeDetail(string inpatientSnList, string strLb)
        {
            // Uses GetSysDict3, so no hospCode is sent. The whole list of registration numbers
            // travels as a single parameter value.
            Dictionary<string, string> dictPrar = GetSysDict3(strLb);
            dictPrar.Add("inpatientSnList", inpatientSnList);

            string strJson = ResTfulApiClass.HttpGet(GetStrUrl(strLb) + "downFeeDetail", dictPrar);


            DataTable dtSource = Json.ToTable(strJson);
            if (dtSource != null)
            {
                DtBase64ToString(ref dtSource);
                Hashtable hs = new Hashtable
                {
                    { "detailed", "明细序号" },
                    { "inpatientSn", "住院登记流水号" },
                    { "inpatientRxno", "住院处方流水号" },
                    { "insureId", "农合项目编码" },
                    { "classNo", "费用分类" },
                    { "name", "HIS项目名称" },
                    { "spec", "HIS项目规格" },
                    { "unit", "HIS项目单位" },
                    { "conf", "HIS项目剂型" },
                    { "price", "HIS项目单价" },
                    { "quantity", "HIS项目数量" },
                    { "money", "金额" },
                    { "useDate", "使用日期" },
                    { "enableRation", "可报比例" },
                    { "enableMoney", "可报金额" }
                };
                ReplaceDtCol(ref dtSource, hs);
            }

            return dtSource;
        }







        #endregion

        #endregion

    }
}
