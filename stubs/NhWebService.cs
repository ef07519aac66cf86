// Stand-in for the Beiliu co-op web service (006, built into a client by
// ZnybInterface.MainClass.WebService.MyLoadWebService through InterfaceType.DownWebService): a
// small SOAP 1.1 service on HttpListener at http://127.0.0.1:<port>/NhWebService.asmx, with its
// WSDL at "?WSDL". Its operations answer from the request and from the data file nhWebService.txt
// beside this assembly, written by the tester: tab-separated, a first line of column names, then
// one insured person a line with the card number (医疗证号) first.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Znyb.Stubs
{
    public sealed class NhWebService : IDisposable
    {
        private const string Ns = "http://tempuri.org/";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>Operations: name, then the names of its string parameters; each answers a string.</summary>
        private static readonly string[][] Operations = { new[] { "GetPerson", "ylzh" } };
        private readonly HttpListener listener = new HttpListener();
        public string Url { get; }

        /// <summary>Starts listening on the port (0: a free one) of 127.0.0.1; Dispose stops it.</summary>
        public NhWebService(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Url = string.Format("http://127.0.0.1:{0}/NhWebService.asmx", port);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                int status = 200;
                string text;
                try
                {
                    if (ctx.Request.HttpMethod == "GET" && (ctx.Request.Url.Query ?? "").ToUpper().Contains("WSDL"))
                        text = Wsdl();
                    else
                        text = Call(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
                }
                catch (Exception ex)
                {
                    status = 500;
                    text = Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", ex.Message)));
                }
                byte[] b = Encoding.UTF8.GetBytes(text);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = b.Length;
                ctx.Response.OutputStream.Write(b, 0, b.Length);
                ctx.Response.Close();
            }
        }

        private static string Envelope(XElement body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));
        }

        private static string Call(string request)
        {
            XElement op = XDocument.Parse(request).Root.Element(Soap + "Body").Elements().First();
            string name = op.Name.LocalName;
            string[] args = (Operations.FirstOrDefault(o => o[0] == name) ?? throw new InvalidOperationException("没有操作 " + name))
                .Skip(1).Select(p => (string)op.Element(XName.Get(p, Ns)) ?? "").ToArray();
            string result = GetPerson(args[0]); // the only operation so far
            XNamespace tns = Ns;
            return Envelope(new XElement(tns + (name + "Response"), new XElement(tns + (name + "Result"), result)));
        }

        /// <summary>The person with card number ylzh: "列名|列名…" and "值|值…" on two lines; "" when there is none.</summary>
        private static string GetPerson(string ylzh)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(NhWebService).Assembly.Location), "nhWebService.txt");
            string[] lines = File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8) : new string[0];
            string line = lines.Skip(1).FirstOrDefault(l => l.Split('\t')[0].Trim() == ylzh.Trim());
            return line == null ? "" : lines[0].Replace('\t', '|') + "\n" + line.Replace('\t', '|');
        }

        private string Wsdl()
        {
            XNamespace w = "http://schemas.xmlsoap.org/wsdl/", s = "http://www.w3.org/2001/XMLSchema", soap = "http://schemas.xmlsoap.org/wsdl/soap/", tns = Ns;
            Func<string, string[], XElement> element = (name, fields) => new XElement(s + "element", new XAttribute("name", name),
                new XElement(s + "complexType", new XElement(s + "sequence", fields.Select(f => new XElement(s + "element",
                    new XAttribute("minOccurs", 0), new XAttribute("maxOccurs", 1), new XAttribute("name", f), new XAttribute("type", "s:string"))))));
            Func<string, XElement> part = name => new XElement(w + "message", new XAttribute("name", name), new XElement(w + "part",
                new XAttribute("name", "parameters"), new XAttribute("element", "tns:" + name)));
            return new XDocument(new XElement(w + "definitions",
                new XAttribute(XNamespace.Xmlns + "wsdl", w), new XAttribute(XNamespace.Xmlns + "s", s), new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XAttribute(XNamespace.Xmlns + "tns", tns), new XAttribute("targetNamespace", Ns),
                new XElement(w + "types", new XElement(s + "schema", new XAttribute("elementFormDefault", "qualified"), new XAttribute("targetNamespace", Ns),
                    Operations.SelectMany(o => new[] { element(o[0], o.Skip(1).ToArray()), element(o[0] + "Response", new[] { o[0] + "Result" }) }))),
                Operations.SelectMany(o => new[] { part(o[0]), part(o[0] + "Response") }),
                new XElement(w + "portType", new XAttribute("name", "NhWebServiceSoap"), Operations.Select(o => new XElement(w + "operation",
                    new XAttribute("name", o[0]), new XElement(w + "input", new XAttribute("message", "tns:" + o[0])),
                    new XElement(w + "output", new XAttribute("message", "tns:" + o[0] + "Response"))))),
                new XElement(w + "binding", new XAttribute("name", "NhWebServiceSoap"), new XAttribute("type", "tns:NhWebServiceSoap"),
                    new XElement(soap + "binding", new XAttribute("transport", "http://schemas.xmlsoap.org/soap/http")),
                    Operations.Select(o => new XElement(w + "operation", new XAttribute("name", o[0]),
                        new XElement(soap + "operation", new XAttribute("soapAction", Ns + o[0]), new XAttribute("style", "document")),
                        new XElement(w + "input", new XElement(soap + "body", new XAttribute("use", "literal"))),
                        new XElement(w + "output", new XElement(soap + "body", new XAttribute("use", "literal")))))),
                new XElement(w + "service", new XAttribute("name", "NhWebService"), new XElement(w + "port", new XAttribute("name", "NhWebServiceSoap"),
                    new XAttribute("binding", "tns:NhWebServiceSoap"), new XElement(soap + "address", new XAttribute("location", Url)))))).ToString();
        }
    }
}
