// Stand-in for the Shenzhen medical insurance centre's CORBA server: the catalogue (ML),
// outpatient (MZYL) and reconciliation (DZ) modules as plain in-process servants, reached through
// the IIOP channel stand-in. They answer from the request and from shenzhen.txt beside the exe,
// one record a line, fields separated by tabs, the fields of a struct in its order:
//   JG  yljgbm  yljgmc                        the hospital the centre knows
//   RY  mm  GRXX                              a person and the card's password
//   YP  YP / ZL  ZL / JB  JB                  the centre's catalogues
// and keep there what the calls leave: YLJGYP/YLJGZL/YLJGJB (the hospital's items), DJ (MZDJ),
// FY mzlsh djh MZFYDetail, JS state(0 unconfirmed, 1 confirmed, 2 refunded) jssj ydjh(the bill a
// refund reverses) MZZFJG (amounts of a refund negative).
// Each reply is "SUC" or the reason.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using hi.modDZ;
using hi.modML;
using hi.modMZ;
using omg.org.CosNaming;

namespace hi
{
    public static class ShenZhenCentre
    {
        /// <summary>The objects the channel reaches, by key ("IOR:key"); names are bound as id.kind.</summary>
        public static readonly Dictionary<string, Tuple<Type, MarshalByRefObject>> Objects = new Dictionary<string, Tuple<Type, MarshalByRefObject>>
        {
            { "NameService", Tuple.Create(typeof(NamingContext), (MarshalByRefObject)new NamingContextServant()) },
            { "ML.", Tuple.Create(typeof(intML), (MarshalByRefObject)new MlServant()) },
            { "MZYL.Service", Tuple.Create(typeof(intMZ), (MarshalByRefObject)new MzServant()) },
            { "DZ.", Tuple.Create(typeof(intDZ), (MarshalByRefObject)new DzServant()) },
        };

        private static string DataFile => Path.Combine(Path.GetDirectoryName(typeof(ShenZhenCentre).Assembly.Location), "shenzhen.txt");

        internal static List<string[]> All() => !File.Exists(DataFile) ? new List<string[]>() :
            File.ReadAllLines(DataFile).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split('\t')).ToList();
        internal static void Save(List<string[]> all) => File.WriteAllLines(DataFile, all.Select(f => string.Join("\t", f)));
        internal static List<string[]> Rows(string kind) => All().Where(f => f[0] == kind).ToList();

        /// <summary>A struct from the fields of a line, starting at from.</summary>
        internal static T To<T>(string[] f, int from)
        {
            object o = default(T);
            FieldInfo[] fis = typeof(T).GetFields();
            for (int i = 0; i < fis.Length; i++)
            {
                string s = from + i < f.Length ? f[from + i] : "";
                fis[i].SetValue(o, fis[i].FieldType == typeof(double) ? double.Parse(s == "" ? "0" : s, CultureInfo.InvariantCulture)
                    : fis[i].FieldType == typeof(short[]) ? S(s) : (object)s);
            }
            return (T)o;
        }
        /// <summary>A line: the leading fields, then the fields of the struct.</summary>
        internal static string[] Line(object o, params string[] lead) => lead.Concat(o.GetType().GetFields().Select(fi =>
        {
            object v = fi.GetValue(o);
            return v is short[] ? T((short[])v) : v is double ? ((double)v).ToString(CultureInfo.InvariantCulture) : (string)v ?? "";
        })).ToArray();

        internal static short[] S(string s) => (s ?? "").Select(c => (short)c).ToArray();
        internal static string T(short[] s) => new string((s ?? new short[0]).TakeWhile(c => c != 0).Select(c => (char)c).ToArray());
        internal static double Num(string s) => double.Parse(s, CultureInfo.InvariantCulture);
        internal static string Num(double d) => d.ToString(CultureInfo.InvariantCulture);

