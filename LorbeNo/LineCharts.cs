/*
 * Renders an ASP.NET Web Forms control that draws a line chart with several series into a PNG
 * using System.Drawing and emits it as an img tag. Its properties hold layout and style settings,
 * and several of them are range-checked or validated when read. In OnInit, the control may
 * overwrite those settings from a named instance in the shared static template dictionary.
 * ShowView draws the axes, the Y ticks, one X position per data row, one line per column series, a
 * line through the row averages, optional per-series average lines and a legend. It then saves the
 * image to the Linepath folder or inlines it as a base64 data URI in ImgStr. Render (when
 * IsAotuUpdate is set) and GetInnerHTML call ShowView and then build the img tag from ImgStr.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace LorbeNo {
    /// <summary>
    /// 该控件用于绘 折线图.
    /// </summary>
    [ToolboxData("<{0}:LineCharts LineShowStyle = 'Broken' " +
        "YGroupValue = '10' AllAvgLineStyle = 'StubLine' Width = '300' AvgLineStyle = 'None' Heith = '200' " +
        "YMinValue = '0' XUnit = '' YUnit = '' NodeSize = '6' " +
        "YGroupCount = '10' YGroupLength = '10' XGroupLength = '10' " +
        "XInitGap = '5' YInitGap = '5' runat='server' />"), ToolboxBitmap(typeof(LineCharts), "Resources.lienimg.bmp"), Description("该控件用于绘 折线图.")]
    public class LineCharts : ChartsBase, ICharts {
        /// <summary>
        /// 构造函数
        /// </summary>
        public LineCharts() {
            // Every setting that must be positive (YGroupValue, YGroupCount, YGroupLength,
            // XGroupLength) gets a positive value here. Their getters throw on zero or less, and
            // ShowView reads all of them on every draw.
            this.Width = 300;
            this.Heith = 200;

            this.ChartsBorderStyle = LineStyle.BoldLine;
            this.ChartsBorderColor = Color.Black;

            // ShowView reads the backing field infoTextFont directly to size label offsets, so the
            // control depends on a non-null font being present from construction on.
            this.InfoTextFont = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular);
            this.InfoTextColor = Color.Black;

            this.XInitGap = 5;
            this.YInitGap = 5;

            this.YMinValue = 0;
            this.YGroupValue = 10;
            this.YGroupCount = 10;
            this.YGroupLength = 10;
            this.XGroupLength = 10;
            this.NodeSize = 6;

            // Both grid directions start dotted. Whether a style is actually drawn is decided
            // later by the Boolean that GetPenStyle returns.
            this.YLineStyle = LineStyle.DottedLine;
            this.XLineStyle = LineStyle.DottedLine;
            this.XTextStyle = TextShowStyle.Level;

            this.AllAvgLineStyle = LineStyle.StubLine;

            this.IsPointInfo = true;
            this.AllAvgLineColor = Color.Black;

            // With Column grouping, each data column is one series and each data row is one X
            // position. Row makes ShowView transpose the data before drawing.
            this.GroupStyle = GroupStyles.Column;

            this.AvgLineStyle = LineStyle.None;
            this.LineStyles = LineStyle.SolidLine;
            this.LineShowStyle = LineShowStyles.Broken;

            this.IsYText = true;
            this.IsXText = true;

            // A stride of 1 labels every tick and every X position. Larger strides skip the labels
            // in between.
            this.YTextSeparateCount = 1;
            this.XTextSeparateCount = 1;

            this.IsScale = true;
        }

        /// <summary>
        /// Creates the shared template dictionary once, before any instance exists, so OnInit can
        /// look up TemplateName without a null check.
        /// </summary>
        static LineCharts() {
            TemplateLineCharts = new Dictionary<string, LineCharts>();
        }

        /// <summary>
        /// Backing field for the Y label stride. The setter keeps it at 1 or more, so the modulo in
        /// ShowView never divides by zero.
        /// </summary>
        private Int32 yTextSeparateCount;
        /// <summary>
        ///  y轴文字分割数,默认1
        /// </summary>
        [Category("图表设计"), DefaultValue(1), Browsable(true),
        Description("y轴文字分割数,默认1")]
        public Int32 YTextSeparateCount {
            set {
                // Zero or a negative value becomes 1, so setting -3 labels every tick. Setting 2
                // labels ticks 0, 2, 4 and so on.
                this.yTextSeparateCount = value <= 0 ? 1 : value;
            }
            get {
                return this.yTextSeparateCount;
            }
        }

        /// <summary>
        /// Backing field for the X label stride, applied to row indices in ShowView. It is kept at
        /// 1 or more for the same modulo reason as the Y stride.
        /// </summary>
        private Int32 xTextSeparateCount;
        /// <summary>
        /// x轴文字分割数,默认1
        /// </summary>
        [Category("图表设计"), DefaultValue(1), Browsable(true),
        Description("y轴文字分割数,默认1")]
        public Int32 XTextSeparateCount {
            set {
                // Zero or a negative value becomes 1. A stride of 3 labels rows 0, 3, 6 and so on.
                this.xTextSeparateCount = value <= 0 ? 1 : value;
            }
            get {
                return this.xTextSeparateCount;
            }
        }

        /// <summary>
        /// When true, ShowView draws 5-pixel tick marks along both axes, at every Y tick and every
        /// X position.
        /// </summary>
        private Boolean isScale;
        /// <summary>
        /// 是否显示刻度,默认显示
        /// </summary>
        [Category("图表设计"), DefaultValue(true), Browsable(true),
        Description("是否显示刻度,默认显示")]
        public Boolean IsScale {
            set {
                this.isScale = value;
            }
            get {
                return this.isScale;
            }
        }

        /// <summary>
        /// 图表的路径,为空使用全局路径
        /// </summary>
        [Category("整体设计"), DefaultValue(true), Browsable(true),
        Description("图表的路径,为空使用全局路径")]
        public override String ChartsPath {
            // The path is stored in the base first and read back through the getter. Any non-empty
            // value is then mirrored into Linepath, which decides whether ShowView writes a file
            // or builds a data URI. Null or empty leaves Linepath unchanged.
            set {
                base.ChartsPath = value;
                if (!String.IsNullOrEmpty(this.ChartsPath)) {
                    this.Linepath = ChartsPath;
                }
            }
            get {
                return base.ChartsPath;
            }
        }

        /// <summary>
        /// Controls whether the row titles are drawn under the X axis. XTextSeparateCount thins
        /// them out.
        /// </summary>
        private Boolean isXText;
        /// <summary>
        /// 是否显示x轴的刻度文字,默认显示
        /// </summary>
        [Category("图表设计"), DefaultValue(true), Browsable(true),
        Description("是否显示x轴的刻度文字,默认显示")]
        public Boolean IsXText {
            set {
                this.isXText = value;
            }
            get {
                return this.isXText;
            }
        }

        /// <summary>
        /// Controls whether tick values are drawn left of the Y axis. YTextSeparateCount thins them
        /// out.
        /// </summary>
        private Boolean isYText;
        /// <summary>
        /// 是否显示y轴的刻度文字,默认显示
        /// </summary>
        [Category("图表设计"), DefaultValue(true), Browsable(true),
        Description("是否显示x轴的刻度文字,默认显示")]
        public Boolean IsYText {
            set {
                this.isYText = value;
            }
            get {
                return this.isYText;
            }
        }

        /// <summary>
        /// Holds the raw plot-area width as set. The range check happens in the getter, not the
        /// setter, so an out-of-range value is kept but never used.
        /// </summary>
        private Int32 width;
        /// <summary>
        /// 图表区域宽度
        /// 默认300,最大10000,最小10
        /// </summary>
        [Category("图表设计"), DefaultValue(300), Browsable(true),
        Description("图表区域宽度\n"
        + "默认300,最大10000,最小10")]
        public Int32 Width {
            set {
                this.width = value;
            }
            get {
                // Values from 10 to 10000 are returned as set. Anything else, for example 5 or
                // 20000, reads as 300.
                return this.width <= 10000 && this.width >= 10 ? this.width : 300;
            }
        }

        /// <summary>
        /// 图表区域高度
        /// 默认200,最大10000,最小10
        /// </summary>
        private Int32 heith;
        [Category("图表设计"), DefaultValue(200), Browsable(true),
        Description("图表区域高度\n"
        + "默认200,最大10000,最小10")]
        public Int32 Heith {
            set {
                this.heith = value;
            }
            get {
                // Uses the same fallback as Width. Anything outside 10..10000 reads as 200, and
                // this value sets both the plot height and the Y position of the X axis.
                return this.heith <= 10000 && this.heith >= 10 ? this.heith : 200;
            }
        }

        /// <summary>
        /// Font for tick labels, point values and unit texts. Its Size in points is also used as a
        /// pixel offset between labels and axes.
        /// </summary>
        private System.Drawing.Font infoTextFont;
        /// <summary>
        /// 提示信息字体(横竖坐标刻度文字,单位字体)
        /// 默认宋体
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(System.Drawing.Font), "宋体,10pt"), Browsable(true),
        Description("提示信息字体(横竖坐标刻度文字,单位字体)\n"
        + "默认宋体")]
        public System.Drawing.Font InfoTextFont {
            set {
                this.infoTextFont = value;
            }
            get {
                return this.infoTextFont;
            }
        }

        /// <summary>
        /// Colour for axis labels and point values, and for the brush that fills overall-average
        /// markers.
        /// </summary>
        private Color infoTextColor;
        /// <summary>
        /// 提示信息字体颜色(横竖坐标刻度文字,单位字体)
        /// 默认黑色
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(System.Drawing.Color), "Black"), TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter)), Browsable(true),
        Description("提示信息字体颜色(横竖坐标刻度文字,单位字体)\n"
        + "默认黑色")]
        public System.Drawing.Color InfoTextColor {
            set {
                this.infoTextColor = value;
            }
            get {
                return this.infoTextColor;
            }
        }

        /// <summary>
        /// Read back through DisposeString from the base. ShowView draws the X unit only when the
        /// result is non-empty and not just whitespace.
        /// </summary>
        private String xUnit;
        /// <summary>
        /// x轴单位,为空则不显示
        /// </summary>
        [Category("图表设计"), Browsable(true),
        Description("x轴单位,为空则不显示")]
        public String XUnit {
            set {
                this.xUnit = value;
            }
            get {
                return DisposeString(this.xUnit);
            }
        }

        /// <summary>
        /// Read back through DisposeString. The Y unit is drawn right-aligned just left of the top
        /// of the Y axis.
        /// </summary>
        private String yUnit;
        /// <summary>
        /// y轴单位,为空则不显示
        /// </summary>
        [Category("图表设计"), Browsable(true),
        Description("y轴单位,为空则不显示")]
        public String YUnit {
            set {
                this.yUnit = value;
            }
            get {
                return DisposeString(this.yUnit);
            }
        }

        /// <summary>
        /// Pixel offset from the Y axis to the first X position (row 0).
        /// </summary>
        private Int32 xInitGap;
        /// <summary>
        /// x轴初始宽度,默认为5,最小0,最大100
        /// </summary>
        [Category("图表设计"), DefaultValue(5), Browsable(true),
        Description("x轴初始宽度,默认为5,最小0,最大100")]
        public Int32 XInitGap {
            set {
                this.xInitGap = value;
            }
            get {
                // Outside 0..100 this reads as 5, so a setting of 150 puts row 0 five pixels right
                // of the axis.
                return this.xInitGap <= 100 && this.xInitGap >= 0 ? this.xInitGap : 5;
            }
        }

        /// <summary>
        /// Pixel lift of the lowest Y tick, which carries the value YMinValue, above the X axis.
        /// Every mapped point is lifted by the same amount.
        /// </summary>
        private Int32 yInitGap;
        /// <summary>
        /// y轴初始高度,默认为5,最小0,最大100
        /// </summary>
        [Category("图表设计"), DefaultValue(5), Browsable(true),
        Description("y轴初始高度,默认为5,最小0,最大100")]
        public Int32 YInitGap {
            set {
                this.yInitGap = value;
            }
            get {
                return this.yInitGap <= 100 && this.yInitGap >= 0 ? this.yInitGap : 5;
            }
        }

        /// <summary>
        /// The value at the lowest Y tick. ShowView subtracts it from every data value before
        /// mapping and adds it back for labels. It may be negative.
        /// </summary>
        private Double yMinValue;
        /// <summary>
        /// y轴最小初始值
        /// </summary>
        [Category("图表设计"), DefaultValue(0D), Browsable(true),
        Description("y轴最小初始值")]
        public Double YMinValue {
            set {
                this.yMinValue = value;
            }
            get {
                return yMinValue;
            }
        }

        /// <summary>
        /// Data units between two adjacent Y ticks. Together with YGroupLength it fixes the
        /// vertical scale: pixels per unit = YGroupLength / YGroupValue.
        /// </summary>
        private Double yGroupValue;
        /// <summary>
        /// y轴每组分量,不能小于0
        /// </summary>
        [Category("图表设计"), DefaultValue(0), Browsable(true),
        Description("y轴每组分量,不能小于0")]
        public Double YGroupValue {
            set {
                this.yGroupValue = value;
            }
            get {
                // A zero or negative value throws when read, not when written. A bad setting
                // therefore surfaces only when ShowView reads it, or when OnInit reads it from a
                // template.
                if (this.yGroupValue <= 0) {
                    throw new InvalidOperationException();
                }
                return this.yGroupValue;
            }
        }

        /// <summary>
        /// Number of Y ticks, starting at YMinValue. The top tick reads YMinValue + (YGroupCount -
        /// 1) * YGroupValue, which is 0 + 9 * 10 = 90 with the defaults.
        /// </summary>
        private Int32 yGroupCount;
        /// <summary>
        /// y轴分组个数,不能小于0
        /// </summary>
        [Category("图表设计"), DefaultValue(0), Browsable(true),
        Description("y轴分组个数,不能小于0")]
        public Int32 YGroupCount {
            set {
                this.yGroupCount = value;
            }
            get {
                // Zero or a negative count throws InvalidOperationException on read, which stops
                // ShowView before any tick is drawn.
                if (this.yGroupCount <= 0) {
                    throw new InvalidOperationException();
                }
                return this.yGroupCount;
            }
        }

        /// <summary>
        /// Pixels between adjacent Y ticks. With the defaults, the ten ticks span 9 * 10 = 90
        /// pixels above the YInitGap offset.
        /// </summary>
        private Double yGroupLength;
        /// <summary>
        /// y轴分组长度,不能小于0
        /// </summary>
        [Category("图表设计"), DefaultValue(0), Browsable(true),
        Description("y轴分组长度,不能小于0")]
        public Double YGroupLength {
            set {
                this.yGroupLength = value;
            }
            get {
                // Zero or less throws on read. A positive value is required because the point
                // mapping in ShowView divides by this value.
                if (this.yGroupLength <= 0) {
                    throw new InvalidOperationException();
                }
                return this.yGroupLength;
            }
        }

        /// <summary>
        /// Pixels between adjacent X positions. Rows are placed at this fixed step from XInitGap,
        /// regardless of Width.
        /// </summary>
        private Double xGroupLength;
        /// <summary>
        /// x轴分组长度,不能小于0
        /// </summary>
        [Category("图表设计"), DefaultValue(0), Browsable(true),
        Description("x轴分组长度,不能小于0")]
        public Double XGroupLength {
            set {
                this.xGroupLength = value;
            }
            get {
                // Zero or less throws on read, so ShowView fails before any X position is
                // computed.
                if (this.xGroupLength <= 0) {
                    throw new InvalidOperationException();
                }
                return this.xGroupLength;
            }
        }

        /// <summary>
        /// Style of the vertical grid line drawn at each X position, from the top of the plot down
        /// to the X axis.
        /// </summary>
        private LineStyle xLineStyle;
        /// <summary>
        /// x轴每组线条样式,默认是虚线
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(LineStyle), "DottedLine"), Browsable(true),
        Description("x轴每组线条样式,默认是虚线")]
        public LineStyle XLineStyle {
            set {
                this.xLineStyle = value;
            }
            get {
                return this.xLineStyle;
            }
        }

        /// <summary>
        /// Style of the horizontal grid line drawn at each Y tick, across the full plot width.
        /// </summary>
        private LineStyle yLineStyle;
        /// <summary>
        /// y轴每组线条样式,默认是虚线
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(LineStyle), "DottedLine"), Browsable(true),
        Description("y轴每组线条样式,默认是虚线")]
        public LineStyle YLineStyle {
            set {
                this.yLineStyle = value;
            }
            get {
                return this.yLineStyle;
            }
        }

        /// <summary>
        /// Vertical switches the shared X label format to vertical text. Once applied, it stays in
        /// effect for all later X labels in that draw.
        /// </summary>
        private TextShowStyle xTextStyle;
        /// <summary>
        /// x轴文字显示样式,默认水平显示
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(TextShowStyle), "Level"), Browsable(true),
        Description("x轴文字显示样式,默认水平显示")]
        public TextShowStyle XTextStyle {
            set {
                this.xTextStyle = value;
            }
            get {
                return this.xTextStyle;
            }
        }

        /// <summary>
        /// Style of the series lines. It is applied to a black pen that ShowView then recolours for
        /// each series.
        /// </summary>
        private LineStyle lineStyles;
        /// <summary>
        /// 折线线条的样式,默认细线
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(LineStyle), "SolidLine"), Browsable(true),
        Description("折线线条的样式,默认细线")]
        public LineStyle LineStyles {
            set {
                this.lineStyles = value;
            }
            get {
                return this.lineStyles;
            }
        }

        /// <summary>
        /// Style of each series' horizontal average line and of its legend entry. GetPenStyle
        /// decides from this style whether they are drawn.
        /// </summary>
        private LineStyle avgLineStyle;
        /// <summary>
        /// 每组数据平均值线条样式,默认不显示
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(LineStyle), "None"), Browsable(true),
        Description("每组数据平均值线条样式,默认不显示")]
        public LineStyle AvgLineStyle {
            set {
                this.avgLineStyle = value;
            }
            get {
                return this.avgLineStyle;
            }
        }

        /// <summary>
        /// Style of the line through the per-row averages. It also gates the overall-average legend
        /// entry and the 100-pixel minimum legend width.
        /// </summary>
        private LineStyle allAvgLineStyle;
        /// <summary>
        /// 所有数据平均值线条样式,默认短线
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(LineStyle), "StubLine"), Browsable(true),
        Description("所有数据平均值线条样式,默认短线")]
        public LineStyle AllAvgLineStyle {
            set {
                this.allAvgLineStyle = value;
            }
            get {
                return this.allAvgLineStyle;
            }
        }

        /// <summary>
        /// When set, every series point and every average point gets its value printed above it,
        /// rounded to two decimals.
        /// </summary>
        private Boolean isPointInfo;
        /// <summary>
        /// 折线点的提示值,默认显示
        /// </summary>
        [Category("图表设计"), DefaultValue(true), Browsable(true),
        Description("折线点的提示值,默认显示")]
        public Boolean IsPointInfo {
            set {
                this.isPointInfo = value;
            }
            get {
                return this.isPointInfo;
            }
        }

        /// <summary>
        /// Colour of the line through the per-row averages and of its legend entry and text.
        /// </summary>
        private Color allAvgLineColor;
        /// <summary>
        /// 所有数据平均值线条颜色
        /// 默认黑色
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(Color), "Black"), TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter)), Browsable(true),
        Description("所有数据平均值线条颜色\n"
        + "默认黑色")]
        public Color AllAvgLineColor {
            set {
                this.allAvgLineColor = value;
            }
            get {
                return this.allAvgLineColor;
            }
        }

        /// <summary>
        /// Style of the two axis lines. Only the left and bottom sides of the plot area are drawn
        /// with it.
        /// </summary>
        private LineStyle chartsBorderStyle;
        /// <summary>
        /// 图表边界线样式
        /// 默认粗线
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(LineStyle), "BoldLine"), Browsable(true),
        Description("图表边界线样式\n"
        + "默认粗线")]
        public LineStyle ChartsBorderStyle {
            set {
                this.chartsBorderStyle = value;
            }
            get {
                return this.chartsBorderStyle;
            }
        }

        /// <summary>
        /// Colour of the left and bottom axis lines.
        /// </summary>
        private System.Drawing.Color chartsBorderColor;
        /// <summary>
        /// 图表边界线颜色
        /// 默认黑色
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(System.Drawing.Color), "Black"), TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter)), Browsable(true),
        Description("图表边界线颜色\n"
        + "默认黑色")]
        public System.Drawing.Color ChartsBorderColor {
            set {
                this.chartsBorderColor = value;
            }
            get {
                return this.chartsBorderColor;
            }
        }

        /// <summary>
        /// Diameter of the point markers. A positive value draws filled circles, a negative value
        /// calls DrawEllipse with an outline pen, and zero draws no marker.
        /// </summary>
        private Int32 nodeSize;

        /// <summary>
        /// 结点大小
        /// 默认6,最大100,最小-100
        /// </summary>
        [Category("图表设计"), DefaultValue(6), Browsable(true),
        Description("结点大小\n"
        + "默认6,最大100,最小-100")]
        public Int32 NodeSize {
            set {
                this.nodeSize = value;
            }
            get {
                // Values from -100 to 10 are returned as set. Anything else, for example 12 or
                // -150, reads as 2.
                return this.nodeSize <= 10 && this.nodeSize >= -100 ? this.nodeSize : 2;
            }
        }

        /// <summary>
        /// Broken draws straight segments with DrawLines. Any other value draws a cardinal spline
        /// through the same points with DrawCurve.
        /// </summary>
        private LineShowStyles lineShowStyle;
        /// <summary>
        /// 线条样式
        /// 默认折线
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(LineShowStyles), "Broken"), Browsable(true),
        Description("线条样式\n"
        + "默认折线")]
        public LineShowStyles LineShowStyle {
            set {
                this.lineShowStyle = value;
            }
            get {
                return this.lineShowStyle;
            }
        }

        /// <summary>
        /// Chooses whether columns (Column) or rows (Row) of the data form the series. Row makes
        /// ShowView transpose the data first.
        /// </summary>
        private GroupStyles groupStyle;

        /// <summary>
        /// 分组样式(以什么分组)
        /// </summary>
        [Category("图表设计"), DefaultValue(typeof(GroupStyles), "Column"), Browsable(true),
        Description("分组样式(以什么分组)")]
        public GroupStyles GroupStyle {
            set {
                this.groupStyle = value;
            }
            get {
                return this.groupStyle;
            }
        }

        /// <summary>
        /// 页面初始化函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e) {
            // Markup attributes are applied before Init runs, so the template copy below overrides
            // values given in the control's markup.
            base.OnInit(e);
            // The copy happens only for a non-empty TemplateName that is a key in the shared
            // dictionary. An unknown name keeps the current settings without any error.
            if (!String.IsNullOrEmpty(this.TemplateName) && TemplateLineCharts.ContainsKey(this.TemplateName)) {
                System.Type type = this.GetType();
                LineCharts t = TemplateLineCharts[this.TemplateName];
                System.Type type1 = t.GetType();
                // Public properties of this instance's runtime type are read from the template by
                // name. Getters run, so the copied value is the fallback: a template Width of 5
                // arrives here as 300.
                System.Reflection.PropertyInfo[] relInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo relInfo in relInfos) {
                    if (relInfo.CanWrite && relInfo.CanRead) {
                        // DataSource, EnableTheming, SkinID and ID are skipped, so the instance
                        // keeps its own data, identity and theme settings. Reference-typed values
                        // such as InfoTextFont end up shared with the template object.
                        if (relInfo.Name != "DataSource" && relInfo.Name != "EnableTheming" && relInfo.Name != "SkinID" && relInfo.Name != "ID") {
                            Object value = type1.GetProperty(relInfo.Name).GetValue(t, null);
                            relInfo.SetValue(this, value, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重写HTML输出显示
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            // The base control's output is written first, and the img tag is appended after it.
            base.Render(writer);
            // The image is regenerated here only when IsAotuUpdate is set. Otherwise ImgStr must
            // already be filled, for example by an earlier ShowView call.
            if (this.IsAotuUpdate) {//自动更新
                ShowView();
            }

            //将生成的图片输出来
            if (this.RealityHeight <= 0) this.RealityHeight = this.GetHeight();
            // A RealityWidth or RealityHeight of zero or less takes the full image size, such as
            // 300 plus all horizontal margins. Positive values make the browser scale the image.
            if (this.RealityWidth <= 0) this.RealityWidth = this.GetWidth();
            // AltData is inserted as-is between the height attribute and src. ClientOutString
            // appends any extra client attributes to the tag.
            writer.Write("<img width='" + this.RealityWidth + "px' height='"
                + this.RealityHeight + "px'" + this.AltData
                + "src='" + this.ImgStr + "' " + this.ClientOutString + " />");
        }

        /// <summary>
        /// 创建图片
        /// </summary>
        public void ShowView() {
            // Without data, nothing is drawn and ImgStr keeps its previous value.
            if (this.Chartslists.Values == null || this.Chartslists.Values.Count <= 0) {//如果为空
                return;
            }
            #region 如果快速刷新图片,并且已存在该图片
            // With IsUpdate off and a folder path set, an existing PNG with the computed name is
            // reused and all drawing is skipped.
            if (!this.IsUpdate && !String.IsNullOrEmpty(this.Linepath)) {

                String path = "";
                // ProPage, set by GetInnerHTML, takes precedence over Page when mapping the path.
                // This lets the path be mapped for a control that was not added to a page.
                if (this.ProPage != null) {
                    path = ProPage.Server.MapPath(this.Linepath);//获得路径
                } else {
                    path = this.Page.Server.MapPath(this.Linepath);
                }
                // A missing directory throws FileNotFoundException carrying the mapped path.
                if (!System.IO.Directory.Exists(path)) {//如果目录不存在！加上这个判断！
                    throw new System.IO.FileNotFoundException("未能找到路径:\"" + path + "\"");
                }
                // The name is ID_LineCharts.png when Title is null, empty or whitespace, and
                // Title_ID_LineCharts.png otherwise. Title 'Sales' with ID 'lc1' gives
                // Sales_lc1_LineCharts.png.
                String imgName = ((String.IsNullOrEmpty(this.Title) || this.Title == String.Empty || this.Title.Trim() == "") ? this.ID : this.Title + "_" + this.ID) + "_" + "LineCharts" + ".png";

                // ImgStr is set before the existence check, so it points at the expected file
                // whether the method returns here or goes on to draw.
                this.ImgStr = this.Linepath + imgName;

                #region 如果存在
                if (System.IO.File.Exists(path + imgName)) {
                    return;
                }
                #endregion

            }
            #endregion
            // The canvas includes the margins around the plot. GetHeight adds TopHeith and
            // BottomHeith to Heith, and GetWidth adds the three horizontal margins to Width.
            Int32 height = this.GetHeight();
            Int32 width = this.GetWidth();
            // The bitmap and graphics objects are disposed at the end. The pens, brushes and
            // formats created inside are disposed once they are done with.
            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(width, height)) {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img)) {

                    // Antialiasing smooths the lines, curves and round markers drawn below.
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    //清空操作
                    g.Clear(this.BackGroundColor);

                    //画轮廓
                    System.Drawing.Pen pen = new System.Drawing.Pen(this.BorderColor);
                    // The Boolean returned by GetPenStyle for BorderStyle decides whether the
                    // outer frame is drawn at all.
                    Boolean isShow = this.GetPenStyle(pen, this.BorderStyle);
                    if (isShow) {
                        // Width - 1 and height - 1 keep the right and bottom edges of the frame
                        // inside the bitmap, because DrawRectangle covers one pixel more than the
                        // given size.
                        g.DrawRectangle(pen, 0, 0, width - 1, height - 1);
                    }

                    //画入题目
                    this.DrawTitle(g, width);

                    //画折线图边界
                    Rectangle rec = new Rectangle(this.LeftWidth, this.TopHeith, this.Width,
                        this.Heith);
                    // Plot corners in image pixels, with the origin at (LeftWidth, TopHeith +
                    // Heith). Y grows downward, so larger values map to smaller Y.
                    PointF leftDownPoint = new PointF(this.LeftWidth, this.TopHeith + this.Heith);
                    PointF leftTopPoint = new PointF(this.LeftWidth, this.TopHeith);
                    PointF rightDownPoint = new PointF(this.LeftWidth + this.Width, this.TopHeith + this.Heith);
                    using (System.Drawing.Pen borderPen = new System.Drawing.Pen(this.ChartsBorderColor)) {
                        // Only the left and bottom edges are drawn, and only when GetPenStyle
                        // accepts ChartsBorderStyle.
                        Boolean bo = this.GetPenStyle(borderPen, this.ChartsBorderStyle);
                        if (bo) {
                            g.DrawLine(borderPen, leftTopPoint, leftDownPoint);
                            g.DrawLine(borderPen, leftDownPoint, rightDownPoint);
                        }
                    }

                    #region 画折线图内部样式
                    //算出数据的最大,最小值
                    ChartsDataLists charts;
                    // After this branch, rows are X positions and columns are series whatever
                    // GroupStyle is. Row goes through ConvertChartsDataListColumnsAndRows.
                    if (this.GroupStyle == GroupStyles.Row) {
                        charts = ConvertChartsDataListColumnsAndRows(this.Chartslists);
                    } else {
                        charts = this.Chartslists;
                    }
                    // This brush is reused throughout. It first uses InfoTextColor for axis and
                    // value labels, then is recoloured for each series and for legend text.
                    System.Drawing.SolidBrush analysisTextBrush = new System.Drawing.SolidBrush(this.InfoTextColor);
                    System.Drawing.Pen indexLinePen = new System.Drawing.Pen(System.Drawing.Color.Black);
                    // indexLinePen first carries YLineStyle for the horizontal grid. It is later
                    // recreated for the X grid and then for the series lines.
                    Boolean isIndexLine = this.GetPenStyle(indexLinePen, this.YLineStyle);
                    // The font size in points serves as a pixel offset that keeps labels clear of
                    // the axes.
                    float height2 = infoTextFont.Size;

                    System.Drawing.StringFormat indexFormat = new System.Drawing.StringFormat();
                    // Y labels are right-aligned and vertically centred, so each one ends just
                    // left of the axis, level with its tick.
                    indexFormat.Alignment = StringAlignment.Far;
                    indexFormat.LineAlignment = StringAlignment.Center;

                    #region y轴刻度
                    // Tick i sits YInitGap + i * YGroupLength pixels above the X axis and is
                    // labelled YMinValue + i * YGroupValue. With the defaults, tick 3 is 35 pixels
                    // up and reads 30.
                    for (Int32 i = 0; i < this.YGroupCount; i++) {//画y轴每组分量
                        //画每组刻度
                        if (isIndexLine) {//画出指标线
                            g.DrawLine(indexLinePen, leftDownPoint.X, leftDownPoint.Y - this.YInitGap - i * (Single)YGroupLength,
                                        rightDownPoint.X, rightDownPoint.Y - this.YInitGap - i * (Single)YGroupLength);
                        }
                        if (this.IsScale) {//画刻度
                            g.DrawLine(Pens.Black, leftDownPoint.X, leftDownPoint.Y - this.YInitGap - i * (Single)YGroupLength,
                                        leftDownPoint.X + 5, leftDownPoint.Y - this.YInitGap - i * (Single)YGroupLength);
                        }
                        // Only every YTextSeparateCount-th tick gets a label. Grid lines and tick
                        // marks are drawn for every tick.
                        if (this.IsYText && i % this.YTextSeparateCount == 0) {
                            // The label's right edge is half a font size left of the axis, for
                            // example 5 pixels with a 10pt font.
                            g.DrawString((YMinValue + i * YGroupValue).ToString(), this.InfoTextFont, analysisTextBrush,
                                leftDownPoint.X - height2 / 2, rightDownPoint.Y - this.YInitGap - i * (Single)YGroupLength, indexFormat);
                        }
                    }
                    #endregion

                    // The format is replaced for X labels, which are centred horizontally under
                    // their X position.
                    indexFormat.Dispose();
                    indexFormat = new System.Drawing.StringFormat();
                    indexFormat.Alignment = StringAlignment.Center;

                    // cachePoints[series, row] holds every mapped point, so the series pass below
                    // draws lines and markers without remapping.
                    Point[,] cachePoints = new Point[charts.Columns.Count, charts.Rows.Count];

                    #region x轴刻度
                    //算出x轴折点显示的y轴的点
                    indexLinePen.Dispose();
                    indexLinePen = new System.Drawing.Pen(System.Drawing.Color.Black);
                    isIndexLine = this.GetPenStyle(indexLinePen, this.XLineStyle);
                    // Holds one average point per row, used for the line through the overall
                    // averages.
                    PointF[] allPoints = new PointF[charts.Rows.Count];

                    // Value labels use bottom-centred text, so each label sits just above its
                    // anchor point.
                    System.Drawing.StringFormat formatColumns = new System.Drawing.StringFormat();
                    formatColumns.LineAlignment = StringAlignment.Far;
                    formatColumns.Alignment = StringAlignment.Center;

                    for (Int32 k = 0; k < charts.Rows.Count; k++) {
                        // X position k is LeftWidth + XInitGap + k * XGroupLength, truncated to an
                        // integer. With LeftWidth 40 and the defaults, k = 3 gives 40 + 5 + 30 =
                        // 75.
                        Int32 tempX = (Int32)(leftTopPoint.X + this.XInitGap + k * XGroupLength);
                        if (isIndexLine) {
                            // The vertical grid line spans the full plot height at this X
                            // position.
                            g.DrawLine(indexLinePen, tempX, leftTopPoint.Y, tempX,
                                 leftDownPoint.Y);
                        }
                        if (this.IsScale) {//画刻度
                            // Tick marks rise 5 pixels from the X axis.
                            g.DrawLine(Pens.Black, tempX, leftDownPoint.Y, tempX,
                                 leftDownPoint.Y - 5);
                        }
                        // The vertical format is set inside the loop but never reset, so it
                        // applies from this row on for the rest of the draw.
                        if (this.XTextStyle == TextShowStyle.Vertical) {
                            indexFormat.Alignment = StringAlignment.Near;
                            indexFormat.LineAlignment = StringAlignment.Center;
                            indexFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                        }
                        if (this.IsXText && k % this.XTextSeparateCount == 0) {
                            // Row titles serve as X labels, drawn half a font size below the axis.
                            g.DrawString(charts.Rows[k].Title, this.InfoTextFont,
                                       analysisTextBrush, tempX, leftDownPoint.Y + height2 / 2, indexFormat);
                        }
                        //计算此分组的平均值
                        Double avg = 0;
                        for (Int32 j = 0; j < charts.Columns.Count; j++) {
                            // The value is shifted by YMinValue before mapping, so YMinValue sits
                            // on the lowest tick and values below it fall under that tick. The
                            // label drawn at this point adds YMinValue back to show the raw value.
                            Double temp = charts[charts.Rows[k], charts.Columns[j]] - this.YMinValue;
                            // Maps the shifted value to pixel Y; the middle term reduces to temp *
                            // YGroupLength / YGroupValue. With TopHeith 30, Heith 200 and default
                            // scale, a value of 35 gives 30 + 200 - 35 - 5 = 190, and the cast
                            // truncates toward zero.
                            Int32 temp2 = (Int32)(this.TopHeith + this.Heith - this.YGroupLength * temp / (YGroupValue / YGroupLength) / YGroupLength - YInitGap);
                            // The point is stored under [series, row], matching the
                            // column-per-series layout used by the series pass below.
                            cachePoints[j, k] = new Point(tempX, temp2);
                            if (this.IsPointInfo) {//显示折点信息
                                g.DrawString(Math.Round(temp + this.YMinValue, 2).ToString(), this.InfoTextFont, analysisTextBrush, cachePoints[j, k], formatColumns);
                            }
                            // YMinValue is added back, so the group average is built from raw
                            // values; it is shifted again when mapped below.
                            avg += temp + this.YMinValue;
                        }
                        //将算出的平均值算出他的折点值
                        avg /= charts.Columns.Count;
                        // Uses the same mapping as the per-point positions, on the average
                        // shifted by YMinValue like the points.
                        Int32 temp3 = (Int32)(this.TopHeith + this.Heith - this.YGroupLength * (avg - this.YMinValue) / (YGroupValue / YGroupLength) / YGroupLength - YInitGap);
                        // The row average is mapped like the points. Two series at 20 and 40
                        // average 30, which gives 30 + 200 - 30 - 5 = 195 in the example above.
                        allPoints[k] = new Point(tempX, temp3);
                    }
                    #endregion

                    #region 画平均值线
                    // pen1 draws the line through the row averages in AllAvgLineColor with
                    // AllAvgLineStyle. It is disposed with the other shared objects near the end.
                    System.Drawing.Pen pen1 = new System.Drawing.Pen(this.AllAvgLineColor);
                    Boolean bo1 = this.GetPenStyle(pen1, this.AllAvgLineStyle);
                    if (bo1) {
                        // A line needs at least two points. With a single row, only its marker and
                        // label are drawn.
                        if (allPoints.Length > 1) {
                            if (this.LineShowStyle == LineShowStyles.Broken) {
                                g.DrawLines(pen1, allPoints);
                            } else {
                                g.DrawCurve(pen1, allPoints);
                            }
                        }
                        for (Int32 j = 0; j < allPoints.Length; j++) {//画店上的圆球
                            // Markers are offset by NodeSize / 2 with integer division. A size of
                            // 6 gives a 6-pixel circle starting 3 pixels up and left of the point;
                            // a negative size is passed as-is to DrawEllipse.
                            if (this.NodeSize != 0 && this.NodeSize >= -100 && this.NodeSize <= 100) {
                                if (this.NodeSize > 0) {
                                    g.FillEllipse(analysisTextBrush,
                                        allPoints[j].X - NodeSize / 2, allPoints[j].Y - NodeSize / 2,
                                        (Single)this.NodeSize, (Single)this.NodeSize);
                                } else {
                                    using (System.Drawing.Pen nodePen = new System.Drawing.Pen(this.InfoTextColor))
                                        g.DrawEllipse(nodePen,
                                            allPoints[j].X - NodeSize / 2, allPoints[j].Y - NodeSize / 2,
                                            (Single)this.NodeSize, (Single)this.NodeSize);
                                }
                            }
                            // The label value is recomputed here from the data for row j and
                            // rounded to two decimals, rather than read back from the mapped
                            // point.
                            if (this.IsPointInfo) {//布局提示信息
                                Double avg = 0;
                                for (Int32 i = 0; i < charts.Columns.Count; i++) {
                                    avg += charts[charts.Columns[i], charts.Rows[j]];
                                }
                                avg /= charts.Columns.Count;
                                g.DrawString(Math.Round(avg, 2).ToString(), this.InfoTextFont, analysisTextBrush, allPoints[j], formatColumns);
                            }
                        }
                    }
                    #endregion

                    #region 画折线图
                    // Running X offset for the horizontal legend layout. It grows with each entry
                    // placed.
                    Int32 jacketLeft = 0;
                    indexLinePen.Dispose();
                    indexLinePen = new System.Drawing.Pen(System.Drawing.Color.Black);
                    // indexLinePen now carries LineStyles. isIndexLine decides only whether the
                    // series lines are drawn; markers and average lines do not depend on it.
                    isIndexLine = this.GetPenStyle(indexLinePen, this.LineStyles);
                    Color color = new System.Drawing.Color();
                    Boolean cutlineValign = true;
                    int cutlineDrawTop = 0, cutlineDrawLeft = 0, cutlineWidth = 0, cutlineHeight = 0;
                    // The legend anchor depends on CutlineValign. Right stacks entries beside the
                    // plot; any other value lays them out in a row below the plot.
                    if (IsCutlineShow) {
                        if (this.CutlineValign == LabelValign.Right) {
                            cutlineValign = true;
                            // The right-hand layout starts MiddleWidth + CutlineLeft pixels right
                            // of the plot edge and CutlineTop below the plot's top.
                            cutlineDrawLeft = this.LeftWidth + this.Width + this.MiddleWidth + this.CutlineLeft;
                            cutlineDrawTop = this.TopHeith + this.CutlineTop;
                        } else {
                            cutlineValign = false;
                            // The layout below the plot starts at CutlineLeft from the image edge
                            // and CutlineTop below the X axis.
                            cutlineDrawLeft = this.CutlineLeft;
                            cutlineDrawTop = this.TopHeith + this.Heith + this.CutlineTop;
                        }
                    }
                    for (Int32 i = 0; i < charts.Columns.Count; i++) {
                        System.Drawing.Point[] lines = new System.Drawing.Point[charts.Rows.Count];//每列数组
                        // Colors needs at least as many entries as there are series, and entry i
                        // supplies the R, G and B components of series i.
                        color = Color.FromArgb(this.Colors[i][0], this.Colors[i][1], this.Colors[i][2]);
                        indexLinePen.Color = color;
                        // The brush takes the series colour for markers. Legend text switches it
                        // later, and the next series resets it here.
                        analysisTextBrush.Color = color;
                        Double avgCg = 0;
                        for (Int32 j = 0; j < charts.Rows.Count; j++) {
                            lines[j] = cachePoints[i, j];
                            if (this.NodeSize != 0 && this.NodeSize >= -100 && this.NodeSize <= 100) {
                                if (this.NodeSize > 0) {
                                    g.FillEllipse(analysisTextBrush,
                                        lines[j].X - NodeSize / 2, lines[j].Y - NodeSize / 2,
                                        (Single)this.NodeSize, (Single)this.NodeSize);
                                } else {
                                    using (System.Drawing.Pen nodePen = new System.Drawing.Pen(color))
                                        g.DrawEllipse(nodePen,
                                            lines[j].X - NodeSize / 2, lines[j].Y - NodeSize / 2,
                                            (Single)this.NodeSize, (Single)this.NodeSize);
                                }
                            }
                            // Sums the series values over all rows for the series average, which
                            // feeds the average line drawn below.
                            avgCg += charts[charts.Columns[i], charts.Rows[j]];
                        }
                        // extPen is created per series in the series colour and disposed at the
                        // end of the loop. The legend may restyle it to the overall-average style
                        // before then.
                        System.Drawing.Pen extPen = new System.Drawing.Pen(indexLinePen.Color);
                        Boolean bo = this.GetPenStyle(extPen, this.AvgLineStyle);
                        if (bo) {
                            #region 画平均线
                            // The series average over all rows: (10 + 20 + 30) / 3 = 20. It is
                            // mapped with the same formula as the points.
                            Double cg = avgCg / charts.Rows.Count;
                            // Same value-to-pixel mapping as the points, on the series average
                            // shifted by YMinValue like them.
                            Int32 temp2 = (Int32)(this.TopHeith + this.Heith - this.YGroupLength * (cg - this.YMinValue) / (YGroupValue / YGroupLength) / YGroupLength - YInitGap);
                            // The average line spans the plot width, and its value is drawn
                            // right-aligned against the Y axis at the same height.
                            g.DrawLine(extPen, leftDownPoint.X, temp2, rightDownPoint.X, temp2);
                            System.Drawing.StringFormat indexFormat2 = new System.Drawing.StringFormat();
                            indexFormat2.LineAlignment = StringAlignment.Center;
                            indexFormat2.Alignment = StringAlignment.Far;
                            using (SolidBrush avgBrush = new SolidBrush(extPen.Color))
                                g.DrawString(Math.Round(cg, 2).ToString(), this.InfoTextFont,
                                    avgBrush, leftDownPoint.X, temp2, indexFormat2);
                            indexFormat2.Dispose();
                            #endregion
                        }
                        // The series line is drawn after the markers and the average line, so it
                        // lies over them.
                        if (isIndexLine && lines.Length > 1) {//画折线,不小于2个画折线
                            if (this.LineShowStyle == LineShowStyles.Broken) {
                                g.DrawLines(indexLinePen, lines);
                            } else {
                                g.DrawCurve(indexLinePen, lines);
                            }
                        }
                        #region 画出折线图的边框

                        if (IsCutlineShow) {
                            if (cutlineValign) {
                                // Entry i of the vertical legend lies i * (CutlineHeight +
                                // CutlineGap) below the anchor, plus CutlineTop again.
                                // CutlineHeight 10, CutlineGap 5 and i = 2 give 30 pixels plus the
                                // offsets.
                                Int32 top = i * (CutlineHeight + CutlineGap) + CutlineTop + cutlineDrawTop;
                                g.DrawLine(indexLinePen, cutlineDrawLeft, top, cutlineDrawLeft + CutlineWidth, top);
                                if (this.NodeSize > 0) {//画头圆球
                                    // The marker is centred on the middle of the legend line.
                                    g.FillEllipse(analysisTextBrush, cutlineDrawLeft - NodeSize / 2 + CutlineWidth / 2, top - NodeSize / 2, NodeSize, NodeSize);
                                }
                                analysisTextBrush.Color = this.CutlineInfoTextColor;
                                String tempStr = charts.Columns[i].Title;
                                // Legend width candidate: text width plus the gap and the line
                                // length. cutlineWidth is reset for each series, so after the loop
                                // it reflects the last series' entry.
                                Int32 width1 = this.GetCharacterWidth(tempStr, this.CutlineInfoTextFont.Size) + CutlineRight + CutlineWidth;
                                cutlineWidth = CutlineWidth;
                                // Height accumulates CutlineHeight + 5 per entry, and this total
                                // later sizes the legend border.
                                cutlineHeight += (CutlineHeight + 5);
                                //根据Int32最长币种字节长度
                                if (width1 > cutlineWidth) {
                                    cutlineWidth = width1 + 25;
                                }

                                g.DrawString(tempStr, this.CutlineInfoTextFont,
                                    analysisTextBrush, cutlineDrawLeft + CutlineRight + CutlineWidth,
                                    top - this.CutlineInfoTextFont.Size / 2);
                                if (bo) {//画平均值线
                                    // Series averages are listed after all series entries, in slot
                                    // Columns.Count + i. With 3 series, series 0's average goes to
                                    // slot 3.
                                    top = ((charts.Columns.Count) + i) * (CutlineHeight + CutlineGap) + CutlineTop + cutlineDrawTop;
                                    g.DrawLine(extPen, cutlineDrawLeft, top, cutlineDrawLeft + CutlineWidth, top);
                                    cutlineWidth += 26;
                                    cutlineHeight += (CutlineHeight + 5);
                                    g.DrawString(tempStr + "平均值", this.CutlineInfoTextFont,
                                        analysisTextBrush, cutlineDrawLeft + CutlineRight + CutlineWidth,
                                        top - this.CutlineInfoTextFont.Size / 2);

                                    // The overall-average entry is added once, while the first
                                    // series is processed, after which bo1 is cleared. With
                                    // per-series averages shown, it takes slot 2 * Columns.Count.
                                    if (bo1) {
                                        cutlineHeight += (CutlineHeight + 5);
                                        // extPen is restyled and recoloured for the
                                        // overall-average sample, so the legend line matches the
                                        // line drawn through the row averages.
                                        this.GetPenStyle(extPen, this.AllAvgLineStyle);
                                        extPen.Color = AllAvgLineColor;
                                        analysisTextBrush.Color = AllAvgLineColor;
                                        bo1 = false;
                                        top = (charts.Columns.Count) * 2 * (CutlineHeight + CutlineGap) + CutlineTop + cutlineDrawTop;
                                        g.DrawLine(extPen, cutlineDrawLeft, top, cutlineDrawLeft + CutlineWidth, top);
                                        g.DrawString("总平均值", this.CutlineInfoTextFont,
                                            analysisTextBrush, cutlineDrawLeft + CutlineRight + CutlineWidth,
                                            top - this.CutlineInfoTextFont.Size / 2);
                                        if (this.NodeSize > 0) {//画尾圆球
                                            g.FillEllipse(analysisTextBrush, cutlineDrawLeft - NodeSize / 2 + CutlineWidth / 2, top - NodeSize / 2, NodeSize, NodeSize);
                                        }
                                    }

                                } else {
                                    // Without per-series averages, each entry still adds 3 pixels
                                    // to the legend height.
                                    cutlineHeight += 3;
                                    if (bo1) {//画总平均值线
                                        cutlineHeight += (CutlineHeight + 5);
                                        this.GetPenStyle(extPen, this.AllAvgLineStyle);
                                        extPen.Color = AllAvgLineColor;
                                        bo1 = false;
                                        analysisTextBrush.Color = AllAvgLineColor;
                                        // Without per-series averages, the overall entry takes
                                        // slot Columns.Count, right after the series entries.
                                        top = (charts.Columns.Count) * (CutlineHeight + CutlineGap) + CutlineTop + cutlineDrawTop;
                                        g.DrawLine(extPen, cutlineDrawLeft, top, cutlineDrawLeft + CutlineWidth, top);
                                        g.DrawString("总平均值", this.CutlineInfoTextFont,
                                            analysisTextBrush, cutlineDrawLeft + CutlineRight + CutlineWidth,
                                            top - this.CutlineInfoTextFont.Size / 2);
                                        if (this.NodeSize > 0) {//画平均结尾处的显示
                                            g.FillEllipse(analysisTextBrush, cutlineDrawLeft - NodeSize / 2 + CutlineWidth / 2, top - NodeSize / 2, NodeSize, NodeSize);
                                        }
                                    }
                                }
                            } else {

                                #region 水平平铺

                                // Entries run left to right, and all of them share one baseline
                                // CutlineHeight below the anchor.
                                Int32 left = jacketLeft + cutlineDrawLeft;
                                g.DrawLine(indexLinePen, cutlineDrawLeft + jacketLeft,
                                    cutlineDrawTop + CutlineHeight + CutlineInfoTextFont.Size / 2, left + CutlineWidth,
                                    cutlineDrawTop + CutlineInfoTextFont.Size / 2 + CutlineHeight);
                                if (this.NodeSize > 0) {//画头圆球
                                    g.FillEllipse(analysisTextBrush,
                                        cutlineDrawLeft - NodeSize / 2 + jacketLeft + CutlineWidth / 2, cutlineDrawTop - NodeSize / 2 + CutlineInfoTextFont.Size / 2 + CutlineHeight, NodeSize, NodeSize);
                                }
                                analysisTextBrush.Color = CutlineInfoTextColor;
                                String tempStr = charts.Columns[i].Title;
                                g.DrawString(tempStr, CutlineInfoTextFont,
                                    analysisTextBrush, left + CutlineRight + CutlineWidth,
                                    cutlineDrawTop + CutlineHeight);
                                // The offset grows by the label width plus the line length and
                                // three CutlineRight gaps, which places the next entry after this
                                // one.
                                jacketLeft += GetCharacterWidth(tempStr, (int)CutlineInfoTextFont.Size) + CutlineWidth + CutlineRight * 3;
                                if (bo) {//画平均值线
                                    left = jacketLeft + cutlineDrawLeft;
                                    g.DrawLine(extPen, cutlineDrawLeft + jacketLeft,
                                        cutlineDrawTop + CutlineHeight + CutlineInfoTextFont.Size / 2, left + CutlineWidth,
                                        cutlineDrawTop + CutlineInfoTextFont.Size / 2 + CutlineHeight);
                                    g.DrawString(tempStr + "平均值", CutlineInfoTextFont,
                                        analysisTextBrush, left + CutlineRight + CutlineWidth,
                                        cutlineDrawTop + CutlineHeight);
                                    // The series average entry, when shown, takes its own slot
                                    // right after the series entry and widens the run the same
                                    // way.
                                    jacketLeft += GetCharacterWidth(tempStr + "平均值", (int)CutlineInfoTextFont.Size) + CutlineWidth + CutlineRight * 3;
                                }
                                // The legend box is derived from the final offset: its width is
                                // the total run plus 15, and its height is assigned CutlineHeight
                                // + 15 for a single row.
                                cutlineWidth = jacketLeft + 15;
                                cutlineHeight = +CutlineHeight + 15;
                                #endregion

                            }
                        }
                        #endregion
                        // The per-series pen is released here. pen, pen1, indexLinePen and the
                        // shared formats are released after the legend border.
                        extPen.Dispose();
                    }

                    #endregion
                    #endregion

                    #region 画上坐标,x,y轴单位
                    // The X unit is drawn only when XUnit has visible characters.
                    if (this.XUnit != String.Empty && !String.IsNullOrEmpty(XUnit) && this.XUnit.Trim() != "") {
                        System.Drawing.StringFormat indexFormat2 = new System.Drawing.StringFormat();
                        // The anchor moves half a font size below the bottom-right corner. With
                        // far alignment, the unit text ends at the plot's right edge.
                        rightDownPoint.Y = rightDownPoint.Y + height2 / 2;
                        indexFormat2.LineAlignment = StringAlignment.Near;
                        indexFormat2.Alignment = StringAlignment.Far;
                        using (SolidBrush unitBrush = new SolidBrush(this.InfoTextColor))
                            g.DrawString(XUnit, this.InfoTextFont, unitBrush,
                                rightDownPoint, indexFormat2);
                        indexFormat2.Dispose();
                    }

                    if (this.YUnit != String.Empty && !String.IsNullOrEmpty(YUnit) && this.YUnit.Trim() != "") {
                        System.Drawing.StringFormat indexFormat2 = new System.Drawing.StringFormat();
                        // The anchor moves half a font size left of the top of the Y axis, so the
                        // unit ends just left of the axis.
                        leftTopPoint.X = leftTopPoint.X - height2 / 2;
                        indexFormat2.LineAlignment = StringAlignment.Near;
                        indexFormat2.Alignment = StringAlignment.Far;
                        using (SolidBrush unitBrush = new SolidBrush(this.InfoTextColor))
                            g.DrawString(YUnit, this.InfoTextFont, unitBrush,
                                leftTopPoint, indexFormat2);
                        indexFormat2.Dispose();
                    }
                    #endregion

                    #region 切线图 边框
                    if (IsCutlineShow) {
                        // When the overall-average style is drawable, the legend box is at least
                        // 100 pixels wide. This GetPenStyle call also restyles indexLinePen.
                        if (cutlineWidth < 100 && GetPenStyle(indexLinePen, AllAvgLineStyle)) {
                            cutlineWidth = 100;
                        }
                        // The box starts 10 pixels left of the legend anchor. For the right-hand
                        // layout it starts 16 pixels above the first entry's CutlineTop offset.
                        Rectangle rt = new Rectangle(cutlineDrawLeft - 10, cutlineDrawTop + CutlineTop - 16, cutlineWidth, cutlineHeight);
                        if (!cutlineValign) {
                            rt = new Rectangle(cutlineDrawLeft - 10, cutlineDrawTop + CutlineHeight - 8, cutlineWidth, cutlineHeight);
                        }
                        // indexLinePen is restyled with CutlineOutBorder and recoloured before the
                        // border is drawn, only when that style is drawable.
                        if (GetPenStyle(indexLinePen, CutlineOutBorder)) {
                            indexLinePen.Color = CutlineBorderOutColor;
                            g.DrawRectangle(indexLinePen, rt);
                        }
                    }
                    #endregion
                    pen.Dispose(); analysisTextBrush.Dispose(); indexLinePen.Dispose(); indexFormat.Dispose(); formatColumns.Dispose(); pen1.Dispose();

                    #region 输出图片到页面
                    // With a folder path the PNG is written to disk, and ImgStr becomes the
                    // site-relative path to it.
                    if (!String.IsNullOrEmpty(this.Linepath)) {
                        //输出到文件夹
                        String path = "";
                        if (this.ProPage != null) {
                            path = ProPage.Server.MapPath(this.Linepath);//获得路径
                        } else {
                            path = this.Page.Server.MapPath(this.Linepath);
                        }
                        if (!System.IO.Directory.Exists(path)) {//如果目录不存在！加上这个判断！
                            throw new System.IO.FileNotFoundException("未能找到路径:\"" + path + "\"");
                        }
                        // The name matches the one in the quick path, so a later call with
                        // IsUpdate off finds and reuses this file.
                        String imgName = ((String.IsNullOrEmpty(this.Title) || this.Title == String.Empty || this.Title.Trim() == "") ? this.ID : this.Title + "_" + this.ID) + "_" + "LineCharts" + ".png";
                        img.Save(path + imgName, ImageFormat.Png);
                        this.ImgStr = this.Linepath + imgName;
                    } else {//否则输出到缓存
                        // Without a folder, the PNG is inlined as a base64 data URI. Nothing is
                        // written to disk, and each call encodes the image again.
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
                            img.Save(ms, ImageFormat.Png);
                            this.ImgStr = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
                        }
                    }
                    #endregion

                }
            }
        }

        #region ICharts 成员
        /// <summary>
        /// 获得图的宽度
        /// </summary>
        /// <returns></returns>
        public Int32 GetWidth() {
            // Total image width. Width 300 with LeftWidth 40, MiddleWidth 10 and RightWidth 100
            // gives 450.
            return this.Width + this.LeftWidth + this.MiddleWidth + this.RightWidth;
        }

        /// <summary>
        /// 获得图的高度
        /// </summary>
        /// <returns></returns>
        public Int32 GetHeight() {
            // Total image height. Heith 200 with TopHeith 30 and BottomHeith 40 gives 270.
            return this.Heith + this.TopHeith + this.BottomHeith;
        }
        #endregion
        #region ICharts 成员

        /// <summary>
        /// 动态创建图片 常规计量表
        /// </summary>
        /// <param name="page"></param>
        public String GetInnerHTML(System.Web.UI.Page page) {
            // Storing the page lets ShowView map Linepath through it when the control is not on a
            // page.
            this.ProPage = page;
            //创建视图
            this.ShowView();

            //将生成的图片输出来
            if (this.RealityHeight <= 0) this.RealityHeight = this.GetHeight();
            // Zero or negative real sizes fall back to the computed full image size, as in Render.
            if (this.RealityWidth <= 0) this.RealityWidth = this.GetWidth();
            // The same tag as Render builds, but without ClientOutString. ShowView runs on every
            // call here, whatever IsAotuUpdate is.
            return "<img width='" + this.RealityWidth + "px' height='"
                + this.RealityHeight + "px'" + this.AltData
                + "src='" + this.ImgStr + "' />";
        }

        #endregion
        /// <summary>
        /// Shared by every LineCharts instance in the application domain. Each entry is a
        /// configured instance whose properties OnInit copies into controls naming it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<String, LineCharts> templateLineCharts;

        /// <summary>
        /// Hidden from the designer property grid. The setter replaces the whole dictionary for all
        /// instances at once.
        /// </summary>
        [Browsable(false)]
        public static System.Collections.Generic.Dictionary<String, LineCharts> TemplateLineCharts {
            get {
                return LineCharts.templateLineCharts;
            }
            set {
                LineCharts.templateLineCharts = value;
            }
        }
    }
}
