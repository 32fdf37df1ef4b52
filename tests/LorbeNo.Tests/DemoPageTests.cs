/*
 * Serves the demo site's own Default.aspx and web.config from a fresh site, and checks every chart
 * the page shows.
 */
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace LorbeNo.Tests
{
    public class DemoPageTests
    {
        [Fact]
        public void DefaultPageShowsNineChartsAsPngDataUris()
        {
            // The site's own page and web.config, beside its TestLorbeNo.dll and LorbeNo.dll.
            string root = Path.Combine(Site.Root, "TestLorbeNo");
            Site site = Site.Create("Default.aspx", File.ReadAllText(Path.Combine(root, "Default.aspx")),
                "web.config", File.ReadAllText(Path.Combine(root, "web.config")));
            string html = site.Get("Default.aspx");
            MatchCollection imgs = Site.Images(html);
            // The demo page holds nine charts.
            Assert.Equal(9, imgs.Count);
            foreach (Match m in imgs)
            {
                using (Bitmap png = Site.Png(m.Groups[3].Value))
                {
                    // Each decoded PNG must be exactly the size that its img tag declares.
                    Assert.Equal(int.Parse(m.Groups[1].Value), png.Width);
                    Assert.Equal(int.Parse(m.Groups[2].Value), png.Height);
                }
            }
        }
    }
}
