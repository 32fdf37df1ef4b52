/*
 * Checks that a template chart registered under a name lends its settings to the controls that
 * name it, while each control keeps its own ID and data.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using Xunit;

namespace LorbeNo.Tests
{
    public class TemplateTests
    {
        [Fact]
        public void ANamedTemplateGivesItsSettingsButNotItsIdOrDataSource()
        {
            Site site = Site.Create();
            // Templates are registered in PreInit, before the declared controls use them. The pie
            // template carries its own data 1, 1, and every template has the ID T.
            string html = site.Render("<script runat=\"server\">\n"
                + "protected void Page_PreInit(object sender, EventArgs e)\n{\n"
                + "    PieCharts pie = new PieCharts(); pie.ID = \"T\"; pie.Diameter = 100; pie.DataSource = new int[] { 1, 1 };\n"
                + "    PieCharts.TemplatePieCharts[\"small\"] = pie;\n"
                + "    BarCharts bar = new BarCharts(); bar.ID = \"T\"; bar.Width = 100;\n"
                + "    BarCharts.TemplateBarCharts[\"small\"] = bar;\n"
                + "    LineCharts line = new LineCharts(); line.ID = \"T\"; line.Width = 100;\n"
                + "    LineCharts.TemplateLineCharts[\"small\"] = line;\n"
                + "    P.DataSource = new int[] { 1, 3 }; B.DataSource = new int[] { 1, 3 }; L.DataSource = new int[] { 1, 3 };\n"
                + "}\n"
                + "protected void Page_Load(object sender, EventArgs e)\n{\n"
                + "    Response.Write(P.ID + B.ID + L.ID + \" \" + BarCharts.GetTemplateBarCharts(\"small\").GetWidth() + \" \");\n"
                + "}\n</script>\n"
                + "<cc1:PieCharts ID=\"P\" runat=\"server\" TemplateName=\"small\" />\n"
                + "<cc1:BarCharts ID=\"B\" runat=\"server\" TemplateName=\"small\" />\n"
                + "<cc1:LineCharts ID=\"L\" runat=\"server\" TemplateName=\"small\" />");
            // 100 wide charts with the 50 + 20 + 200 px margins; the copy from GetTemplateBarCharts too.
            Assert.StartsWith("PBL 370 ", html);
            // (118, 118) is at 4:30 from the pie's centre. With the control's own 1, 3, the second
            // slice runs from three o'clock round to twelve and covers that point, whereas the
            // template's 1, 1 would leave it in the first slice.
            MatchCollection imgs = Site.Images(html);
            Assert.Equal(3, imgs.Count);
            // All three take the template's width of 100 rather than their own default.
            foreach (Match img in imgs)
                Assert.Equal("370", img.Groups[1].Value);
            // The pie's own values 1 and 3: its centre is at (100, 100), the second slice at 4:30.
            using (Bitmap png = Site.Png(imgs[0].Groups[3].Value))
                Assert.Equal(Color.FromArgb(255, 136, 255).ToArgb(), png.GetPixel(118, 118).ToArgb());
            // The bar and line charts only need to render inline.
            Assert.StartsWith("data:image/png;base64,", imgs[1].Groups[3].Value);
            Assert.StartsWith("data:image/png;base64,", imgs[2].Groups[3].Value);
        }
    }
}
