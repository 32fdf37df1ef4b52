using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Xunit;

// Mono's System.Drawing can fail (NullReferenceException in ImageCodecInfo.GetImageEncoders)
// when two threads save a PNG at once, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "TestLorbeNo")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        /// <summary>
        /// Writes a new site under a temp folder from name/content pairs (a null content makes just
        /// the folder), with LorbeNo.dll, the demo site's TestLorbeNo.dll and this assembly (so the
        /// domain can load Site) in its bin.
        /// </summary>
        public static Site Create(params string[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), "lorbeno-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(dir, "bin");
            Directory.CreateDirectory(bin);
            foreach (Type type in new[] { typeof(ChartsBase), typeof(TestLorbeNo._Default), typeof(Site) })
                File.Copy(type.Assembly.Location, Path.Combine(bin, Path.GetFileName(type.Assembly.Location)));
            for (int i = 0; i < files.Length; i += 2)
            {
                string path = Path.Combine(dir, files[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (files[i + 1] != null)
                    File.WriteAllText(path, files[i + 1]);
            }
            return (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", dir);
        }

        /// <summary>The physical folder of this site.</summary>
        public string Dir
        {
            get { return HttpRuntime.AppDomainAppPath; }
        }

        /// <summary>
        /// A LorbeNoConfig.xml whose palette is red (IsRgb="true"), blue (IsRgb="false"), green.
        /// </summary>
        public const string Palette = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><KennCharts><ColorLists>"
            + "<Color IsRgb=\"true\" RGB=\"#ff0000\" /><Color IsRgb=\"false\" Red=\"0\" Green=\"0\" Blue=\"255\" />"
            + "<Color IsRgb=\"true\" RGB=\"#00ff00\" /></ColorLists></KennCharts>";

        /// <summary>
        /// Writes t.aspx with the given body after a Page directive that registers LorbeNo as cc1
        /// and imports it, then returns the response to a request for it.
        /// </summary>
        public string Render(string body)
        {
            File.WriteAllText(Path.Combine(Dir, "t.aspx"), "<%@ Page Language=\"C#\" %>\n"
                + "<%@ Register Assembly=\"LorbeNo\" Namespace=\"LorbeNo\" TagPrefix=\"cc1\" %>\n"
                + "<%@ Import Namespace=\"LorbeNo\" %>\n<%@ Import Namespace=\"System.Collections.Generic\" %>\n"
                + "<%@ Import Namespace=\"System.Data\" %>\n" + body);
            return Get("t.aspx");
        }

        /// <summary>The width, height and src of each chart img in a page.</summary>
        public static MatchCollection Images(string html)
        {
            return Regex.Matches(html, "<img width='(\\d+)px' height='(\\d+)px'[^>]*src='([^']*)'");
        }

        /// <summary>Decodes a PNG data URI.</summary>
        public static Bitmap Png(string src)
        {
            Assert.StartsWith("data:image/png;base64,", src);
            return new Bitmap(new MemoryStream(Convert.FromBase64String(src.Substring(22))));
        }

        /// <summary>Runs one request and returns the response body.</summary>
        public string Get(string page)
        {
            StringWriter writer = new StringWriter();
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", writer));
            return writer.ToString();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
