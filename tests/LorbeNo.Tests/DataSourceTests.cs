/*
 * Checks that the many accepted data-source shapes all yield the same bar chart for the same
 * numbers, and that a chart with no data still renders an img.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace LorbeNo.Tests
{
    public class DataSourceTests
    {
        /// <summary>
        /// Every source gives the same numbers to a bar chart without texts: 20, 40 in one row,
        /// or a/x 20, a/y 40, b/x 30, b/y 10 in two rows. Equal numbers must draw equal PNGs.
        /// </summary>
        [Fact]
        public void EverySourceGivesTheSameChartForTheSameNumbers()
        {
            // One-row sources: plain numbers and name/value pairs in markup, and the same numbers
            // given as a list, anonymous objects, a dictionary, a DataTable and a ChartsDataLists.
            string[] flat = { "Values", "NameValues", "JsOverDataSource", "FlatList", "Objects", "PlainKeys", "Table", "DataLists" };
            // Two-row sources, each holding a/x 20, a/y 40, b/x 30, b/y 10; each is compared with
            // the first entry of this list.
            string[] nested = { "ColumnRowValues", "NestedList", "ObjectsWithTexts", "ListKeys", "Table2", "DataLists2" };
            // The script's Lists helper reads its arguments as column, row, value triples, and
            // Page_Load assigns a DataSource to each control by its ID.
            string markup = "<script runat=\"server\">\n"
                + "ChartsDataLists Lists(params object[] items)\n{\n"
                + "    ChartsDataLists lists = new ChartsDataLists();\n"
                + "    for (int i = 0; i < items.Length; i += 3)\n"
                + "        lists.Add(new ChartsValue(new ChartsColumn((string)items[i]), new ChartsRow((string)items[i + 1]), (int)items[i + 2]));\n"
                + "    return lists;\n}\n"
                + "protected void Page_Load(object sender, EventArgs e)\n{\n"
                + "    JsOverDataSource.DataSource = new int[] { 5, 5, 5 };\n"
                + "    FlatList.DataSource = new List<double> { 20, 40 };\n"
                + "    Objects.DataSource = new[] { new { V = 20 }, new { V = 40 } };\n"
                + "    PlainKeys.DataSource = new Dictionary<string, int> { { \"a\", 20 }, { \"b\", 40 } };\n"
                + "    DataTable table = new DataTable();\n"
                + "    table.Columns.Add(\"a\", typeof(int)); table.Columns.Add(\"b\", typeof(int));\n"
                + "    table.Rows.Add(20, 40);\n"
                + "    Table.DataSource = table;\n"
                + "    DataLists.DataSource = Lists(\"a\", \"r\", 20, \"b\", \"r\", 40);\n"
                + "    NestedList.DataSource = new List<int[]> { new[] { 20, 40 }, new[] { 30, 10 } };\n"
                + "    ObjectsWithTexts.DataSource = new[] { new { C = \"a\", R = \"x\", V = 20 }, new { C = \"a\", R = \"y\", V = 40 },\n"
                + "        new { C = \"b\", R = \"x\", V = 30 }, new { C = \"b\", R = \"y\", V = 10 } };\n"
                + "    ListKeys.DataSource = new Dictionary<string[], int> { { new[] { \"a\", \"x\" }, 20 }, { new[] { \"a\", \"y\" }, 40 },\n"
                + "        { new[] { \"b\", \"x\" }, 30 }, { new[] { \"b\", \"y\" }, 10 } };\n"
                + "    DataTable table2 = table.Clone();\n"
                + "    table2.Rows.Add(20, 30); table2.Rows.Add(40, 10);\n"
                + "    Table2.DataSource = table2;\n"
                + "    DataLists2.DataSource = Lists(\"a\", \"x\", 20, \"a\", \"y\", 40, \"b\", \"x\", 30, \"b\", \"y\", 10);\n"
                + "}\n</script>\n";
            string js = " JsDataSource=\"{0}\"";
            // Entries line up by index with flat and then nested. An empty entry leaves the data
            // to Page_Load. ValuesText names the property that holds the value, and ColumnsText
            // and RowsText name the ones that hold the titles. JsOverDataSource gets 5, 5, 5 in
            // Page_Load and a,20 b,40 here, so matching the others shows the attribute taking
            // precedence.
            string[] attributes = { string.Format(js, "20 40"), string.Format(js, "a,20 b,40"), string.Format(js, "a,20 b,40"), "", " ValuesText=\"V\"", "", "", "",
                string.Format(js, "a,x,20 a,y,40 b,x,30 b,y,10"), "", " ColumnsText=\"C\" RowsText=\"R\" ValuesText=\"V\"", "", "", "" };
            // An index below flat.Length names a flat source, and the rest map to nested[i -
            // flat.Length]; for example, i = 8 gives ColumnRowValues.
            for (int i = 0; i < attributes.Length; i++)
                markup += "<cc1:BarCharts ID=\"" + (i < flat.Length ? flat[i] : nested[i - flat.Length]) + "\" runat=\"server\"" + attributes[i]
                    + " IsPointInfo=\"false\" IsCutlineShow=\"false\" IsXText=\"false\" />\n";

            MatchCollection imgs = Site.Images(Site.Create().Render(markup));
            // One img per control, so every source rendered.
            Assert.Equal(attributes.Length, imgs.Count);
            // Whole data URIs are compared, so a match means byte-identical PNGs.
            for (int i = 0; i < flat.Length; i++)
                Assert.True(imgs[i].Groups[3].Value == imgs[0].Groups[3].Value, flat[i] + " draws another chart than " + flat[0]);
            for (int i = 0; i < nested.Length; i++)
                Assert.True(imgs[flat.Length + i].Groups[3].Value == imgs[flat.Length].Groups[3].Value, nested[i] + " draws another chart than " + nested[0]);
            // The one-row and two-row pictures must differ, which shows that the equality checks
            // above can tell different data apart.
            Assert.NotEqual(imgs[0].Groups[3].Value, imgs[flat.Length].Groups[3].Value);
        }

        [Fact]
        public void AChartWithoutDataRendersAnImgWithAnEmptySrc()
        {
            string html = Site.Create().Render("<cc1:PieCharts ID=\"P\" runat=\"server\" />"
                + "<cc1:BarCharts ID=\"B\" runat=\"server\" /><cc1:LineCharts ID=\"L\" runat=\"server\" />");
            MatchCollection imgs = Site.Images(html);
            // All three chart kinds still emit their img tag, each with an empty src.
            Assert.Equal(3, imgs.Count);
            foreach (Match img in imgs)
                Assert.Equal("", img.Groups[3].Value);
        }
    }
}
