/*
 * Holds the list of 医保 and 农合 interface regions and builds the 农合 call assembly. DownWebService
 * reads the service address from ZnIgdjm.ini and generates NhWebService.dll in the application
 * folder, where Frm查询参保人信息 later loads it.
 */
using System.IO;
using ZnCommon.ZnClass;
using ZnybInterface.MainClass.WebService;

namespace ZnybInterface.MainClass
{
    public class InterfaceType
    {
        /// <summary>
        /// 医保（yb）与农合（nh）接口所在地区
        /// </summary>
        public enum InterfaceEnum
        {
            /// <summary>
            /// MyPublic.ReadEnum falls back to this value when the ini entry is blank or does not
            /// parse.
            /// </summary>
            nullOld,
            ybYinHai,
            ybPanZhiHua,
            ybXingTai,
            ybGuiZhou,
            ybGuangXiGuiGang,
            ybFuJianSheng,
            ybHeBeiHengShui,
            ybShenZhen,
            nhAnHuiLinQuan,
            nhChongQing,
            nhGuiZhou,
            nhQinTang,
            nhSiChuan,
            nhWelroFen
        }

        /// <summary>
        /// 按 ZnIgdjm.ini 中 nhWebService 的地址生成农合接口的调用程序集 NhWebService.dll
        /// </summary>
        public static void DownWebService()
        {
            string strUrl = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "nhWebService");
            // The success message shows only when GetWebServiceDll returns true. On false, nothing
            // is reported here.
            if (MyLoadWebService.GetWebServiceDll(strUrl, Path.Combine(ZnReadWriteIniFile.AppPath, "NhWebService.dll")))
                ZnGeneral.JbMess("农合接口下载成功！");
        }
    }
}
