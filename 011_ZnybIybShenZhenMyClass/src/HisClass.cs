/*
 * Wraps the remote medical-insurance services in static helpers that the rest of the program
 * calls. Catalogue, outpatient and reconciliation requests each go through one shared
 * InterfaceClass, which resolves its service objects over an IIOP naming service the first time
 * each is used. Every request sends the institution code, operator code and operator name, read
 * lazily from ZnIgdjm.ini and then cached. Each reply comes back as a short[] status that IsSUC
 * checks; failures and caught exceptions are shown to the user there and turned into a false
 * result. UpLocaData is the one helper that writes to the local database instead of calling the
 * remote service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using hi;
using hi.modDZ;
using hi.modMZ;
using hi.modML;
using hi.modZY;
using ZnCommon.MyCommon.MyCommonClass;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnybInterface.MainClass;

namespace ZnybIybShenZhen.MyClass
{
    /// <summary>
    /// 接口 
    /// </summary>
    public class HisClass
    {
        /// <summary>
        /// Built when the class is first used, so the naming-service connection is made then. If
        /// jacorb.ior cannot be read or the connection fails, the exception escapes the static
        /// initializer and surfaces as a TypeInitializationException on every later use of
        /// HisClass.
        /// </summary>
        static readonly InterfaceClass _interfaceClass = new InterfaceClass();

        /// <summary>
        /// 医疗机构编码
        /// </summary>
        static string yljgbm;
        /// <summary>
        /// Cached after the first non-empty read; an empty result is not cached, so the ini file is
        /// read and decrypted again on the next access. Setting the property replaces the cached
        /// value for all later requests.
        /// </summary>
        public static string _yljgbm
        {
            get
            {
                if (string.IsNullOrEmpty(yljgbm))
                {
                    // The stored value is DES-encrypted, so it is decrypted with
                    // ZnDecryptDesEncryptDes._newPass before use.
                    yljgbm =
                        ZnDecryptDesEncryptDes.DecryptDes(
                            ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "yljgbm", ""), ZnDecryptDesEncryptDes._newPass);
                }
                return yljgbm;
            }
            set { yljgbm = value; }
        }
        /// <summary>
        /// 操作员编码
        /// </summary>
        static string czybm;
        /// <summary>
        /// Read as plain text from the same ini file, with the same rule: re-read while empty,
        /// cached once non-empty.
        /// </summary>
        public static string _czybm
        {
            get
            {
                if (string.IsNullOrEmpty(czybm))
                {
                    czybm = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czybm", "");
                }
                return czybm;
            }
            set { czybm = value; }
        }
        /// <summary>
        /// 操作员姓名
        /// </summary>
        static short[] czyxm;
        /// <summary>
        /// Kept as short[] because the remote calls take names in that form;
        /// MyPublic.StringToShorts converts the ini text. A null or zero-length array causes a
        /// fresh read.
        /// </summary>
        public static short[] _czyxm
        {
            get
            {
                if (czyxm == null || czyxm.Length == 0)
                {
                    czyxm = MyPublic.StringToShorts(ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "czyxm", ""));
                }
                return czyxm;
            }
            set { czyxm = value; }
        }

        /// <summary>
        /// 判断是否成功,不成功显示提示
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        static bool IsSUC(short[] res)
        {
            bool isSuc;
            // The reply is turned back into text and trimmed, so leading blanks do not hide the
            // status prefix.
            string mess = ZnGeneral.GetValueString(MyPublic.ShortsToString(res)).Trim();
            // Success means the reply starts with SUC in any letter case, e.g. "suc" or "SUCCESS".
            // Text shorter than three characters counts as failure, which also keeps Substring
            // from throwing.
            if (mess.Length >= 3 && (mess.Substring(0, 3)).ToUpper() == "SUC")
            {
                isSuc = true;
            }
            else
            {
                isSuc = false;
                // An empty reply still gets a message, so the user is never shown a blank failure
                // box.
                if (string.IsNullOrEmpty(mess))
                {
                    mess = "调用接口失败!";
                }
                // Every failure is reported here, so callers only test the returned bool and show
                // nothing further on failure.
                ZnGeneral.JbMess(mess);
            }
            return isSuc;
        }



        #region 目录

        /// <summary>
        /// 修改单项目录信息 
        /// </summary>
        /// <param name="drYpxxb"></param>
        /// <returns></returns>
        public static bool Ml_UpdateYLJGYPML(DataRow drYpxxb)
        {
            // Sends a one-element array holding the catalogue entry built from one row. The row
            // must contain the YP_YPBM, YPBM1, YP_MC, YP_XMBM and DIRTYPE columns, or the DataRow
            // indexer throws.
            var yljgyps = new YLJGYP[1];
            yljgyps[0].YPTYBM = drYpxxb["YP_YPBM"].ToString().Trim();
            yljgyps[0].YPBYTYBM = drYpxxb["YPBM1"].ToString().Trim();
            yljgyps[0].YLJGYPMC = MyPublic.StringToShorts(drYpxxb["YP_MC"].ToString().Trim());
            yljgyps[0].YLJGYPBM = drYpxxb["YP_XMBM"].ToString().Trim();
            yljgyps[0].JSXM = drYpxxb["DIRTYPE"].ToString().Trim();
            // ZRSJ and SPZT are sent empty; no value for them comes from the row.
            yljgyps[0].ZRSJ = "";
            yljgyps[0].SPZT = "";
            // Not wrapped in try/catch, so a failure in the remote call or in service lookup
            // reaches the caller as an exception.
            short[] res = _interfaceClass._mlInterface.UpdateYLJGYPML(_yljgbm, yljgyps, _czybm, _czyxm);
            return IsSUC(res);
        }

        //诊疗目录
        public static bool Ml_UpdateYLJGZLML(DataRow drYpxxb)
        {
            // Same pattern as the drug update, but without a secondary code: YP_YPBM fills the
            // common code, YP_XMBM the institution code and YP_MC the name.
            var yljgzls = new YLJGZL[1];
            yljgzls[0].ZLTYBM = drYpxxb["YP_YPBM"].ToString().Trim();
            yljgzls[0].YLJGZLMC = MyPublic.StringToShorts(drYpxxb["YP_MC"].ToString().Trim());
            yljgzls[0].YLJGZLBM = drYpxxb["YP_XMBM"].ToString().Trim();
            yljgzls[0].JSXM = drYpxxb["DIRTYPE"].ToString().Trim();
            yljgzls[0].ZRSJ = "";
            yljgzls[0].SPZT = "";
            short[] res = _interfaceClass._mlInterface.UpdateYLJGZLML(_yljgbm, yljgzls, _czybm, _czyxm);
            return IsSUC(res);
        }

        /// <summary>
        /// Unlike the other update helpers, this one returns nothing and shows its own success
        /// message. A failure has already been shown by IsSUC.
        /// </summary>
        public static void Ml_UpdateYLJGJBML(string jbbm)
        {
            var yljgzls = new YLJGJB[1];
            yljgzls[0].JBTYBM = jbbm;
            yljgzls[0].ZRSJ = "";
            yljgzls[0].SPZT = "";
            short[] res = _interfaceClass._mlInterface.UpdateYLJGJBML(_yljgbm, yljgzls, _czybm, _czyxm);
            if (IsSUC(res))
            {
                ZnGeneral.JbMess("更新成功!", 1);
            }
        }

        /// <summary>
        /// 获取药品目录
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="lb"></param>
        public static void Ml_GetYPML(ref DataTable dt, string lb)
        {
            YP[] yps;
            // Fills rows into the caller's table. It must already have every column named below;
            // rows are appended and existing rows are kept. The ref parameter gives it the same
            // signature as Ml_GetJBML, which replaces the table, so all three fetchers can be
            // passed to the same download form.
            short[] res = _interfaceClass._mlInterface.GetYPML("19700101", _yljgbm, _czybm, _czyxm, out yps);
            if (IsSUC(res))
            {
                // yps is only read after a successful reply. Every string field is trimmed, so a
                // null field in any entry would throw here.
                foreach (YP yp in yps)
                {
                    DataRow dr = dt.NewRow();
                    // lb is copied into YKA096_LX on every row. The download form's filter in
                    // MenuClass selects on this same value, so the two must match.
                    dr["YKA096_LX"] = lb;
                    dr["YKA002"] = yp.YPTYBM.Trim();
                    dr["YKA601"] = yp.YPBYTYBM.Trim();
                    dr["YAA027"] = MyPublic.ShortsToString(yp.CCBM).Trim();
                    dr["YKA003"] = MyPublic.ShortsToString(yp.ZWMC).Trim();
                    dr["YKA284"] = MyPublic.ShortsToString(yp.YWMC).Trim();
                    dr["YKA609"] = MyPublic.ShortsToString(yp.BM).Trim();
                    dr["YKA389"] = yp.PY.Trim();
                    dr["YKA401"] = yp.WB.Trim();
                    dr["YKA001"] = MyPublic.ShortsToString(yp.SL).Trim();
                    dr["YKD110"] = MyPublic.ShortsToString(yp.LB).Trim();
                    dr["YKA606"] = yp.JSXM.Trim();
                    dr["YKA603"] = yp.FCFY.Trim();
                    dr["AKA070"] = MyPublic.ShortsToString(yp.JX).Trim();
                    dr["YKE103"] = MyPublic.ShortsToString(yp.SM).Trim();
                    dr["YAE036"] = yp.YLQYSJ.Trim();
                    dt.Rows.Add(dr);
                }
            }
        }


        /// <summary>
        /// 获取诊疗目录
        /// </summary>
        public static void Ml_GetZLML(ref DataTable dt, string lb)
        {
            ZL[] zls;
            // ym is passed by ref, so the service may change it. Its returned value is not read
            // afterwards.
            short ym = 30;
            short[] res = _interfaceClass._mlInterface.GetZLML("19700101", _yljgbm, _czybm, _czyxm, "20", ref ym, out zls);
            if (IsSUC(res))
            {

                // Kept outside the loop and passed by ref, so whatever StrToWbPy stores in it on
                // one row is handed back on the next.
                DataTable dttemp = null;
                foreach (ZL zl in zls)
                {
                    DataRow dr = dt.NewRow();
                    dr["YKA096_LX"] = lb;
                    dr["YKA002"] = zl.ZLTYBM.Trim();
                    dr["YAA027"] = zl.LB.Trim();
                    dr["YKA003"] = MyPublic.ShortsToString(zl.MC).Trim();
                    dr["YKA284"] = MyPublic.ShortsToString(zl.NH).Trim();
                    dr["YKA609"] = MyPublic.ShortsToString(zl.CW).Trim();
                    // The treatment items carry no pinyin or wubi codes of their own, unlike
                    // drugs, so both are computed from the Chinese name just written to YKA003.
                    // Element 0 goes to YKA389 and element 1 to YKA401.
                    string[] pinyin = ZnGeneral.StrToWbPy(ref dttemp, dr["YKA003"].ToString());
                    dr["YKA389"] = pinyin[0];
                    dr["YKA401"] = pinyin[1];
                    // LB fills both YAA027 and YKD110.
                    dr["YKD110"] = zl.LB.Trim();
                    dr["YKA603"] = MyPublic.ShortsToString(zl.DW).Trim();
                    dr["YKE103"] = MyPublic.ShortsToString(zl.SM).Trim();
                    dr["YAE036"] = zl.YLQYSJ.Trim();
                    dt.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// 获取疾病目录
        /// </summary>
        public static void Ml_GetJBML(ref DataTable dt, string lb)
        {
            JB[] jbs;
            short zrss;
            // This request passes its date with dashes, while the drug and treatment requests pass
            // digits only. zrss is returned but not used.
            short[] res = _interfaceClass._mlInterface.GetJBML("1970-01-01", _yljgbm, _czybm, _czyxm, "", out zrss, out jbs);
            if (IsSUC(res))
            {
                var list = new List<JB>(jbs);
                // Replaces the caller's table with one whose columns come from the JB fields, so
                // lb is ignored. On failure dt is left unchanged.
                dt = ModelClass<JB>.ModelToDataTable(list);
            }
        }


        /// <summary>
        /// 获取性质为1(医院001)的GZ_YPXXB药品数据
        /// </summary>
        /// <param name="yljgyps"></param>
        /// <returns></returns>
        public static bool Ml_GetYLJGYPML(out YLJGYP[] yljgyps)
        {
            short zrss;
            // The two empty strings and the discarded zrss count are passed through as they are.
            // The caller gets the raw YLJGYP array and must check the bool before using it.
            short[] res = _interfaceClass._mlInterface.GetYLJGYPML(_yljgbm, _czybm, _czyxm, "", "", out zrss, out yljgyps);
            return IsSUC(res);
        }

        /// <summary>
        /// 获取GZ_MZXMDMB诊疗数据
        /// </summary>
        /// <param name="yljgzls"></param>
        /// <returns></returns>
        public static bool Ml_GetYLJGZLML(out YLJGZL[] yljgzls)
        {
            short zrss;
            short[] res = _interfaceClass._mlInterface.GetYLJGZLML(_yljgbm, _czybm, _czyxm, "", "", out zrss, out yljgzls);
            return IsSUC(res);
        }

        /// <summary>
        /// Disease-catalogue counterpart of the two methods above, with the same argument pattern.
        /// </summary>
        public static bool Ml_GetYLJGJBML(out YLJGJB[] yljgjbs)
        {
            short zrss;
            short[] res = _interfaceClass._mlInterface.GetYLJGJBML(_yljgbm, _czybm, _czyxm, "", "", out zrss, out yljgjbs);
            return IsSUC(res);
        }


        #endregion


        /// <summary>
        /// 验证社保卡
        /// </summary>
        /// <param name="ylzh"></param>
        /// <param name="mm"></param>
        /// <param name="grxx"></param>
        /// <returns></returns>
        public static bool Mz_GetGRJBXX(string ylzh, string mm, ref GRXX grxx)
        {
            // This and the other Mz_ helpers catch any exception, including one from service
            // lookup, show its message and return false. Callers therefore see only the bool.
            bool isSuc = false;
            try
            {
                //YLZH/ShBZH/SBK/CardNO	个人医保证号	string		   
                short[] res = _interfaceClass._mzInterface.GetGRJBXX(_yljgbm, ylzh, mm, _czybm, _czyxm, out grxx);
                // grxx has already been overwritten by the out argument before the status is
                // checked, so its contents are only meaningful when this returns true.
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;
        }

        /// <summary>
        /// 门诊挂号登记操作
        /// </summary>
        /// <param name="mzghdj"></param>
        /// <param name="ylzh"></param>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static bool Mz_SaveMZGH(MZGHDJ mzghdj, string ylzh, string mm)
        {
            // Registers an outpatient visit. The settlement details returned by SaveMZGH are
            // discarded; only success or failure reaches the caller.
            bool isSuc = false;
            try
            {
                MZGHJSDetail[] mzghjsDetails;
                short[] res = _interfaceClass._mzInterface.SaveMZGH(_yljgbm, ylzh, mm, mzghdj, out mzghjsDetails,
                                                                    _czybm, _czyxm);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;
        }
        public static bool Mz_SaveMzTh(string mzlsh, string ksmc, string bmlx)
        {
            return true;
        }
        /// <summary>
        /// 门诊重复结算查询
        /// </summary>
        /// <param name="mzlsh"></param>
        /// <param name="mzghxx"></param>
        /// <returns></returns>
        public static bool Mz_SearchMZGH(string mzlsh, out MZGHXX mzghxx)
        {
            bool isSuc = false;
            // Assigned before the try because an out parameter must be set on every path,
            // including when the call throws before filling it.
            mzghxx = new MZGHXX();
            try
            {
                short[] res = _interfaceClass._mzInterface.SearchMZGH(_yljgbm, mzlsh, _czybm, _czyxm, out mzghxx);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;
        }
        /// <summary>
        /// MZDJ
        /// </summary>	
        /// <param name="mzdj"></param>
        /// <returns></returns>
        public static bool Mz_SaveMZDJ(MZDJ mzdj)
        {
            // Passes the MZDJ record through unchanged with the institution and operator fields.
            bool isSuc = false;
            try
            {
                short[] res = _interfaceClass._mzInterface.SaveMZDJ(_yljgbm, mzdj, _czybm, _czyxm);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;

        }

        /// <summary>
        /// 保存门诊费用
        /// </summary>	
        /// <returns></returns>
        public static bool Mz_SaveMZFY(string mzlsh,string djh, DataTable dtCfq, out MZJSJG mzjsjg)
        {
            bool isSuc = false;
            mzjsjg = new MZJSJG();
            try
            {
                // One MZFYDetail per row of dtCfq, in row order. An empty table sends a
                // zero-length array.
                var mzfys = new MZFYDetail[dtCfq.Rows.Count];

                // The row's ID column becomes the detail number NO, XMBM the institution item code
                // and YPMC the common code. Text fields go through StringToShorts.
                for (int j = 0; j < dtCfq.Rows.Count; j++)
                {
                    DataRow dr = dtCfq.Rows[j];
                    mzfys[j].NO = dr["ID"].ToString();
                    mzfys[j].YLJGNBBM = dr["XMBM"].ToString();
                    mzfys[j].TYBM = dr["YPMC"].ToString();
                    mzfys[j].JSXM = dr["ZY_XDR"].ToString();
                    mzfys[j].MC = MyPublic.StringToShorts(dr["XY_YM"].ToString());
                    mzfys[j].GG = MyPublic.StringToShorts(dr["XY_GG"].ToString());
                    mzfys[j].DW = MyPublic.StringToShorts(dr["XY_DW"].ToString());
                    // Price, quantity and total are converted with GetValueDouble and are not
                    // checked against each other; HJJE is taken as stored, not as DJ × SL.
                    mzfys[j].DJ = ZnGeneral.GetValueDouble(dr["XY_SJ"]);
                    mzfys[j].SL = ZnGeneral.GetValueDouble(dr["XY_ZJL"]);
                    mzfys[j].HJJE = ZnGeneral.GetValueDouble(dr["XY_SE"]);
                }
                short[] res = _interfaceClass._mzInterface.SaveMZFY(_yljgbm, mzlsh, djh, mzfys, _czybm, _czyxm, out mzjsjg);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }

            return isSuc;

        }

        /// <summary>
        /// 门诊结算确认
        /// </summary>
        /// <param name="mzlsh"></param>
        /// <param name="djh"></param>
        /// <param name="zf"></param>
        /// <returns></returns>
        public static bool Mz_MZZFQR(string mzlsh, string djh, double zf)
        {
            bool isSuc = false;
            try
            {
                // The fifth argument is passed as a fixed 0, and zf carries the amount being
                // confirmed.
                short[] res = _interfaceClass._mzInterface.MZZFQR(_yljgbm, mzlsh, djh, zf, 0, _czybm, _czyxm);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;
        }

        /// <summary>
        /// 门诊退费
        /// </summary>
        /// <param name="mzlsh"></param>
        /// <param name="djh"></param>
        /// <param name="newDjh"></param>
        /// <param name="mzjsjg"></param>
        /// <returns></returns>
        public static bool Mz_MZTF(string mzlsh, string djh, string newDjh, out MZJSJG mzjsjg)
        {
            bool isSuc = false;
            mzjsjg = new MZJSJG();
            try
            {
                MZFYDetail[] mzfyDetails;
                // A refund needs the original fee lines, so they are fetched first. If that fails,
                // no refund is sent and false is returned, with the message already shown.
                if (Mz_GetMZFYMX(mzlsh, djh, out mzfyDetails))
                {
                    for (int j = 0; j < mzfyDetails.Length; j++)
                    {
                        // Each line is mirrored by negating quantity and total, e.g. SL 2, HJJE
                        // 30.5 becomes SL -2, HJJE -30.5. The price DJ stays positive.
                        mzfyDetails[j].SL = mzfyDetails[j].SL * (-1);
                        mzfyDetails[j].HJJE = mzfyDetails[j].HJJE * (-1);
                    }
                    // The negated lines are posted against the original djh with newDjh as the new
                    // voucher. mzjsjg then holds the refund's settlement result.
                    short[] res = _interfaceClass._mzInterface.MZTF(_yljgbm, mzlsh, djh, mzfyDetails, newDjh, _czybm, _czyxm, out mzjsjg);
                    isSuc = IsSUC(res);
                }
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }

            return isSuc;
        }

        /// <summary>
        /// 门诊划价费用清单费用明细查询
        /// </summary>
        /// <param name="mzlsh"></param>
        /// <param name="djh"></param>
        /// <param name="mzfyDetails"></param>
        /// <returns></returns>
        public static bool Mz_GetMZFYMX(string mzlsh, string djh, out MZFYDetail[] mzfyDetails)
        {
            bool isSuc = false;
            // Null until the call fills it, so callers must check the bool before reading the
            // array.
            mzfyDetails = null;
            try
            {

                short[] res = _interfaceClass._mzInterface.GetMZFYMX(_yljgbm, mzlsh, djh, _czybm, _czyxm, out mzfyDetails);
                isSuc = IsSUC(res);

            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }

            return isSuc;
        }

        /// <summary>
        /// 门诊结算信息
        /// </summary>
        /// <param name="mzlsh"></param>
        /// <param name="djh"></param>
        /// <param name="mzjsjg"></param>
        /// <returns></returns>
        public static bool Mz_GetMZJSJG(string mzlsh, string djh, ref MZJSJG mzjsjg)
        {
            bool isSuc = false;
            try
            {
                // The ref argument is passed on as out, so its earlier value is always replaced,
                // even when the call then fails.
                short[] res = _interfaceClass._mzInterface.GetMZJSJG(_yljgbm, mzlsh, djh, _czybm, _czyxm, out mzjsjg);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;
        }
        /// <summary>
        /// 取消门诊结算
        /// </summary>
        /// <param name="mzlsh">门诊流水号</param>
        /// <param name="djh">单据号</param>
        /// <param name="ksbm"></param>
        /// <param name="brlx"></param>
        /// <param name="drQuery"></param>
        /// <param name="mzlx"></param>
        /// <param name="jsqye">结算前金额</param>
        /// <returns></returns>
        public static string Mz_CancelJs(string mzlsh, string djh, string ksbm, string brlx, DataRow drQuery, string mzlx, decimal jsqye)
        {
            // The new voucher number is the old one plus the current ten-thousandths of a second
            // as four digits; djh "A100" at .1234567 s gives "A1001234". Two cancellations within
            // the same fraction would produce the same suffix.
            string newDjh = djh + DateTime.Now.ToString("ffff");
            MZJSJG mzjsjg;
            // The refund is posted before the user is asked anything. An empty string means
            // failure at any step or a declined confirmation.
            if (!Mz_MZTF(mzlsh, djh, newDjh, out mzjsjg))
            {
                return "";
            }
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("医疗机构编码：" + mzjsjg.theMZZFJG.YLJGBM);
            sb.AppendLine("医疗机构名称：" + MyPublic.ShortsToString(mzjsjg.theMZZFJG.YLJGMC));
            sb.AppendLine("门诊流水号：" + mzjsjg.theMZZFJG.MZLSH);
            sb.AppendLine("单据号：" + mzjsjg.theMZZFJG.DJH);
            sb.AppendLine("医疗证号：" + mzjsjg.theMZZFJG.YLZH);
            sb.AppendLine("电脑号：" + mzjsjg.theMZZFJG.DNH);
            sb.AppendLine("姓名：" + MyPublic.ShortsToString(mzjsjg.theMZZFJG.XM));
            sb.AppendLine("金额：" + mzjsjg.theMZZFJG.JE);
            sb.AppendLine("现金合计：" + mzjsjg.theMZZFJG.XJHJ);
            sb.AppendLine("记帐合计：" + mzjsjg.theMZZFJG.JZHJ);
            sb.AppendLine("\r\n继续退费吗?");
            string mss = sb.ToString();
            // The summary shows the refund result's amounts and ends with a yes/no question.
            // Answering no returns an empty string without calling MZZFQR.
            if (ZnGeneral.JbMess(mss, "yesno"))
            {
                // Confirms the refund under the new voucher number, using the cash total from the
                // refund result.
                if (!Mz_MZZFQR(mzlsh, newDjh, mzjsjg.theMZZFJG.XJHJ))
                {
                    return "";
                }
                //更新ZNYBYLJGZL
                MzClass.UpLocaDataCancel(mzlsh, drQuery);
                //门诊退费HIS修改
                if (!Mz_SaveMzTh(mzlsh, ksbm, brlx))
                {
                    return "";
                }
                ZnGeneral.JbMess("取消门诊结算成功!");
                // Eleven pipe-separated fields, in the order given by the index comments. Cash and
                // account totals get a leading minus sign added as text, and jsqye is written with
                // its default formatting.
                string value = string.Format(
                    "{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}",
                    mzjsjg.theMZZFJG.YLJGBM,//      医疗机构编码 0
                    MyPublic.ShortsToString(mzjsjg.theMZZFJG.YLJGMC),//医疗机构名称 1
                    mzjsjg.theMZZFJG.YLZH,//医疗证号 2  
                    mzjsjg.theMZZFJG.DNH,//电脑号 3
                    "-" + mzjsjg.theMZZFJG.XJHJ,//现金 4
                    "-" + mzjsjg.theMZZFJG.JZHJ,//个人账户合计 5
                    newDjh,//退费后单据号 6
                    mzlx,//门诊类型 7
                    _czybm, MyPublic.ShortsToString(_czyxm), jsqye);//操作员编码 8 操作员姓名 9  结算前金额 10
                return value;
            }
            return "";
        }


        /// <summary>
        /// 门诊对账表数据
        /// </summary>
        /// <param name="rq1"></param>
        /// <param name="rq2"></param>
        /// <param name="mzjzDetails"></param>
        /// <returns></returns>
        public static bool Mz_MZJZDetail(string rq1, string rq2, out MZJZDetail[] mzjzDetails)
        {
            bool isSuc = false;
            // Null unless the call fills it. rq1 and rq2 are passed through exactly as given, with
            // no date parsing here.
            mzjzDetails = null;
            try
            {
                short[] res = _interfaceClass._dzInterface.GetMZJZ(_yljgbm, _czybm, _czyxm, rq1, rq2, out mzjzDetails);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;
        }

        public static bool Mz_UploadMZDZ(MZJZDetail[] mzjzDetails)
        {
            bool isSuc = false;
            try
            {
                // Sends the reconciliation details back through the same DZ service used to fetch
                // them.
                short[] res = _interfaceClass._dzInterface.UploadMZJZ(_yljgbm, _czybm, _czyxm, mzjzDetails);
                isSuc = IsSUC(res);
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.Message);
            }
            return isSuc;
        }

        /// <summary>
        /// Inserts one local settlement row built from dictJs. Every key read below must be
        /// present, or the Dictionary indexer throws KeyNotFoundException; nothing here catches it.
        /// </summary>
        public static void UpLocaData(Dictionary<string, string> dictJs)
        {
            // The always-false condition returns no rows, only the YB_CQJSMAIN column layout, so
            // NewRow gets the right schema.
            DataTable dtZnybylac = MySql.GetDataTable("*", "YB_CQJSMAIN", "1=2");
            DataRow dr = dtZnybylac.NewRow();
            dr["MZ"] = dictJs["MZ"];
            dr["HISID"] = dictJs["HISID"];
            dr["XM"] = dictJs["XM"];
            dr["XB"] = dictJs["XB"];
            dr["NL"] = dictJs["NL"];
            dr["YLLB"] = dictJs["YLLB"];
            dr["SHBZSBH"] = dictJs["SHBZSBH"];
            dr["KSBM"] = dictJs["KSBM"];
            dr["YSBM"] = dictJs["YSBM"];
            dr["RYZD"] = dictJs["RYZD"];
            dr["BFZ"] = dictJs["BFZ"];
            dr["BAH"] = dictJs["BAH"];
            dr["SYZHM"] = dictJs["SYZHM"];
            dr["XSECSRQ"] = dictJs["XSECSRQ"];
            dr["XZLB"] = dictJs["XZLB"];
            dr["JSLB"] = dictJs["JSLB"];
            dr["BCJSZJE"] = dictJs["BCJSZJE"];
            dr["CFJSLX"] = dictJs["CFJSLX"];
            dr["JYLSH"] = dictJs["JYLSH"];
            dr["TCZF"] = dictJs["TCZF"];
            dr["XJZF"] = dictJs["XJZF"];
            dr["DELPJE"] = dictJs["DELPJE"];
            dr["LSQFXGWYFH"] = dictJs["LSQFXGWYFH"];
            dr["ZXJSSJ"] = dictJs["ZXJSSJ"];

            // CZ is always set to 0 here rather than taken from the dictionary.
            dr["CZ"] = 0;
            RunSqlCommon.RunDataAdd(dr);
        }
    }

    /// <summary>
    /// Holds the IIOP channel, the naming-service reference and one lazily resolved proxy per
    /// remote module. A proxy is cached only after a successful lookup.
    /// </summary>
    public class InterfaceClass
    {
		private readonly omg.org.CosNaming.NamingContext _nameService;
		
		/// <summary>
		/// Registered with ChannelServices in the constructor unless a channel named IIOPChannel
		/// already exists.
		/// </summary>
		readonly Ch.Elca.Iiop.IiopClientChannel _channel = new Ch.Elca.Iiop.IiopClientChannel();
		
		/// <summary>
		/// jacorb.ior
		/// </summary>
		string ior;
		/// <summary>
		/// Cached after the first read; the file is read again only while the cached text is empty.
		/// </summary>
		public string _ior
		{
			get
			{
				if (string.IsNullOrEmpty(ior))
				{
					// Read from jacorb.ior in the program's startup folder using the system
					// default encoding, and trimmed so a trailing newline does not become part of
					// the reference.
					ior = File.ReadAllText(Application.StartupPath + @"\jacorb.ior", System.Text.Encoding.Default).Trim();
				}
				return ior;
			}
			set { ior = value; }
		}

		
		/// <summary>
		/// 目录接口
		/// </summary>
		intML mlInterface;
		/// <summary>
		/// Resolved by name on first use. If the lookup fails, GetInterface has already shown an
		/// error and null is returned, and the lookup is tried again on the next access. HisClass
		/// uses the result without a null check.
		/// </summary>
		public intML _mlInterface
		{
			get
			{
                if (mlInterface == null)
				{
                    MarshalByRefObject M = GetInterface("ML", "");
				    if (M != null)
				    {
				        // The resolved object is a remoting proxy. The cast is where a mismatch
				        // between the registered object and intML would show up.
				        mlInterface = (intML) M;
				    }
				}
				return mlInterface;
			}
			set { mlInterface = value; }
		}


		
		/// <summary>
		/// 门诊接口
		/// </summary>
		intMZ mzInterface;
		public intMZ _mzInterface
		{
			get
			{
				if (mzInterface == null)
				{
				    // The outpatient service is the only one looked up with a non-empty kind,
				    // Service. The others are looked up with an empty kind.
				    MarshalByRefObject M = GetInterface("MZYL", "Service");
				    if (M != null)
				    {
				        mzInterface = (intMZ) M;
				    }
				}
				return mzInterface;
			}
			set { mzInterface = value; }
		}
		
		/// <summary>
		/// 住院接口
		/// </summary>
		intZY zyInterface;
		public intZY _zyInterface
		{
			get
			{
                if (zyInterface == null)
				{
					MarshalByRefObject M = GetInterface("ZYYL", "");
				    if (M != null)
				    {
                        zyInterface = (intZY)M;
				    }
				}
				return zyInterface;
			}
			set { zyInterface = value; }
		}
		
		/// <summary>
		/// 系统信息接口
		/// </summary>
		hi.modSysInfo.intSys syInterface;
		public hi.modSysInfo.intSys _syInterface
		{
			get
			{
				if (syInterface == null)
				{
					MarshalByRefObject M = GetInterface("SysInfo", "");
				    if (M != null)
				    {
                        syInterface = (hi.modSysInfo.intSys)M;
				    }
				}
				return syInterface;
			}
			set { syInterface = value; }
		}

		//对账
		hi.modDZ.intDZ dzInterface;
		public hi.modDZ.intDZ _dzInterface
		{
			get
			{
				if (dzInterface == null)
				{
					MarshalByRefObject M = GetInterface("DZ", "");
				    if (M != null)
				    {
                        dzInterface = (hi.modDZ.intDZ)M;
				    }
				}
				return dzInterface;
			}
			set { dzInterface = value; }
		}

		/// <summary>
		/// Resolved the same way as the others, under the name SBDZ.
		/// </summary>
		hi.modSBDZ.intSBDZ sbdzInterface;
		public hi.modSBDZ.intSBDZ _sbdzInterface
		{
			get
			{
				if (sbdzInterface == null)
				{
					MarshalByRefObject M = GetInterface("SBDZ", "");
				    if (M != null)
				    {
                        sbdzInterface = (hi.modSBDZ.intSBDZ)M;
				    }
				}
				return sbdzInterface;
			}
			set { sbdzInterface = value; }
		}

		#region 构造函数
		
		/// <summary>
		/// Order matters: the channel must be registered before Connect, and _ior is read here, so
		/// a missing file fails the constructor.
		/// </summary>
		public InterfaceClass()
		{
			var chan = System.Runtime.Remoting.Channels.ChannelServices.GetChannel("IIOPChannel");
			if (chan == null) System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(_channel, false);
			// Produces a proxy to the CosNaming naming context described by the IOR text. Every
			// later lookup goes through it.
			_nameService = (omg.org.CosNaming.NamingContext)System.Runtime.Remoting.RemotingServices.Connect(typeof(omg.org.CosNaming.NamingContext), _ior);
		}
		
		#endregion

		#region 获取接口
		
		private MarshalByRefObject GetInterface(string sname, string server)
		{
		    MarshalByRefObject M = null;
		    try
            {

                // The name has a single component: the first argument is the component id and the
                // second its kind.
                omg.org.CosNaming.NameComponent[] name ={ new omg.org.CosNaming.NameComponent(sname, server) };
                M = _nameService.resolve(name);
           }
		    catch (Exception ex)
		    {
		        // Failures are shown in a message box and swallowed, so the caller only sees null.
		        MessageBox.Show(ex.Message);
		    }
		    finally
		    {
		    }
		    return M;
		}
		#endregion
	

    }

}
