using System.Drawing;
using Xunit;

namespace LorbeNo.Tests
{
    public class BarChartsTests
    {
        /// <summary>
        /// Columns a (20) and b (40) in one row x, drawn at 10 a step of 20 px: bars 40 and 80 px
        /// over the 5 px initial gap, up from the x axis at y 250, in 20 px cells from x 55.
        /// </summary>
        private static Bitmap Draw(string groupStyle)
        {
            Site site = Site.Create("LorbeNoConfig.xml", Site.Palette);
            string html = site.Render("<cc1:BarCharts ID=\"B\" runat=\"server\" JsDataSource=\"a,x,20 b,x,40\" GroupStyle=\"" + groupStyle
                + "\" YGroupValue=\"10\" YGroupLength=\"20\" XGroupLength=\"20\" IsPointInfo=\"false\" IsCutlineShow=\"false\""
                + " IsXText=\"false\" IsYText=\"false\" XLineStyle=\"None\" YLineStyle=\"None\" BarBorderStyle=\"None\" />");
            return Site.Png(Site.Images(html)[0].Groups[3].Value);
        }

        [Fact]
        public void BarHeightsFollowTheValuesOnTheYScale()
        {
            using (Bitmap png = Draw("Column"))
            {
                // Group a: its bar fills x 58-71 from y 205; group b, one empty cell later, x 98-111 from y 165.
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(65, 206).ToArgb());
                Assert.Equal(Color.White.ToArgb(), png.GetPixel(65, 203).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(105, 166).ToArgb());
                Assert.Equal(Color.White.ToArgb(), png.GetPixel(105, 163).ToArgb());
            }
        }

        [Fact]
        public void RowGroupStyleMakesTheColumnsBarsOfOneGroup()
        {
            using (Bitmap png = Draw("Row"))
            {
                // One group x: bar a in the first colour, bar b in the next cell in the second.
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(65, 206).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(85, 166).ToArgb());
                Assert.Equal(Color.White.ToArgb(), png.GetPixel(105, 166).ToArgb());
            }
        }

        [Fact]
        public void ShowViewOffThePageTreeInlinesThePng()
        {
            Site site = Site.Create();
            string html = site.Render("<script runat=\"server\">\n"
                + "protected void Page_Load(object sender, EventArgs e)\n{\n"
                + "    BarCharts chart = new BarCharts();\n"
                + "    chart.IsAotuUpdate = false;\n"
                + "    chart.DataSource = new Hashtable { { \"a\", 1 }, { \"b\", 2 } };\n"
                + "    ((ICharts)chart).ShowView();\n"
                + "    chart.RenderControl(new HtmlTextWriter(Response.Output));\n}\n</script>");
            using (Bitmap png = Site.Png(Site.Images(html)[0].Groups[3].Value))
                Assert.Equal(570, png.Width);
        }
    }
}