        /// <summary>The hospital's name, null for a code the centre does not know.</summary>
        internal static string Jg(string yljgbm) => Rows("JG").Where(f => f[1] == yljgbm).Select(f => f[2]).FirstOrDefault();
        /// <summary>"SUC", or the reason: an unknown hospital, else what act returns.</summary>
        internal static short[] Reply(string yljgbm, Func<string> act) => S(Jg(yljgbm) == null ? "医疗机构编码不存在：" + yljgbm : act() ?? "SUC");
    }

    public class MlServant : MarshalByRefObject, intML
    {
        private static T[] Read<T>(string kind) => ShenZhenCentre.Rows(kind).Select(f => ShenZhenCentre.To<T>(f, 1)).ToArray();

        public short[] GetYPML(string rq, string yljgbm, string czybm, short[] czyxm, out YP[] yps)
        {
            yps = Read<YP>("YP");
            return ShenZhenCentre.Reply(yljgbm, () => null);
        }

        public short[] GetZLML(string rq, string yljgbm, string czybm, short[] czyxm, string lb, ref short ym, out ZL[] zls)
        {
            zls = Read<ZL>("ZL");
            return ShenZhenCentre.Reply(yljgbm, () => null);
        }

        public short[] GetJBML(string rq, string yljgbm, string czybm, short[] czyxm, string bm, out short zrss, out JB[] jbs)
        {
            jbs = Read<JB>("JB").Where(jb => jb.BM.StartsWith(bm)).ToArray();
            zrss = (short)jbs.Length;
            return ShenZhenCentre.Reply(yljgbm, () => null);
        }

        /// <summary>Every item's unified code must be in the catalogue ml; an item replaces the one of the same key.</summary>
        private static short[] Update<T>(string yljgbm, T[] items, string ml, Func<T, string> tybm, Func<T, string> key)
        {
            return ShenZhenCentre.Reply(yljgbm, () =>
            {
                List<string[]> all = ShenZhenCentre.All();
                foreach (T item in items)
                {
                    if (!all.Any(f => f[0] == ml && f[1] == tybm(item))) return "统一编码不在目录中：" + tybm(item);
                    all.RemoveAll(f => f[0] == typeof(T).Name && key(ShenZhenCentre.To<T>(f, 1)) == key(item));
                    all.Add(ShenZhenCentre.Line(item, typeof(T).Name));
                }
                ShenZhenCentre.Save(all);
                return null;
            });
        }

        public short[] UpdateYLJGYPML(string yljgbm, YLJGYP[] yljgyps, string czybm, short[] czyxm)
        {
            return Update(yljgbm, yljgyps, "YP", x => x.YPTYBM, x => x.YLJGYPBM);
        }

        public short[] UpdateYLJGZLML(string yljgbm, YLJGZL[] yljgzls, string czybm, short[] czyxm)
        {
            return Update(yljgbm, yljgzls, "ZL", x => x.ZLTYBM, x => x.YLJGZLBM);
        }

        public short[] UpdateYLJGJBML(string yljgbm, YLJGJB[] yljgjbs, string czybm, short[] czyxm)
        {
            return Update(yljgbm, yljgjbs, "JB", x => x.JBTYBM, x => x.JBTYBM);
        }

        public short[] GetYLJGYPML(string yljgbm, string czybm, short[] czyxm, string bm, string mc, out short zrss, out YLJGYP[] yljgyps)
        {
            yljgyps = Read<YLJGYP>("YLJGYP");
            zrss = (short)yljgyps.Length;
            return ShenZhenCentre.Reply(yljgbm, () => null);
        }

        public short[] GetYLJGZLML(string yljgbm, string czybm, short[] czyxm, string bm, string mc, out short zrss, out YLJGZL[] yljgzls)
        {
            yljgzls = Read<YLJGZL>("YLJGZL");
            zrss = (short)yljgzls.Length;
            return ShenZhenCentre.Reply(yljgbm, () => null);
        }

        public short[] GetYLJGJBML(string yljgbm, string czybm, short[] czyxm, string bm, string mc, out short zrss, out YLJGJB[] yljgjbs)
        {
            yljgjbs = Read<YLJGJB>("YLJGJB");
            zrss = (short)yljgjbs.Length;
            return ShenZhenCentre.Reply(yljgbm, () => null);
        }
    }

    public class MzServant : MarshalByRefObject, intMZ
    {
        private static string[] Person(List<string[]> all, string ylzh) => all.FirstOrDefault(f => f[0] == "RY" && f[2] == ylzh);
        private static string[] Js(List<string[]> all, string mzlsh, string djh) =>
            all.FirstOrDefault(f => f[0] == "JS" && f[6] == mzlsh && f[7] == djh);
        private static double Round(double d) => Math.Round(d, 2);

        public short[] GetGRJBXX(string yljgbm, string ylzh, string mm, string czybm, short[] czyxm, out GRXX grxx)
        {
            string[] ry = Person(ShenZhenCentre.All(), ylzh);
            grxx = ry == null || ry[1] != mm ? new GRXX() : ShenZhenCentre.To<GRXX>(ry, 2);
            return ShenZhenCentre.Reply(yljgbm, () => ry == null ? "无此参保人：" + ylzh : ry[1] != mm ? "密码错误" : null);
        }

        public short[] SaveMZGH(string yljgbm, string ylzh, string mm, MZGHDJ mzghdj, out MZGHJSDetail[] mzghjsDetails, string czybm, short[] czyxm)
        {
            throw new NotSupportedException("挂号结算不在本替身内");
        }

        public short[] SearchMZGH(string yljgbm, string mzlsh, string czybm, short[] czyxm, out MZGHXX mzghxx)
        {
            throw new NotSupportedException("挂号查询不在本替身内");
        }

        public short[] SaveMZDJ(string yljgbm, MZDJ mzdj, string czybm, short[] czyxm)
        {
            return ShenZhenCentre.Reply(yljgbm, () =>
            {
                List<string[]> all = ShenZhenCentre.All();
                if (Person(all, mzdj.YLZH) == null) return "无此参保人：" + mzdj.YLZH;
                all.RemoveAll(f => f[0] == "DJ" && f[1] == mzdj.MZLSH);
                all.Add(ShenZhenCentre.Line(mzdj, "DJ"));
                ShenZhenCentre.Save(all);
                return null;
            });
        }

        /// <summary>The personal account pays what its balance covers, cash the rest.</summary>
        public short[] SaveMZFY(string yljgbm, string mzlsh, string djh, MZFYDetail[] mzfys, string czybm, short[] czyxm, out MZJSJG mzjsjg)
        {
            MZJSJG jsjg = new MZJSJG();
            short[] res = ShenZhenCentre.Reply(yljgbm, () =>
            {
                List<string[]> all = ShenZhenCentre.All();
                string[] dj = all.FirstOrDefault(f => f[0] == "DJ" && f[1] == mzlsh);
                if (dj == null) return "门诊流水号未登记：" + mzlsh;
                string[] js = Js(all, mzlsh, djh);
                if (js != null && js[1] != "0") return "单据号已结算：" + djh;
                all.RemoveAll(f => f == js || f[0] == "FY" && f[1] == mzlsh && f[2] == djh);
                GRXX grxx = ShenZhenCentre.To<GRXX>(Person(all, ShenZhenCentre.To<MZDJ>(dj, 1).YLZH), 2);
                MZZFJG jg = new MZZFJG { YLJGBM = yljgbm, YLJGMC = ShenZhenCentre.S(ShenZhenCentre.Jg(yljgbm)), MZLSH = mzlsh, DJH = djh, YLZH = grxx.YLZH, DNH = grxx.DNH, XM = grxx.XM };
                jg.JE = Round(mzfys.Sum(fy => fy.HJJE));
                jg.JZHJ = Round(Math.Max(0, Math.Min(grxx.GRZHYE, jg.JE)));
                jg.XJHJ = Round(jg.JE - jg.JZHJ);
                all.AddRange(mzfys.Select(fy => ShenZhenCentre.Line(fy, "FY", mzlsh, djh)));
                all.Add(ShenZhenCentre.Line(jg, "JS", "0", "", ""));
                ShenZhenCentre.Save(all);
                jsjg.theMZZFJG = jg;
                return null;
            });
            mzjsjg = jsjg;
            return res;
        }

        /// <summary>Confirms the cash payment of a bill; the account pays its part, a refund pays it back.</summary>
        public short[] MZZFQR(string yljgbm, string mzlsh, string djh, double xjzf, double zhzf, string czybm, short[] czyxm)
        {
            return ShenZhenCentre.Reply(yljgbm, () =>
            {
                List<string[]> all = ShenZhenCentre.All();
                string[] js = Js(all, mzlsh, djh);
                if (js == null) return "无此结算：" + djh;
                if (js[1] != "0") return "单据号已确认：" + djh;
                MZZFJG jg = ShenZhenCentre.To<MZZFJG>(js, 4);
                if (Math.Abs(Math.Abs(jg.XJHJ) - xjzf) > 0.005) return "现金支付金额不符：" + xjzf;
                js[1] = "1";
                js[2] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (js[3] != "") Js(all, mzlsh, js[3])[1] = "2";
                string[] ry = Person(all, jg.YLZH);
                ry[9] = ShenZhenCentre.Num(Round(ShenZhenCentre.Num(ry[9]) - jg.JZHJ));
                ShenZhenCentre.Save(all);
                return null;
            });
        }

        /// <summary>Refunds a confirmed bill: the lines sent are the negated lines of the bill.</summary>
        public short[] MZTF(string yljgbm, string mzlsh, string djh, MZFYDetail[] mzfys, string newDjh, string czybm, short[] czyxm, out MZJSJG mzjsjg)
        {
            MZJSJG jsjg = new MZJSJG();
            short[] res = ShenZhenCentre.Reply(yljgbm, () =>
            {
                List<string[]> all = ShenZhenCentre.All();
                string[] js = Js(all, mzlsh, djh);
                if (js == null || js[1] != "1") return js == null ? "无此结算：" + djh : js[1] == "2" ? "单据已退费：" + djh : "单据未确认：" + djh;
                MZZFJG jg = ShenZhenCentre.To<MZZFJG>(js, 4);
                double je = Round(mzfys.Sum(fy => fy.HJJE));
                if (Math.Abs(je + jg.JE) > 0.005) return "退费金额与原单据不符：" + je;
                jg.DJH = newDjh;
                jsjg.theMZZFJG = jg;
                jg.JE = -jg.JE;
                jg.XJHJ = -jg.XJHJ;
                jg.JZHJ = -jg.JZHJ;
                all.AddRange(mzfys.Select(fy => ShenZhenCentre.Line(fy, "FY", mzlsh, newDjh)));
                all.Add(ShenZhenCentre.Line(jg, "JS", "0", "", djh));
                ShenZhenCentre.Save(all);
                return null;
            });
            mzjsjg = jsjg;
            return res;
        }

        public short[] GetMZFYMX(string yljgbm, string mzlsh, string djh, string czybm, short[] czyxm, out MZFYDetail[] mzfys)
        {
            MZFYDetail[] fys = ShenZhenCentre.Rows("FY").Where(f => f[1] == mzlsh && f[2] == djh).Select(f => ShenZhenCentre.To<MZFYDetail>(f, 3)).ToArray();
            mzfys = fys;
            return ShenZhenCentre.Reply(yljgbm, () => fys.Length == 0 ? "无费用明细：" + djh : null);
        }

        public short[] GetMZJSJG(string yljgbm, string mzlsh, string djh, string czybm, short[] czyxm, out MZJSJG mzjsjg)
        {
            string[] js = Js(ShenZhenCentre.All(), mzlsh, djh);
            mzjsjg = new MZJSJG { theMZZFJG = js == null ? new MZZFJG() : ShenZhenCentre.To<MZZFJG>(js, 4) };
            return ShenZhenCentre.Reply(yljgbm, () => js == null ? "无此结算：" + djh : null);
        }
    }

    public class DzServant : MarshalByRefObject, intDZ
    {
        /// <summary>The confirmed settlements (refunds negative) whose date is within rq1..rq2 (yyyy-MM-dd).</summary>
        public short[] GetMZJZ(string yljgbm, string czybm, short[] czyxm, string rq1, string rq2, out MZJZDetail[] mzjzDetails)
        {
            mzjzDetails = ShenZhenCentre.Rows("JS").Where(f => f[1] != "0" && string.CompareOrdinal(f[2], rq1) >= 0 && string.CompareOrdinal(f[2].Substring(0, 10), rq2) <= 0)
                .Select(f => Detail(ShenZhenCentre.To<MZZFJG>(f, 4), f[2])).ToArray();
            return ShenZhenCentre.Reply(yljgbm, () => null);
        }

        private static MZJZDetail Detail(MZZFJG jg, string jssj) =>
            new MZJZDetail { MZLSH = jg.MZLSH, DJH = jg.DJH, YLZH = jg.YLZH, XM = jg.XM, JE = jg.JE, XJHJ = jg.XJHJ, JZHJ = jg.JZHJ, JSSJ = jssj };

        /// <summary>The hospital's settlements must each be one of the centre's, with the same amounts.</summary>
        public short[] UploadMZJZ(string yljgbm, string czybm, short[] czyxm, MZJZDetail[] mzjzDetails)
        {
            return ShenZhenCentre.Reply(yljgbm, () =>
            {
                List<string[]> js = ShenZhenCentre.Rows("JS").Where(f => f[1] != "0").ToList();
                foreach (MZJZDetail d in mzjzDetails)
                {
                    string[] f = js.FirstOrDefault(x => x[6] == d.MZLSH && x[7] == d.DJH);
                    if (f == null) return "中心无此结算：" + d.DJH;
                    MZZFJG jg = ShenZhenCentre.To<MZZFJG>(f, 4);
                    if (Math.Abs(jg.JE - d.JE) + Math.Abs(jg.XJHJ - d.XJHJ) + Math.Abs(jg.JZHJ - d.JZHJ) > 0.005) return "金额不符：" + d.DJH;
                }
                return null;
            });
        }
    }
}
