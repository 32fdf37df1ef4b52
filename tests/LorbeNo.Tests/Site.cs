using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace LorbeNo.Tests
{
    /// <summary>
    /// An ASP.NET application domain over one site folder, made in-process; Get runs a request
    /// through the real pipeline. The chart classes read their configuration once per domain, so
    /// each configuration gets its own folder and Site.
    /// </summary>
    public class Site : MarshalByRefObject
    {
        /// <summary>The repository root, found upward from the test assembly.</summary>
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

        private static string FindRoot(string dir)
        {
            while (!Directory.Exists(Path.Combine(dir, "002_TestLorbeNo")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Opens a site folder; this assembly is copied into its bin so the domain can load Site.</summary>
        public static Site Open(string dir)
        {
            string bin = Path.Combine(dir, "bin");
            Directory.CreateDirectory(bin);
            File.Copy(typeof(Site).Assembly.Location, Path.Combine(bin, "LorbeNo.Tests.dll"), true);
            return (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", dir);
        }

        /// <summary>Writes a new site under a temp folder from name/content pairs, with LorbeNo.dll in its bin.</summary>
        public static Site Create(params string[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), "lorbeno-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            File.Copy(typeof(ChartsBase).Assembly.Location, Path.Combine(dir, "bin", "LorbeNo.dll"));
            for (int i = 0; i < files.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
            return Open(dir);
        }

        /// <summary>The physical folder of this site.</summary>
        public string Dir
        {
            get { return HttpRuntime.AppDomainAppPath; }
        }

        /// <summary>Runs one request and returns the response body.</summary>
        public string Get(string page, string query = "")
        {
            StringWriter writer = new StringWriter();
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, writer));
            return writer.ToString();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
