/*
 * Builds sample search-engine figures in several data shapes and sets up chart controls from
 * LorbeNo with them. The figures are held as a Hashtable of six engine values, and three days of
 * values are held as a DataTable, a Dictionary keyed by name-and-date arrays, and a
 * ChartsDataLists grid. Each page control gets its layout properties and DataSource before
 * ShowView is called on it. One extra PieCharts built in code returns markup through GetInnerHTML,
 * which is placed in binddiv. Sources are shared: ht by the two pies, hst by LineCharts1 and
 * BarCharts1, item by LineCharts2 and LineCharts3, and dic by BarCharts2 and BarCharts3.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LorbeNo;
using System.Drawing;
using System.Collections.Generic;

namespace TestLorbeNo
{
    public class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load dereferences every chart field it uses without a null check, so each one must
        /// already be bound to a control on the page when the handler runs.
        /// </summary>
        protected HtmlForm form1;
        protected PieCharts PieCharts1;
        protected PieCharts PieCharts2;
        protected HtmlGenericControl binddiv;
        protected LineCharts LineCharts1;
        protected BarCharts BarCharts1;
        protected LineCharts LineCharts2;
        protected LineCharts LineCharts3;
        protected BarCharts BarCharts2;
        protected BarCharts BarCharts3;

        /// <summary>
        /// Nothing here checks IsPostBack, so whenever this handler runs, every source and every
        /// chart is rebuilt from scratch.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            #region PieChart

            #region 简单饼状预览
            // Hashtable.Add throws ArgumentException on a repeated key, so each engine name can
            // appear only once. Enumeration order follows hashing, not the order of these Add
            // calls.
            Hashtable ht = new Hashtable();
            ht.Add("百度", 6517);
            ht.Add("搜搜", 2128);
            ht.Add("搜狗", 2337);
            ht.Add("有道", 2413);
            ht.Add("谷歌", 1406);
            ht.Add("必应", 1501);

            PieCharts2.Title = "2012年12月19日搜索引擎使用比较图(日)";
            PieCharts2.Unit = "单位:(次)";
            PieCharts2.MiddleWidth = 60;
            PieCharts2.RightWidth = 120;
            PieCharts2.CutlineGap = 10;
            PieCharts2.CutlineTop = 20;
            // Each label shows the name, its percentage and the raw value. The percentage is taken
            // over the six values, which total 16302. For example, 6517 / 16302 comes to about 40%.
            PieCharts2.OutTextStyle = ChartsBase.ShowInfoStyle.Title_Percent_Value;
            PieCharts2.Diameter = 200;
            PieCharts2.DataSource = ht;
            PieCharts2.ShowView();

            // Unlike the page controls, this PieCharts is created in code. It repeats every
            // property set on PieCharts2 and uses the same ht instance. Its markup comes from
            // GetInnerHTML, which is passed the current page, and the returned string replaces the
            // contents of binddiv.
            PieCharts part = new PieCharts();
            part.Title = "2012年12月19日搜索引擎使用比较图(日)";
            part.Unit = "单位:(次)";
            part.MiddleWidth = 60;
            part.RightWidth = 120;
            part.CutlineGap = 10;
            part.CutlineTop = 20;
            part.OutTextStyle = ChartsBase.ShowInfoStyle.Title_Percent_Value;
            part.Diameter = 200;
            part.DataSource = ht;
            binddiv.InnerHtml = part.GetInnerHTML(this);
            #endregion


            #endregion

            #region 数据源【Hashtable】
            // Holds the same six engine values as ht, but in a separate Hashtable instance. It is
            // the source for both LineCharts1 and BarCharts1.
            Hashtable hst = new Hashtable();
            hst.Add("百度", 6517);
            hst.Add("搜搜", 2128);
            hst.Add("搜狗", 2337);
            hst.Add("有道", 2413);
            hst.Add("谷歌", 1406);
            hst.Add("必应", 1501);
            #endregion
            #region 数据源【DataTable】
            // Each column is typed double while the cells are assigned strings, so DataRow
            // converts "4807" to 4807.0 on assignment, and text that cannot be parsed as a number
            // would throw there. Rows are added in day order, 17th, 18th, 19th, matching dic and
            // item.
            DataTable dt = new DataTable();
            dt.Columns.Add("百度", typeof(double));
            dt.Columns.Add("搜搜", typeof(double));
            dt.Columns.Add("搜狗", typeof(double));
            dt.Columns.Add("有道", typeof(double));
            dt.Columns.Add("谷歌", typeof(double));
            dt.Columns.Add("必应", typeof(double));
            DataRow dr = dt.NewRow();
            dr["百度"] = "4807";
            dr["搜搜"] = "1482";
            dr["搜狗"] = "1235";
            dr["有道"] = "1406";
            dr["谷歌"] = "2375";
            dr["必应"] = "570";
            dt.Rows.Add(dr);
            // dr is reused as a variable only. NewRow returns a fresh row each time, so filling it
            // leaves the row already added untouched.
            dr = dt.NewRow();
            dr["百度"] = "6517";
            dr["搜搜"] = "855";
            dr["搜狗"] = "1596";
            dr["有道"] = "2128";
            dr["谷歌"] = "950";
            dr["必应"] = "1064";
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["百度"] = "6517";
            dr["搜搜"] = "2128";
            dr["搜狗"] = "2337";
            dr["有道"] = "2413";
            dr["谷歌"] = "1406";
            dr["必应"] = "1501";
            dt.Rows.Add(dr);
            #endregion
            #region 数据源【Dictionary】
            // string[] keys compare by reference, so two arrays with equal contents never clash as
            // keys, and a lookup would need the very array used in Add. Each key is an engine name
            // followed by a day, and the 18 entries cover six engines over three days.
            Dictionary<string[], double> dic = new Dictionary<string[], double>();
            dic.Add(new string[] { "百度", "12月17日" }, 4807);
            dic.Add(new string[] { "搜搜", "12月17日" }, 1482);
            dic.Add(new string[] { "搜狗", "12月17日" }, 1235);
            dic.Add(new string[] { "有道", "12月17日" }, 1406);
            dic.Add(new string[] { "谷歌", "12月17日" }, 2375);
            dic.Add(new string[] { "必应", "12月17日" }, 570);
            dic.Add(new string[] { "百度", "12月18日" }, 6517);
            dic.Add(new string[] { "搜搜", "12月18日" }, 855);
            dic.Add(new string[] { "搜狗", "12月18日" }, 1596);
            dic.Add(new string[] { "有道", "12月18日" }, 2128);
            dic.Add(new string[] { "谷歌", "12月18日" }, 950);
            dic.Add(new string[] { "必应", "12月18日" }, 1064);
            dic.Add(new string[] { "百度", "12月19日" }, 6517);
            dic.Add(new string[] { "搜搜", "12月19日" }, 2128);
            dic.Add(new string[] { "搜狗", "12月19日" }, 2337);
            dic.Add(new string[] { "有道", "12月19日" }, 2413);
            dic.Add(new string[] { "谷歌", "12月19日" }, 1406);
            dic.Add(new string[] { "必应", "12月19日" }, 1501);
            #endregion
            #region 数据源【ChartsDataLists】
            // Builds a 6 by 3 grid with engines as columns and days as rows. Each ChartsValue
            // pairs one column and one row with a number.
            ChartsDataLists item = new ChartsDataLists();
            List<ChartsColumn> cc = new List<ChartsColumn>();
            cc.Add(new ChartsColumn("百度"));
            cc.Add(new ChartsColumn("搜搜"));
            cc.Add(new ChartsColumn("搜狗"));
            cc.Add(new ChartsColumn("有道"));
            cc.Add(new ChartsColumn("谷歌"));
            cc.Add(new ChartsColumn("必应"));
            item.Columns = cc;
            List<ChartsRow> cr = new List<ChartsRow>();
            cr.Add(new ChartsRow("12月17日"));
            cr.Add(new ChartsRow("12月18日"));
            cr.Add(new ChartsRow("12月19日"));
            item.Rows = cr;
            // These fifteen values reuse the exact column and row objects stored in item.Columns
            // and item.Rows. For example, cc[3] with cr[0] is 有道 on the 17th, with 1406.
            item.Add(new ChartsValue(cc[0], cr[0], 4807));
            item.Add(new ChartsValue(cc[1], cr[0], 1482));
            item.Add(new ChartsValue(cc[2], cr[0], 1235));
            item.Add(new ChartsValue(cc[3], cr[0], 1406));
            item.Add(new ChartsValue(cc[4], cr[0], 2375));
            item.Add(new ChartsValue(cc[5], cr[0], 570));
            item.Add(new ChartsValue(cc[0], cr[1], 6517));
            item.Add(new ChartsValue(cc[1], cr[1], 855));
            item.Add(new ChartsValue(cc[2], cr[1], 1596));
            item.Add(new ChartsValue(cc[3], cr[1], 2128));
            item.Add(new ChartsValue(cc[4], cr[1], 950));
            item.Add(new ChartsValue(cc[5], cr[1], 1064));
            item.Add(new ChartsValue(cc[0], cr[2], 6517));
            item.Add(new ChartsValue(cc[1], cr[2], 2128));
            item.Add(new ChartsValue(cc[2], cr[2], 2337));
            // The last three entries build fresh ChartsColumn and ChartsRow objects whose names
            // match cc[3], cc[4], cc[5] and cr[2]. Unlike the calls above, they pass false as a
            // second argument to Add.
            item.Add(new ChartsValue(new ChartsColumn("有道"), new ChartsRow("12月19日"), 2413), false);
            item.Add(new ChartsValue(new ChartsColumn("谷歌"), new ChartsRow("12月19日"), 1406), false);
            item.Add(new ChartsValue(new ChartsColumn("必应"), new ChartsRow("12月19日"), 1501), false);
            #endregion

            #region 折线图
            LineCharts1.Title = "2012年12月19日搜索引擎折线图";
            // In this format string the Chinese text is copied as is, and / and : become the
            // current culture's date and time separators. hh is a 12-hour hour with no AM/PM
            // marker, so a time of 14:05 prints its hour as 02. The value is taken once, each time
            // Page_Load runs.
            LineCharts1.AppendInfo = DateTime.Now.ToString("生成时间:MM/dd hh:mm");
            LineCharts1.AppendInfoColor = Color.Gray;
            LineCharts1.AllAvgLineStyle = ChartsBase.LineStyle.None; //不开启整体平均线(设置为:虚线[开启])
            LineCharts1.AvgLineStyle = ChartsBase.LineStyle.DottedLine; //开启X轴平均线(坐标数量【分组数量】有限制)
            LineCharts1.IsCutlineShow = false;
            LineCharts1.RightWidth = 10;
            LineCharts1.BottomHeith = 40;
            LineCharts1.XGroupLength = 50;
            LineCharts1.XInitGap = 10;
            // YGroupValue 1000 times YGroupCount 7 gives 7000, above 6517, the largest value in
            // any source on this page. Every chart here repeats this pair.
            LineCharts1.YGroupValue = 1000;
            LineCharts1.YGroupLength = 26;
            LineCharts1.YGroupCount = 7;
            LineCharts1.DataSource = hst;
            // The same item source is drawn twice. Column on LineCharts2 and Row on LineCharts3 change
            // only which dimension forms the groups. Their region comments describe one as grouped
            // by date and the other as grouped by engine.
            LineCharts1.GroupStyle = ChartsBase.GroupStyles.Row;
            LineCharts1.ShowView();


            #endregion

            #region 条形图
            // Shares hst with LineCharts1 but sets GroupStyle to Column, where LineCharts1 uses
            // Row.
            BarCharts1.Title = "2012年12月19日搜索引擎条形图";
            BarCharts1.AppendInfo = DateTime.Now.ToString("生成时间:MM/dd hh:mm");
            BarCharts1.AppendInfoColor = Color.Gray;
            BarCharts1.IsCutlineShow = false;
            BarCharts1.RightWidth = 10;
            BarCharts1.BottomHeith = 40;
            BarCharts1.XGroupLength = 45;
            BarCharts1.XInitGap = 10;
            BarCharts1.YGroupValue = 1000;
            BarCharts1.YGroupLength = 26;
            BarCharts1.YGroupCount = 7;
            BarCharts1.ApartGroupCount = 0;
            BarCharts1.ScaleLenght = 8;
            BarCharts1.XLineStyle = ChartsBase.LineStyle.None;
            BarCharts1.BarBorderStyle = ChartsBase.LineStyle.None;
            BarCharts1.GroupStyle = ChartsBase.GroupStyles.Column;
            BarCharts1.DataSource = hst;
            BarCharts1.ShowView();
            #endregion

            #region 根据时间分组【ChartsDataLists】
            LineCharts2.Title = "2012年12月(17,18,19)日搜索引擎折线图";
            LineCharts2.AppendInfo = DateTime.Now.ToString("生成时间:MM/dd hh:mm");
            LineCharts2.AppendInfoColor = Color.Gray;
            LineCharts2.AllAvgLineStyle = ChartsBase.LineStyle.None; //不开启整体平均线(设置为:虚线[开启])
            LineCharts2.BottomHeith = 40;
            LineCharts2.XGroupLength = 120;
            LineCharts2.XInitGap = 10;
            LineCharts2.YGroupValue = 1000;
            LineCharts2.YGroupLength = 26;
            LineCharts2.YGroupCount = 7;
            LineCharts2.RightWidth = 100;
            LineCharts2.IsPointInfo = false;
            LineCharts2.LineShowStyle = ChartsBase.LineShowStyles.SmoothBorken;
            LineCharts2.NodeSize = 0;
            LineCharts2.YLineStyle = ChartsBase.LineStyle.None;
            LineCharts2.XLineStyle = ChartsBase.LineStyle.None;
            LineCharts2.DataSource = item;
            LineCharts2.GroupStyle = ChartsBase.GroupStyles.Column;
            LineCharts2.ShowView();
            //根据搜索引擎分组按ChartsDataLists
            LineCharts3.Title = "2012年12月(17,18,19)日搜索引擎折线图";
            // Repeats the settings of LineCharts2 with these differences: XGroupLength is 50
            // instead of 120, NodeSize is -6 instead of 0, grouping is by Row, and LineShowStyle,
            // YLineStyle and XLineStyle are left unset.
            LineCharts3.AppendInfo = DateTime.Now.ToString("生成时间:MM/dd hh:mm");
            LineCharts3.AppendInfoColor = Color.Gray;
            LineCharts3.AllAvgLineStyle = ChartsBase.LineStyle.None; //不开启整体平均线(设置为:虚线[开启])
            LineCharts3.BottomHeith = 40;
            LineCharts3.XGroupLength = 50;
            LineCharts3.XInitGap = 10;
            LineCharts3.YGroupValue = 1000;
            LineCharts3.YGroupLength = 26;
            LineCharts3.YGroupCount = 7;
            LineCharts3.RightWidth = 100;
            LineCharts3.IsPointInfo = false;
            LineCharts3.NodeSize = -6;
            LineCharts3.DataSource = item;
            LineCharts3.GroupStyle = ChartsBase.GroupStyles.Row;
            LineCharts3.ShowView();
            #endregion

            #region 条形图【Dictionary】
            //根据时间分组按Dictionary
            BarCharts2.Title = "2012年12月(17,18,19)日搜索引擎条形图";
            // The day values in dic equal those in item, so the three-day line charts and bar
            // charts show one data set drawn from two source shapes.
            BarCharts2.AppendInfo = DateTime.Now.ToString("生成时间:MM/dd hh:mm");
            BarCharts2.AppendInfoColor = Color.Gray;
            BarCharts2.IsCutlineShow = true;
            BarCharts2.RightWidth = 10;
            BarCharts2.BottomHeith = 40;
            BarCharts2.XGroupLength = 26;
            BarCharts2.XInitGap = 10;
            BarCharts2.YGroupValue = 1000;
            BarCharts2.YGroupLength = 26;
            BarCharts2.YGroupCount = 7;
            BarCharts2.ApartGroupCount = 1;
            BarCharts2.ScaleLenght = 3;
            BarCharts2.Width = 630;
            BarCharts2.CutlineLeft = -100;
            BarCharts2.CutlineGap = 6;
            BarCharts2.IsPointInfo = false;
            BarCharts2.XLineStyle = ChartsBase.LineStyle.None;
            BarCharts2.BarBorderStyle = ChartsBase.LineStyle.None;
            BarCharts2.GroupStyle = ChartsBase.GroupStyles.Column;
            BarCharts2.DataSource = dic;
            BarCharts2.ShowView();
            //根据搜索引擎分组按Dictionary
            BarCharts3.Title = "2012年12月(17,18,19)日搜索引擎条形图";
            // Matches BarCharts2 with these differences: XGroupLength is 30 instead of 26,
            // grouping is by Row, and it turns off YLineStyle where BarCharts2 turns off
            // BarBorderStyle.
            BarCharts3.AppendInfo = DateTime.Now.ToString("生成时间:MM/dd hh:mm");
            BarCharts3.AppendInfoColor = Color.Gray;
            BarCharts3.IsCutlineShow = true;
            BarCharts3.RightWidth = 10;
            BarCharts3.BottomHeith = 40;
            BarCharts3.XGroupLength = 30;
            BarCharts3.XInitGap = 10;
            BarCharts3.YGroupValue = 1000;
            BarCharts3.YGroupLength = 26;
            BarCharts3.YGroupCount = 7;
            BarCharts3.ApartGroupCount = 1;
            BarCharts3.ScaleLenght = 3;
            BarCharts3.Width = 630;
            BarCharts3.CutlineLeft = -100;
            BarCharts3.CutlineGap = 6;
            BarCharts3.IsPointInfo = false;
            BarCharts3.YLineStyle = ChartsBase.LineStyle.None;
            BarCharts3.XLineStyle = ChartsBase.LineStyle.None;
            BarCharts3.GroupStyle = ChartsBase.GroupStyles.Row;
            BarCharts3.DataSource = dic;
            BarCharts3.ShowView();

            #endregion
        }
    }
}
