/*
 * Builds a SOAP client at runtime. GetWebServiceDll downloads a WSDL, generates client proxy code
 * from it, and compiles that code into an assembly file named strDllName. GetWebServiceObject
 * loads that file, creates an instance of the named class and looks up the named method. Run
 * combines the two steps and invokes the method, so GetWebServiceDll must have produced the file
 * first; otherwise Run returns null.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Web.Services.Description;
using System.Xml.Serialization;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Web.Services.Protocols;

namespace ZnybInterface.MainClass.WebService
{
    public  class MyLoadWebService
    {
        public static bool GetWebServiceDll(string strUrl,string strDllName)
        {
            if (strUrl.Substring(strUrl.Length - 4).ToUpper() != "WSDL")
            {
                strUrl += "?WSDL";
            }
            ServiceDescription sd;
            using (WebClient wc = new WebClient())
            using (Stream stream = wc.OpenRead(strUrl))
                sd = ServiceDescription.Read(stream);
            ServiceDescriptionImporter importer = new ServiceDescriptionImporter();
            // The importer produces SOAP client proxies that expose properties and event-based
            // asynchronous methods.
            importer.ProtocolName = "Soap";
            importer.Style = ServiceDescriptionImportStyle.Client;
            importer.CodeGenerationOptions = CodeGenerationOptions.GenerateProperties | CodeGenerationOptions.GenerateNewAsync;
            importer.AddServiceDescription(sd, null, null);

            //动态编译源文件，生成DLL程序集

            CodeNamespace myNamespace = new CodeNamespace();
            CodeCompileUnit cSharpUnit = new CodeCompileUnit();
            cSharpUnit.Namespaces.Add(myNamespace);
            ServiceDescriptionImportWarnings importWarnings = importer.Import(myNamespace, cSharpUnit);
            CodeDomProvider cSharpProvider = CodeDomProvider.CreateProvider("CSharp");
            //自动生成程序集（DLL文件），可以在指定的路径上创建实际文件
            CompilerParameters para = new CompilerParameters()
            {
                GenerateExecutable = false,
                OutputAssembly = strDllName
            };
            // These are the framework assemblies the generated proxy code compiles against.
            para.ReferencedAssemblies.Add("System.dll");
            para.ReferencedAssemblies.Add("System.Xml.dll");
            para.ReferencedAssemblies.Add("System.Web.Services.dll");
            para.ReferencedAssemblies.Add("System.Data.dll");
            CompilerResults compileResults = cSharpProvider.CompileAssemblyFromDom(para, cSharpUnit);
            // CompileAssemblyFromDom 方法用于将 DLL 文件保存到本地服务器

            if (compileResults.Errors.HasErrors)
            {
                StringBuilder errorInfo = new StringBuilder();
                foreach (CompilerError ce in compileResults.Errors)
                {
                    errorInfo.Append(ce);
                    errorInfo.Append(Environment.NewLine);
                }
                throw new Exception(errorInfo.ToString());

            }
            return true;
        }


        public static object GetWebServiceObject(string strDllName,string strClassName,string strMethodName, out MethodInfo webMethodInfo)
        {
            if (File.Exists(strDllName))
            {
                Assembly assembly = Assembly.LoadFrom(strDllName);
                // GetType returns null for a name that is not in the assembly. The class must also
                // have a parameterless constructor for CreateInstance to succeed.
                Type type = assembly.GetType(strClassName);
                object obj = Activator.CreateInstance(type);
                webMethodInfo = type.GetMethod(strMethodName);
                return obj;
            }
            else
            {
                webMethodInfo = null;
                return null;
            }
        }


        /// <summary>
        /// Returns null when the assembly file is missing or the method name is not found.
        /// Otherwise it returns the invoked method's result, and objParameter must match that
        /// method's parameters in order and type.
        /// </summary>
        public static object Run(string strDllName, string strClassName, string strMethodName,object[] objParameter)
        {
            MethodInfo mi = null;
            object obj = GetWebServiceObject(strDllName, strClassName, strMethodName, out mi);
            if (mi != null)
            {
                return mi.Invoke(obj, objParameter);
            }
            return null;
        }
    }
}
