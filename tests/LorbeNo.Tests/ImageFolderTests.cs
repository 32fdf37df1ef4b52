/*
 * Checks when chart PNGs are saved as files instead of being inlined. A ChartsPath attribute, or
 * locked PiePath, BarPath and LinePath connection strings, choose the folder. IsUpdate false keeps
 * an existing file, and a folder that does not exist makes GetInnerHTML throw
 * FileNotFoundException.
 */
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace LorbeNo.Tests
{
    public class ImageFolderTests
    {
        /// <summary>
        /// The same titled pie, bar and line chart; {0} takes extra attributes for all three at
        /// once.
        /// </summary>
        private const string Charts = "<cc1:PieCharts ID=\"P\" runat=\"server\" Title=\"T\" JsDataSource=\"a,1 b,3\"{0} />\n"
            + "<cc1:BarCharts ID=\"B\" runat=\"server\" Title=\"T\" JsDataSource=\"a,1 b,3\"{0} />\n"
            + "<cc1:LineCharts ID=\"L\" runat=\"server\" Title=\"T\" JsDataSource=\"a,1 b,3\"{0} />";

        /// <summary>Checks that each img points at its file in the site and that the file is its PNG.</summary>
        private static void AssertSaved(Site site, string html, params string[] srcs)
        {
            MatchCollection imgs = Site.Images(html);
            Assert.Equal(srcs.Length, imgs.Count);
            for (int i = 0; i < srcs.Length; i++)
            {
                Assert.Equal(srcs[i], imgs[i].Groups[3].Value);
                // The src is site-relative, so its leading slash is dropped before it is joined to
                // the site folder; a file that is not a PNG fails here.
                using (Bitmap png = new Bitmap(Path.Combine(site.Dir, srcs[i].TrimStart('/'))))
                    Assert.Equal(int.Parse(imgs[i].Groups[1].Value), png.Width);
            }
        }

        [Fact]
        public void ChartsPathSavesEachChartAsTitleIdPngInThatFolder()
        {
            Site site = Site.Create("charts/", null);
            string html = site.Render(string.Format(Charts, " ChartsPath=\"/charts/\""));
            // File names are Title_ID plus a suffix per chart kind: PicCharts for the pie,
            // BarCharts for the bar and LineCharts for the line.
            AssertSaved(site, html, "/charts/T_P_PicCharts.png", "/charts/T_B_BarCharts.png", "/charts/T_L_LineCharts.png");
        }

        [Fact]
        public void LockedConnectionStringsSetTheFolders()
        {
            // The folders are created empty in advance, and each chart kind gets its own locked
            // entry.
            Site site = Site.Create("pies/", null, "bars/", null, "lines/", null, "web.config",
                "<?xml version=\"1.0\"?><configuration><connectionStrings>"
                + "<add name=\"PiePath\" connectionString=\"/pies/\" lockItem=\"true\" />"
                + "<add name=\"BarPath\" connectionString=\"/bars/\" lockItem=\"true\" />"
                + "<add name=\"LinePath\" connectionString=\"/lines/\" lockItem=\"true\" />"
                + "</connectionStrings></configuration>");
            string html = site.Render(string.Format(Charts, ""));
            AssertSaved(site, html, "/pies/T_P_PicCharts.png", "/bars/T_B_BarCharts.png", "/lines/T_L_LineCharts.png");
        }

        [Fact]
        public void WithoutUpdateAnExistingFileIsKept()
        {
            // Placeholder files whose text is not an image.
            Site site = Site.Create("charts/T_P_PicCharts.png", "old", "charts/T_B_BarCharts.png", "old", "charts/T_L_LineCharts.png", "old");
            string html = site.Render(string.Format(Charts, " ChartsPath=\"/charts/\" IsUpdate=\"false\""));
            MatchCollection imgs = Site.Images(html);
            Assert.Equal("/charts/T_P_PicCharts.png", imgs[0].Groups[3].Value);
            Assert.Equal("/charts/T_B_BarCharts.png", imgs[1].Groups[3].Value);
            Assert.Equal("/charts/T_L_LineCharts.png", imgs[2].Groups[3].Value);
            // Every file still holds its text, so nothing was written over it, even though the
            // srcs still point at those files.
            foreach (string file in Directory.GetFiles(Path.Combine(site.Dir, "charts")))
                Assert.Equal("old", File.ReadAllText(file));
        }

        [Fact]
        public void AFolderThatDoesNotExistThrowsFileNotFound()
        {
            Site site = Site.Create();
            // Each chart is built in code and drawn through GetInnerHTML, and Draw turns the
            // outcome into a word. The response therefore starts with three words, followed by the
            // page's own output.
            string html = site.Render("<script runat=\"server\">\n"
                + "string Draw(Func<string> draw)\n{\n"
                + "    try { draw(); return \"drawn \"; }\n"
                + "    catch (System.IO.FileNotFoundException) { return \"missing \"; }\n}\n"
                + "protected void Page_Load(object sender, EventArgs e)\n{\n"
                + "    PieCharts pie = new PieCharts(); pie.ChartsPath = \"/missing/\"; pie.JsDataSource = \"1 3\";\n"
                + "    BarCharts bar = new BarCharts(); bar.ChartsPath = \"/missing/\"; bar.JsDataSource = \"1 3\";\n"
                + "    LineCharts line = new LineCharts(); line.ChartsPath = \"/missing/\"; line.JsDataSource = \"1 3\";\n"
                + "    Response.Write(Draw(() => pie.GetInnerHTML(this)) + Draw(() => bar.GetInnerHTML(this)) + Draw(() => line.GetInnerHTML(this)));\n"
                + "}\n</script>");
            Assert.StartsWith("missing missing missing ", html);
        }
    }
}
