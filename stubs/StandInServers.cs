// Starts the stand-in servers of this machine (the Guizhou co-op centre and the Beiliu co-op web
// service) on the addresses ZnIgdjm.ini gives them, then runs the program Znyb.exe beside it in
// this process; the servers stop when the program ends.
using System;
using System.IO;
using System.Linq;

namespace Znyb.Stubs
{
    public static class StandInServers
    {
        [STAThread]
        public static int Main()
        {
            string dir = Path.GetDirectoryName(typeof(StandInServers).Assembly.Location);
            var ini = File.ReadAllLines(Path.Combine(dir, "ZnIgdjm.ini")).Where(l => l.Contains("=") && !l.StartsWith(";"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
            Uri xnh = new Uri(ini["XnhWebService"]);
            using (new XnhCentre(xnh.GetLeftPart(UriPartial.Authority) + "/"))
            using (new NhWebService(new Uri(ini["nhWebService"]).Port))
                return AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "Znyb.exe"));
        }
    }
}
