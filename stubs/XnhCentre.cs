// Stand-in for the Guizhou co-op (新农合) REST centre that ZnybInhGuiZhou.MyClass.GzXnhClass calls,
// which cannot be had here. An HttpListener on 127.0.0.1: each call is the last part of the path,
// its parameters come in the query string (uploadInpatientDetails posts a JSON body whose fields
// are Base64). It answers from the request, from what was registered and uploaded since it
// started, and from the data file XnhCentre.json beside the exe, which the tester writes: an object
// whose keys are calls (getPersonInfo, updateLeechdom, updateDisease, feeClassDown, ...) and whose
// values are the rows the centre holds, in plain text. Rows are filtered by the request parameters
// that name one of their fields; the lists the client decodes go out with every value in Base64.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Znyb.Stubs
{
    public sealed class XnhCentre : IDisposable
    {
        /// <summary>Calls whose reply is a list with every value in Base64.</summary>
        private static readonly string[] Base64Lists = { "getPersonInfo", "updateDisease", "updateLeechdom", "feeClassDown", "redeemTypeDownLoad",
            "officeCodeDown", "getClinicInfo", "settleClinicRedeemInquiry", "settleRedeemInquiry", "clinicRegisterSeek", "cliDetailSeek", "inpDetailSeek", "downFeeDetail" };

        public static string DataFile => Path.Combine(Path.GetDirectoryName(typeof(XnhCentre).Assembly.Location), "XnhCentre.json");

        private readonly HttpListener _listener = new HttpListener();
        /// <summary>Registrations by serial number (MZ… outpatient, ZY… inpatient), with their charge lines.</summary>
        private readonly Dictionary<string, JObject> _regs = new Dictionary<string, JObject>();
        private readonly Dictionary<string, List<JObject>> _lines = new Dictionary<string, List<JObject>>();
        /// <summary>HIS code → co-op code, set by matchUpdate.</summary>
        private readonly Dictionary<string, string> _matches = new Dictionary<string, string>();
        private int _no;

        /// <param name="prefix">e.g. http://127.0.0.1:8617/</param>
        public XnhCentre(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                string raw = ctx.Request.RawUrl;
                string path = raw.Split('?')[0].TrimEnd('/');
                Dictionary<string, string> q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string pair in raw.Contains("?") ? raw.Substring(raw.IndexOf('?') + 1).Split('&') : new string[0])
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    if (kv[0] != "") q[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                }
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JToken reply;
                int status = 200;
                try
                {
                    lock (_regs)
                    {
                        reply = Answer(path.Substring(path.LastIndexOf('/') + 1), q, body);
                    }
                    if (reply == null) status = 404;
                }
                catch (Exception ex)
                {
                    reply = ex.Message;
                    status = 500;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply == null ? "" : reply.ToString(Formatting.None));
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private JToken Answer(string call, Dictionary<string, string> q, string body)
        {
            JObject data = File.Exists(DataFile) ? JObject.Parse(File.ReadAllText(DataFile, Encoding.UTF8)) : new JObject();
            string sn = Arg(q, "clinicNo") != "" ? Arg(q, "clinicNo") : Arg(q, "inpatientSn");
            JObject reg = _regs.ContainsKey(sn) ? _regs[sn] : null;
            switch (call)
            {
                case "clinicRegister":
                case "inpatientRegister":
                    JObject ry = Rows(data, "getPersonInfo").FirstOrDefault(r => Str(r, "memberNO") == Arg(q, "memberSysNo"));
                    string no = ry == null ? "" : (call == "clinicRegister" ? "MZ" : "ZY") + (++_no).ToString("D6");
                    if (ry != null)
                    {
                        reg = JObject.FromObject(q);
                        reg[call == "clinicRegister" ? "clinicNo" : "inpatientSn"] = no;
                        reg["memberName"] = Str(ry, "name");
                        _regs[no] = reg;
                        _lines[no] = new List<JObject>();
                    }
                    return call == "clinicRegister" ? new JObject { ["ClinicNo"] = no } : new JObject { ["inpatientSn"] = no };
                case "clinicRegisterSeek":
                    return Encode(Filter(_regs.Values.Where(r => r["clinicNo"] != null), q));
                case "inpatientRegisterSeek":
                    return Filter(_regs.Values.Where(r => r["inpatientSn"] != null), q).FirstOrDefault() ?? (JToken)JValue.CreateNull();
                case "cancelClinicRegister":
                case "cancelInpatientRegister":
                    _lines.Remove(sn);
                    return Sign(_regs.Remove(sn), "登记流水号不存在");
                case "cliDetailInput":
                    JObject item = Item(data, Arg(q, "insureId"));
                    if (reg == null || item == null) return new JObject { ["DETAIL_ID"] = "" };
                    JObject mx = JObject.FromObject(q);
                    mx["DETAIL_ID"] = (++_no).ToString();
                    AddLine(sn, mx, item, Dec(Arg(q, "money")));
                    return new JObject { ["DETAIL_ID"] = B64(mx["DETAIL_ID"].ToString()) };
                case "cliDetailSeek":
                case "inpDetailSeek":
                    return Encode(_lines.ContainsKey(sn) ? _lines[sn] : new List<JObject>());
                case "downFeeDetail":
                    return Encode(Arg(q, "inpatientSnList").Split(',').Where(_lines.ContainsKey).SelectMany(s => _lines[s]));
                case "cliCancelFee":
                case "inpCancelFee":
                    if (reg != null) _lines[sn].Clear();
                    return Sign(reg != null, "登记流水号不存在");
                case "clinicCalculate":
                case "inpatientCalculate":
                    if (reg == null) return JValue.CreateNull();
                    return new JObject
                    {
                        ["totalCosts"] = _lines[sn].Sum(l => Dec(Str(l, "money"))),
                        ["enableMoney"] = _lines[sn].Where(l => Dec(Str(l, "enableRation")) > 0).Sum(l => Dec(Str(l, "money"))),
                        ["calculateMoney"] = _lines[sn].Sum(l => Dec(Str(l, "enableMoney")))
                    };
                case "cancelCLinicRedeem":
                case "cancelInpatientRedeem":
                    return Sign(reg != null, "登记流水号不存在");
                case "matchUpdate":
                    bool isItem = Item(data, Arg(q, "code")) != null;
                    if (isItem) _matches[Arg(q, "hisCode")] = Arg(q, "code");
                    return Sign(isItem, "农合编码不存在");
                case "matchSeek":
                    bool isMatch = _matches.ContainsKey(Arg(q, "hisCode")) && _matches[Arg(q, "hisCode")] == Arg(q, "code");
                    return new JObject { ["CheckState"] = isMatch ? "1" : "0", ["reason"] = isMatch ? "已对照" : "未对照" };
                case "getInIpatient":
                    JObject zy = _regs.Values.FirstOrDefault(r => r["inpatientSn"] != null && r["left"] == null && Str(r, "memberSysno") == Arg(q, "memberSysno"));
                    if (zy == null) return new JObject { ["sign"] = "0" };
                    return new JObject { ["sign"] = "1", ["memberName"] = zy["memberName"], ["hospCode"] = Str(zy, "hospCode"), ["officeDate"] = Str(zy, "officeDate"), ["icdAllNo"] = Str(zy, "icdAllNo") };
                case "leaveInpatientRegister":
                    if (reg != null) reg["left"] = "1";
                    return Sign(reg != null, "登记流水号不存在");
                case "cancelLeaveInpatientRegister":
                    if (reg != null) reg.Remove("left");
                    return Sign(reg != null, "登记流水号不存在");
                case "inUpAudit":
                    if (reg != null) reg["auditType"] = Arg(q, "type");
                    return new JObject { ["State"] = reg != null ? "1" : "0", ["reason"] = reg != null ? "已备案" : "登记流水号不存在" };
                case "auditingSeek":
                    bool isAudit = reg != null && Str(reg, "auditType") == Arg(q, "typeNo");
                    return new JObject { ["State"] = isAudit ? "1" : "0", ["reason"] = isAudit ? "已审核" : "未审核" };
                case "uploadInpatientDetails":
                    return Upload(data, JObject.Parse(body));
            }
            JArray rows = data[call] as JArray;
            if (rows == null) return null;
            IEnumerable<JObject> list = Filter(rows.OfType<JObject>(), q);
            if (Arg(q, "skip") != "") list = list.Skip(int.Parse(Arg(q, "start"))).Take(int.Parse(Arg(q, "skip")));
            return Base64Lists.Contains(call) ? Encode(list) : new JArray(list);
        }

        /// <summary>Inpatient charge lines: every field Base64; each line fails alone when its co-op code is unknown.</summary>
        private JToken Upload(JObject data, JObject zb)
        {
            string sn = Plain(zb["inpatientSn"]);
            bool isReg = _regs.ContainsKey(sn) && _regs[sn]["inpatientSn"] != null;
            JArray results = new JArray();
            foreach (JObject line in zb["InpatientDetailList"] ?? new JArray())
            {
                JObject item = Item(data, Plain(line["medicineCode"]));
                string message = !isReg ? "登记流水号不存在" : item == null ? "农合编码不存在" : "";
                JObject mx = new JObject();
                if (message == "")
                {
                    mx["detailed"] = (++_no).ToString();
                    mx["inpatientSn"] = sn;
                    mx["inpatientRxno"] = Plain(line["recipeID"]);
                    mx["insureId"] = Plain(line["medicineCode"]);
                    foreach (string f in new[] { "name:medicineName", "spec", "conf", "unit", "price", "quantity", "useDate" })
                        mx[f.Split(':')[0]] = Plain(line[f.Split(':').Last()]);
                    AddLine(sn, mx, item, Dec(Str(mx, "price")) * Dec(Str(mx, "quantity")));
                }
                results.Add(new JObject
                {
                    ["hisDetailCode"] = Plain(line["hisDetailCode"]),
                    ["detailNo"] = Str(mx, "detailed"),
                    ["enableRatio"] = Str(mx, "enableRation"),
                    ["enableMoney"] = Str(mx, "enableMoney"),
                    ["essentialMedicine"] = item == null ? "" : Str(item, "essentialMedicine"),
                    ["chineseMedicine"] = item == null ? "" : Str(item, "chineseMedicine"),
                    ["success"] = message == "" ? "1" : "0",
                    ["message"] = message
                });
            }
            bool isAll = results.All(r => (string)r["success"] == "1");
            return new JObject { ["inpatientSn"] = sn, ["success"] = isAll ? "1" : "0", ["message"] = isAll ? "" : "有明细上传失败", ["InpatientDetailResultList"] = results };
        }

        private void AddLine(string sn, JObject mx, JObject item, decimal money)
        {
            decimal ratio = Dec(Str(item, "ratio"));
            mx["money"] = money.ToString(CultureInfo.InvariantCulture);
            mx["enableRation"] = ratio.ToString(CultureInfo.InvariantCulture);
            mx["enableMoney"] = Math.Round(money * ratio, 2).ToString(CultureInfo.InvariantCulture);
            _lines[sn].Add(mx);
        }

        private static IEnumerable<JObject> Rows(JObject data, string call) => (data[call] as JArray ?? new JArray()).OfType<JObject>();
        private static JObject Item(JObject data, string code) => Rows(data, "updateLeechdom").FirstOrDefault(r => code != "" && Str(r, "insureId") == code);
        /// <summary>Rows whose fields equal every non-empty parameter that names one of them.</summary>
        private static IEnumerable<JObject> Filter(IEnumerable<JObject> rows, Dictionary<string, string> q) =>
            rows.Where(r => q.All(p => p.Value == "" || r.GetValue(p.Key, StringComparison.OrdinalIgnoreCase) == null || Str(r, p.Key) == p.Value)).ToList();
        private static JArray Encode(IEnumerable<JObject> rows) =>
            new JArray(rows.Select(r => new JObject(r.Properties().Select(p => new JProperty(p.Name, B64(p.Value.ToString()))))));
        private static JObject Sign(bool isRun, string reason) => new JObject { ["sign"] = isRun ? "1" : "0", ["reason"] = isRun ? "成功" : reason };
        private static string Arg(Dictionary<string, string> q, string key) => q.ContainsKey(key) ? q[key] : "";
        private static string Str(JObject r, string key) => r.GetValue(key, StringComparison.OrdinalIgnoreCase)?.ToString() ?? "";
        private static decimal Dec(string s) => decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal d) ? d : 0;
        private static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        private static string Plain(JToken t) => t == null ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(t.ToString()));
    }
}
