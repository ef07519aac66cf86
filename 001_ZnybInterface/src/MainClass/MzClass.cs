/*
 * Shared helpers for the outpatient pages, each choosing its behaviour from the configured
 * insurance or rural-cooperative interface. Mzsf opens the matching outpatient settlement dialog
 * modally and copies the amount it settled into the caller's variable. QueryGrxx reads the insured
 * person's details through that interface's reader or query dialog and copies them into the
 * registration form. GetIcd10 and Dicd pick the diagnosis table that fits the interface and let
 * the user choose a code and name. The remaining methods update rows in zy_fzxxb and YB_CQJSMAIN
 * with SQL text built by string.Format, doubling single quotes in string values through SqlText.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using WeldeDor.YhClass;
using ZnCommon.ZnClass;
using znproc.MyClass;
using ZnZygl.Frm;
using ZnybInterface.MainClass.WebService;
using ZnCommon.MyControl;

namespace ZnybInterface.MainClass
{
    /// <summary>
    /// 门诊页面使用的公用函数
    /// </summary>
    public class MzClass
    {
        /// <summary>
        /// 门诊收费
        /// </summary>
        public static void Mzsf(DataRow _drCfmxbx, DataTable _dtCfq, ref decimal dYbjsje, DataTable dtFy)
        {
            // When the rural-cooperative interface setting is nhSiChuan, settlement follows the
            // stored medical-insurance interface instead of the value GetInterfaceEnum returns.
            InterfaceType.InterfaceEnum _interfaceEnum = MyPublic._nhInterfaceEnum == InterfaceType.InterfaceEnum.nhSiChuan ?
                MyPublic._ybInterfaceEnum : MyPublic.GetInterfaceEnum();

            // Every settlement branch follows the same steps: build the form from the prescription
            // row and detail table, show it modally, read _decYbjz once it closes, then dispose
            // it. An interface with no branch here leaves dYbjsje at the caller's value.
            switch (_interfaceEnum)
            {
                case InterfaceType.InterfaceEnum.ybYinHai:   //门诊医保 银海医院

                    RenvoNia.MyFrm.Frm2_1门诊前台结算 _frmMzsf = new RenvoNia.MyFrm.Frm2_1门诊前台结算(_drCfmxbx, _dtCfq);
                    _frmMzsf.ShowDialog();
                    // The settled amount is read after ShowDialog returns and before Dispose, so
                    // the caller gets whatever the form held when it closed.
                    dYbjsje = _frmMzsf._decYbjz;
                    _frmMzsf.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.ybPanZhiHua:   //攀枝花医保

                    // ybPanZhiHua, ybGuiZhou and ybGuangXiGuiGang reuse the same settlement form
                    // class as the ybYinHai branch.
                    RenvoNia.MyFrm.Frm2_1门诊前台结算 _frmMzsfPzh = new RenvoNia.MyFrm.Frm2_1门诊前台结算(_drCfmxbx, _dtCfq);
                    _frmMzsfPzh.ShowDialog();
                    dYbjsje = _frmMzsfPzh._decYbjz;
                    _frmMzsfPzh.Dispose();

                    break;
                case InterfaceType.InterfaceEnum.ybXingTai:     //邢台医保

                    // ybXingTai uses its own settlement form, but reads the amount the same way.
                    DrareTo.MyFrm.Frm门诊结算 _frmMzsfXt = new DrareTo.MyFrm.Frm门诊结算(_drCfmxbx, _dtCfq);
                    _frmMzsfXt.ShowDialog();
                    dYbjsje = _frmMzsfXt._decYbjz;
                    _frmMzsfXt.Dispose();

                    break;
                case InterfaceType.InterfaceEnum.ybGuiZhou:      //贵州医保

                    RenvoNia.MyFrm.Frm2_1门诊前台结算 _frmMzsfGuiZhou = new RenvoNia.MyFrm.Frm2_1门诊前台结算(_drCfmxbx, _dtCfq);
                    _frmMzsfGuiZhou.ShowDialog();
                    dYbjsje = _frmMzsfGuiZhou._decYbjz;
                    _frmMzsfGuiZhou.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.nhGuiZhou:

                    // The cooperative interfaces (nhGuiZhou, nhChongQing, nhWelroFen,
                    // nhAnHuiLinQuan) each have a dedicated form that is handled with the same
                    // show, read and dispose order.
                    ZnybInhGuiZhou.MyFrm.Frm贵州新农合门诊结算 _frmMzsfGuiZhouNh = new ZnybInhGuiZhou.MyFrm.Frm贵州新农合门诊结算(_drCfmxbx, _dtCfq);
                    _frmMzsfGuiZhouNh.ShowDialog();
                    dYbjsje = _frmMzsfGuiZhouNh._decYbjz;
                    _frmMzsfGuiZhouNh.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.nhChongQing:

                    ZnybInhChongQing.MyFrm.Frm重庆医保门诊结算 _frmMzsfCqYb = new ZnybInhChongQing.MyFrm.Frm重庆医保门诊结算(_drCfmxbx, _dtCfq);
                    _frmMzsfCqYb.ShowDialog();
                    dYbjsje = _frmMzsfCqYb._decYbjz;
                    _frmMzsfCqYb.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.nhWelroFen:

                    ZnybInhWelroFen.MyFrm.Frm广西北流新农合门诊结算 _frmMzsfWelroFen = new ZnybInhWelroFen.MyFrm.Frm广西北流新农合门诊结算(_drCfmxbx, _dtCfq);
                    _frmMzsfWelroFen.ShowDialog();
                    dYbjsje = _frmMzsfWelroFen._decYbjz;
                    _frmMzsfWelroFen.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.ybShenZhen:    //深圳医保

                    ZnybIybShenZhen.MyFrm.Frm深圳市门诊医保结算 _frmMzsfShenZhen = new ZnybIybShenZhen.MyFrm.Frm深圳市门诊医保结算(_drCfmxbx, _dtCfq);
                    _frmMzsfShenZhen.ShowDialog();
                    dYbjsje = _frmMzsfShenZhen._decYbjz;
                    _frmMzsfShenZhen.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.ybGuangXiGuiGang:  //广西贵港医保 门诊前台结算
                    RenvoNia.MyFrm.Frm2_1门诊前台结算 _frmMzsfGuangxiGuiGang = new RenvoNia.MyFrm.Frm2_1门诊前台结算(_drCfmxbx, _dtCfq);
                    _frmMzsfGuangxiGuiGang.ShowDialog();
                    dYbjsje = _frmMzsfGuangxiGuiGang._decYbjz;
                    _frmMzsfGuangxiGuiGang.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.nhAnHuiLinQuan:    //2_1 门诊前台结算   安徽临泉县新农合
                    ZnybInhAnHuiLinQuan.MyFrm.Frm2_1门诊前台结算 _frmMzsfLinQuanNh = new ZnybInhAnHuiLinQuan.MyFrm.Frm2_1门诊前台结算(_drCfmxbx, _dtCfq);
                    _frmMzsfLinQuanNh.ShowDialog();
                    dYbjsje = _frmMzsfLinQuanNh._decYbjz;
                    _frmMzsfLinQuanNh.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.ybFuJianSheng:     // 1  福建省 泉州
                    CynoBex.MyFrm.Frm2_1门诊前台结算 _frmMzsfFjs = new CynoBex.MyFrm.Frm2_1门诊前台结算(_drCfmxbx, _dtCfq);
                    _frmMzsfFjs.ShowDialog();
                    dYbjsje = _frmMzsfFjs._decYbjz;
                    _frmMzsfFjs.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.nullOld:

                    // For nullOld only the interface type code is fetched; no dialog opens, so
                    // dYbjsje keeps its incoming value.
                    string jkno = CfPublic.GetYbLx();
                    break;
                // ybHeBeiHengShui has no settlement step here, and dYbjsje is left unchanged.
                case InterfaceType.InterfaceEnum.ybHeBeiHengShui:
                    break;
            }
        }
        /// <summary>
        /// 查询个人信息
        /// </summary>
        /// <returns></returns>
        public static DataRow QueryGrxx(FrmRydjEdit frmRy)
        {
            // Without the direct-reporting permission the user gets a message and the method
            // returns null before any interface is contacted.
            if (!MyFunction.IsYbPermissions())
            {
                ZnGeneral.JbMess("您没有医保直报权限！"); return null;
            }

            // Unlike Mzsf, this switch has no nhSiChuan override and uses the GetInterfaceEnum
            // value directly.
            InterfaceType.InterfaceEnum _interfaceEnum = MyPublic.GetInterfaceEnum();

            // _dr is the return value. Only the ybYinHai, ybPanZhiHua, ybGuiZhou, ybGuangXiGuiGang
            // and ybHeBeiHengShui branches assign it; every other branch fills the form but
            // returns null.
            DataRow _dr = null;
            switch (_interfaceEnum)
            {
                case InterfaceType.InterfaceEnum.ybYinHai:
                    // The row from GetYb03 is returned even when frmRy is null, so a caller can
                    // pass null to read the person without filling a form.
                    _dr = new HisInterfac().GetYb03(null);
                    if (_dr != null)
                    {
                        if (frmRy != null)
                        {
                            frmRy.T医疗证号.ReadOnly = true;
                            frmRy.T医疗证号.Text = _dr["aac001"].ToString();
                            frmRy.T患者姓名.Text = _dr["aac003"].ToString();
                            frmRy.T出生日期.Text = _dr["aac006"].ToString();
                            // A code of "1" becomes 男 (male) and any other value becomes 女
                            // (female).
                            frmRy.T性别.Text = _dr["aac004"].ToString() == "1" ? "男" : "女";
                            frmRy.T身份证号.Text = _dr["aac002"].ToString();
                            frmRy.T单位地址.Text = _dr["aab003"].ToString();
                            frmRy.T家庭住址.Text = _dr["aab003"].ToString();
                            // aac084 equal to "1" shows as 退休 (retired); anything else shows as 在职
                            // (employed).
                            frmRy.T人员属性.Text = _dr["aac084"].ToString() == "1" ? "退休" : "在职";
                            frmRy.T付款方式.Text = "医保";
                        }
                    }
                    break;
                case InterfaceType.InterfaceEnum.ybPanZhiHua:
                    string Ybcardno = string.Empty;
                    _dr = new HisInterfac().GetYb03(null);
                    if (_dr != null)
                    {
                        if (frmRy != null)
                        {
                            frmRy.T医疗证号.ReadOnly = true;
                            frmRy.T医疗证号.Text = _dr["aac001"].ToString();
                            frmRy.T患者姓名.Text = _dr["aac003"].ToString();
                            frmRy.T出生日期.Text = _dr["aac006"].ToString();
                            // Unlike the ybYinHai branch, gender and the person attribute
                            // (akc021_cn) are copied as they are, and both addresses come from
                            // aab004 rather than aab003.
                            frmRy.T性别.Text = _dr["aac004"].ToString();
                            frmRy.T身份证号.Text = _dr["aac002"].ToString();
                            frmRy.T单位地址.Text = _dr["aab004"].ToString();
                            frmRy.T家庭住址.Text = _dr["aab004"].ToString();
                            frmRy.T人员属性.Text = _dr["akc021_cn"].ToString();
                            frmRy.T付款方式.Text = "医保";
                        }
                    }
                    break;
                case InterfaceType.InterfaceEnum.ybXingTai:
                    // This reader returns a Hashtable keyed by Chinese labels rather than a row,
                    // so nothing is assigned to _dr.
                    Hashtable ht = DrareTo.MyClass.MyHisClass.Dryjbxxhzh("");
                    if (ht != null)
                    {
                        if (frmRy != null)
                        {
                            frmRy.T医疗证号.ReadOnly = true;
                            frmRy.T医疗证号.Text = ht["个人编号"].ToString();
                            frmRy.T患者姓名.Text = ht["姓名"].ToString();
                            // The birth date text is parsed with GetValueDateTime and set through
                            // Value, where the other branches set Text.
                            frmRy.T出生日期.Value = ZnGeneral.GetValueDateTime(ht["出生日期"].ToString());
                            frmRy.T性别.Text = ht["性别"].ToString();
                            frmRy.T身份证号.Text = ht["身份证号"].ToString();
                            frmRy.T单位地址.Text = ht["单位名称"].ToString();
                            frmRy.T家庭住址.Text = ht["单位名称"].ToString();
                            frmRy.T人员属性.Text = ht["人员类别"].ToString();
                            // myTextBox1 receives the unit number (单位编号) and myTextBox2 the IC
                            // card number (IC卡号).
                            frmRy.myTextBox1.Text = ht["单位编号"].ToString();
                            frmRy.myTextBox2.Text = ht["IC卡号"].ToString();
                            frmRy.T付款方式.Text = "医保";
                        }
                    }
                    break;
                case InterfaceType.InterfaceEnum.nhSiChuan:
                    // GetScnhRyxx opens its own query dialog and fills the form; _dr stays null.
                    GetScnhRyxx(frmRy);
                    break;
                case InterfaceType.InterfaceEnum.ybGuiZhou:
                    // The card number is cleared first so that, if no row comes back, a number
                    // from an earlier lookup does not stay in the field.
                    frmRy.T医疗证号.Text = "";
                    HisInterfac nhclass = new HisInterfac();
                    _dr = RenvoNia.MyClass.MyClass.GzGetYb03();
                    if (_dr != null)
                    {
                        // UpDm receives the row by reference before any field is read, so it may
                        // change or replace the row. The fields read afterwards use the prm_
                        // prefix.
                        nhclass.UpDm(ref _dr);
                        frmRy.T医疗证号.ReadOnly = true;
                        frmRy.T医疗证号.Text = _dr["prm_aac001"].ToString();
                        frmRy.T患者姓名.Text = _dr["prm_aac003"].ToString();
                        frmRy.T出生日期.Text = _dr["prm_aac006"].ToString();
                        frmRy.T年龄.Text = _dr["prm_akc023"].ToString();
                        frmRy.T性别.Text = _dr["prm_aac004"].ToString();
                        frmRy.T身份证号.Text = _dr["prm_aac002"].ToString();
                        frmRy.T单位地址.Text = _dr["prm_aab004"].ToString();
                        frmRy.T家庭住址.Text = _dr["prm_aab004"].ToString();
                        frmRy.T人员属性.Text = _dr["prm_akc021"].ToString();
                    }

                    break;
                case InterfaceType.InterfaceEnum.nhGuiZhou:
                    ZnybInhGuiZhou.MyFrm.Frm查询参保人信息 _frmcxry = new ZnybInhGuiZhou.MyFrm.Frm查询参保人信息("");
                    // The form is filled only when the dialog closes with OK and its _drRun is
                    // non-null, and the success message appears only in that case. The dialog is
                    // disposed on every path.
                    if (_frmcxry.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        DataRow dr = _frmcxry._drRun;
                        if (dr != null)
                        {
                            // The myButtonRzz2 button is hidden and myTextBox1, which holds the
                            // family code (家庭编码), is locked, so the looked-up identity cannot be
                            // edited.
                            frmRy.myButtonRzz2.Visible = false;
                            frmRy.T医疗证号.ReadOnly = true;
                            frmRy.myTextBox1.Enabled = false;
                            frmRy.myTextBox1.Text = dr["家庭编码"].ToString();
                            frmRy.T医疗证号.Text = dr["成员编码"].ToString();
                            frmRy.T患者姓名.Text = dr["姓名"].ToString();
                            frmRy.T付款方式.Text = "黔合";
                            frmRy.T性别.Text = dr["性别"].ToString();
                            frmRy.T身份证号.Text = dr["身份证"].ToString();
                            frmRy.T单位地址.Text = dr["家庭住址"].ToString();
                            frmRy.T家庭住址.Text = dr["家庭住址"].ToString();
                            frmRy.T人员属性.Text = dr["个人身份属性名称"].ToString();
                            frmRy.T出生日期.Text = dr["出生日期"].ToString();
                            ZnGeneral.JbMess("数据查询成功！", 1);
                        }
                    }
                    _frmcxry.Dispose();
                    break;
                case InterfaceType.InterfaceEnum.nhWelroFen:
                    ZnybInhWelroFen.MyFrm.Frm查询参保人信息 _frmCxRy = new ZnybInhWelroFen.MyFrm.Frm查询参保人信息();
                    _frmCxRy.ShowDialog();
                    _frmCxRy.Dispose();
                    // Fields are copied only when the dialog leaves a non-null _dict. Its keys
                    // (hbh, brxm, xb, brnl, dzbm, cbzt) are read by name.
                    if (_frmCxRy._dict != null)
                    {
                        frmRy.T医疗证号.ReadOnly = true;
                        frmRy.T医疗证号.Text = _frmCxRy._dict["hbh"];
                        frmRy.T患者姓名.Text = _frmCxRy._dict["brxm"];
                        frmRy.T性别.Text = _frmCxRy._dict["xb"];
                        frmRy.T年龄.Text = _frmCxRy._dict["brnl"];
                        frmRy.T家庭住址.Text = _frmCxRy._dict["dzbm"];
                        frmRy.T单位地址.Text = _frmCxRy._dict["dzbm"];
                        frmRy.T付款方式.Text = "农合";
                        frmRy.T人员属性.Text = _frmCxRy._dict["cbzt"];
                    }
                    break;
                case InterfaceType.InterfaceEnum.ybGuangXiGuiGang:
                    // This branch uses the same GzGetYb03 reader and UpDm step as ybGuiZhou, but
                    // reads unprefixed column names and takes the age from yke112.
                    frmRy.T医疗证号.Text = "";
                    HisInterfac nhclass1 = new HisInterfac();
                    _dr = RenvoNia.MyClass.MyClass.GzGetYb03();
                    if (_dr != null)
                    {
                        nhclass1.UpDm(ref _dr);
                        frmRy.T医疗证号.ReadOnly = true;
                        frmRy.T医疗证号.Text = _dr["aac001"].ToString();
                        frmRy.T患者姓名.Text = _dr["aac003"].ToString();
                        frmRy.T出生日期.Text = _dr["aac006"].ToString();
                        frmRy.T年龄.Text = _dr["yke112"].ToString();
                        frmRy.T性别.Text = _dr["aac004"].ToString();
                        frmRy.T身份证号.Text = _dr["aac002"].ToString();
                        frmRy.T单位地址.Text = _dr["aab003"].ToString();
                        frmRy.T家庭住址.Text = _dr["aab003"].ToString();
                        frmRy.T人员属性.Text = _dr["aac012"].ToString();
                        frmRy.T付款方式.Text = "医保";
                    }
                    break;
                case InterfaceType.InterfaceEnum.ybHeBeiHengShui:
                    frmRy.T医疗证号.Text = "";
                    // The row for ybHeBeiHengShui has upper-case column names. AKC020 goes into
                    // myTextBox2, which is then disabled.
                    _dr = LanbeTia.MyClass.MyClass.GetCbryxx();
                    if (_dr != null)
                    {
                        frmRy.T医疗证号.ReadOnly = true;
                        frmRy.myTextBox2.Enabled = false;
                        frmRy.T医疗证号.Text = _dr["AAC001"].ToString();
                        frmRy.myTextBox2.Text = _dr["AKC020"].ToString();
                        frmRy.T患者姓名.Text = _dr["AAC003"].ToString();
                        frmRy.T出生日期.Text = _dr["AAC006"].ToString();
                        // AAC004 equal to "1" gives 男 (male) and any other value gives 女 (female),
                        // the same mapping as the ybYinHai branch.
                        frmRy.T性别.Text = _dr["AAC004"].ToString() == "1" ? "男" : "女";
                        frmRy.T身份证号.Text = _dr["AAC002"].ToString();
                        frmRy.T单位地址.Text = _dr["AAB004"].ToString();
                        frmRy.T家庭住址.Text = _dr["AAB004"].ToString();
                        frmRy.T人员属性.Text = _dr["AKC021"].ToString();
                    }
                    break;
                case InterfaceType.InterfaceEnum.nhAnHuiLinQuan:    //安徽临泉新农合

                    //同Frm2_1门诊前台结算
                    frmRy.T医疗证号.Text = "";
                    // The cooperative reader returns a dictionary keyed by Chinese labels. When it
                    // returns null, the cleared card number stays blank.
                    Dictionary<string, string> dicRy = ZnybInhAnHuiLinQuan.MyClass.MyClass.GetCbryxx();
                    if (dicRy != null)
                    {
                        frmRy.T医疗证号.ReadOnly = true;
                        frmRy.T医疗证号.Text = dicRy["人员编号"];
                        frmRy.T患者姓名.Text = dicRy["人员姓名"];
                        frmRy.T出生日期.Text = dicRy["出生日期"];
                        frmRy.T性别.Text = dicRy["性别"];
                        frmRy.T身份证号.Text = dicRy["身份证号"];
                        frmRy.T单位地址.Text = dicRy["地址"];
                        frmRy.T家庭住址.Text = dicRy["地址"];
                        frmRy.T人员属性.Text = dicRy["人员性质名称"];
                        frmRy.T付款方式.Text = "农合";
                    }
                    break;
                case InterfaceType.InterfaceEnum.nullOld:

                    string jk = CfPublic.GetYbLx();

                    // Only the type code "SC" starts the Sichuan cooperative lookup. Any other
                    // code leaves the form unchanged.
                    if (jk == "SC")  //省或成都农合
                    {
                        GetScnhRyxx(frmRy);
                        // This must run after GetScnhRyxx, because that method sets the payment
                        // field to 农合 and this line replaces it with 现金 (cash).
                        frmRy.T付款方式.Text = "现金";
                    }
                    break;
            }
            return _dr;
        }

        /// <summary>
        /// Shows the Sichuan cooperative query dialog and, only when it returns OK with a non-null
        /// row, copies trimmed values into the registration form. It also fills marital status,
        /// ethnicity, relation to household head and occupation, which the other branches do not
        /// set. The dialog is disposed whether or not it was confirmed.
        /// </summary>
        private static void GetScnhRyxx(FrmRydjEdit frmRy)
        {
            ZnybInhSiChuan.ScFrm.Frm查询参保人信息 _frmcxry = new ZnybInhSiChuan.ScFrm.Frm查询参保人信息();
            if (_frmcxry.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DataRow dr = _frmcxry._dr;
                if (dr != null)
                {
                    frmRy.T医疗证号.Text = dr["农合个人编码"].ToString().Trim();
                    frmRy.T患者姓名.Text = dr["姓名"].ToString().Trim();
                    string xb = dr["性别"].ToString().Trim();
                    // Only the first character of the gender text is kept; for example, "男性"
                    // becomes "男". Empty text is skipped so that Substring is never called on an
                    // empty string.
                    if (xb.Length > 0) frmRy.T性别.Text = xb.Substring(0, 1);
                    frmRy.T出生日期.Text = dr["出生日期"].ToString().Trim();
                    frmRy.T身份证号.Text = dr["身份证"].ToString().Trim();
                    frmRy.TxtXx_hyzk.Text = dr["婚姻状况"].ToString().Trim();
                    frmRy.myComboBox1.Text = dr["民族"].ToString().Trim();
                    frmRy.TxtXx_lxrgx.Text = dr["与户主关系"].ToString().Trim();
                    frmRy.T家庭住址.Text = dr["地址"].ToString().Trim();
                    frmRy.T单位地址.Text = dr["地址"].ToString().Trim();
                    frmRy.TxtXx_zy.Text = dr["职业"].ToString().Trim();
                    frmRy.T人员属性.Text = dr["个人属性"].ToString().Trim();
                    frmRy.T付款方式.Text = "农合";
                }
            }
            _frmcxry.Dispose();
        }

        /// <summary>
        /// 获取ICD10信息
        /// </summary>
        /// <returns>返回一个string[2] {代码，名称}</returns>
        public static string[] GetIcd10()
        {
            // The default two-element array is replaced by DIcd10's result, because every branch
            // below assigns tableName.
            string[] targetString = new string[2];
            InterfaceType.InterfaceEnum _interfaceEnum = MyPublic.GetInterfaceEnum();

            //ICD10【疾病与诊断】
            DataTable dt = null;
            string tableName = string.Empty;
            // These six interfaces share the YH_ICD10 table. Its AKA120, AKA121 and AKA020 columns
            // are aliased to BM, MC and PY so that DIcd10 sees the same column names as for the
            // other tables.
            if (_interfaceEnum == InterfaceType.InterfaceEnum.ybYinHai ||
                _interfaceEnum == InterfaceType.InterfaceEnum.ybPanZhiHua ||
                _interfaceEnum == InterfaceType.InterfaceEnum.nhQinTang ||
                _interfaceEnum == InterfaceType.InterfaceEnum.ybGuiZhou ||
                _interfaceEnum == InterfaceType.InterfaceEnum.nhAnHuiLinQuan ||
                _interfaceEnum == InterfaceType.InterfaceEnum.ybGuangXiGuiGang
                )
            {
                tableName = "YH_ICD10";
                dt = ZnCommon.MyDataConnection.MySql.GetDataTable("ID,AKA120 AS BM,AKA121 AS MC,AKA020 AS PY", tableName);
            }
            else if (_interfaceEnum == InterfaceType.InterfaceEnum.nhGuiZhou)
            {
                tableName = "GZ_DIICTJBXX";
                // nhGuiZhou has its own diagnosis table whose columns already use the BM, MC and
                // PY names.
                dt = ZnCommon.MyDataConnection.MySql.GetDataTable("ID,BM,MC,PY", tableName);
            }
            else
            {
                tableName = "tb_icd10mc";
                // The fallback table has no ID column, and its ZJM column is aliased to PY.
                dt = ZnCommon.MyDataConnection.MySql.GetDataTable("BM,MC,ZJM as PY", tableName);
            }

            if (!string.IsNullOrEmpty(tableName))
            {
                // DIcd10 receives both the rows and the table name and, per the summary above,
                // returns the chosen {code, name} pair.
                targetString = znproc.YbNh.MyYbNh.DIcd10(dt, tableName);
            }
            return targetString;
        }
        /// <summary>
        /// 医保ICD10
        /// </summary>
        /// <param name="tDm"></param>
        /// <param name="tMc"></param>
        public static void Dicd(MyTextBox tDm, MyTextBox tMc)
        {
            // GetIcd10's result is indexed at 0 and 1 directly, so it must return at least two
            // elements. Focus then moves to the name box.
            string[] strReturn = GetIcd10();
            tDm.Text = strReturn[0];
            tMc.Text = strReturn[1];
            tMc.Focus();       
        }
        /// <summary>
        /// 得到Binding中的行
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public static DataRow GetBsCurrent(BindingSource bs)
        {
            // The "as" cast yields null when nothing is selected or when the current item is not a
            // DataRowView. Both cases show a prompt and return null.
            DataRowView dr = bs.Current as System.Data.DataRowView;
            if (dr == null)
            {
                ZnGeneral.JbMess("请选择记录后继续！");return null;
            }
            return dr.Row;
        }

        /// <summary>
        /// SQL 字符串中的单引号转义
        /// </summary>
        private static string SqlText(object value)
        {
            string s = Convert.ToString(value);
            // Single quotes are doubled so the value can sit inside a quoted SQL literal; for
            // example, O'Neil becomes O''Neil.
            return s == null ? null : s.Replace("'", "''");
        }

        /// <summary>
        /// 临泉农合信息修改
        /// </summary>
        /// <param name="strZyh">病人住院号</param>
        /// <param name="dZfy"></param>
        /// <param name="dBsje"></param>
        public static void UpZyBsje(string strZyh, decimal dZfy, decimal dBsje, string bz)
        {
            // {0} is the admission number, {1} the total cost and {2} the reimbursed amount.
            // CF_GRJF is computed by the database from the formatted numbers; for example, total
            // 1000 and reimbursed 650 produce CF_GRJF=1000-650, which is 350.
            ZnCommon.MyDataConnection.RunSqlCommon.RunMysql(string.Format(@"update zy_fzxxb set GZZFY={1},fhbzje={2},cf_ybjz={2},BZ='{3}',CF_GRJF={1}-{2} where zy_zyh='{0}'", 
                SqlText(strZyh), dZfy, dBsje, SqlText(bz)), "");
        }
        /// <summary>
        /// The in-memory row is updated first, then the same three columns are written to zy_fzxxb,
        /// keyed by the row's xx_zyh. Unlike the overload above, this one does not set BZ or
        /// CF_GRJF.
        /// </summary>
        public static void UpZyBsje(DataRow drBl, decimal dZfy,decimal dBsje)
        {
            drBl["GZZFY"] = dZfy;
            drBl["fhbzje"] = dBsje;
            drBl["cf_ybjz"] = dBsje;
            ZnCommon.MyDataConnection.RunSqlCommon.RunMysql(string.Format(@"update zy_fzxxb set GZZFY={1},fhbzje={2},cf_ybjz={2} where zy_zyh='{0}'",
                    SqlText(drBl["xx_zyh"]), dZfy, dBsje), "");

        }

        /// <summary>
        /// 平湖  查询时修改已退费传输数据状态 CZ=1
        /// </summary>
        public static void UpLocaDataCancel(string jylsh, DataRow drQuery)
        {
            // The settlement main record is found by transaction serial number. When none matches,
            // nothing is changed.
            DataTable dt = ZnCommon.MyDataConnection.MySql.GetDataTable("*", "YB_CQJSMAIN", string.Format("JYLSH='{0}'", SqlText(jylsh)));
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row's ID is marked with CZ=1, even if several rows share
                // the serial number.
                ZnCommon.MyDataConnection.RunSqlCommon.RunMysql(string.Format("UPDATE YB_CQJSMAIN SET CZ=1 WHERE ID={0}", dt.Rows[0]["ID"] ), "");
                if (drQuery!=null)
                {
                    // The caller's displayed row gets the same flag, and EndEdit commits that
                    // edit, so the grid matches the database without a new query.
                    drQuery["CZ"] = 1;
                    drQuery.EndEdit();
                }
            }
        }
    }
}
