/*
 * Checks that a settings file named by a locked web.config entry supplies both the palette and the
 * folder paths, and that only folders marked as locked are used for saving.
 */
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace LorbeNo.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void TheConfigFileNamedInWebConfigSetsThePaletteAndOnlyLockedFolders()
        {
            // Only pies/ exists on disk; the bar and line paths point at a folder that was never
            // created, and neither their file entries nor the BarPath connection string is locked.
            Site site = Site.Create("pies/", null,
                "conf/charts.xml", Site.Palette.Replace("<ColorLists>", "<FilePath><PiePath Path=\"/pies/\" Lock=\"true\" />"
                    + "<BarPath Path=\"/missing/\" Lock=\"false\" /><LinePath Path=\"/missing/\" /></FilePath><ColorLists>"),
                "web.config", "<?xml version=\"1.0\"?><configuration><connectionStrings>"
                    + "<add name=\"LorbeNoConfig\" connectionString=\"/conf/charts.xml\" lockItem=\"true\" />"
                    + "<add name=\"BarPath\" connectionString=\"/missing/\" lockItem=\"false\" />"
                    + "</connectionStrings></configuration>");
            string html = site.Render("<cc1:PieCharts ID=\"P\" runat=\"server\" JsDataSource=\"a,1 b,3\" OutTextStyle=\"None\" IsCutlineShow=\"false\" />"
                + "<cc1:BarCharts ID=\"B\" runat=\"server\" JsDataSource=\"1 3\" /><cc1:LineCharts ID=\"L\" runat=\"server\" JsDataSource=\"1 3\" />");
            MatchCollection imgs = Site.Images(html);
            // The pie has no Title, so it is saved under its ID plus the pie suffix, in the locked
            // folder.
            Assert.Equal("/pies/P_PicCharts.png", imgs[0].Groups[3].Value);
            // Slices as in the pie test, in the file's colours: red from "#ff0000", blue from Red/Green/Blue.
            using (Bitmap png = new Bitmap(Path.Combine(site.Dir, "pies", "P_PicCharts.png")))
            {
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(185, 115).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(185, 185).ToArgb());
            }
            // The unlocked paths are not used, so the bar and line charts are inlined as data URIs
            // rather than written into the missing folder.
            Assert.StartsWith("data:image/png;base64,", imgs[1].Groups[3].Value);
            Assert.StartsWith("data:image/png;base64,", imgs[2].Groups[3].Value);
        }
    }
}
