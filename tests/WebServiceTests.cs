/*
 * Checks that MyLoadWebService can build a proxy assembly from a running stub service's WSDL and
 * then call a method on it by class and method name. Known, unknown and unloadable cases are
 * covered.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using ZnCommon.ZnClass;
using ZnybInterface.MainClass.WebService;
using Znyb.Stubs;

namespace Znyb.Tests
{
    public class WebServiceTests
    {
        [Fact]
        public void CoopProxy_IsBuiltFromTheServiceWsdlAndCallsIt()
        {
            string people = Path.Combine(ZnReadWriteIniFile.AppPath, "nhWebService.txt");
            File.WriteAllText(people, "医疗证号\t姓名\t性别\nY1\t张三\t男\n", Encoding.UTF8);
            // A unique temporary name keeps runs from clashing over the generated assembly.
            string dll = Path.Combine(Path.GetTempPath(), "NhWebService" + Guid.NewGuid().ToString("N") + ".dll");
            try
            {
                using (NhWebService ws = new NhWebService())
                {
                    Assert.True(MyLoadWebService.GetWebServiceDll(ws.Url, dll));
                    // The stub reads the tab-separated file; the expected reply separates fields
                    // with "|" and lines with "\n".
                    Assert.Equal("医疗证号|姓名|性别\nY1|张三|男", MyLoadWebService.Run(dll, "NhWebService", "GetPerson", new object[] { "Y1" }));
                    Assert.Equal("", MyLoadWebService.Run(dll, "NhWebService", "GetPerson", new object[] { "Y2" }));
                    // An assembly path that does not exist gives null instead of throwing.
                    Assert.Null(MyLoadWebService.Run(dll + ".none", "NhWebService", "GetPerson", new object[] { "Y1" }));
                }
            }
            finally
            {
                // Cleanup runs even when an assertion fails.
                File.Delete(dll);
                File.Delete(people);
            }
        }
    }
}
