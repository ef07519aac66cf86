// Stand-in for the YinHai insurance component (a COM object that WeldeDor.YhClass.YhInterfac calls
// late-bound: yh_interface_init/call/confirm/cancel/destroy/getuncertaintytrade, results by ref),
// and for the insurer's centre behind it. Written from the callers; it answers from the request
// XML and from YinHai.ini beside the exe, which the tester writes:
//   card=<prm_aac001 of the person whose card is in the reader; empty: no card>
//   tcbl=<share of the fees the fund pays, e.g. 0.8>
//   refuse=<transaction codes whose confirmation the centre refuses, e.g. 21,41>
//   [hospital]  key=value lines: the hospital's record (04, 05)
//   [person]    key=value lines: one person on record, one section per person, under the names
//               of the region's centre: prm_aac001, prm_aac003, ... prm_yka065 (account balance)
//               for Guizhou; plain aac001, aac003, ... yka065 for YinHai, Panzhihua and Guigang
//   [57] [61] [91] ...  a header line of field names, then tab-separated rows: the rows of that
//               transaction's reply (57, 74) or of the file it downloads (91, 61, 46, 82, Q23A,
//               Q99A, Q99B, to prm_outputfile; prm_aaalsh pages by 5000).
// Admissions, uploaded charges and settlements are kept in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace YinHai
{
    using Row = Dictionary<string, string>;

    public class YhInterface
    {
        private class Trade { public string Jybh, Yzm; public Action Commit; }

        private static readonly Dictionary<string, Row> Visits = new Dictionary<string, Row>();
        private static readonly Dictionary<string, List<Row>> Details = new Dictionary<string, List<Row>>();
        private static readonly Dictionary<string, Trade> Trades = new Dictionary<string, Trade>();
        private static readonly Random Rnd = new Random();
        private static int seq;

        private static string Dir => Path.GetDirectoryName(typeof(YhInterface).Assembly.Location);
        private static string DataFile => Path.Combine(Dir, "YinHai.ini");

        public void yh_interface_init(ref int aint_appcode, ref string astr_appmsg)
        {
            bool ok = File.Exists(DataFile);
            aint_appcode = ok ? 0 : -1;
            astr_appmsg = ok ? "初始化成功" : "找不到数据文件 " + DataFile;
        }

        public void yh_interface_destroy()
        {
        }

        public void yh_interface_call(string astr_jybh, string astr_jysr_xml, ref string astr_jylsh, ref string astr_jyyzm,
            ref string astr_jysc_xml, ref int aint_appcode, ref string astr_appmsg)
        {
            astr_jylsh = DateTime.Now.ToString("yyyyMMddHHmmss") + (++seq).ToString("D4");
            astr_jyyzm = Rnd.Next(100000, 1000000).ToString();
            try
            {
                Data data = new Data(DataFile);
                List<Row> rows = new List<Row>();
                Row req = ReadInput(astr_jysr_xml, rows);
                Action commit = null;
                Row output = Answer(astr_jybh.ToUpper(), req, rows, data, ref commit, out List<Row> sqldata);
                if (commit != null)
                    Trades[astr_jylsh] = new Trade { Jybh = astr_jybh, Yzm = astr_jyyzm, Commit = commit };
                astr_jysc_xml = WriteOutput(output, sqldata);
                aint_appcode = 0;
                astr_appmsg = "交易成功";
            }
            catch (Exception ex)
            {
                astr_jysc_xml = "";
                aint_appcode = -1;
                astr_appmsg = ex.Message;
            }
        }

        public void yh_interface_confirm(string astr_jylsh, string astr_jyyzm, ref int aint_appcode, ref string astr_appmsg)
        {
            Trade trade;
            aint_appcode = -1;
            if (!Trades.TryGetValue(astr_jylsh ?? "", out trade))
                astr_appmsg = "无此待确认交易：" + astr_jylsh;
            else if (trade.Yzm != astr_jyyzm)
                astr_appmsg = "交易校验码错误";
            else if (new Data(DataFile).Get("refuse").Split(',').Select(s => s.Trim()).Contains(trade.Jybh))
                astr_appmsg = "中心确认交易失败";
            else
            {
                trade.Commit();
                Trades.Remove(astr_jylsh);
                aint_appcode = 0;
                astr_appmsg = "确认成功";
            }
        }

        public void yh_interface_cancel(string astr_jylsh, ref int aint_appcode, ref string astr_appmsg)
        {
            bool ok = Trades.Remove(astr_jylsh ?? "");
            aint_appcode = ok ? 0 : -1;
            astr_appmsg = ok ? "交易已取消" : "无此待确认交易：" + astr_jylsh;
        }

        public void yh_interface_getuncertaintytrade(string astr_jybh, ref string astr_jgxml, ref int aint_appcode, ref string astr_appmsg)
        {
            List<Row> rows = Trades.Where(t => t.Value.Jybh == astr_jybh)
                .Select(t => new Row { { "jylsh", t.Key }, { "jybh", t.Value.Jybh }, { "jyyzm", t.Value.Yzm } }).ToList();
            astr_jgxml = WriteOutput(new Row(), rows);
            aint_appcode = 0;
            astr_appmsg = "";
        }

        private static Row Answer(string jybh, Row req, List<Row> rows, Data data, ref Action commit, out List<Row> sqldata)
        {
            sqldata = null;
            Row output = new Row(StringComparer.OrdinalIgnoreCase);
            Row visit;
            switch (jybh)
            {
                case "03":
                case "03A":
                case "03B":
                    Copy(Person(req, data), output);
                    break;
                case "04":
                case "05":
                    Copy(data.Hospital, output);
                    break;
                case "52":
                    sqldata = new List<Row> { new Row { { "prm_aae036", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } } };
                    break;
                case "57":
                case "74":
                    sqldata = data.Rows(jybh);
                    break;
                case "91":
                case "61":
                case "46":
                case "82":
                case "Q23A":
                case "Q99A":
                case "Q99B":
                    int.TryParse(Get(req, "aaalsh"), out int skip);
                    IEnumerable<string> lines = data.Lines(jybh).Skip(skip);
                    if (Get(req, "aaalsh") != "") lines = lines.Take(5000);
                    string file = Get(req, "outputfile");
                    File.WriteAllLines(file != "" ? file : Path.Combine(Dir, "YpItems.txt"), lines, Encoding.Default);
                    break;
                case "21":
                    Copy(Person(req, data), output);
                    Copy(req, output);
                    output["prm_akc190"] = "ZY" + seq.ToString("D6");
                    output["prm_aae036"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Row admitted = output;
                    commit = () => Visits[admitted["prm_akc190"]] = admitted;
                    break;
                case "22":
                    visit = Visit(req, false);
                    commit = () => { Visits.Remove(visit["prm_akc190"]); Details.Remove(visit["prm_akc190"]); };
                    break;
                case "23":
                    visit = Visit(req, false);
                    foreach (var kv in req.Where(kv => !kv.Key.ToLower().EndsWith("akc190"))) visit[kv.Key] = kv.Value;
                    Copy(visit, output);
                    break;
                case "25":
                case "26":
                    visit = Visit(req, false);
                    if ((Get(visit, "cyzt") == "1") == (jybh == "25"))
                        throw new YhException(jybh == "25" ? "该就诊已办理出院" : "该就诊未办理出院");
                    visit["cyzt"] = jybh == "25" ? "1" : "0";
                    break;
                case "31":
                    visit = Visit(req, false);
                    List<Row> held = Held(visit);
                    sqldata = new List<Row>();
                    foreach (Row row in rows)
                    {
                        Row reply = new Row(row);
                        bool twice = held.Any(d => Get(d, "yka105") == Get(row, "yka105") && Get(d, "ykd125") == Get(row, "ykd125"));
                        reply["message"] = twice ? "明细重复上传" : "";
                        if (!twice) held.Add(row);
                        sqldata.Add(reply);
                    }
                    break;
                case "33":
                    Held(Visit(req, false)).Clear();
                    break;
                case "41":
                case "43":
                    visit = Visit(req, false);
                    Copy(visit, output);
                    Settle(Held(visit), Person(visit, data), data, output);
                    if (jybh == "41")
                    {
                        output["prm_yka103"] = "JS" + seq.ToString("D6");
                        Row settled = output;
                        commit = () => Copy(settled, visit);
                    }
                    break;
                case "42":
                    visit = Visit(req, true);
                    commit = () => { foreach (string k in new[] { "prm_yka103", "prm_yka055", "prm_yka248", "prm_akc087" }) visit.Remove(k); };
                    break;
                case "48":
                    Copy(Person(req, data), output);
                    Settle(rows, output, data, output);
                    output["prm_akc190"] = "MZ" + seq.ToString("D6");
                    output["prm_yka103"] = "JS" + seq.ToString("D6");
                    Row paid = output;
                    commit = () => Visits[paid["prm_akc190"]] = paid;
                    break;
                case "71":
                case "73":
                    Copy(Visit(req, false), output);
                    break;
                case "02":
                case "44":
                case "72":
                case "75":
                case "81":
                case "83":
                case "84":
                case "85":
                case "87":
                case "A19":
                case "A20":
                    Person(req, data);
                    break;
                default:
                    throw new YhException("不支持的交易：" + jybh);
            }
            return output;
        }

        /// <summary>The fees are the rows' yka315; the fund pays tcbl of them, the account what it holds of the rest.</summary>
        private static void Settle(List<Row> rows, Row person, Data data, Row output)
        {
            decimal total = rows.Sum(r => Dec(Get(r, "yka315")));
            decimal fund = Math.Round(total * Dec(data.Get("tcbl")), 2);
            decimal account = Math.Max(0, Math.Min(Dec(Get(person, "yka065")), total - fund));
            output["prm_yka055"] = total.ToString("0.00", CultureInfo.InvariantCulture);
            output["prm_yka248"] = fund.ToString("0.00", CultureInfo.InvariantCulture);
            output["prm_akc087"] = account.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static Row Person(Row req, Data data)
        {
            string id = Get(req, "aac001");
            if (id == "") id = data.Get("card");
            if (id == "") throw new YhException("读卡失败：读卡器中没有卡");
            Row person = data.People.FirstOrDefault(p => Get(p, "aac001") == id);
            if (person == null) throw new YhException("无此参保人：" + id);
            return person;
        }

        /// <summary>The charges uploaded for the visit.</summary>
        private static List<Row> Held(Row visit)
        {
            List<Row> held;
            if (!Details.TryGetValue(visit["prm_akc190"], out held)) Details[visit["prm_akc190"]] = held = new List<Row>();
            return held;
        }

        private static Row Visit(Row req, bool settled)
        {
            Row visit;
            if (!Visits.TryGetValue(Get(req, "akc190"), out visit)) throw new YhException("无此就诊登记：" + Get(req, "akc190"));
            if ((Get(visit, "yka103") != "") != settled) throw new YhException(settled ? "该就诊未结算" : "该就诊已结算");
            return visit;
        }

        /// <summary>A field by its name, with or without the "prm_" prefix.</summary>
        private static string Get(Row row, string name)
        {
            string value;
            return row.TryGetValue("prm_" + name, out value) || row.TryGetValue(name, out value) ? value ?? "" : "";
        }

        private static void Copy(Row from, Row to)
        {
            foreach (var kv in from) to[kv.Key] = kv.Value;
        }

        private static decimal Dec(string s) => decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal d) ? d : 0;

        /// <summary>The input's own fields, and the rows under its dataset.</summary>
        private static Row ReadInput(string xml, List<Row> rows)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            Row req = new Row(StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                if (e.Name == "dataset")
                    rows.AddRange(e.ChildNodes.OfType<XmlElement>().Select(r =>
                        r.ChildNodes.OfType<XmlElement>().ToDictionary(c => c.Name, c => c.InnerText, StringComparer.OrdinalIgnoreCase)));
                else
                    req[e.Name] = e.InnerText;
            }
            return req;
        }

        private static string WriteOutput(Row output, List<Row> sqldata)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("output");
            doc.AppendChild(root);
            foreach (var kv in output) root.AppendChild(doc.CreateElement(kv.Key)).InnerText = kv.Value;
            if (sqldata != null)
            {
                XmlNode sql = root.AppendChild(doc.CreateElement("sqldata"));
                foreach (Row row in sqldata)
                {
                    XmlNode r = sql.AppendChild(doc.CreateElement("row"));
                    foreach (var kv in row) r.AppendChild(doc.CreateElement(kv.Key)).InnerText = kv.Value;
                }
            }
            return doc.OuterXml;
        }

        private class YhException : Exception
        {
            public YhException(string message) : base(message) { }
        }

        /// <summary>YinHai.ini as read at the time of the call.</summary>
        private class Data
        {
            private readonly Row keys = new Row(StringComparer.OrdinalIgnoreCase);
            private readonly Dictionary<string, List<string>> sections = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            public readonly Row Hospital = new Row(StringComparer.OrdinalIgnoreCase);
            public readonly List<Row> People = new List<Row>();

            public Data(string file)
            {
                Row current = keys;
                List<string> lines = null;
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8) : new string[0])
                {
                    string t = line.Trim();
                    if (t == "" || t.StartsWith(";")) continue;
                    if (t.StartsWith("[") && t.EndsWith("]"))
                    {
                        string name = t.Substring(1, t.Length - 2).Trim();
                        current = name == "hospital" ? Hospital : name == "person" ? new Row(StringComparer.OrdinalIgnoreCase) : null;
                        if (name == "person") People.Add(current);
                        lines = current == null ? sections[name] = new List<string>() : null;
                    }
                    else if (lines != null) lines.Add(line);
                    else if (t.IndexOf('=') > 0) current[t.Substring(0, t.IndexOf('=')).Trim()] = t.Substring(t.IndexOf('=') + 1).Trim();
                }
            }
            public string Get(string key) => keys.TryGetValue(key, out string v) ? v : "";
            /// <summary>The section's rows without its header line.</summary>
            public IEnumerable<string> Lines(string name) => sections.TryGetValue(name, out List<string> l) ? l.Skip(1) : new string[0];
            public List<Row> Rows(string name)
            {
                string[] head = sections.TryGetValue(name, out List<string> l) && l.Count > 0 ? l[0].Split('\t') : new string[0];
                return Lines(name).Select(line => line.Split('\t'))
                    .Select(f => head.Select((h, i) => new { h, v = i < f.Length ? f[i].Trim() : "" }).ToDictionary(x => x.h.Trim(), x => x.v)).ToList();
            }
        }
    }
}
