/*
 * Draws a bar chart from the control's data into a PNG and emits it as an img tag, either saving
 * the image under a mapped folder or inlining it as a base64 data URI. The properties hold layout
 * and style options, and several of them fall back to a default or throw when read out of range
 * rather than when set. ShowView does all the drawing: it reads those properties, walks the data
 * as column groups of row bars, draws axes, grid, bars, value tips and a legend, then stores the
 * image reference in ImgStr. Render and GetInnerHTML call ShowView and write ImgStr out. OnInit
 * and GetTemplateBarCharts copy settings by reflection from a static, name-keyed template
 * dictionary that every instance shares.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace LorbeNo
{
    /// <summary>
    /// 描 述：条形图
    /// </summary>
    [DescriptionAttribute("该控件用于绘制 条形图.")]
    [ToolboxDataAttribute("<{0}:BarCharts Width = '300' Heith = '200' YGroupCount = '10' YMinValue = '0' YGroupValue = '10' YGroupLength = '10' XInitGap = '5' YInitGap = '5' XGroupLength = '10' XUnit = '' YUnit = '' ApartGroupCount = '1' runat = 'server' />")]
    [ToolboxBitmap(typeof(BarCharts), "Resources.barimg.bmp")] 
     public class BarCharts : ChartsBase, ICharts
     {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
         public BarCharts()
        {
            // Sets the drawing options the render path reads. The getters that throw on zero or
            // below (YGroupValue, YGroupCount, YGroupLength, XGroupLength) get positive values
            // here, so a freshly built chart can draw without extra setup.
            CutlineBorderColor = Color.Black;
            CutlineBorder = LineStyle.SolidLine;
            this.Width = 300;
            this.Heith = 200;
            this.ChartsBorderStyle = LineStyle.BoldLine;
            this.ChartsBorderColor = Color.Black;
            this.InfoTextFont = new Font("宋体", 10, FontStyle.Regular);
            this.InfoTextColor = Color.Black;
            this.XInitGap = 5;
            this.YInitGap = 5;
            this.YMinValue = 0;
            this.YGroupValue = 10;
            this.YGroupCount = 10;
            this.YGroupLength = 10;
            this.XGroupLength = 10;
            this.YLineStyle = LineStyle.DottedLine;
            this.XTextStyle = TextShowStyle.Level;
            this.XLineStyle = LineStyle.DottedLine;
            this.IsPointInfo = true;
            this.GroupStyle = GroupStyles.Column;
            this.ScaleLenght = 3;
            this.ApartCount = 0;
            this.ApartGroupCount = 1;
            this.BarBorderStyle = LineStyle.SolidLine;
            this.BarBorderColor = Color.Black;
            this.IsYText = true;
            this.IsXText = true;
            this.YTextSeparateCount = 1;
            this.XTextSeparateCount = 1;
            this.IsScale = true;
        }
        #endregion

        #region 字段变量
        /// <summary>
        /// y轴文字分割数
        /// </summary>
        private int yTextSeparateCount;
        /// <summary>
        /// x轴文字分割数
        /// </summary>
        private int xTextSeparateCount;
        /// <summary>
        /// 是否显示刻度
        /// </summary>
        private bool isScale;
        /// <summary>
        /// 是否显示x轴的文本
        /// </summary>
        private bool isXText;
        /// <summary>
        /// 是否显示y轴的文本
        /// </summary>
        private bool isYText;
        /// <summary>
        /// 图表区域宽度
        /// </summary>
        private int width;
        /// <summary>
        /// 图表区域高度
        /// </summary>
        private int heith;
        /// <summary>
        /// 提示信息字体(表格纵坐标刻度文字，表格横坐标刻度文字)
        /// </summary>
        private Font infoTextFont;
        /// <summary>
        /// 提示信息字体颜色(表格纵坐标刻度文字，表格横坐标刻度文字)
        /// </summary>
        private Color infoTextColor;
        /// <summary>
        /// 表格坐标横坐标单位
        /// </summary>
        private string xUnit;
        /// <summary>
        /// 表格坐标纵坐标单位
        /// </summary>
        private string yUnit;
        /// <summary>
        /// 表格横坐标初始位置
        /// </summary>
        private int xInitGap;
        /// <summary>
        /// 表格纵坐标初始位置
        /// </summary>
        private int yInitGap;
        /// <summary>
        /// 表格纵坐标最小值
        /// </summary>
        private double yMinValue;
        /// <summary>
        /// 表格纵坐标的分组值
        /// </summary>
        private double yGroupValue;
        /// <summary>
        /// 表格纵坐标的分组数
        /// </summary>
        private int yGroupCount;
        /// <summary>
        /// 表格纵坐标的分组长度
        /// </summary>
        private double yGroupLength;
        /// <summary>
        /// 表格横坐标的分组长度
        /// </summary>
        private double xGroupLength;
        /// <summary>
        /// 横坐标分组线条
        /// </summary>
        private LineStyle xLineStyle;
        /// <summary>
        /// 纵坐标分割线条
        /// </summary>
        private LineStyle yLineStyle;
        /// <summary>
        /// 横坐标文字的显示方式
        /// </summary>
        private TextShowStyle xTextStyle;
        /// <summary>
        /// 每个点信息是否显示
        /// </summary>
        private bool isPointInfo;
        /// <summary>
        /// 图表整体区域的样式
        /// </summary>
        private LineStyle chartsBorderStyle;
        /// <summary>
        /// 图表整体区域的颜色
        /// </summary>
        private Color chartsBorderColor;
        /// <summary>
        /// 分组样式
        /// </summary>
        private GroupStyles groupStyle;
        /// <summary>
        /// 刻线长度
        /// </summary>
        private int scaleLenght;
        /// <summary>
        /// 组间距
        /// </summary>
        private int apartCount;
        /// <summary>
        /// 分组距离
        /// </summary>
        private int apartGroupCount;
        /// <summary>
        /// 条形图边框样式
        /// </summary>
        private LineStyle barBorderStyle;
        /// <summary>
        /// 条形图边框颜色
        /// </summary>
        private Color barBorderColor;
        /// <summary>
        /// 边框样式
        /// </summary>
        private LineStyle cutlineBorder;

        private Color cutlineBorderColor;
        
        #endregion

        #region 中间数据属性
        /// <summary>
        /// 图片保存路径
        /// </summary>
        [Category("整体设计")]
        [Browsable(true)]
        [DescriptionAttribute("图表的路径,为空使用全局路径")]
        [DefaultValue(true)]
        public override string ChartsPath
        {
            // Setting a non-empty path also copies it into Barpath, which ShowView uses to choose
            // between saving a file and inlining a data URI. An empty value leaves Barpath
            // unchanged.
            get { return base.ChartsPath; }
            set
             {
                 base.ChartsPath = value;
                if(! string.IsNullOrEmpty(ChartsPath))
                    Barpath = ChartsPath;
             }
        }
        /// <summary>
        /// y轴文本分割
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DescriptionAttribute("y轴文字分割数,默认1")]
        [DefaultValue(1)]
        public int YTextSeparateCount
        {
            set { yTextSeparateCount = value <= 0 ? 1 : value; }
            get { return yTextSeparateCount; }
        }

        /// <summary>
        /// x轴文本分割
        /// </summary>
        [DefaultValue(1)]
        [DescriptionAttribute("x轴文字分割数,默认1")]
        [Browsable(true)]
        [Category("图表设计")]
        public int XTextSeparateCount
        {
            // Stored as at least 1 for the same reason as YTextSeparateCount: ShowView takes "group
            // % XTextSeparateCount".
            get { return xTextSeparateCount; }
            set { xTextSeparateCount = value <= 0 ? 1 : value; }
        }

        /// <summary>
        /// 是否显示刻度
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(true)]
        [DescriptionAttribute("是否显示刻度,默认显示")]
        public bool IsScale
        {
            get { return isScale; }
            set { isScale = value; }
        }

        /// <summary>
        /// 是否显示x轴的文本
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(true)]
        [DescriptionAttribute("是否显示x轴的刻度文字,默认显示")]
        public bool IsXText
        {
            get { return isXText; }
            set { isXText = value; }
        }
        /// <summary>
        /// 是否显示y轴的文本
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(true)]
        [DescriptionAttribute("是否显示x轴的刻度文字,默认显示")]
        public bool IsYText
        {
            get { return isYText; }
            set { isYText = value; }
        }
        /// <summary>
        /// 图表区域宽度
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(300)]
        [DescriptionAttribute("图表区域宽度\n默认300,最大10000,最小10")]
        public int Width
        {
            set { width = value; }
            // Out-of-range values are kept but read back as 300. For example, Width = 5 reads as
            // 300, and both ShowView and GetWidth use the value as read.
            get { return (width <= 10000 && width >= 10) ? width : 300; }
        }
        /// <summary>
        /// 图表区域高度
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(200)]
        [DescriptionAttribute("图表区域高度\n默认200,最大10000,最小10")]
        public int Heith
        {
            set { heith = value; }
            // Same rule as Width: a stored value outside 10..10000 reads back as 200.
            get { return (heith <= 10000 && heith >= 10) ? heith : 200; }
        }
        /// <summary>
        /// 提示信息字体(表格纵坐标刻度文字，表格横坐标刻度文字)
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "宋体,10pt")]
        [DescriptionAttribute("提示信息字体(横竖坐标刻度文字,单位字体)\n默认宋体")]
        public Font InfoTextFont
        {
            set { infoTextFont = value; }
            get { return infoTextFont; }
        }
        /// <summary>
        /// 提示信息字体颜色(表格纵坐标刻度文字，表格横坐标刻度文字)
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [DescriptionAttribute("提示信息字体颜色(横竖坐标刻度文字,单位字体)\n默认黑色")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color InfoTextColor
        {
            set { infoTextColor = value; }
            get { return infoTextColor; }
        }
        /// <summary>
        /// 表格坐标横坐标单位 
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DescriptionAttribute("x轴单位,为空则不显示")]
        public string XUnit
        {
            set {xUnit=value;}
            get { return DisposeString(xUnit); }
        }
        /// <summary>
        /// 表格坐标纵坐标单位
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DescriptionAttribute("y轴单位,为空则不显示")]
        public string YUnit
        {
            set {yUnit=value;}
            get { return DisposeString(yUnit); }
        }
        /// <summary>
        /// 表格横坐标初始位置
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(5)]
        [DescriptionAttribute("x轴初始宽度,默认为5,最小0,最大100")]
        public int XInitGap
        {
            set { xInitGap = value; }
            // Reads outside 0..100 fall back to 5. This is the pixel gap from the left axis to the
            // first cell.
            get { return (xInitGap <= 100 && xInitGap >= 0) ? xInitGap : 5; }
        }
        /// <summary>
        /// 表格纵坐标初始位置
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(5)]
        [DescriptionAttribute("y轴初始高度,默认为5,最小0,最大100")]
        public int YInitGap
        {
            set { yInitGap = value; }
            // Reads outside 0..100 fall back to 5. This gap lifts the first y gridline above the
            // bottom axis and is added to every bar's height.
            get { return (yInitGap <= 100 && yInitGap >= 0) ? yInitGap : 5; }
        }
        /// <summary>
        /// 表格纵坐标最小值
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(0.0)]
        [DescriptionAttribute("y轴最小初始值")]
        public double YMinValue
        {
            set { yMinValue = value; }
            get { return yMinValue; }
        }
        /// <summary>
        /// 表格纵坐标的分组值
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DescriptionAttribute("y轴每组分量,不能小于0")]
        public double YGroupValue
        {
            set { yGroupValue = value; }
            get
            {
                // The check runs on read, so a zero or negative value is accepted when set and
                // only fails once ShowView draws. It also keeps the bar height division from
                // dividing by zero.
                if (yGroupValue <= 0)
                    throw new InvalidOperationException("y轴分组信息不能小于0");
                return yGroupValue;
            }
        }
        /// <summary>
        /// 表格纵坐标的分组数
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DescriptionAttribute("y轴分组个数,不能小于0")]
        public int YGroupCount
        {
            set { yGroupCount = value; }
            get
            {
                // The number of y gridlines and labels drawn, for i from 0 to YGroupCount-1. The
                // same read-time check applies.
                if (yGroupCount <= 0)
                    throw new InvalidOperationException("分组个数不能小于0");
                return yGroupCount;
            }
        }
        /// <summary>
        /// 表格纵坐标的分组长度
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DescriptionAttribute("y轴分组长度,不能小于0")]
        public double YGroupLength
        {
            set { yGroupLength = value; }
            get
            {
                // Pixel spacing between y gridlines, which is also the scale factor in bar
                // heights.
                if (yGroupLength <= 0)
                    throw new InvalidOperationException("y轴分组长度不能小于0");
                return yGroupLength;
            }
        }
        /// <summary>
        /// 表格横坐标的分组长度
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DescriptionAttribute("x轴分组长度,不能小于0")]
        public double XGroupLength
        {
            set { xGroupLength = value; }
            get
            {
                // Width of one x cell in pixels. Each bar and each spacer takes one cell.
                if (xGroupLength <= 0)
                    throw new InvalidOperationException("x轴分组长度不能小于0");
                return xGroupLength;
            }
        }
        /// <summary>
        /// 横坐标线条样式
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(LineStyle),"DottedLine")]
        [DescriptionAttribute("x轴每组线条样式,默认是虚线")]
        public LineStyle XLineStyle
        {
            set { xLineStyle = value; }
            get { return xLineStyle; }
        }
        /// <summary>
        /// 纵坐标线条样式
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(LineStyle), "DottedLine")]
        [DescriptionAttribute("y轴每组线条样式,默认是虚线")]
        public LineStyle YLineStyle
        {
            set { yLineStyle = value; }
            get { return yLineStyle; }
        }
        /// <summary>
        /// 横坐标文字显示的样式
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(TextShowStyle),"Level")]
        [DescriptionAttribute("x轴文字显示样式,默认水平显示")]
        public TextShowStyle XTextStyle
        {
            set { xTextStyle = value; }
            get { return xTextStyle; }
        }
        /// <summary>
        /// 是否显示每个折点的信息
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(true)]
        [DescriptionAttribute("折线点的提示值,默认显示")]
        public bool IsPointInfo
        {
            set { isPointInfo = value; }
            get { return isPointInfo; }
        }
        /// <summary>
        ///图表区域的样式
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(LineStyle),"BoldLine")]
        [DescriptionAttribute("图表边界线样式\n默认粗线")]
        public LineStyle ChartsBorderStyle
        {
            set { chartsBorderStyle = value; }
            get { return chartsBorderStyle; }
        }
        /// <summary>
        /// 图表区域的颜色
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [DescriptionAttribute("图表边界线颜色\n默认黑色")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color ChartsBorderColor
        {
            set { chartsBorderColor = value; }
            get { return chartsBorderColor; }
        }
        /// <summary>
        /// 分组样式
        /// </summary>
        [Category("图表设计")]
        [DefaultValue(typeof(GroupStyles), "Column")]
        [DescriptionAttribute("分组样式(以什么分组)")]
        [Browsable(true)]
        public GroupStyles GroupStyle
        {
            set { groupStyle = value; }
            get { return groupStyle; }
        }
        /// <summary>
        /// 单个条形图据刻线长度
        /// </summary>
        [Category("图表设计")]
        [DefaultValue(3)]
        [DescriptionAttribute("单个条形图据刻线的距离,默认为3,最小为0,最大不能超过单元格大小")]
        [Browsable(true)]
        public int ScaleLenght
        {
            // There is no bounds check here. A value of half XGroupLength or more gives a bar
            // width of zero or less.
            get { return scaleLenght; }
            set { scaleLenght = value; }
        }
        /// <summary>
        /// 间距
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DescriptionAttribute("组内部条形图相隔单元个数,默认为0,最小为0,最大不超过5")]
        public int ApartCount
        {
            set { apartCount = value; }
            // Reads outside 0..5 fall back to 0. For example, 7 reads as 0, so there are no spacer
            // cells between bars.
            get { return (apartCount >= 0 && apartCount <= 5) ? apartCount : 0; }
        }
        /// <summary>
        /// 分组间距
        /// </summary>
        [Category("图表设计")]
        [DefaultValue(1)]
        [DescriptionAttribute("分组相隔单元个数,默认为1,最小为0,最大不超过5")]
        [Browsable(true)]
        public int ApartGroupCount
        {
            set { apartGroupCount = value; }
            // Reads outside 0..5 fall back to 1, so an out-of-range value still separates groups
            // by one cell.
            get { return (apartGroupCount >= 0 && apartGroupCount <= 5) ? apartGroupCount : 1; }
        }
        /// <summary>
        /// 条形图边框样式
        /// </summary>
        [Category("图表设计")]
        [DefaultValue(typeof(LineStyle),"SolidLine")]
        [DescriptionAttribute("条形图的边框样式\n默认细边框")]
        [Browsable(true)]
        public LineStyle BarBorderStyle
        {
            set { barBorderStyle = value; }
            get { return barBorderStyle; }
        }
        /// <summary>
        /// 条形图边框颜色
        /// </summary>
        [Category("图表设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [DescriptionAttribute("条形图的边框颜色\n默认黑色")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color BarBorderColor
        {
            set { barBorderColor = value; }
            get { return barBorderColor; }
        }

        /// <summary>
        /// 示例图边框样式
        /// </summary>
        [Category("示例图设计")]
        [Browsable(true)]
        [DefaultValue(typeof(LineStyle),"SolidLine")]
        [DescriptionAttribute("示例图边框样式(只针对饼形图和条形图)\n默认细边框")]
        public LineStyle CutlineBorder
        {
            set { cutlineBorder = value; }
            get { return cutlineBorder; }
        }
        /// <summary>
        /// 示例图边框颜色
        /// </summary>
        [Category("示例图设计")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [DescriptionAttribute("示例图边框颜色(只针对饼形图和条形图)\n默认黑色")]
        [TypeConverter(typeof(WebColorConverter))]
        public Color CutlineBorderColor
        {
            set { cutlineBorderColor = value; }
            get { return cutlineBorderColor; }
        }
        #endregion

        #region 事件操作
       protected override void OnInit(EventArgs e)
       {
           // When TemplateName names a stored template, every readable and writable property is
           // copied from it before base initialisation. Values set in markup are therefore
           // overwritten by the template's.
           if (!string.IsNullOrEmpty(TemplateName) && TemplateBarCharts.ContainsKey(TemplateName))
           {
               var t1 = GetType();
               var b2 = TemplateBarCharts[TemplateName];
               var t2 = b2.GetType();
               PropertyInfo[] Properties = t1.GetProperties();
               for (int i = 0; i < Properties.Length; ++i)
               {
                   PropertyInfo Property = Properties[i];
                   // DataSource, EnableTheming, SkinID and ID keep this control's own values.
                   if ((Property.CanWrite) && (Property.CanRead)
                       && (Property.Name != "DataSource")
                       && (Property.Name != "EnableTheming")
                       && (Property.Name != "SkinID")
                       && (Property.Name != "ID"))
                   {
                       // Each value is read through the template's runtime type, with the property
                       // looked up by name.
                       var value = t2.GetProperty(Property.Name).GetValue(b2, null);
                       Property.SetValue(this, value, null);
                   }
               }
           }
           base.OnInit(e);
       }
       /// <summary>
       /// 渲染
       /// </summary>
       /// <param name="writer"></param>
       protected override void Render(HtmlTextWriter writer)
       {
           // The base output is written first, followed by the img tag.
           base.Render(writer);
           //是否自动更新
           if (IsAotuUpdate)
               ShowView();
           // Without IsAotuUpdate, ShowView is not called here, and ImgStr is written as left by
           // an earlier call. The display size defaults to the full image size when RealityHeight
           // or RealityWidth is zero or below.
           if (RealityHeight <= 0)
               RealityHeight = GetHeight();
           if (RealityWidth <= 0)
               RealityWidth = GetWidth();
           // AltData and ClientOutString are inserted into the tag as given, and both sizes are
           // written in px.
           writer.Write("<img width='" + RealityWidth + "px' height='" + RealityHeight + "px'" + AltData + "src='" + ImgStr + "' " + ClientOutString + " />");
       }
       #endregion

        #region 外部方法
        /// <summary>
        /// 核心方法
        /// </summary>
        public void ShowView()
        {
            //数据可用
            if (Chartslists.Values != null && Chartslists.Values.Count > 0)
            {
                //图片生成
                if (!IsUpdate && !string.IsNullOrEmpty(Barpath))
                {
                    // When a save folder is set and IsUpdate is false, the image is cached on
                    // disk. The name is worked out and ImgStr pointed at it before any drawing, so
                    // if the file already exists the method returns without redrawing. ProPage,
                    // set by GetInnerHTML, is preferred over Page for mapping the virtual folder.
                    string path = "";
                    if (ProPage != null)
                        path = ProPage.Server.MapPath(Barpath);
                    else
                        path = Page.Server.MapPath(Barpath);
                    // A missing folder is reported as FileNotFoundException, and the folder is
                    // never created.
                    if (!Directory.Exists(path))
                    {
                        throw new FileNotFoundException("未能找到路径:\"" + path + "\"");
                    }
                    // The name is Title_ID_BarCharts.png, or ID_BarCharts.png when Title is empty
                    // or whitespace. For example, Title "Sales" and ID "c1" give
                    // Sales_c1_BarCharts.png. Controls sharing both Title and ID map to the same
                    // file.
                    string fileName =
                        ((!string.IsNullOrEmpty(Title) && Title != string.Empty && Title.Trim() != "")
                        ? (Title + "_" + ID) : ID) + "_BarCharts.png";
                    ImgStr = Barpath + fileName;
                    if (File.Exists(path + fileName))
                        return;
                }
                // The bitmap covers the plot plus all margins. The plot itself is Width by Heith,
                // starting at (LeftWidth, TopHeith).
                int width = GetWidth(), heith = GetHeight();
                Bitmap bmp = new Bitmap(width, heith);
                using (bmp)
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    //设置锯齿
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    //背景颜色
                    g.Clear(BackGroundColor);
                    //外框
                    var borderpen = new Pen(BorderColor);
                    // GetPenStyle's result decides whether a line is drawn at all. The same
                    // pattern gates the axis, grid, bar and legend borders below.
                    bool isBorder = GetPenStyle(borderpen, BorderStyle);
                    if (isBorder) g.DrawRectangle(borderpen, 0, 0, width - 1, heith - 1);
                    //标题
                    DrawTitle(g, width);
                    //表格
                    //表格区域
                    Rectangle rName = new Rectangle(LeftWidth, TopHeith, Width, Heith);
                    //表格的纵横坐标
                    PointF pointHorVer = new PointF(LeftWidth, TopHeith + Heith), pointVerV = new PointF(LeftWidth, TopHeith),
                        pointVerH = new PointF(LeftWidth + Width, TopHeith + Heith);
                    //表格的边框
                    using (Pen p = new Pen(ChartsBorderColor))
                    {
                        // Only the left and bottom axes are drawn. pointVerV is the plot's
                        // top-left corner, pointHorVer the origin at bottom-left, and pointVerH
                        // the bottom-right corner.
                        bool result = GetPenStyle(p, ChartsBorderStyle);
                        if (result)
                        {
                            g.DrawLine(p, pointVerV, pointHorVer);
                            g.DrawLine(p, pointHorVer, pointVerH);
                        }
                    }
                    //根据分组样式(行分组,列分租)
                    //控制器只包含列分组,行分组 转化为列分组
                    ChartsDataLists d1;
                    if (GroupStyle == GroupStyles.Row)
                    {
                        d1 = ConvertChartsDataListColumnsAndRows(Chartslists);
                    }
                    else
                    {
                        // From here on only d1 is read; Chartslists itself is used only for the
                        // data check and the conversion.
                        d1 = Chartslists;
                    }
                    SolidBrush brushText = new SolidBrush(InfoTextColor);
                    Pen pen = new Pen(Color.Black);
                    // pen is shared: it is styled for the horizontal grid here and restyled for
                    // the vertical grid at the x-axis step. result1 is reused the same way.
                    bool result1 = GetPenStyle(pen, YLineStyle); //虚线
                    // The font size is used directly as a pixel offset when placing labels.
                    float fonthei = InfoTextFont.Size;
                    //文本对齐
                    StringFormat format = new StringFormat();
                    //水平：近、远、居中
                    format.Alignment = StringAlignment.Far;
                    //垂直：近、远、居中
                    format.LineAlignment = StringAlignment.Center;
                    //纵坐标的刻度
                    for (int i = 0; i < YGroupCount; ++i)
                    {
                        //画刻度线
                        if (result1)
                        {
                            g.DrawLine(pen, pointHorVer.X, pointHorVer.Y - YInitGap - (float)YGroupLength * i,
                                pointVerH.X, pointVerH.Y - YInitGap - (float)YGroupLength * i);
                        }
                        if (IsScale)
                        {
                            // The tick runs 5 px inward from the left axis.
                            g.DrawLine(Pens.Black, pointHorVer.X, pointHorVer.Y - YInitGap - (float)YGroupLength * i,
                              pointHorVer.X + 5, pointHorVer.Y - YInitGap - (float)YGroupLength * i);
                        }

                        //刻度值
                        if (IsYText && (i) % YTextSeparateCount == 0)
                        {
                            // Label i shows YMinValue + i*YGroupValue, right-aligned just left of
                            // the axis and centred on its gridline. For example, YMinValue 0 and
                            // YGroupValue 10 give 0, 10, 20 and so on.
                            g.DrawString((YMinValue + i * YGroupValue).ToString(),
                               InfoTextFont, brushText,
                               pointHorVer.X - fonthei / 2, pointVerH.Y - YInitGap - (float)YGroupLength * i, format);
                        }
                    }
                    // group counts groups (columns) and cong counts bars within the current group.
                    // xtick is the running x pixel. xLineWidth adds up the bar cells of the
                    // current group so the group label can be centred.
                    int group = 0, cong = 0, xtick = 0, cutlineinterval = 0, xLineWidth = 0;
                    //横坐标的刻度
                    xtick = (int)pointHorVer.X + XInitGap;
                    Color color = new Color();
                    // Restyles the shared pen for vertical gridlines, and result1 now tells
                    // whether those are drawn.
                    result1 = GetPenStyle(pen, XLineStyle);
                    // The vertical line at the start of the first cell is drawn only when there is
                    // a gap between it and the axis.
                    if (result1 && XInitGap > 0)
                        g.DrawLine(pen, xtick, pointHorVer.Y, xtick, pointVerV.Y);
                    //刻度值
                    if (IsScale)
                    {
                        g.DrawLine(Pens.Black, xtick, pointHorVer.Y, xtick, pointHorVer.Y - 5);
                    }
                    //条形图的边框颜色
                    Pen borderbarPen = new Pen(Color.Black);
                    // This pen is reused after the bars for the legend's outer frame, restyled
                    // with CutlineOutBorder.
                    bool isBarBorder = GetPenStyle(borderbarPen, BarBorderStyle);
                    borderbarPen.Color = BarBorderColor;
                    Rectangle rt1 = new Rectangle();
                    // The right-aligned format used for y labels is replaced with a centred one
                    // for the x group labels.
                    format.Dispose();
                    format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    int cutlineleft = 0, cutlinetop = 0;
                    int cutlineWidth = 0, cutlineHeight = 0;
                    Pen cutlineBorderPen = new Pen(Color.Black);
                    bool isCutlineBorder = this.GetPenStyle(cutlineBorderPen, this.cutlineBorder);
                    cutlineBorderPen.Color = CutlineBorderColor;
                    foreach (ChartsColumn c in d1.Columns)
                    {
                        // ApartGroupCount empty cells separate groups. The first group gets none,
                        // so it starts right after XInitGap.
                        for (int i = 0; i < ApartGroupCount; ++i)
                        {
                            if (group != 0)
                            {
                                xtick += (int)XGroupLength;
                                if (result1)
                                    g.DrawLine(pen, xtick, pointHorVer.Y, xtick, pointVerV.Y);
                                if (IsScale)
                                {
                                    g.DrawLine(Pens.Black, xtick, pointHorVer.Y, xtick, pointHorVer.Y - 5);
                                }
                            }
                        }
                        // Each row becomes one bar in this group, in row order, with one cell per
                        // bar.
                        foreach (ChartsRow r in d1.Rows)
                        {
                            // ApartCount empty cells go between the bars of a group. cong is 0 for
                            // the first bar, so no spacer precedes it. For example, ApartCount 1
                            // with three rows uses five cells.
                            for (int i = 0; i < ApartCount; ++i)
                            {
                                if (cong != 0)
                                {
                                    xtick += (int)XGroupLength;
                                    if (result1)
                                        g.DrawLine(pen, xtick, pointHorVer.Y, xtick, pointVerV.Y);
                                    if (isScale)
                                    {
                                        g.DrawLine(Pens.Black, xtick, pointHorVer.Y, xtick, pointHorVer.Y - 5);
                                    }
                                }
                            }
                            // Bars are measured from YMinValue, so a value equal to YMinValue
                            // gives a bar only YInitGap tall. The value tip adds YMinValue back
                            // to show the raw value.
                            double value = d1[c, r] - yMinValue;

                            // xtick now marks the right edge of this bar's cell. xLineWidth counts
                            // only bar cells, not spacers, for centring the group label.
                            xtick += (int)XGroupLength;
                            xLineWidth += (int)XGroupLength;
                            //横坐标分割线
                            if (result1)
                                g.DrawLine(pen, xtick, pointHorVer.Y, xtick, pointVerV.Y);
                            // This tick at the cell's right edge is drawn whether or not IsScale
                            // is set.
                            g.DrawLine(Pens.Black, xtick, pointHorVer.Y, xtick, pointHorVer.Y - 5);
                            //条形图长度
                            int llen = (int)(TopHeith + Heith - YGroupLength * value / (YGroupValue / YGroupLength) / YGroupLength - YInitGap), lhei = (int)(YGroupLength * value / (YGroupValue / YGroupLength) / YGroupLength + YInitGap);
                            // The colour is picked by the bar's index within its group, so a row
                            // has the same colour in every group and matches its legend swatch.
                            color = Color.FromArgb(Colors[cong][0], Colors[cong][1], Colors[cong][2]);
                            brushText.Color = color;
                            // The bar is inset scaleLenght on each side of its cell. XGroupLength
                            // 10 and an inset of 3 give a 4 px bar starting 3 px into the cell.
                            rt1 = new Rectangle(xtick - (int)XGroupLength + scaleLenght, llen, (int)XGroupLength - 2 * scaleLenght, lhei);
                            g.FillRectangle(brushText, rt1);
                            if (isBarBorder)
                            {
                                g.DrawRectangle(borderbarPen, rt1);
                            }
                            //每个条的提示信息
                            //条形图的提示信息
                            if (IsPointInfo)
                            {
                                // The value tip is aligned bottom-right at the bar's top, half a
                                // cell right of the bar's left edge. It shows the raw value
                                // rounded to two decimals.
                                StringFormat infoFormat = new StringFormat();
                                infoFormat.LineAlignment = StringAlignment.Far;
                                infoFormat.Alignment = StringAlignment.Far;
                                using (SolidBrush infoBrush = new SolidBrush(InfoTextColor))
                                    g.DrawString(Math.Round(value + yMinValue, 2).ToString(), InfoTextFont, infoBrush,
                                        (float)(rt1.X + XGroupLength / 2d), rt1.Y, infoFormat);
                                infoFormat.Dispose();
                            }
                            //绘画示例图
                            if (group == 0)
                            {
                                // The legend is built only while drawing the first group, with one
                                // entry per row, so it lists rows rather than columns.
                                bool PainCut = true;
                                // CutlineValign is set to Right here, so entries are laid out in a
                                // column to the right of the plot, past MiddleWidth.
                                CutlineValign = LabelValign.Right;
                                if (IsCutlineShow)
                                {
                                    if (CutlineValign == LabelValign.Right)
                                    {
                                        PainCut = true;
                                        cutlineleft = LeftWidth + Width + MiddleWidth + CutlineLeft;
                                        cutlinetop = TopHeith + CutlineTop;
                                    }
                                    else
                                    {
                                        PainCut = false;
                                        cutlineleft = CutlineLeft;
                                        cutlinetop = TopHeith + Heith + CutlineTop;
                                    }
                                }
                                if (IsCutlineShow)
                                {
                                    if (PainCut)
                                    {
                                        // Entries stack downward, each CutlineHeight + CutlineGap
                                        // below the last. brushText still holds this bar's colour,
                                        // so the swatch matches the bar.
                                        int top = cong * (CutlineHeight + this.CutlineGap) + cutlinetop;
                                        string text = d1.Rows[cong].Title;
                                        rt1 = new Rectangle(cutlineleft, top, this.CutlineWidth, this.CutlineHeight);
                                        g.FillRectangle(brushText, rt1);
                                        if (isCutlineBorder)
                                        {
                                            g.DrawRectangle(cutlineBorderPen, rt1);
                                        }
                                        cutlineWidth = this.CutlineWidth;
                                        // cutlineHeight grows to cover the entries drawn so far
                                        // plus 15 px of padding. cutlineWidth is recomputed from
                                        // this entry's text and widened by 25 when the text needs
                                        // more room than the swatch.
                                        cutlineHeight = top - cutlinetop + this.CutlineHeight + 15;
                                        int width1 = GetCharacterWidth(text, CutlineInfoTextFont.Size) + CutlineRight + CutlineWidth;
                                        if (width1 > cutlineWidth)
                                            cutlineWidth = width1+25;
                                        // brushText is switched to the legend text colour here.
                                        // The next bar sets it back to its own colour before
                                        // filling.
                                        brushText.Color = CutlineInfoTextColor;
                                        g.DrawString(text, this.CutlineInfoTextFont, brushText, cutlineleft + CutlineRight + this.CutlineWidth, top);
                                    }
                                    else
                                    {
                                        // This layout places entries side by side. cutlineinterval
                                        // advances by the text width, the swatch width and three
                                        // CutlineRight gaps.
                                        int notebegin = cutlineinterval + cutlineleft;
                                        rt1 = new Rectangle(cutlineleft + cutlineinterval, cutlinetop, this.CutlineWidth, this.CutlineHeight);
                                        g.FillRectangle(brushText, rt1);
                                        if (isCutlineBorder)
                                        {
                                            g.DrawRectangle(cutlineBorderPen, rt1);
                                        }
                                        brushText.Color = CutlineInfoTextColor;
                                        string text = d1.Rows[cong].Title;
                                        g.DrawString(text, this.CutlineInfoTextFont, brushText, notebegin + CutlineRight + this.CutlineWidth, cutlinetop);
                                        cutlineinterval += GetCharacterWidth(text, CutlineInfoTextFont.Size) + CutlineWidth + this.CutlineRight * 3;
                                        cutlineWidth = cutlineinterval + 15;
                                        cutlineHeight = (CutlineHeight + 15);
                                    }
                                }
                            }

                            cong++;
                        }
                        // Restores the info colour after the bars changed brushText, so the group
                        // label is drawn in InfoTextColor.
                        brushText.Color = InfoTextColor;
                        //横坐标刻度的信息
                        string xgroup = d1.Columns[group].Title;
                        // Centres the label on the group's bar cells. Three bars of 10 px give
                        // xLineWidth 30, so x is 15 px left of the last bar's right edge.
                        int x = xtick - xLineWidth / 2;
                        // XTextStyle does not change inside the loop, so every group label uses
                        // the same format.
                        if (XTextStyle == TextShowStyle.Vertical)
                        {
                            format.Alignment = StringAlignment.Near;
                            format.LineAlignment = StringAlignment.Center;
                            format.FormatFlags = StringFormatFlags.DirectionVertical;
                        }
                        if (IsXText && (group) % XTextSeparateCount == 0)
                        {
                            g.DrawString(xgroup, InfoTextFont, brushText, x, pointHorVer.Y + (int)(InfoTextFont.Size / 2), format);
                        }
                        group++;
                        // The per-group counters are reset so the next group's spacing and
                        // centring start fresh, while group keeps counting.
                        xLineWidth = 0;
                        cong = 0;
                    }
                    if (IsCutlineShow)
                    {
                        // The frame is offset 10 px left and 8 px up from the legend start, sized
                        // from the width and height tracked while the entries were drawn.
                        Rectangle outlinerect = new Rectangle(cutlineleft - 10, cutlinetop - 8, cutlineWidth, cutlineHeight);
                        if (this.GetPenStyle(borderbarPen, this.CutlineOutBorder))
                        {
                            borderbarPen.Color = this.CutlineBorderOutColor;
                            g.DrawRectangle(borderbarPen, outlinerect);
                        }
                    }

                    //横坐标的单位
                    if (XUnit != string.Empty && !string.IsNullOrEmpty(XUnit) && XUnit.Trim() != "")
                    {
                        format.Dispose();
                        format = new StringFormat();
                        // The x unit sits under the right end of the bottom axis, right-aligned
                        // and half a font size below it.
                        pointVerH.Y = pointVerH.Y + fonthei / 2;
                        format.LineAlignment = StringAlignment.Near;
                        format.Alignment = StringAlignment.Far;
                        using (SolidBrush unitBrush = new SolidBrush(InfoTextColor))
                            g.DrawString(XUnit, InfoTextFont, unitBrush, pointVerH, format);
                    }
                    //纵坐标的单位
                    if (YUnit != string.Empty && !string.IsNullOrEmpty(YUnit) && YUnit.Trim() != "")
                    {
                        format.Dispose();
                        format = new StringFormat();
                        // The y unit sits at the top of the left axis, right-aligned so that it
                        // ends half a font size to the left of it.
                        pointVerV.X = pointVerV.X - fonthei / 2;
                        format.LineAlignment = StringAlignment.Near;
                        format.Alignment = StringAlignment.Far;
                        using (SolidBrush unitBrush = new SolidBrush(InfoTextColor))
                            g.DrawString(YUnit, InfoTextFont, unitBrush, pointVerV, format);
                    }
                    // The bitmap and Graphics are released by the using blocks, but these objects
                    // were created outside them and are freed here by hand.
                    borderpen.Dispose(); brushText.Dispose(); pen.Dispose(); borderbarPen.Dispose(); cutlineBorderPen.Dispose(); format.Dispose();
                    //保存
                    if (!string.IsNullOrEmpty(Barpath))
                    {
                        string path = "";
                        if (ProPage != null)
                            path = ProPage.Server.MapPath(Barpath);
                        else
                            path = Page.Server.MapPath(Barpath);
                        if (!Directory.Exists(path))
                        {
                            throw new FileNotFoundException("未能找到路径:\"" + path + "\"");
                        }
                        // Built the same way as in the cache check above, so the saved file is the
                        // one that check finds next time. Change both together.
                        string fileName =
                             ((!string.IsNullOrEmpty(Title) && Title != string.Empty && Title.Trim() != "")
                             ? (Title + "_" + ID) : ID) + "_BarCharts.png";
                        bmp.Save(path + fileName, System.Drawing.Imaging.ImageFormat.Png);
                        // ImgStr holds the virtual path, so the img tag loads the saved file.
                        ImgStr = Barpath + fileName;
                    }
                    else
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            // Without a save folder, the PNG is embedded as a data URI. Nothing is
                            // written to disk, and the cache check does not apply.
                            ImgStr = "data:image/png;base64," + System.Convert.ToBase64String(ms.ToArray());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取当前模型宽度
        /// </summary>
        /// <returns></returns>
        public int GetWidth()
        {
            // Full image width: the plot Width plus the left, middle and right margins. With Width
            // 300 and margins 50, 20 and 80, this is 450.
            return Width + LeftWidth + MiddleWidth + RightWidth;
        }
        /// <summary>
        /// 获取当前模型高度
        /// </summary>
        /// <returns></returns>
        public int GetHeight()
        {
            // Full image height: the plot Heith plus the top and bottom margins.
            return Heith + TopHeith + BottomHeith;
        }
        /// <summary>
        /// 获取inner html元素
        /// </summary>
        /// <returns></returns>
        public string GetInnerHTML(System.Web.UI.Page page)
        {
            // Setting ProPage lets ShowView map the save folder through this page instead of the
            // control's own Page. ShowView runs here regardless of IsAotuUpdate.
            ProPage = page;
            ShowView();
            if (RealityHeight <= 0)
                RealityHeight = GetHeight();
            if (RealityWidth <= 0)
                RealityWidth = GetWidth();
            // Builds the same tag as Render, but without ClientOutString.
            return "<img width='" + RealityWidth + "px' height='" + RealityHeight + "px'" + AltData + "src='" + ImgStr + "' />";
        }
        #endregion

        #region 静态模板
        /// <summary>
        /// 静态模型数据
        /// </summary>
        private static Dictionary<string, BarCharts> templateBarCharts = new Dictionary<string, BarCharts>();
        /// <summary>
        /// 获取模板控件配置
        /// </summary>
        [Browsable(false)]
        public static Dictionary<string, BarCharts> TemplateBarCharts
        {
            // The dictionary is static, so templates are shared by every BarCharts instance in the
            // application domain.
            get { return templateBarCharts; }
            set { templateBarCharts = value; }
        }
        /// <summary>
        /// 根据模板名称获取存储在内存中的模板控件配置(控件的name唯一性)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static BarCharts GetTemplateBarCharts(string s)
        {
            // Always returns a new control: a default one when the name is unknown, otherwise a
            // copy of the template's readable properties that this type can write.
            BarCharts back = new BarCharts();
            Type t0 = back.GetType();
            if (templateBarCharts.ContainsKey(s))
            {
                var x = templateBarCharts[s];
                Type t1 = x.GetType();
                PropertyInfo[] pits1 = t1.GetProperties();
                foreach (PropertyInfo pit in pits1)
                {
                    // No property names are skipped here, unlike in OnInit, so ID is copied as
                    // well.
                    if (pit.CanRead && t0.GetProperty(pit.Name).CanWrite)
                    {
                        var val = pit.GetValue(x, null);
                        t0.GetProperty(pit.Name).SetValue(back, val, null);
                    }
                }
            }
            return back;
        } 
        #endregion
    }
}
