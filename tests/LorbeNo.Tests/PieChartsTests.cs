/*
 * Checks where pie slices fall by sampling pixels, and that values summing to zero draw nothing.
 */
using System.Drawing;
using Xunit;

namespace LorbeNo.Tests
{
    public class PieChartsTests
    {
        [Fact]
        public void SlicesFollowTheValuesClockwiseFromTwelve()
        {
            Site site = Site.Create();
            string html = site.Render("<cc1:PieCharts ID=\"P\" runat=\"server\" JsDataSource=\"a,1 b,3\" OutTextStyle=\"None\" IsCutlineShow=\"false\" />");
            // The pie of diameter 200 has its centre at (150, 150); the built-in palette starts blue, pink.
            using (Bitmap png = Site.Png(Site.Images(html)[0].Groups[3].Value))
            {
                // (185, 115) is 45° clockwise from twelve, inside a's quarter (1 of 4). (185, 185)
                // at 135° and (150, 220) straight down both fall in b's three quarters.
                Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(185, 115).ToArgb());
                Assert.Equal(Color.FromArgb(255, 136, 255).ToArgb(), png.GetPixel(185, 185).ToArgb());
                Assert.Equal(Color.FromArgb(255, 136, 255).ToArgb(), png.GetPixel(150, 220).ToArgb());
            }
        }

        [Fact]
        public void AllZeroValuesDrawNoSlice()
        {
            Site site = Site.Create();
            // Texts, legend and border are off, so any non-white pixel could only come from a
            // slice.
            string html = site.Render("<cc1:PieCharts ID=\"P\" runat=\"server\" JsDataSource=\"a,0 b,0\" InTextStyle=\"None\" OutTextStyle=\"None\""
                + " IsCutlineShow=\"false\" BorderStyle=\"None\" />");
            using (Bitmap png = Site.Png(Site.Images(html)[0].Groups[3].Value))
            {
                for (int y = 0; y < png.Height; y++)
                    for (int x = 0; x < png.Width; x++)
                        Assert.True(png.GetPixel(x, y).ToArgb() == Color.White.ToArgb(), "pixel " + x + "," + y);
            }
        }
    }
}
