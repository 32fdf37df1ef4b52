/*
 * Defines chart data items and an ASP.NET server control that draws a pie chart with GDI+ and
 * shows it as a PNG image. A ChartsValue pairs a numeric value with a row and a column, each
 * identified by its title, and compares by those three parts. In OnInit the control can copy every
 * writable setting from a named template kept in a static dictionary. ShowView sums the values
 * from Chartslists and draws the slices clockwise from 12 o'clock, then the in-slice and edge
 * labels, the legend, the unit text and the frames. It then saves the image under Piepath or
 * encodes it as a base64 data URI into ImgStr. Render and GetInnerHTML call ShowView and write an
 * img tag that points at ImgStr, while most layout sizes and colours come from ChartsBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Drawing.Imaging;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace LorbeNo
{
    /// <summary>
    /// 赋值对象
    /// </summary>
    public class ChartsValue
    {
        private ChartsRow row;
        /// <summary>
        /// 行
        /// </summary>
        public ChartsRow Row
        {
            get { return row; }
            set { row = value; }
        }
        private ChartsColumn column;
        /// <summary>
        /// 类
        /// </summary>
        public ChartsColumn Column
        {
            get { return column; }
            set { column = value; }
        }
        private double value;
        /// <summary>
        /// 值
        /// </summary>
        public double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        /// <summary>
        /// 构造函数1
        /// </summary>
        public ChartsValue()
        {
            // The parameterless form creates an empty row and column, so Row.Title and
            // Column.Title can be read without a null check on the objects; both titles start as
            // null and Value starts at 0.
            row = new ChartsRow();
            column = new ChartsColumn();
        }
        /// <summary>
        /// 构造函数2(按行列)
        /// </summary>
        /// <param name="r">行参数</param>
        /// <param name="c">类参数</param>
        /// <param name="o">值</param>
        public ChartsValue(ChartsRow r, ChartsColumn c, double o)
        {
            // The two parameterized constructors differ only in argument order and store the same
            // three fields, so callers can pass row and column in either order.
            row = r;
            column = c;
            value = o;
        }
        /// <summary>
        /// 构造函数2(按类行)
        /// </summary>
        /// <param name="c">类参数</param>
        /// <param name="r">行参数</param>
        /// <param name="o">值</param>
        public ChartsValue(ChartsColumn c, ChartsRow r, double o)
        {
            row = r;
            column = c;
            value = o;
        }
        # region 重载运算符
        /// <summary>
        /// 判断是否为非空对象
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static bool objnull(ChartsValue c)
        {
            // Only null counts as empty; any Value, negative ones included, is compared.
            try
            {
                // Casting to object makes this a reference null check, so the overloaded == of
                // ChartsValue is not called again from inside its own helper. The method returns
                // true for a non-null object.
                if ((object)c != null)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// 重载 == 比较两个数据是否相同
        /// </summary>
        /// <param name="a">比较A</param>
        /// <param name="b">比较B</param>
        /// <returns>返回结果</returns>
        public static bool operator ==(ChartsValue a, ChartsValue b)
        {
            //都不为空
            if ((objnull(a) && objnull(b)) && ((a.Value == b.Value && a.Row == b.Row) && a.Column == b.Column))
                return true;
            else//都为空
                if (!objnull(a) && !objnull(b))
                    return true;
            // Reached when exactly one side is null, or when both exist but differ in Value (exact
            // double comparison) or in row or column title. Row and column are compared through
            // their own overloaded operators, which compare titles only.
            return false;
        }
        /// <summary>
        /// 重载 != 比较两个数据是否不相同
        /// </summary>
        /// <param name="a">比较A</param>
        /// <param name="b">比较B</param>
        /// <returns>返回结果</returns>
        public static bool operator !=(ChartsValue a, ChartsValue b)
        {
            //都不为空
            if ((objnull(a) && objnull(b)) && ((a.Value == b.Value && a.Row == b.Row) && a.Column == b.Column))
                return false;
            else//都为空
                if (!objnull(a) && !objnull(b))
                    return false;
            // Mirrors ==, so a != b is always the negation of a == b: both null, or the same
            // value, row title and column title, give false here.
            return true;
        }
        # endregion
    }
    /// <summary>
    /// 类对象
    /// </summary>
    public class ChartsColumn
    {
        private String title;
        /// <summary>
        /// 标题
        /// </summary>
        public String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title">标题</param>
        public ChartsColumn(String title)
        {
            this.title = title;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChartsColumn()
        {

        }
        # region 重载运算符
        /// <summary>
        /// 重载 == 比较两个数据是否相同
        /// </summary>
        /// <param name="a">比较A</param>
        /// <param name="b">比较B</param>
        /// <returns>返回结果</returns>
        public static bool operator ==(ChartsColumn a, ChartsColumn b)
        {
            // Columns count as equal when their titles are equal by string ==, which is ordinal
            // and case-sensitive. Two columns built with the parameterless constructor have null
            // titles and so compare equal.
            if (a.Title == b.Title)
                return true;
            return false;
        }
        /// <summary>
        /// 重载 != 比较两个数据是否不相同
        /// </summary>
        /// <param name="a">比较A</param>
        /// <param name="b">比较B</param>
        /// <returns>返回结果</returns>
        public static bool operator !=(ChartsColumn a, ChartsColumn b)
        {
            if (a.Title == b.Title)
                return false;
            return true;
        }
        # endregion
    }
    /// <summary>
    /// 行对象
    /// </summary>
    public class ChartsRow
    {
        private String title;
        /// <summary>
        /// 标题
        /// </summary>
        public String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title">标题</param>
        public ChartsRow(String title)
        {
            this.title = title;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChartsRow()
        {

        }
        # region 重载运算符
        /// <summary>
        /// Same title-only rule as ChartsColumn: two rows with titles "A" and "A" are equal even if
        /// they are different objects.
        /// </summary>
        public static bool operator ==(ChartsRow a, ChartsRow b)
        {
            if (a.Title == b.Title)
                return true;
            return false;
        }
        public static bool operator !=(ChartsRow a, ChartsRow b)
        {
            if (a.Title == b.Title)
                return false;
            return true;
        }
        # endregion
    }
 
    /// <summary>
    /// Markup the designer inserts when the control is dropped from the toolbox; {0} is replaced by
    /// the registered tag prefix.
    /// </summary>
    [ToolboxData("<{0}:PieCharts Unit = '' Diameter = '200' InTextStyle = 'None' OutTextStyle = 'Title' runat='server' />")]
    [Description("该控件用于绘 饼形图.")]
    [ToolboxBitmap(typeof(PieCharts), "Resources.pieimg.bmp")]
    public class PieCharts : ChartsBase, ICharts
    {
        /// <summary>
        /// Raw diameter as set; readers go through Diameter, which replaces out-of-range values.
        /// </summary>
        private int diameter;
        private string unit;
        /// <summary>
        /// Raw offsets for the unit text; the UnitTop and UnitRight getters fall back to 10 when a
        /// value lies outside 5 to 200.
        /// </summary>
        private int unitTop;
        private int unitRight;
        private Font unitFont;
        private Color unitColor;
        private LineStyle chartsBorderStyle;
        private Color chartsBorderColor;
        private ShowInfoStyle inTextStyle;
        private ShowInfoStyle outTextStyle;
        private Color inTextColor;
        private Color outTextColor;
        private Font inTextFont;
        private Font outTextFont;
        private ShowInfoStyle cutlineTextStyle;
        private LineStyle cutlineBorder;
        private Color cutlineBorderColor;
        /// <summary>
        /// Static, so the one dictionary is shared by every PieCharts instance and every request in
        /// the application domain; entries added anywhere become templates for all pages.
        /// </summary>
        private static Dictionary<string, PieCharts> templatePieCharts;
      
        /// <summary>
        /// 构造函数
        /// </summary>
        public PieCharts()
        {
            # region 边框设计
 
            // Defaults set here hold until OnInit copies a template over them or markup attributes
            // override them.
            this.CutlineBorderColor = Color.Black;
 
            this.CutlineBorder = LineStyle.SolidLine;
            # endregion

            # region 图表内容
            // 图标文字显示类型
            this.CutlineTextStyle = ShowInfoStyle.Title_Value;

            // 饼形图直径
            this.Diameter = 200;

            // 单位距离上面距离
            this.UnitTop = 10;

            // 单位距离右面距离
            this.UnitRight = 10;

            // 单位颜色
            this.UnitColor = System.Drawing.Color.Black;

            // 单位字体
            this.UnitFont = new Font("宋体", 10);

            this.ChartsBorderStyle = LineStyle.SolidLine;
            this.ChartsBorderColor = Color.Black;
            this.InTextStyle = ShowInfoStyle.None;
            this.OutTextStyle = ShowInfoStyle.Perent;
            this.InTextColor = Color.Black;
            this.OutTextColor1 = Color.Black;
            this.InTextFont = new Font("宋体", 10);
            this.OutTextFont = new Font("宋体", 10);
            # endregion
        }
        static PieCharts()
        {
            // Starts the template registry empty; templates must be added through
            // TemplatePieCharts before a control that names them reaches OnInit.
            templatePieCharts = new Dictionary<string, PieCharts>();
        }
 
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Only a non-empty TemplateName that is already registered triggers the copy; an
            // unknown name leaves the control's own settings unchanged.
            if (!string.IsNullOrEmpty(TemplateName) && TemplatePieCharts.ContainsKey(TemplateName))
            {
                Type t = GetType();
                PieCharts l = TemplatePieCharts[TemplateName];
                Type st = l.GetType();
                System.Reflection.PropertyInfo[] ps = t.GetProperties();
                for (int i = 0; i < ps.Length; i++)
                {
                    System.Reflection.PropertyInfo p = ps[i];
                    // Properties are read from this control's runtime type, and only those with
                    // both a getter and a setter take part, so read-only values are never copied.
                    if (p.CanWrite && p.CanRead)
                    {
                        // These four are skipped so the instance keeps its own data binding,
                        // theming, skin and control ID instead of taking them from the template.
                        if (p.Name != "DataSource" && p.Name != "EnableTheming" && p.Name != "SkinID" && p.Name != "ID")
                        {
                            // The template's value is looked up by name on the template's own
                            // runtime type and assigned through this control's setter. Properties
                            // with range-checking getters therefore arrive already clamped, for
                            // example a template Diameter of 9000 is read as 5.
                            object o = st.GetProperty(p.Name).GetValue(l, null);
                            p.SetValue(this, o, null);
                        }
                    }
                }
            }
        }
 
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
            // Only ShowView depends on IsAotuUpdate; the size fallback and the img tag below run
            // on every render and use whatever ImgStr already holds.
            if (IsAotuUpdate)
                 ShowView();
                // A non-positive RealityHeight or RealityWidth is replaced by the size the chart
                // is drawn at, so the img tag always carries a positive size.
                if (RealityHeight <= 0) RealityHeight = GetHeight();
                if (RealityWidth <= 0) RealityWidth = GetWidth();
                // AltData and ClientOutString are inserted as they stand, so they must supply
                // their own leading spaces and attribute syntax.
                writer.Write("<img width='" + RealityWidth + "px' height='" +RealityHeight + "px'" + AltData + "src='" + ImgStr + "' " + ClientOutString + " />");
        }
        private PointF TextRead(StringFormat sf, double c, double r, PointF cp)
        {
            // The angle c is in degrees measured clockwise from 12 o'clock, matching the running
            // angle used by ShowView. Sine gives the x offset and cosine the upward y offset,
            // which is subtracted because screen y grows downward.
            double jdu = c * Math.PI / 180;
            double x = System.Math.Sin(jdu) * r;
            double y = System.Math.Cos(jdu) * r;
            // Worked example: c = 90, r = 100 and centre (150,150) give sin = 1 and cos ≈ 0, so
            // the point is (250,150), straight right of the centre.
            PointF tp = new PointF(cp.X + (float)x, cp.Y - (float)y);
            // The alignment anchors the text away from the pie. In the upper-right quadrant the
            // text sits right of and above the point, in the lower-right right and below, in the
            // lower-left left and below, and in the upper-left left and above.
            if (c >= 0 && c < 90)
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Far;
            }
            else
                if (c >= 90 && c < 180)
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Near;
                }
                else
                    if (c >= 180 && c < 270)
                    {
                        sf.Alignment = StringAlignment.Far;
                        sf.LineAlignment = StringAlignment.Near;
                    }
                    else
                        if (c >= 270 && c < 360)
                        {
                            sf.Alignment = StringAlignment.Far;
                            sf.LineAlignment = StringAlignment.Far;
                        }
            // An angle outside 0 to 360 leaves sf as the previous call set it, because the same
            // StringFormat is shared across all slices.
            return tp;
        }
        /// <summary>
        /// 图表的路径
        /// </summary>
        [Description("图表的路径,为空使用全局路径")]
        [Category("整体设计")]
        [Browsable(true)]
        [DefaultValue(true)]
        public override string ChartsPath
        {
            get
            {
                return base.ChartsPath;
            }
            set
            {
                base.ChartsPath = value;
                // Only a non-empty path is passed on to Piepath; setting ChartsPath to empty keeps
                // the earlier Piepath.
                if (!string.IsNullOrEmpty(ChartsPath))
                {
                    Piepath = ChartsPath;
                }
            }
        }
        /// <summary>
        /// 直径
        /// </summary>
        [Description("直径,默认为200\n最小5,最大5000")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(200)]
        public int Diameter
        {
            get
            {
                // Any value outside 5 to 5000 reads as 5, not as the default 200; for example 0 or
                // 6000 both give a 5-pixel pie.
                return diameter <= 5000 && diameter >= 5 ? diameter : 5;
            }
            set
            {
                diameter = value;
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        [Description("数据单位(为空不显示)")]
        [Category("图表设计")]
        [Browsable(true)]
        public string Unit
        {
            get
            {
                return DisposeString(unit);
            }
            set
            {
                unit = value;
            }
        }
        /// <summary>
        /// 单位顶部开始位置
        /// </summary>
        [Description("单位距上面距离\n默认10,最小5,最大200")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(10)]
        public int UnitTop
        {
            get
            {
                // Values outside 5 to 200 read as the default 10, so setting 300 draws the unit 10
                // pixels below the top margin.
                return unitTop <= 200 && unitTop >= 5 ? unitTop : 10;
            }
            set
            {
                unitTop = value;
            }
        }
        /// <summary>
        /// 单位右面开始位置
        /// </summary>
        [Description("单位距右面距离\n默认10,最小5,最大200")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(10)]
        public int UnitRight
        {
            get
            {
                return unitRight <= 200 && unitRight >= 5 ? unitRight : 10;
            }
            set
            {
                unitRight = value;
            }
        }
        /// <summary>
        /// 单位字体
        /// </summary>
        [Description("单位字体\n默认宋体")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "宋体,10pt")]
        public Font UnitFont
        {
            get
            {
                return unitFont;
            }
            set
            {
                unitFont = value;
            }
        }
        /// <summary>
        /// 单位颜色
        /// </summary>
        [Description("单位字体颜色\n默认黑色")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color UnitColor
        {
            get
            {
                return unitColor;
            }
            set
            {
                unitColor = value;
            }
        }
        /// <summary>
        /// 饼形图边框样式
        /// </summary>
        [Description("图表边框样式\n默认细线")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(LineStyle), "SolidLine")]
        public LineStyle ChartsBorderStyle
        {
            get
            {
                return chartsBorderStyle;
            }
            set
            {
                chartsBorderStyle = value;
            }
        }
        /// <summary>
        /// 饼形图边框颜色
        /// </summary>
        [Description("图表边框颜色\n默认黑色")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color ChartsBorderColor
        {
            get
            {
                return chartsBorderColor;
            }
            set
            {
                chartsBorderColor = value;
            }
        }
        /// <summary>
        /// 饼形图中文字显示类型
        /// </summary>
        [Description("图表里面文字样式\n默认不显示")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(ShowInfoStyle), "None")]
        public ShowInfoStyle InTextStyle
        {
            get
            {
                return inTextStyle;
            }
            set
            {
                inTextStyle = value;
            }
        }
        /// <summary>
        /// 饼形图外面文字样式
        /// </summary>
        [Description("图表外面文字样式\n默认百分比")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(ShowInfoStyle), "Perent")]
        public ShowInfoStyle OutTextStyle
        {
            get
            {
                return outTextStyle;
            }
            set
            {
                outTextStyle = value;
            }
        }
        /// <summary>
        /// 饼形图中文字颜色
        /// </summary>
        [Description("图表里面文字颜色\n默认黑色")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color InTextColor
        {
            get
            {
                return inTextColor;
            }
            set
            {
                inTextColor = value;
            }
        }
        /// <summary>
        /// 饼形图外面文字颜色
        /// </summary>
        [Description("图表外面文字颜色\n默认黑色")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color OutTextColor1
        {
            get
            {
                return outTextColor;
            }
            set
            {
                outTextColor = value;
            }
        }
        /// <summary>
        /// 饼形图中文字字体
        /// </summary>
        [Description("图表里面文字字体\n默认宋体")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "宋体,10pt")]
        public Font InTextFont
        {
            get
            {
                return inTextFont;
            }
            set
            {
                inTextFont = value;
            }
        }
        /// <summary>
        /// 饼形图外面文字字体
        /// </summary>
        [Description("图表外面文字颜色\n默认宋体")]
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "宋体,10pt")]
        public Font OutTextFont
        {
            get
            {
                return outTextFont;
            }
            set
            {
                outTextFont = value;
            }
        }
        /// <summary>
        /// 图例文字显示类型
        /// </summary>
        [Description("图例表说明文字显示样式\n默认为显示")]
        [Category("示例图设计")]
        [Browsable(true)]
        [DefaultValue(typeof(ShowInfoStyle), "Title_Value")]
        public ShowInfoStyle CutlineTextStyle
        {
            get
            {
                return cutlineTextStyle;
            }
            set
            {
                cutlineTextStyle = value;
            }
        }
        /// <summary>
        /// 示例边框样式
        /// </summary>
        [Description("示例图边框样式(只针对饼形图和条形图)\n默认细边框")]
        [Category("示例图设计")]
        [Browsable(true)]
        [DefaultValue(typeof(LineStyle), "SolidLine")]
        public LineStyle CutlineBorder
        {
            get
            {
                return cutlineBorder;
            }
            set
            {
                cutlineBorder = value;
            }
        }
        /// <summary>
        /// 示例边框颜色
        /// </summary>
        [Description("示例图边框颜色(只针对饼形图和条形图)\n默认黑色")]
        [Category("示例图设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color CutlineBorderColor
        {
            get
            {
                return cutlineBorderColor;
            }
            set
            {
                cutlineBorderColor = value;
            }
        }
        /// <summary>
        /// 显示图表
        /// </summary>
        public void ShowView()
        {
            // With no values nothing is drawn and ImgStr is left as it was.
            if (Chartslists.Values == null || Chartslists.Values.Count <= 0)
                return;
            // File caching: unless IsUpdate is set, an image already saved under the same name is
            // reused and no drawing happens. ProPage is preferred over Page for MapPath so
            // GetInnerHTML can work for a control that is not placed on a page.
            if (!IsUpdate && !string.IsNullOrEmpty(Piepath))
            {
                string mapPath = "";
                if (ProPage != null)
                {
                    mapPath = ProPage.Server.MapPath(Piepath);
                }
                else
                {
                    mapPath = Page.Server.MapPath(Piepath);
                }
                // The target folder must already exist; it is never created here.
                if (!System.IO.Directory.Exists(mapPath))
                    throw new System.IO.FileNotFoundException("未能找到路径:\"" + mapPath + "\"");
                // The file name is "Title_ID_PicCharts.png" when Title has non-blank text,
                // otherwise "ID_PicCharts.png". Two charts with the same title and ID map to the
                // same file.
                string str = ((!string.IsNullOrEmpty(Title) && Title != string.Empty && Title.Trim() != "") ? (Title + "_" + ID) : ID) + "_PicCharts.png";
                ImgStr = Piepath + str;
                // ImgStr is set before this check, so an early return still points the img tag at
                // the existing file.
                if (System.IO.File.Exists(mapPath + str))
                    return;
            }
            // The bitmap size comes from the same formulas Render uses for its fallback, so the
            // drawn image and the img tag size agree unless RealityWidth or RealityHeight is set.
            int width = GetWidth();
            int height = GetHeight();
            using (Bitmap image = new Bitmap(width, height))
            {
                using (System.Drawing.Graphics backGound = System.Drawing.Graphics.FromImage(image))
                {

                    backGound.SmoothingMode = SmoothingMode.AntiAlias;

                    // Clearing first gives the whole bitmap the background colour before anything
                    // else is drawn.
                    backGound.Clear(BackGroundColor);

                    # region 图表的边框
 
                    Pen borderpen = new Pen(BorderColor);
                    // GetPenStyle sets up the pen for the chosen line style, and its result
                    // decides whether the outer rectangle is drawn at all. The rectangle uses
                    // width - 1 and height - 1 so its right and bottom edges fall inside the
                    // bitmap.
                    bool ss = GetPenStyle(borderpen, BorderStyle);
                    if (ss)
                    {
                        backGound.DrawRectangle(borderpen, 0, 0, width - 1, height - 1);
                    }
                    # endregion

                    # region 标题绘制
                    DrawTitle(backGound, width);
                    # endregion


                    # region 图表内容显示
                    # region 图表生成
                    // The sum taken here sets the scale for every slice. A zero sum gives every
                    // slice 0 degrees and 0%, so an all-zero data set draws no slice.
                    double z = Chartslists.GetSum();
                    // c is degrees per unit of value and h is percent per unit. Example: values 30
                    // and 10 give z = 40, c = 9 and h = 2.5, so the slices are 270° (75%) and 90°
                    // (25%).
                    double c = z != 0 ? 360 / z : 0;
                    double h = z != 0 ? 100 / z : 0;
                    double s = 0;
                    int jc = 0;
                    Color color = new Color();
                    # region 图表

                    // The pie's bounding square starts at the left and top margins; cp is its
                    // centre, with integer division so an odd Diameter such as 201 puts the centre
                    // at offset 100.
                    Rectangle r = new Rectangle(LeftWidth, TopHeith, Diameter, Diameter);
                    Point cp = new Point(LeftWidth + Diameter / 2, TopHeith + Diameter / 2);
                    SolidBrush brush = new SolidBrush(Color.White);
                    Pen p = new Pen(Color.Black);
                    bool pieBorder = GetPenStyle(p, ChartsBorderStyle);
                    Rectangle temprr = new Rectangle();
                    #endregion
                    
                    # region 示例
                    Pen cutlinep = new Pen(Color.Black);
                    bool iscss = GetPenStyle(cutlinep, CutlineBorder);
                    cutlinep.Color = CutlineBorderColor;
                    int TempWidth = 0;
                    int TempHeight = 0;
                    int TempRealityWidth = 0;
                    int TempRealityHeight = 0;
                    // IsHen selects the legend layout: true stacks entries vertically to the right
                    // of the pie, false lays them out in one row below it. TempWidth and
                    // TempHeight are where the legend starts.
                    bool IsHen = true;
                    if (IsCutlineShow)
                    {
                        if (CutlineValign == LabelValign.Right)
                        {
                            IsHen = true;
                            TempWidth = LeftWidth + Diameter + MiddleWidth + CutlineLeft;
                            TempHeight = TopHeith + CutlineTop;
                        }
                        else
                        {
                            IsHen = false;
                            TempWidth = CutlineLeft;
                            TempHeight = TopHeith + Diameter + CutlineTop;
                        }
                    }
                    // gens is the running x offset of the next entry in the horizontal legend.
                    int gens = 0;
                    // One StringFormat is reused for every label; TextRead changes its alignment
                    // for each slice.
                    StringFormat sf = new StringFormat();
                    # endregion

                    foreach (ChartsValue cv in Chartslists)
                    {
                        // 设置颜色
                        int mod = jc % Colors.Count;
                        // Colours cycle through the Colors table by entry index, each entry giving
                        // red, green and blue at indexes 0 to 2; with 3 colours the fourth slice
                        // reuses the first.
                        color = Color.FromArgb(Colors[mod][0], Colors[mod][1], Colors[mod][2]);
                        brush.Color = color;
                        // GDI+ measures pie angles clockwise from 3 o'clock, so s - 90 makes the
                        // first slice start at 12 o'clock. s is the total sweep already drawn, and
                        // the sweep of this slice is its value times c.
                        backGound.FillPie(brush, r, (float)(s - 90), (float)(cv.Value * c));
                        if (pieBorder)
                        {
                            p.Color = ChartsBorderColor;
                            backGound.DrawPie(p, r, (float)(s - 90), (float)(cv.Value * c));
                        }
                        //文字显示
                        string litlestr = GetStringInfo(cv.Column.Title, Math.Round(cv.Value, 2).ToString(), Math.Round(cv.Value * h, 2).ToString() + "%", InTextStyle);
                        string bigstr = GetStringInfo(cv.Column.Title, Math.Round(cv.Value, 2).ToString(), Math.Round(cv.Value * h, 2).ToString() + "%", OutTextStyle);
                        if (!string.IsNullOrEmpty(litlestr) && litlestr.Trim() != "")
                        {
                            // The label sits on the bisector of the slice: start angle plus half
                            // its sweep, in the same 12-o'clock-based degrees TextRead expects.
                            // Example: s = 270, sweep 90 gives 315°.
                            double jdu = s + cv.Value / 2 * c;
                            // Diameter / 5 is integer division, so a 203-pixel pie places inner
                            // labels 40 pixels from the centre.
                            double r2 = this.Diameter / 5;
                            PointF point = TextRead(sf, jdu, r2, cp);

                            using (SolidBrush textBrush = new SolidBrush(InTextColor))
                                backGound.DrawString(litlestr, InTextFont, textBrush, point, sf);
                        }
                        if (!string.IsNullOrEmpty(bigstr) && bigstr.Trim() != "")
                        {
                            double jdu = s + cv.Value / 2 * c;
                            // The edge radius Diameter / 2 puts the anchor on the rim, and
                            // TextRead's alignment pushes the text outward from there.
                            double r2 = this.Diameter / 2;
                            PointF point = TextRead(sf, jdu, r2, cp);

                            using (SolidBrush textBrush = new SolidBrush(OutTextColor1))
                                backGound.DrawString(bigstr, OutTextFont, textBrush, point, sf);
                        }
                        
                        # region 示例图绘制
                        if (IsCutlineShow)
                        {
                            if (IsHen)
                            {
                                // Vertical legend row y: each entry moves down by CutlineHeight +
                                // CutlineGap. Example: TopHeith 30, CutlineTop 10, CutlineHeight
                                // 12, CutlineGap 5 and jc = 2 give TempHeight = 40 and y = 34 + 10
                                // + 40 = 84.
                                int linewidth = jc * (CutlineHeight + CutlineGap) + CutlineTop + TempHeight;
                                temprr = new Rectangle(TempWidth, linewidth, CutlineWidth, CutlineHeight);
                                backGound.FillRectangle(brush, temprr);
                                if (iscss)
                                {
                                    backGound.DrawRectangle(cutlinep, temprr);
                                }
                                TempRealityWidth = CutlineWidth;
                                // The height measured from the legend start grows with each row,
                                // so after the loop it covers all entries and is used for the
                                // legend frame.
                                TempRealityHeight = linewidth - TempHeight + CutlineHeight + 15;
                                string outshow = GetStringInfo(cv.Column.Title, Math.Round(cv.Value, 2).ToString(), Math.Round(cv.Value * h, 2).ToString() + "%", CutlineTextStyle);
                                if (!string.IsNullOrEmpty(outshow) && outshow.Trim() != "")
                                {
                                    // The text width estimate plus the swatch and its gap widens
                                    // the frame when it exceeds the swatch width alone, with 15
                                    // pixels added as padding.
                                    int outws = GetCharacterWidth(outshow, this.CutlineInfoTextFont.Size) + this.CutlineRight + this.CutlineWidth;
                                    if (outws > TempRealityWidth)
                                    {
                                        TempRealityWidth = outws+15;
                                    }
                                    using (SolidBrush textBrush = new SolidBrush(CutlineInfoTextColor))
                                        backGound.DrawString(outshow, CutlineInfoTextFont, textBrush, TempWidth + CutlineRight + CutlineWidth, linewidth);
                                }
                            }
                            else
                            {
                                // Horizontal legend: each swatch is drawn at the accumulated
                                // offset, and its text follows CutlineRight pixels after the
                                // swatch.
                                int truewidth = gens + TempWidth;
                                temprr = new Rectangle(truewidth, TempHeight, CutlineWidth, CutlineHeight);
                                backGound.FillRectangle(brush, temprr);
                                if (iscss)
                                {
                                    backGound.DrawRectangle(cutlinep, temprr);
                                }
                                string outshow = GetStringInfo(cv.Column.Title, Math.Round(cv.Value, 2).ToString(), Math.Round(cv.Value * h, 2).ToString() + "%", CutlineTextStyle);
                                if (!string.IsNullOrEmpty(outshow) && outshow.Trim() != "")
                                    using (SolidBrush textBrush = new SolidBrush(CutlineInfoTextColor))
                                        backGound.DrawString(outshow, CutlineInfoTextFont, textBrush, truewidth + CutlineRight + CutlineWidth, TempHeight);
                                // The next entry starts after this entry's estimated text width,
                                // its swatch and three CutlineRight gaps. Example: text width 40,
                                // CutlineWidth 12 and CutlineRight 5 advance gens by 67.
                                gens += GetCharacterWidth(outshow, (int)this.CutlineInfoTextFont.Size) + CutlineWidth + CutlineRight*3;
                                TempRealityWidth = gens + 15;
                                TempRealityHeight = CutlineHeight + 10;
                            }
                        }
                        # endregion
                        // The running angle advances only after the labels and legend for this
                        // slice have used the start angle.
                        s += cv.Value * c;
                        jc++;
                    }
                    # endregion
                    # region 单位绘制
                    // The unit is drawn with far alignment at width - UnitRight, so its right end
                    // sits UnitRight pixels from the image's right edge, UnitTop pixels below the
                    // top margin.
                    if (!string.IsNullOrEmpty(Unit) && Unit.Trim() != "")
                    {
                        StringFormat sff = new StringFormat();

                        sff.Alignment = StringAlignment.Far;
                        using (SolidBrush unitBrush = new SolidBrush(UnitColor))
                            backGound.DrawString(Unit, UnitFont, unitBrush, width - UnitRight, TopHeith + UnitTop, sff);
                        sff.Dispose();
                    }
                    # endregion
                    # region 示例边框
                    if (IsCutlineShow)
                    {
                        // The legend frame begins 10 pixels left of and above the first swatch and
                        // takes its size from the widths and heights left by the last legend
                        // entry.
                        temprr = new Rectangle(TempWidth - 10, TempHeight + CutlineTop - 10, TempRealityWidth + 10, TempRealityHeight - CutlineTop+5);
                        // The pie border pen p is reused here; GetPenStyle changes its style to
                        // CutlineOutBorder, and only a true result draws the frame.
                        if (GetPenStyle(p, CutlineOutBorder))
                        {
                            p.Color = CutlineBorderOutColor;
                            backGound.DrawRectangle(p, temprr);
                        }
                    }
                    # endregion
                    // These GDI+ objects were created outside using blocks, so they are released
                    // here after all drawing is done.
                    borderpen.Dispose(); brush.Dispose(); p.Dispose(); cutlinep.Dispose(); sf.Dispose();
                    # endregion
                    // With a Piepath the PNG is written to disk and ImgStr gets the site-relative
                    // file path. Without one the image bytes are embedded in the page as a data
                    // URI.
                    if (!string.IsNullOrEmpty(Piepath))
                    {
                        string mapPath = "";
                        if (ProPage != null)
                        {
                            mapPath = ProPage.Server.MapPath(Piepath);
                        }
                        else
                        {
                            mapPath = Page.Server.MapPath(Piepath);
                        }
                        if (!System.IO.Directory.Exists(mapPath))
                            throw new System.IO.FileNotFoundException("未能找到路径:\"" + mapPath + "\"");


                        // The name must be built exactly as in the cache check above, or the early
                        // return would never find the saved file.
                        string str = ((!string.IsNullOrEmpty(Title) && Title != string.Empty && Title.Trim() != "") ? (Title + "_" + ID) : ID) + "_PicCharts.png";
                        image.Save(mapPath + str, ImageFormat.Png);
                        ImgStr = Piepath + str;
                    }
                    else
                    {
                        // Embedding the whole PNG as base64 makes the page larger by about a third
                        // of the image size, but needs no folder on the server.
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                        {
                            image.Save(ms, ImageFormat.Png);
                            ImgStr = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取图表的宽度
        /// </summary>
        /// <returns>输出结果</returns>
        public int GetWidth()
        {
            // The image width leaves room for the left margin, the pie, the gap and the right
            // area. A right-hand legend must fit within MiddleWidth and RightWidth. Example: 200 +
            // 20 + 30 + 150 = 400.
            return Diameter + LeftWidth + MiddleWidth + RightWidth;
        }
        /// <summary>
        /// 获取图表的高度
        /// </summary>
        /// <returns>输出结果</returns>
        public int GetHeight()
        {
            // A legend placed below the pie must fit within BottomHeith, since the height only
            // adds the top and bottom margins to the diameter.
            return Diameter + TopHeith + BottomHeith;
        }
        /// <summary>
        /// 获取图表内容
        /// </summary>
        /// <returns>输出结果</returns>
        public string GetInnerHTML(Page page)
        {            
            // ProPage is set before ShowView so MapPath uses the given page. Unlike Render, this
            // always redraws regardless of IsAotuUpdate and leaves out ClientOutString.
            ProPage = page;
            ShowView();
            if (RealityHeight <= 0) RealityHeight = GetHeight();
            if (RealityWidth <= 0) RealityWidth = GetWidth();
            return "<img width='" + RealityWidth + "px' height='" + RealityHeight + "px'" + AltData + "src='" + ImgStr + "' />";
        }
        /// <summary>
        /// 记录的模板
        /// </summary>
        [Browsable(false)]
        public static Dictionary<string, PieCharts> TemplatePieCharts
        {
            // Replacing the dictionary through the setter affects every instance, because the
            // backing field is static.
            get
            {
                return templatePieCharts;
            }
            set
            {
                templatePieCharts = value;
            }
        }
    }
}
