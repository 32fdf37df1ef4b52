/*
 * Checks line chart series and point positions by sampling pixels on a known scale. It also checks
 * that YMinValue shifts the plot without changing its labels.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using Xunit;

namespace LorbeNo.Tests
{
    public class LineChartsTests
    {
        /// <summary>
        /// a/x 20, a/y 40, b/x 30, b/y 10 as 10 px nodes only, at 10 a step of 20 px: a value v sits
        /// at y 245 - 2v, and the x groups at x 55 and 95.
        /// </summary>
        private static Bitmap Draw(string groupStyle)
        {
            // The palette file makes the first series red and the second blue.
            Site site = Site.Create("LorbeNoConfig.xml", Site.Palette);
            string html = site.Render("<cc1:LineCharts ID=\"L\" runat=\"server\" JsDataSource=\"a,x,20 a,y,40 b,x,30 b,y,10\" GroupStyle=\""
                + groupStyle + "\" YGroupValue=\"10\" YGroupLength=\"20\" XGroupLength=\"40\" NodeSize=\"10\" LineStyles=\"None\""
                + " AllAvgLineStyle=\"None\" IsPointInfo=\"false\" IsCutlineShow=\"false\" IsXText=\"false\" IsYText=\"false\""
                + " XLineStyle=\"None\" YLineStyle=\"None\" />");
            return Site.Png(Site.Images(html)[0].Groups[3].Value);
        }

        [Fact]
        public void EachColumnIsASeriesWithItsPointsAtTheMappedHeights()
        {
            using (Bitmap png = Draw("Column"))
            {
                // Column a is the red series: its x value 20 maps to y 245 - 40 = 205, and its y
                // value 40 to 165. Column b is blue, with 30 at 185 and 10 at 225.
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(55, 205).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(95, 165).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(55, 185).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(95, 225).ToArgb());
            }
        }

        [Fact]
        public void RowGroupStyleMakesEachRowASeries()
        {
            using (Bitmap png = Draw("Row"))
            {
                // With Row, row x is red (a 20 at 205, b 30 at 185) and row y is blue (a 40 at
                // 165, b 10 at 225), each point at its column's x.
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(55, 205).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), png.GetPixel(95, 185).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(55, 165).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), png.GetPixel(95, 225).ToArgb());
            }
        }

        [Fact]
        public void YMinValueMovesPointsAndAveragesDownAndKeepsTheRawLabels()
        {
            // The same data at YMinValue 0 and at YMinValue 10 (one 20 px step), with point labels,
            // both average lines and no axes: the second image is the first moved 20 px down.
            Site site = Site.Create();
            // {0} goes into both the ID and YMinValue, so the two controls differ only in their
            // minimum.
            string chart = "<cc1:LineCharts ID=\"L{0}\" runat=\"server\" JsDataSource=\"a,x,20 a,y,40 b,x,30 b,y,50\" YMinValue=\"{0}\""
                + " YGroupValue=\"10\" YGroupLength=\"20\" XGroupLength=\"40\" AllAvgLineStyle=\"DottedLine\" AvgLineStyle=\"SolidLine\""
                + " IsPointInfo=\"true\" IsCutlineShow=\"false\" IsXText=\"false\" IsYText=\"false\" IsScale=\"false\""
                + " XLineStyle=\"None\" YLineStyle=\"None\" ChartsBorderStyle=\"None\" BorderStyle=\"None\" />";
            MatchCollection images = Site.Images(site.Render(string.Format(chart, 0) + string.Format(chart, 10)));
            using (Bitmap zero = Site.Png(images[0].Groups[3].Value))
            using (Bitmap ten = Site.Png(images[1].Groups[3].Value))
            {
                // The second image's top 20 rows have no partner and are skipped. Any change in a
                // point label's text would break the pixel match, which is how the raw labels are
                // checked.
                for (int y = 0; y < zero.Height - 20; y++)
                    for (int x = 0; x < zero.Width; x++)
                        Assert.True(zero.GetPixel(x, y) == ten.GetPixel(x, y + 20), "pixel " + x + "," + y);
            }
        }
    }
}
