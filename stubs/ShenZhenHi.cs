// Stand-in for the Shenzhen medical insurance centre's IDL types (module hi: modML catalogue,
// modMZ outpatient, modZY inpatient, modDZ reconciliation, modSBDZ, modSysInfo), which come with
// the centre's client package and cannot be had here. Written from the callers in
// ZnybIybShenZhen.MyClass.HisClass: each call answers a message as short[] ("SUC…" or a reason),
// texts that may hold Chinese are short[] with one char a short.
namespace hi.modML
{
    /// <summary>药品目录</summary>
    public struct YP
    {
        public string YPTYBM, YPBYTYBM;
        public short[] CCBM, ZWMC, YWMC, BM;
        public string PY, WB;
        public short[] SL, LB;
        public string JSXM, FCFY;
        public short[] JX, SM;
        public string YLQYSJ;
    }
    /// <summary>诊疗目录</summary>
    public struct ZL
    {
        public string ZLTYBM, LB;
        public short[] MC, NH, CW, DW, SM;
        public string YLQYSJ;
    }
    /// <summary>疾病目录; the fields are named as the columns of GZ_NHDICT that keep them</summary>
    public struct JB
    {
        public string BM, NHMC;
    }
    /// <summary>医疗机构药品</summary>
    public struct YLJGYP
    {
        public string YPTYBM, YPBYTYBM;
        public short[] YLJGYPMC;
        public string YLJGYPBM, JSXM, ZRSJ, SPZT;
    }
    /// <summary>医疗机构诊疗项目</summary>
    public struct YLJGZL
    {
        public string ZLTYBM;
        public short[] YLJGZLMC;
        public string YLJGZLBM, JSXM, ZRSJ, SPZT;
    }
    /// <summary>医疗机构疾病</summary>
    public struct YLJGJB
    {
        public string JBTYBM, ZRSJ, SPZT;
    }

    public interface intML
    {
        short[] GetYPML(string rq, string yljgbm, string czybm, short[] czyxm, out YP[] yps);
        short[] GetZLML(string rq, string yljgbm, string czybm, short[] czyxm, string lb, ref short ym, out ZL[] zls);
        short[] GetJBML(string rq, string yljgbm, string czybm, short[] czyxm, string bm, out short zrss, out JB[] jbs);
        short[] UpdateYLJGYPML(string yljgbm, YLJGYP[] yljgyps, string czybm, short[] czyxm);
        short[] UpdateYLJGZLML(string yljgbm, YLJGZL[] yljgzls, string czybm, short[] czyxm);
        short[] UpdateYLJGJBML(string yljgbm, YLJGJB[] yljgjbs, string czybm, short[] czyxm);
        short[] GetYLJGYPML(string yljgbm, string czybm, short[] czyxm, string bm, string mc, out short zrss, out YLJGYP[] yljgyps);
        short[] GetYLJGZLML(string yljgbm, string czybm, short[] czyxm, string bm, string mc, out short zrss, out YLJGZL[] yljgzls);
        short[] GetYLJGJBML(string yljgbm, string czybm, short[] czyxm, string bm, string mc, out short zrss, out YLJGJB[] yljgjbs);
    }
}

namespace hi.modMZ
{
    /// <summary>个人基本信息</summary>
    public struct GRXX
    {
        public string YLZH, DNH;
        public short[] XM, XB;
        public string CSRQ, SFZH;
        public short[] CBLX;
        public double GRZHYE;
    }
    /// <summary>门诊登记</summary>
    public struct MZDJ
    {
        public string MZLSH, YLZH, KSBM, YSBM, JZRQ;
    }
    /// <summary>门诊费用明细</summary>
    public struct MZFYDetail
    {
        public string NO, YLJGNBBM, TYBM, JSXM;
        public short[] MC, GG, DW;
        public double DJ, SL, HJJE;
    }
    /// <summary>门诊支付结果</summary>
    public struct MZZFJG
    {
        public string YLJGBM;
        public short[] YLJGMC;
        public string MZLSH, DJH, YLZH, DNH;
        public short[] XM;
        public double JE, XJHJ, JZHJ;
    }
    /// <summary>门诊结算结果</summary>
    public struct MZJSJG
    {
        public MZZFJG theMZZFJG;
    }
    /// <summary>门诊挂号登记, 挂号结算明细, 挂号信息 (no caller reads a field)</summary>
    public struct MZGHDJ { }
    public struct MZGHJSDetail { }
    public struct MZGHXX { }

    public interface intMZ
    {
        short[] GetGRJBXX(string yljgbm, string ylzh, string mm, string czybm, short[] czyxm, out GRXX grxx);
        short[] SaveMZGH(string yljgbm, string ylzh, string mm, MZGHDJ mzghdj, out MZGHJSDetail[] mzghjsDetails, string czybm, short[] czyxm);
        short[] SearchMZGH(string yljgbm, string mzlsh, string czybm, short[] czyxm, out MZGHXX mzghxx);
        short[] SaveMZDJ(string yljgbm, MZDJ mzdj, string czybm, short[] czyxm);
        short[] SaveMZFY(string yljgbm, string mzlsh, string djh, MZFYDetail[] mzfys, string czybm, short[] czyxm, out MZJSJG mzjsjg);
        short[] MZZFQR(string yljgbm, string mzlsh, string djh, double xjzf, double zhzf, string czybm, short[] czyxm);
        short[] MZTF(string yljgbm, string mzlsh, string djh, MZFYDetail[] mzfys, string newDjh, string czybm, short[] czyxm, out MZJSJG mzjsjg);
        short[] GetMZFYMX(string yljgbm, string mzlsh, string djh, string czybm, short[] czyxm, out MZFYDetail[] mzfys);
        short[] GetMZJSJG(string yljgbm, string mzlsh, string djh, string czybm, short[] czyxm, out MZJSJG mzjsjg);
    }
}

namespace hi.modDZ
{
    /// <summary>门诊记账明细 (one settlement)</summary>
    public struct MZJZDetail
    {
        public string MZLSH, DJH, YLZH;
        public short[] XM;
        public double JE, XJHJ, JZHJ;
        public string JSSJ;
    }

    public interface intDZ
    {
        short[] GetMZJZ(string yljgbm, string czybm, short[] czyxm, string rq1, string rq2, out MZJZDetail[] mzjzDetails);
        short[] UploadMZJZ(string yljgbm, string czybm, short[] czyxm, MZJZDetail[] mzjzDetails);
    }
}

namespace hi.modZY { public interface intZY { } }
namespace hi.modSBDZ { public interface intSBDZ { } }
namespace hi.modSysInfo { public interface intSys { } }
