/*
 * Holds the layout, title, cutline and data settings of a chart control built on the Web Forms
 * Control class, without drawing any chart itself. A static constructor builds a shared 16-color
 * palette and reads output folders from web.config connection strings, and the first instance
 * created during an HTTP request may then replace both from an XML file. Each size getter falls
 * back to a fixed default when its stored value is out of range. Reading Chartslists reruns
 * SetData, which turns JsDataSource or DataSource into a ChartsDataLists, while the helper methods
 * draw the title lines, style pens and build label text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Data;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Configuration;
namespace LorbeNo
{
    /// <summary> 
    /// 该控件是以下控件的基类,没有绘图功能.
    /// </summary>
    [ToolboxData("")]
    [ToolboxBitmap(typeof(ChartsBase), "Resources.baseimg.bmp")]
    [Description("该控件是以下控件的基类,没有绘图功能.")]
    public class ChartsBase : Control 
    {
        /// <summary>
        /// 设置字体与要写的字数一样的矩形
        /// </summary>
        private const double STRINGWIDTH = 1.38;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChartsBase()
        {
            // The XML palette and paths are read once per AppDomain: the first instance built
            // inside a request clears the flag set by the static constructor. The check-and-clear
            // holds the palette's lock, so an instance built at once on another thread waits for
            // the whole palette.
            lock ( colors )
            if ( isstatic && System.Web.HttpContext.Current != null )
            {
                // The flag is cleared before the file is opened. If MapPath or Load throws, it
                // stays false and no later instance tries the file again, so the palette and paths
                // stay as the static constructor left them.
                isstatic = false;

                #region 配置文件(web.config)自动配置路径
                // Default path is a site-root file; a "LorbeNoConfig" connection string
                // replaces it only when lockItem is true and the string is not empty.
                string xmlpath = "/LorbeNoConfig.xml";
                ConnectionStringSettings css = System.Configuration.ConfigurationManager.ConnectionStrings["LorbeNoConfig"];
                if ( css != null && css.LockItem && !string.IsNullOrEmpty(css.ConnectionString) )
                    xmlpath = css.ConnectionString;
                // A new Page is built only to reach Server.MapPath, so this needs a live
                // HttpContext; an instance built outside a request leaves the file to a later one.
                Page p = new Page();
                // MapPath resolves the virtual path against the application, so a value taken from
                // the connection string is resolved the same way, for example
                // "/ChartsSource/LorbeNoConfig.xml".
                xmlpath = p.Server.MapPath(xmlpath);
                // A missing file is not an error: nothing is read, and the palette and paths from
                // the static constructor remain.
                if ( File.Exists(xmlpath) )
                {
                    System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities referenced
                    // by the file.
                    xd.XmlResolver = null;
                    xd.Load(xmlpath);
                    System.Xml.XmlElement xel = xd.DocumentElement;
                    // Only the root's direct children are examined, and the root's own name is
                    // never checked. Children other than FilePath and ColorLists are ignored.
                    foreach ( System.Xml.XmlNode xd1 in xel.ChildNodes )
                    {
                        // Element names are matched exactly and case-sensitively.
                        if ( xd1.Name == "FilePath" )
                        {
                            foreach ( System.Xml.XmlNode xd2 in xd1.ChildNodes )
                            {
                                // An entry counts only when it has both attributes, Path is
                                // non-empty and Lock is exactly "true". This runs after the static
                                // constructor, so a counted entry here replaces the web.config
                                // value, and a later element with the same name replaces an
                                // earlier one.
                                if ( xd2.Attributes["Lock"] != null && xd2.Attributes["Path"] != null && xd2.Attributes["Path"].Value != "" && xd2.Attributes["Lock"].Value == "true" )
                                {
                                    // Elements other than PiePath, BarPath and LinePath are
                                    // skipped. The paths are stored as given in static fields, so
                                    // they apply to every instance.
                                    switch ( xd2.Name )
                                    {
                                        case "PiePath":
                                            picpath = xd2.Attributes["Path"].Value;
                                            break;
                                        case "BarPath":
                                            barpath = xd2.Attributes["Path"].Value;
                                            break;
                                        case "LinePath":
                                            linepath = xd2.Attributes["Path"].Value;
                                            break;
                                    }
                                }
                            }
                        }
                        else if ( xd1.Name == "ColorLists" )
                        {
                            // true_init makes the first usable Color element clear the built-in
                            // palette, so a ColorLists with no usable entry keeps the defaults.
                            // The flag resets for each ColorLists element, so a second such
                            // element with usable entries discards the colors the first one added.
                            bool true_init = true;
                            foreach ( System.Xml.XmlNode xd2 in xd1.ChildNodes )
                            {
                                // An element needs an IsRgb attribute. Values other than "true"
                                // and "false" select neither branch below and add nothing.
                                if ( xd2.Name == "Color" && xd2.Attributes["IsRgb"] != null )
                                {
                                    if ( xd2.Attributes["IsRgb"].Value == "true" && xd2.Attributes["RGB"] != null )
                                    {
                                        // The clear happens before the length check below. An
                                        // IsRgb="true" entry whose RGB is too short therefore
                                        // still empties the palette while adding no color.
                                        if ( true_init )
                                        {
                                            true_init = false;
                                            colors.Clear();
                                        }
                                        string rgb = xd2.Attributes["RGB"].Value;
                                        // RGB is read as "#rrggbb": the first character is skipped
                                        // whatever it is, and anything past seven characters is
                                        // ignored. Example: "#ff00ff" gives 255, 0, 255.
                                        if ( rgb.Length >= 7 )
                                        {
                                            int r = ConvertScale(rgb.Substring(1, 2));
                                            int g = ConvertScale(rgb.Substring(3, 2));
                                            int b = ConvertScale(rgb.Substring(5, 2));
                                            // ConvertScale of two characters is between 0 and 255,
                                            // so the byte casts keep the value.
                                            colors.Add(new byte[] { (byte)r, (byte)g, (byte)b });
                                        }
                                    }
                                    // This is a separate if rather than an else, but IsRgb cannot
                                    // equal both strings, so each element adds at most one color.
                                    if ( xd2.Attributes["IsRgb"].Value == "false" && xd2.Attributes["Red"] != null && xd2.Attributes["Green"] != null && xd2.Attributes["Blue"] != null )
                                    {
                                        if ( true_init )
                                        {
                                            true_init = false;
                                            colors.Clear();
                                        }
                                        string red = xd2.Attributes["Red"].Value;
                                        string green = xd2.Attributes["Green"].Value;
                                        string blue = xd2.Attributes["Blue"].Value;
                                        byte byte_red = 0, byte_green = 0, byte_blue = 0;
                                        // byte.TryParse writes 0 when it fails, so a value such as
                                        // "300" or "x" becomes channel 0 rather than an error.
                                        // Example: Red="51" Green="102" Blue="204" adds {51, 102,
                                        // 204}.
                                        byte.TryParse(red, out byte_red);
                                        byte.TryParse(green, out byte_green);
                                        byte.TryParse(blue, out byte_blue);
                                        colors.Add(new byte[] { byte_red, byte_green, byte_blue });
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            // These per-instance defaults are set for every instance, whether or not the XML block
            // above ran. Properties set in page markup are applied after the constructor and
            // replace them.
            TopHeith = 50;
            LeftWidth = 50;
            RightWidth = 200;
            BottomHeith = 20;
            MiddleWidth = 20;
            BackGroundColor = Color.White;
            Separator = ' ';
            IsAltData = true;
            // This goes through the AltData setter, which stores an empty string unchanged. The
            // getter later substitutes Title for it when IsAltData is true.
            AltData = "";
            IsAotuUpdate = true;
            IsUpdate = true;
            // SolidLine is one of the LineStyle values that GetPenStyle turns into a pen of width
            // 1.
            BorderStyle = LineStyle.SolidLine;
            BorderColor = Color.Black;
            IsAppendInfo = true;
            IsTitle = true;
            TemplateName = "";
            // The title defaults to centered and the extra-info line to right-aligned, both placed
            // against the width passed to DrawTitle.
            TitleValign = TextValign.Center;
            AppendInfoValign = TextValign.Right;
            TitleColor = Color.Black;
            AppendInfoColor = Color.Black;
            // Font sizes here are in points, the unit this Font constructor uses.
            TitleFont = new Font("宋体", 12, FontStyle.Regular);
            AppendInfoFont = new Font("宋体", 10, FontStyle.Regular);
            TitleTop = 10;
            AppendInfoTop = 30;
            TitleLeft = 20;
            AppendInfoLeft = 20;
            TitleRight = 20;
            AppendInfoRight = 20;
            // Cutline defaults: each sample is 30 wide and 10 high, offset 5 from the top and
            // left, with 2 between samples and 5 between a sample and its text.
            CutlineHeight = 10;
            CutlineWidth = 30;
            CutlineTop = 5;
            CutlineLeft = 5;
            CutlineGap = 2;
            CutlineRight = 5;
            CutlineInfoTextColor = Color.Black;
            CutlineInfoTextFont = new Font("宋体", 9, FontStyle.Regular);
            CutlineValign = LabelValign.Right;
            IsCutlineShow = true;
            CutlineBorderOutColor = Color.Black;
            CutlineOutBorder = LineStyle.SolidLine;
            // Starts with an empty list, so Chartslists returns a list even when SetData
            // recognizes no source.
            chartslists = new ChartsDataLists();
        }
        /// <summary>
        /// Runs once per AppDomain, before the first instance is created or any static member is
        /// used, and needs no HttpContext. Only the web.config paths are read here; the XML file
        /// waits for the first instance built inside a request.
        /// </summary>
        static ChartsBase()
        {
            isstatic = true;
            colors = new List<byte[]>();

            // Builds a 3×3×3 grid in which each channel is i*136 capped at 255, so the channel
            // levels are 0, 136 and 255. Entry n has i = n/9, j = (n/3)%3 and k = n%3, giving 27
            // entries in all.
            for ( int i = 0; i < 3; i++ )
            {
                for ( int j = 0; j < 3; j++ )
                {
                    for ( int k = 0; k < 3; k++ )
                    {
                        colors.Add(new byte[] { (byte)(i * 136 > 255 ? 255 : i * 136), (byte)(j * 136 > 255 ? 255 : j * 136), (byte)(k * 136 > 255 ? 255 : k * 136) });
                    }
                }
            }
            // Each RemoveAt shifts the later entries down, so every index refers to the list as it
            // stands at that call. Traced through, the eleven calls remove grid entries 0, 4, 7,
            // 10, 13, 16, 19, 22, 25, 26 and 1, in that order. That removes black (0), grey
            // 136,136,136 (13) and white (26), among others, and leaves 16 colors. Reordering
            // these calls changes which colors remain.
            colors.RemoveAt(0);
            colors.RemoveAt(3);
            colors.RemoveAt(5);
            colors.RemoveAt(7);
            colors.RemoveAt(9);
            colors.RemoveAt(11);
            colors.RemoveAt(13);
            colors.RemoveAt(15);
            colors.RemoveAt(17);
            colors.RemoveAt(17);
            colors.RemoveAt(0);

            // With 16 entries, i runs from 0 to 7. Positions 1, 2, 4, 5 and 7 swap with 14, 13,
            // 11, 10 and 8, while 0, 3 and 6 stay. The final order of grid entries is 2, 23, 21,
            // 6, 18, 17, 11, 14, 12, 15, 9, 8, 20, 5, 3, 24, so the first color is 0,0,255 and the
            // second is 255,136,255.
            for ( int i = 0; i < colors.Count / 2; i++ )
            {
                if ( ( i % 3 ) != 0 )
                {
                    byte[] bt = colors[i];
                    colors[i] = colors[colors.Count - 1 - i];
                    colors[colors.Count - 1 - i] = bt;
                }
            }
            #region 配置文件(web.config)自动配置路径
            // Each path comes from the connection string of the same name, but only when lockItem
            // is true and the string is non-empty; otherwise the static field stays null. A
            // counted XML entry read later by the instance constructor overrides these.
            ConnectionStringSettings css = System.Configuration.ConfigurationManager.ConnectionStrings["PiePath"];
            if ( css != null && css.LockItem && !string.IsNullOrEmpty(css.ConnectionString) )
                picpath = css.ConnectionString;
            css = System.Configuration.ConfigurationManager.ConnectionStrings["BarPath"];
            if ( css != null && css.LockItem && !string.IsNullOrEmpty(css.ConnectionString) )
                barpath = css.ConnectionString;
            css = System.Configuration.ConfigurationManager.ConnectionStrings["LinePath"];
            if ( css != null && css.LockItem && !string.IsNullOrEmpty(css.ConnectionString) )
                linepath = css.ConnectionString;
            #endregion
        }
        #endregion

        /// <summary>
        /// 将十六进制字符串换算成整数
        /// </summary>
        /// <param name="s">十六进制字符串</param>
        private static int ConvertScale(string s)
        {
            // Lowercasing lets "FF" and "ff" both read as 255.
            s = s.ToLower();
            int result = 0;
            // Walks from the last character to the first, giving the i-th character from the right
            // the weight 16^i. Example: "a3" gives 3*1 + 10*16 = 163.
            for ( int i = 0; i < s.Length; i++ )
            {
                char c = s[s.Length - i - 1];
                int val = 0;
                // int.TryParse handles '0' to '9' and leaves 0 for any other character, and the
                // switch then fills in 'a' to 'f'. Any other character, such as 'g', counts as 0,
                // so "1g" gives 16, and an empty string gives 0.
                int.TryParse(c.ToString(), out val);
                switch ( c )
                {
                    case 'a': val = 10; break;
                    case 'b': val = 11; break;
                    case 'c': val = 12; break;
                    case 'd': val = 13; break;
                    case 'e': val = 14; break;
                    case 'f': val = 15; break;
                }
                // Math.Pow returns a double; the cast is exact for the weights 1 and 16 that a
                // two-digit input uses.
                result += (int)Math.Pow(16, i) * val;
            }
            return result;
        }
        #region 基本属性
        /// <summary>
        /// 是否有用视图状态维持控件.(基本属性)
        /// </summary>
        [Category("基本属性")]
        public override bool EnableViewState
        {
            // Forwards to the base unchanged; the override only attaches the Category attribute.
            // The same holds for ID and Visible below.
            get
            {
                return base.EnableViewState;
            }
            set
            {
                base.EnableViewState = value;
            }
        }
        /// <summary>
        /// 控件脚本可访问的ID(基本属性)
        /// </summary>
        [Category("基本属性")]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }
        /// <summary>
        /// 控件是否显示(基本属性)
        /// </summary>
        [Category("基本属性")]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
        #endregion
        #region 一般特征设计
        /// <summary>
        /// 生成模板图片所在路径(含名称如(F:\\images\\image.jpg),为空则使用全局路径)。
        /// </summary>
        [Browsable( true ), Category( "整体设计" ), DefaultValue( true ), Description( "图表的路径,为空使用全局路径" )]
        public virtual string ChartsPath
        {
            get
            {
                return chartsPath;
            }
            set
            {
                chartsPath = value;
            }
        }
        /// <summary>
        /// The constructor leaves this unset, so it is null until the page or a derived class
        /// assigns ChartsPath.
        /// </summary>
        private string chartsPath;
        /// <summary>
        /// 是否显示标题(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(true), Description("是否显示标题,默认显示"), Browsable(true)]
        public bool IsTitle
        {
            get
            {
                return isTitle;
            }
            set
            {
                isTitle = value;
            }
        }
        /// <summary>
        /// 是否显示附加信息(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(true), Description("是否显示附加信息,默认显示"), Browsable(true)]
        public bool IsAppendInfo
        {
            get
            {
                return isAppendInfo;
            }
            set
            {
                isAppendInfo = value;
            }
        }
        /// <summary>
        /// 图片是否显示alt提示.
        /// </summary>
        [Category("整体设计"), DefaultValue(true), Description("图片是否显示alt提示,默认显示"), Browsable(true)]
        public bool IsAltData
        {
            get
            {
                return isAltData;
            }
            set
            {
                isAltData = value;
            }
        }
        /// <summary>
        /// 是否自动更新，每次都覆盖旧的原始数据
        /// </summary>
        [Category("整体设计"), DefaultValue(true), Description("是否开启自动更新方法,默认开启"), Browsable(true)]
        public bool IsAotuUpdate
        {
            get
            {
                return isAotuUpdate;
            }
            set
            {
                isAotuUpdate = value;
            }
        }
        /// <summary>
        /// 图片的alt数据(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(""), Description("图片的alt数据,为空显示默认提示"), Browsable(true)]
        public string AltData
        {
            protected get
            {
                // An empty value, or the literal " alt= ", is replaced by Title only when
                // IsAltData is true, and Title has already passed through DisposeString. The
                // replacement is stored in altData, so after the first read a later change to
                // Title no longer affects it.
                if ( IsAltData )
                {
                    if ( string.IsNullOrEmpty(altData) || altData == " alt= " )
                    {
                        altData = Title;
                    }
                }
                // Always returns the whole attribute with surrounding spaces, for example "
                // alt='Sales' ". A null value with IsAltData false gives " alt='' ".
                return " alt='" + altData + "' ";
            }
            set
            {
                // Removes backslashes, both quote kinds, angle brackets and ampersands before
                // storing, so "a<b>'c'" is stored as "abc". Null and empty values are stored as
                // given.
                if ( !string.IsNullOrEmpty(value) )
                {
                    value = value.Replace("\\", "");
                    value = value.Replace("'", "");
                    value = value.Replace("\"", "");
                    value = value.Replace("<", "");
                    value = value.Replace(">", "");
                    value = value.Replace("&", "");
                }
                altData = value;
            }
        }
        /// <summary>
        /// 距离右边的长度(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(200), Description("图表距右边的距离\n默认200,最大1000,最小5"), Browsable(true)]
        public int RightWidth
        {
            get
            {
                // The field keeps whatever was set; only the read falls back. Anything outside
                // 5..1000 reads as 200, so setting 2000 or 0 reads back 200, while 1000 reads back
                // 1000.
                return ( rightWidth <= 1000 && rightWidth >= 5 ? rightWidth : 200 );
            }
            set
            {
                rightWidth = value;
            }
        }
        /// <summary>
        /// 距离底部的长度(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(20), Description("图表距底部的距离\n默认20,最大500,最小20"), Browsable(true)]
        public int BottomHeith
        {
            get
            {
                // Accepts 5..500 and reads 20 otherwise, so setting 3 reads back 20 and 10 reads
                // back 10.
                return ( bottomHeith <= 500 && bottomHeith >= 5 ? bottomHeith : 20 );
            }
            set
            {
                bottomHeith = value;
            }
        }
        /// <summary>
        /// 距离上面的长度(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(50), Description("图表距顶部的距离\n默认50,最大500,最小5"), Browsable(true)]
        public int TopHeith
        {
            get
            {
                // Accepts 5..500 and reads 50 otherwise.
                return ( topHeith <= 500 && topHeith >= 5 ? topHeith : 50 );
            }
            set
            {
                topHeith = value;
            }
        }
        /// <summary>
        /// 距离左边的长度(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(50), Description("图表距左边的距离\n默认50,最大500,最小5"), Browsable(true)]
        public int LeftWidth
        {
            get
            {
                // Accepts 5..500 and reads 50 otherwise; negative values also fall back to 50.
                return ( leftWidth <= 500 && leftWidth >= 5 ? leftWidth : 50 );
            }
            set
            {
                leftWidth = value;
            }
        }
        /// <summary>
        /// 图表和右边之间的距离(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(20), Description("图表和右边之间的距离(间隙)\n默认20,最大500,最小5"), Browsable(true)]
        public int MiddleWidth
        {
            get
            {
                // Accepts 5..500 and reads 20 otherwise.
                return ( middleWidth <= 500 && middleWidth >= 5 ? middleWidth : 20 );
            }
            set
            {
                middleWidth = value;
            }
        }
        /// <summary>
        /// 图片的实际宽度(一般特征).
        /// </summary>
        [Category("整体设计"), Description("整个图表的宽度(显示出来)\n默认是图表的实际宽度"), Browsable(true)]
        public int RealityWidth
        {
            get
            {
                // Unlike the margins, this has no range check, and the constructor never sets it,
                // so it reads 0 until assigned.
                return realityWidth;
            }
            set
            {
                realityWidth = value;
            }
        }
        /// <summary>
        /// 图片的实际高度(含命名等)(一般特征).
        /// </summary>
        [Category("整体设计"), Description("整个图表的宽度(显示出来)\n默认是图表的实际宽度"), Browsable(true)]
        public int RealityHeight
        {
            get
            {
                // Like RealityWidth, this is unchecked and reads 0 until assigned.
                return realityHeight;
            }
            set
            {
                realityHeight = value;
            }
        }
        /// <summary>
        /// 图像背景色(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(typeof(System.Drawing.Color), "White"), Description("图表背景色,默认白色"), Browsable(true)]
        [TypeConverter(typeof(WebColorConverter))]
        public Color BackGroundColor
        {
            get
            {
                return backGroundColor;
            }
            set
            {
                backGroundColor = value;
            }
        }
        /// <summary>
        /// 文件是否存在时是否覆盖(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(true), Description("文件存在是否覆盖,默认不覆盖true"), Browsable(true)]
        public bool IsUpdate
        {
            get
            {
                return isUpdate;
            }
            set
            {
                isUpdate = value;
            }
        }
        /// <summary>
        /// 外框颜色(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(typeof(System.Drawing.Color), "Black"), Description("边框颜色,默认黑色"), Browsable(true)]
        [TypeConverter(typeof(WebColorConverter))]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
            }
        }
        /// <summary>
        /// 外框样式(如 <code>ChartsBase.LineStyle.SolidLine </code>)(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(typeof(ChartsBase.LineStyle), "SolidLine"), Description("边框样式,默认细边框"), Browsable(true)]
        public LineStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                borderStyle = value;
            }
        }
        /// <summary>
        ///设计模板的名称(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(""), Description("设计模板的名称,默认为空"), Browsable(true)]
        public string TemplateName
        {
            get
            {
                return templateName;
            }
            set
            {
                templateName = value;
            }
        }
        /// <summary>
        /// 鼠标移入左键等触发的脚本代码(一般特征).
        /// </summary>
        [Category("整体设计"), DefaultValue(""), Description("客户端样式,事件等的字符串,默认为空"), Browsable(true)]
        public string ClientOutString
        {
            get
            {
                return clientOutString;
            }
            set
            {
                clientOutString = value;
            }
        }
        #endregion
        #region 标题设计
        /// <summary>
        /// 标题位置(如: <code>ChartsBase.TextValign.Left </code>).
        /// </summary>
        [Category("标题设计"), DefaultValue(typeof(ChartsBase.TextValign), "Center"), Description("标题显示位置\n默认居中"), Browsable(true)]
        public TextValign TitleValign
        {
            get
            {
                return titleValign;
            }
            set
            {
                titleValign = value;
            }
        }
        /// <summary>
        /// 附加信息位置(如: <code>ChartsBase.TextValign.Left </code>).
        /// </summary>
        [Category("标题设计"), DefaultValue(typeof(ChartsBase.TextValign), "Right"), Description("附加信息显示位置\n默认居右"), Browsable(true)]
        public TextValign AppendInfoValign
        {
            get
            {
                return appendInfoValign;
            }
            set
            {
                appendInfoValign = value;
            }
        }
        /// <summary>
        /// 标题字体颜色.
        /// </summary>
        [Category("标题设计"), DefaultValue(typeof(System.Drawing.Color), "Black"), Description("标题字体颜色\n默认黑色"), Browsable(true)]
        [TypeConverter(typeof(WebColorConverter))]
        public Color TitleColor
        {
            get
            {
                return titleColor;
            }
            set
            {
                titleColor = value;
            }
        }
        /// <summary>
        /// 附加信息字体颜色.
        /// </summary>
        [Category("标题设计"), DefaultValue(typeof(System.Drawing.Color), "Black"), Description("附加信息字体颜色\n默认黑色"), Browsable(true)]
        [TypeConverter(typeof(WebColorConverter))]
        public Color AppendInfoColor
        {
            get
            {
                return appendInfoColor;
            }
            set
            {
                appendInfoColor = value;
            }
        }
        /// <summary>
        /// 标题字体(如: <code>style ., size </code>).
        /// </summary>
        [Category("标题设计"), DefaultValue(typeof(System.Drawing.Font), "宋体,12pt"), Description("标题字体\n默认宋体"), Browsable(true)]
        public Font TitleFont
        {
            get
            {
                return titleFont;
            }
            set
            {
                titleFont = value;
            }
        }
        /// <summary>
        /// 附加信息字体(如: <code>style ., size </code>).
        /// </summary>
        [Category("标题设计"), DefaultValue(typeof(System.Drawing.Font), "宋体,10pt"), Description("附加信息字体\n默认宋体"), Browsable(true)]
        public Font AppendInfoFont
        {
            get
            {
                return appendInfoFont;
            }
            set
            {
                appendInfoFont = value;
            }
        }
        /// <summary>
        /// 距离上面的距离.
        /// </summary>
        [Category("标题设计"), DefaultValue(10), Description("标题距顶部距离\n默认10,最小0,最大200"), Browsable(true)]
        public int TitleTop
        {
            get
            {
                // Title offsets allow 0..200, so 0 is valid here, unlike the chart margins; values
                // outside the range read as 10.
                return ( titleTop <= 200 && titleTop >= 0 ? titleTop : 10 );
            }
            set
            {
                titleTop = value;
            }
        }
        /// <summary>
        /// 距离左边的距离.
        /// </summary>
        [Category("标题设计"), DefaultValue(20), Description("标题距左边距离(居左有效)\n默认20,最小0,最大200"), Browsable(true)]
        public int TitleLeft
        {
            get
            {
                // DrawTitle uses this only when TitleValign is Left. It accepts 0..200 and reads
                // 20 otherwise.
                return ( titleLeft <= 200 && titleLeft >= 0 ? titleLeft : 20 );
            }
            set
            {
                titleLeft = value;
            }
        }
        /// <summary>
        /// 距离右边边的距离.
        /// </summary>
        [Category("标题设计"), DefaultValue(20), Description("标题距右边距离(居左有效)\n默认20,最小0,最大200"), Browsable(true)]
        public int TitleRight
        {
            get
            {
                // DrawTitle uses this only for Right alignment, where the text ends at allwidth
                // minus this value. It accepts 0..200 and reads 20 otherwise.
                return ( titleRight <= 200 && titleRight >= 0 ? titleRight : 20 );
            }
            set
            {
                titleRight = value;
            }
        }
        /// <summary>
        /// 距离上面的距离.
        /// </summary>
        [Category("标题设计"), DefaultValue(30), Description("附加信息距顶部距离\n默认30,最小0,最大200"), Browsable(true)]
        public int AppendInfoTop
        {
            get
            {
                // Accepts 0..200 and reads 30 otherwise. It is the y position of the extra-info
                // line for every alignment.
                return ( appendInfoTop <= 200 && appendInfoTop >= 0 ? appendInfoTop : 30 );
            }
            set
            {
                appendInfoTop = value;
            }
        }
        /// <summary>
        /// 距离左边的距离.
        /// </summary>
        [Category("标题设计"), DefaultValue(20), Description("附加信息距左边距离(居左有效)\n默认20,最小0,最大200"), Browsable(true)]
        public int AppendInfoLeft
        {
            get
            {
                // Applies only for Left alignment in DrawTitle. It accepts 0..200 and reads 20
                // otherwise.
                return ( appendInfoLeft <= 200 && appendInfoLeft >= 0 ? appendInfoLeft : 20 );
            }
            set
            {
                appendInfoLeft = value;
            }
        }
        /// <summary>
        /// 距离右边边的距离.
        /// </summary>
        [Category("标题设计"), DefaultValue(20), Description("附加信息距右边距离(居左有效)\n默认20,最小0,最大200"), Browsable(true)]
        public int AppendInfoRight
        {
            get
            {
                // Applies only for Right alignment in DrawTitle. It accepts 0..200 and reads 20
                // otherwise.
                return ( appendInfoRight <= 200 && appendInfoRight >= 0 ? appendInfoRight : 20 );
            }
            set
            {
                appendInfoRight = value;
            }
        }
        /// <summary>
        /// 标题文字.
        /// </summary>
        [Category("标题设计"), Description("标题文字,为空则不显示"), Browsable(true)]
        public string Title
        {
            get
            {
                // Each read returns a cleaned copy from DisposeString while the raw text stays
                // stored, so control characters, single quotes and backslashes read back as
                // spaces.
                return DisposeString(title);
            }
            set
            {
                title = value;
            }
        }
        /// <summary>
        /// 附加信息文字(含认证, 报表等).
        /// </summary>
        [Category("标题设计"), Description("附加信息文字,为空则不显示"), Browsable(true)]
        public string AppendInfo
        {
            get
            {
                // Cleaned on every read, like Title; null or empty is returned unchanged.
                return DisposeString(appendInfo);
            }
            set
            {
                appendInfo = value;
            }
        }
        #endregion
        #region 示例图设计
        /// <summary>
        /// 数据文字提示分隔符.
        /// </summary>
        [Category("示例图设计"), DefaultValue(" "), Description("文字说明分隔符\n默认为一个空格"), Browsable(true)]
        public char Separator
        {
            get
            {
                // GetStringInfo uses this to join title, value and percent. Being a single char,
                // it cannot hold a multi-character separator.
                return separator;
            }
            set
            {
                separator = value;
            }
        }
        /// <summary>
        /// 示例图的宽度.
        /// </summary>
        [Category("示例图设计"), DefaultValue(30), Description("示例图宽度\n默认30,最小5,最大200"), Browsable(true)]
        public int CutlineWidth
        {
            get
            {
                // Sample width is accepted in 5..200 and reads 30 otherwise.
                return ( cutlineWidth <= 200 && cutlineWidth >= 5 ? cutlineWidth : 30 );
            }
            set
            {
                cutlineWidth = value;
            }
        }
        /// <summary>
        /// 示例图的高度.
        /// </summary>
        [Category("示例图设计"), DefaultValue(10), Description("示例图高度\n默认10,最小5,最大200"), Browsable(true)]
        public int CutlineHeight
        {
            get
            {
                // Sample height is accepted in 5..200 and reads 10 otherwise.
                return ( cutlineHeight <= 200 && cutlineHeight >= 5 ? cutlineHeight : 10 );
            }
            set
            {
                cutlineHeight = value;
            }
        }
        /// <summary>
        /// 示例图距离上面的长度.
        /// </summary>
        [Category("示例图设计"), DefaultValue(5), Description("示例图距上面距离\n默认5,最小-10000,最大10000"), Browsable(true)]
        public int CutlineTop
        {
            get
            {
                // The offset may be negative; anything beyond ±10000 reads as 5.
                return ( cutlineTop <= 10000 && cutlineTop >= -10000 ? cutlineTop : 5 );
            }
            set
            {
                cutlineTop = value;
            }
        }
        /// <summary>
        /// 示例图距离左边的长度.
        /// </summary>
        [Category("示例图设计"), DefaultValue(5), Description("示例图距左边距离\n默认5,最小-10000,最大10000"), Browsable(true)]
        public int CutlineLeft
        {
            get
            {
                // Uses the same ±10000 window as CutlineTop and falls back to 5.
                return ( cutlineLeft <= 10000 && cutlineLeft >= -10000 ? cutlineLeft : 5 );
            }
            set
            {
                cutlineLeft = value;
            }
        }
        /// <summary>
        /// 示例图距离右边的长度.
        /// </summary>
        [Category("示例图设计"), DefaultValue(5), Description("示例图和文字之间的距离(间隙)\n默认5,最小0,最大500"), Browsable(true)]
        public int CutlineRight
        {
            get
            {
                // Accepts 0..500 and reads 5 otherwise.
                return ( cutlineRight <= 500 && cutlineRight >= 0 ? cutlineRight : 5 );
            }
            set
            {
                cutlineRight = value;
            }
        }
        /// <summary>
        /// 各个示例图之间间隔的长度.
        /// </summary>
        [Category("示例图设计"), DefaultValue(2), Description("示例图之间距离(间隙)\n默认2,最小0,最大500"), Browsable(true)]
        public int CutlineGap
        {
            get
            {
                // Accepts 0..500 and reads 2 otherwise; 0 is allowed and reads back as 0.
                return ( cutlineGap <= 500 && cutlineGap >= 0 ? cutlineGap : 2 );
            }
            set
            {
                cutlineGap = value;
            }
        }
        /// <summary>
        /// 示例图说明文字字体的颜色.
        /// </summary>
        [Category("示例图设计"), DefaultValue(typeof(System.Drawing.Color), "Black"), Description("示例图说明文字颜色\n默认黑色"), Browsable(true)]
        [TypeConverter(typeof(WebColorConverter))]
        public Color CutlineInfoTextColor
        {
            get
            {
                return cutlineInfoTextColor;
            }
            set
            {
                cutlineInfoTextColor = value;
            }
        }
        /// <summary>
        /// 示例图说明文字字体(如: <code>style ., size </code>).
        /// </summary>
        [Category("示例图设计"), DefaultValue(typeof(System.Drawing.Font), "宋体,9pt"), Description("示例图说明文字字体\n默认宋体"), Browsable(true)]
        public Font CutlineInfoTextFont
        {
            get
            {
                return cutlineInfoTextFont;
            }
            set
            {
                cutlineInfoTextFont = value;
            }
        }
        /// <summary>
        /// 示例图和文字的布局(如 <code>ChartsBase.LabelValign.Bottom </code>)(默认为横排,右边).
        /// </summary>
        [Category("示例图设计"), DefaultValue(typeof(ChartsBase.LabelValign), "Right"), Description("示例图位置\n默认右边"), Browsable(true)]
        public LabelValign CutlineValign
        {
            get
            {
                return cutlineValign;
            }
            set
            {
                cutlineValign = value;
            }
        }
        /// <summary>
        /// 是否显示示例图.
        /// </summary>
        [Category("示例图设计"), DefaultValue(true), Description("示例图是否显示\n默认显示"), Browsable(true)]
        public bool IsCutlineShow
        {
            get
            {
                return iscutlineShow;
            }
            set
            {
                iscutlineShow = value;
            }
        }
        /// <summary>
        /// 示例图的外框边线样式(针对饼形图，和条形图有效,如: <code>ChartsBase.LineStyle.SolidLine </code>).
        /// </summary>
        [Category("示例图设计"), DefaultValue(typeof(ChartsBase.LineStyle), "SolidLine"), Description("示例图外围边框样式(只针对饼形图和条形图)\n默认细边框"), Browsable(true)]
        public LineStyle CutlineOutBorder
        {
            get
            {
                return cutlineOutBorder;
            }
            set
            {
                cutlineOutBorder = value;
            }
        }
        /// <summary>
        /// 示例图的外框边线颜色(针对饼形图，和条形图有效).
        /// </summary>
        [Category("示例图设计"), DefaultValue(typeof(System.Drawing.Color), "Black"), Description("示例图外围边框颜色(只针对饼形图和条形图)\n默认黑色"), Browsable(true)]
        [TypeConverter(typeof(WebColorConverter))]
        public Color CutlineBorderOutColor
        {
            get
            {
                return cutlineBorderOutColor;
            }
            set
            {
                cutlineBorderOutColor = value;
            }
        }

        #endregion
        #region 字段
        /// <summary>
        /// 获取传过来的内容,ChartsDataList默认为ChartsValue集合
        /// </summary>
        [Browsable(false)]
        protected ChartsDataLists Chartslists
        {
            set
            {
                this.chartslists = value;
            }
            get
            {
                // Every read reruns SetData. When JsDataSource, an IList, an IDictionary or a
                // DataTable supplies the data, each read redoes the conversion and returns a new
                // object. A list assigned through the setter survives a read only when neither
                // source is recognized; otherwise it is replaced.
                SetData(dataSource);
                return this.chartslists;
            }
        }
        /// <summary>
        /// 指定列表试绑定的字段
        /// </summary>
        [Browsable(false)]
        public string RowsText
        {
            get
            {
                // Names a public property read from each object item of an IList DataSource to
                // title its row. Other source kinds ignore it.
                return rowsText;
            }
            set
            {
                rowsText = value;
            }
        }
        /// <summary>
        /// 指定列表试绑定的字段
        /// </summary>
        [Browsable(false)]
        public string ColumnsText
        {
            get
            {
                // Names a public property read from each object item of an IList DataSource to
                // title its column. Other source kinds ignore it.
                return columnsText;
            }
            set
            {
                columnsText = value;
            }
        }
        /// <summary>
        /// 指定列表试绑定的字段
        /// </summary>
        [Browsable(false)]
        public string ValuesText
        {
            get
            {
                // Required for object items in an IList DataSource. Without it, or when the item's
                // type lacks a property of exactly this name, the item is skipped.
                return valuesText;
            }
            set
            {
                valuesText = value;
            }
        }
        /// <summary>
        /// 数据源
        /// </summary>
        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // Read only when JsDataSource is empty. SetData accepts ChartsDataLists, IList,
                // IDictionary and DataTable, and ignores anything else, including null.
                return dataSource;
            }
            set
            {
                dataSource = value;
            }
        }
        /// <summary>
        /// 页面字符串数据集合，优先级比较高于DataSource
        /// 各项以空格分隔,每项为: 值 或 列,值 或 列,行,值
        /// </summary>
        [Browsable( true ), Category( "数据" ), DefaultValue( "" ), Description( "页面字符串形式数据集合,优先级高于DataSource,默认为空" )]
        public string JsDataSource
        {
            get
            {
                // Any non-empty value, even one made only of spaces, takes priority over
                // DataSource and replaces the list, possibly with an empty one.
                return jsdataSource;
            }
            set
            {
                jsdataSource = value;
            }
        }
        #endregion
        #region 字段


        #region 属性
        /// <summary>
        /// 输出图像的字符串.
        /// </summary>
        protected string ImgStr
        {
            get { return imgStr; }
            set { imgStr = value; }
        }
        /// <summary>
        /// 颜色集合.
        /// </summary>
        protected List<byte[]> Colors
        {
            // Returns the shared static list itself, so any change made through it affects every
            // instance in the AppDomain.
            get { return colors; }
        }

        /// <summary>
        /// 饼状图
        /// </summary>
        protected string Piepath
        {
            get
            {
                return picpath;
            }
            set
            {
                // Writes the static field, so this changes the pie path for every instance, not
                // just this one.
                picpath = value;
            }
        }
        /// <summary>
        /// 条关系图
        /// </summary>
        protected string Barpath
        {
            get
            {
                return barpath;
            }
            set
            {
                // Writes the static field, so this changes the bar path for every instance.
                barpath = value;
            }
        }
        /// <summary>
        /// 线性图
        /// </summary>
        protected string Linepath
        {
            get
            {
                return linepath;
            }
            set
            {
                // Writes the static field, so this changes the line path for every instance.
                linepath = value;
            }
        }
        /// <summary>
        /// Page的父类称.
        /// </summary>
        protected Page ProPage
        {
            get { return proPage; }
            set { proPage = value; }
        }
        #endregion
        #endregion
        #region 方法
        /// <summary>
        /// 获得一个包含汉字的字符串的长度(连续输汉字的个数,比如6个汉字，就相当于占12个非汉字的长度).
        /// </summary>
        protected int GetCharacterWidth(string s, float fontwidth)
        {
            int i = 0;
            foreach ( char c in s )
            {
                // Characters with code 126 or below count as narrow. Everything else, including
                // accented Latin letters, counts as two units.
                if ( c <= 126 ) i++;
            }
            // Width is (narrow + 2 × wide) × fontwidth × 1.38 / 2, truncated. Example: "ab中文" with
            // fontwidth 10 gives (8 − 2) × 10 × 1.38 / 2 = 41.4, which becomes 41. An empty string
            // gives 0.
            return (int)( ( s.Length * 2 - i ) * fontwidth * STRINGWIDTH / 2 );
        }
        /// <summary>
        /// 绘制标题.
        /// </summary>
        protected void DrawTitle(Graphics g, int allwidth)
        {
            // The title is drawn only when IsTitle is set and Title has non-whitespace text. The
            // extra-info line below is checked separately, so either can appear alone.
            if ( IsTitle && !string.IsNullOrEmpty(Title) && Title.Trim() != "" )
            {
                StringFormat stringFormat = new StringFormat();
                int sw = 0, sh = 0;
                // x depends on the alignment, while y is always TitleTop. Left starts at
                // TitleLeft. Right uses far alignment, so the text ends at allwidth − TitleRight
                // (600 − 20 = 580). Center centers on allwidth / 2 (300). An undefined enum value
                // leaves x and y at 0 with the default near alignment.
                switch ( TitleValign )
                {
                    case TextValign.Left:
                        sw = TitleLeft;
                        sh = TitleTop;
                        stringFormat.Alignment = StringAlignment.Near;
                        break;
                    case TextValign.Right:
                        sw = allwidth - TitleRight;
                        stringFormat.Alignment = StringAlignment.Far;
                        sh = TitleTop;
                        break;
                    case TextValign.Center:
                        sw = allwidth / 2;
                        sh = TitleTop;
                        stringFormat.Alignment = StringAlignment.Center;
                        break;
                }
                // The brush is released as soon as the text is drawn; the StringFormat is released
                // on the next line.
                using (SolidBrush titleBrush = new SolidBrush(TitleColor))
                    g.DrawString(Title, TitleFont, titleBrush, sw, sh, stringFormat);
                stringFormat.Dispose();
            }
            // Follows the same layout rules as the title, using the AppendInfo offsets and
            // AppendInfoTop as y. It is drawn after the title, so it paints over the title where
            // they overlap.
            if ( IsAppendInfo && !string.IsNullOrEmpty(AppendInfo) && AppendInfo.Trim() != "" )
            {
                StringFormat stringFormat = new StringFormat();
                int sw = 0, sh = 0;
                switch ( AppendInfoValign )
                {
                    case TextValign.Left:
                        sw = AppendInfoLeft;
                        stringFormat.Alignment = StringAlignment.Near;
                        sh = AppendInfoTop;
                        break;
                    case TextValign.Right:
                        sw = allwidth - AppendInfoRight;
                        stringFormat.Alignment = StringAlignment.Far;
                        sh = AppendInfoTop;
                        break;
                    case TextValign.Center:
                        sw = allwidth / 2;
                        stringFormat.Alignment = StringAlignment.Center;
                        sh = AppendInfoTop;
                        break;
                }
                using (SolidBrush appendInfoBrush = new SolidBrush(AppendInfoColor))
                    g.DrawString(AppendInfo, AppendInfoFont, appendInfoBrush, sw, sh, stringFormat);
                stringFormat.Dispose();
            }
        }
        /// <summary>
        /// 改变笔的样式
        /// </summary>
        /// <param name="p">笔</param>
        /// <param name="lineStyle">单线虚线等</param>
        protected bool GetPenStyle(Pen p, LineStyle lineStyle)
        {
            // Returns false only for None, letting the caller skip the stroke; undefined values
            // return true and leave the pen untouched. Each other case changes just one setting on
            // the given pen and keeps the rest. A pen set to DottedLine and later to SolidLine
            // therefore keeps its dash pattern. Dash lengths are multiples of the pen width, so
            // {1, 3} means 1 on and 3 off.
            switch ( lineStyle )
            {
                case LineStyle.None:
                    return false;
                case LineStyle.SolidLine:
                    p.Width = 1; break;
                case LineStyle.BoldLine:
                    p.Width = 2; break;
                case LineStyle.DottedLine:
                    p.DashPattern = new float[] { 1, 3 }; break;
                case LineStyle.StubLine:
                    p.DashPattern = new float[] { 5, 3 }; break;

            }
            return true;
        }
        /// <summary>
        /// 根据相应方式返回字符串.
        /// </summary>
        /// <param name="sinfostyle">方式</param>
        protected string GetStringInfo(string titles, string values, string precents, ShowInfoStyle sinfostyle)
        {
            string str = "";
            // Joins the parts in the order the style names, using the Separator char. Example:
            // Title_Value_Percent with "A", "30", "25%" and a space separator gives "A 30 25%".
            // None, or an undefined value, gives an empty string.
            switch ( sinfostyle )
            {
                case ShowInfoStyle.None:
                    str = string.Empty;
                    break;
                case ShowInfoStyle.Title_Value:
                    str = titles + Separator + values;
                    break;
                case ShowInfoStyle.Value_Title:
                    str = values + Separator + titles;
                    break;
                case ShowInfoStyle.Title:
                    str = titles;
                    break;
                case ShowInfoStyle.Value:
                    str = values;
                    break;
                case ShowInfoStyle.Title_Value_Percent:
                    str = titles + Separator + values + Separator + precents;
                    break;
                case ShowInfoStyle.Title_Percent_Value:
                    str = titles + Separator + precents + Separator + values;
                    break;
                case ShowInfoStyle.Title_Perent:
                    str = titles + Separator + precents;
                    break;
                case ShowInfoStyle.Value_Perent:
                    str = values + Separator + precents;
                    break;
                case ShowInfoStyle.Perent_Title:
                    str = precents + Separator + titles;
                    break;
                case ShowInfoStyle.Perent_Value:
                    str = precents + Separator + values;
                    break;
                case ShowInfoStyle.Perent:
                    str = precents;
                    break;
            }
            return str;
        }
        /// <summary>
        /// 交换数据集合的行和列.
        /// </summary>
        protected ChartsDataLists ConvertChartsDataListColumnsAndRows(ChartsDataLists cdlists)
        {
            ChartsDataLists result = new ChartsDataLists();

            // Returns an empty list unless the input and its Rows, Columns and Values are all
            // non-null. Each value is rebuilt with its column title as the new row title and its
            // row title as the new column title; the input list is only read.
            if ( cdlists != null && cdlists.Rows != null && cdlists.Columns != null && cdlists.Values != null )
            {
                foreach ( ChartsValue temp in cdlists.Values )
                {
                    ChartsRow row = new ChartsRow(temp.Column.Title);
                    ChartsColumn col = new ChartsColumn(temp.Row.Title);
                    ChartsValue cv = new ChartsValue(row, col, temp.Value);
                    result.Add(cv, true);
                }
            }
            return result;
        }
        /// <summary>
        /// 处理各种特殊符号(换行, 响铃, 退格, 单引号, 反斜杠, 制表, 回车等),并返回字符串.
        /// </summary>
        protected string DisposeString(string str)
        {
            // Each listed character becomes one space, so the length is kept: "A'B", a newline,
            // then "C" becomes "A B C". Double quotes and all other characters pass through, and
            // null or empty is returned unchanged.
            if ( !string.IsNullOrEmpty(str) )
            {
                str = str.Replace( '\n', ' ' );
                str = str.Replace( '\a', ' ' );
                str = str.Replace( '\b', ' ' );
                str = str.Replace( '\'', ' ' );
                str = str.Replace( '\\', ' ' );
                str = str.Replace( '\r', ' ' );
                str = str.Replace( '\t', ' ' );
                str = str.Replace( '\v', ' ' );
                str = str.Replace('\f',' ');
            }
            return str;
        }
        #region 私有方法
        /// <summary>
        /// 判断属性集合中是否有指定名称的属性
        /// </summary>
        private bool GetAttribute(PropertyInfo[] tab, string s)
        {
            // Matches exactly and case-sensitively against the names in tab. Callers pass
            // Type.GetProperties(), which lists public properties only.
            foreach ( PropertyInfo pf in tab )
            {
                if ( pf.Name == s )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 处理页面设计时候的数据
        /// </summary>
        /// <param name="o">数据源</param>
        private void SetData(object o)
        {
            // A non-empty JsDataSource wins. Otherwise o is checked, in this order, as
            // ChartsDataLists, IList, IDictionary, then DataTable. When nothing matches, including
            // when o is null, chartslists keeps its previous contents.
            if ( !string.IsNullOrEmpty(JsDataSource) )
            {
                // Tokens are split on single spaces and then on commas: one part is a value, two
                // parts are column,value, and three are column,row,value. Example: "5 A,3 X,Y,7
                // B,2" gives column0/row0=5, A/row0=3, X/Y=7 and B/Y=2, because a three-part token
                // replaces the current row for the tokens after it. Tokens with an empty part, or
                // with more than three parts, are skipped.
                string[] array = JsDataSource.Split(' ');
                ChartsDataLists clist = new ChartsDataLists();
                ChartsRow crow = new ChartsRow("row0");
                ChartsColumn ccolumn;
                int i = 0;
                foreach ( string s in array )
                {
                    if ( s.Trim() != "" )
                    {
                        string[] stemp = s.Split(',');
                        if ( stemp.Length == 1 )
                        {
                            string str = stemp[0].Trim();
                            if ( str != "" )
                            {
                                ccolumn = new ChartsColumn("column" + i);
                                // i counts only one-part tokens, so the generated column names
                                // stay consecutive.
                                i++;
                                double d = 0;
                                // Text that double.TryParse rejects becomes 0 rather than being
                                // skipped.
                                double.TryParse(str, out d);
                                ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                                clist.Add(cv, true);
                            }
                        }
                        else if ( stemp.Length == 2 )
                        {
                            string str = stemp[1].Trim(), title = stemp[0].Trim();
                            if ( str != "" && title != "" )
                            {
                                ccolumn = new ChartsColumn(title);
                                double d = 0;
                                double.TryParse(str, out d);
                                ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                                clist.Add(cv, true);
                            }
                        }
                        else if ( stemp.Length == 3 )
                        {
                            string str = stemp[2].Trim(), title = stemp[1].Trim(), title2 = stemp[0].Trim();
                            if ( str != "" && title != "" && title2 != "" )
                            {
                                // The new row stays current for all later tokens, so the one- and
                                // two-part tokens that follow land in it.
                                crow = new ChartsRow(title);
                                ccolumn = new ChartsColumn(title2);
                                double d = 0;
                                double.TryParse(str, out d);
                                ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                                clist.Add(cv, true);
                            }
                        }
                    }
                }
                // The list is built in full before it is assigned, and it replaces any earlier
                // data even when every token was skipped.
                this.chartslists = clist;
            }
            else if ( o is ChartsDataLists )
            {
                // The given object is used as is, not copied, so later changes to it show in the
                // chart.
                this.chartslists = o as ChartsDataLists;
            }
            else if ( o is IList )
            {
                ChartsDataLists clist = new ChartsDataLists();
                IList ilist = o as IList;
                // i counts every element, skipped ones included, so a skipped element leaves a gap
                // in the column names.
                int i = 0;
                foreach ( object temp in ilist )
                {
                    // Each scalar (string, double, int, float or decimal) becomes column{i} in row
                    // "row"; other numeric types, such as long, fall to the object branch.
                    // Example: {3, new[]{1, 2}} gives column0/row=3, column1/row0=1 and
                    // column1/row1=2.
                    if ( temp is string || temp is double || temp is int || temp is float || temp is decimal )//一维数组
                    {
                        double d = 0;
                        double.TryParse(temp.ToString(), out d);
                        ChartsColumn ccolumn = new ChartsColumn("column" + i.ToString());
                        ChartsRow crow = new ChartsRow("row");
                        ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                        clist.Add(cv, true);
                    }
                    else if ( temp is IList )//二维数组
                    {
                        IList ilist2 = temp as IList;
                        // k counts every inner element, so a non-scalar inner element leaves a gap
                        // in the row names.
                        int k = 0;
                        ChartsColumn ccolumn = new ChartsColumn("column" + i.ToString());
                        foreach ( object temp2 in ilist2 )
                        {
                            if ( temp2 is string || temp2 is double || temp2 is int || temp2 is float || temp2 is decimal )
                            {
                                double d = 0;
                                double.TryParse(temp2.ToString(), out d);
                                ChartsRow crow = new ChartsRow("row" + k.ToString());
                                ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                                clist.Add(cv, true);
                            }
                            k++;
                        }
                    }
                    else//对象
                    {
                        // Object items need ValuesText to name a public property. When RowsText
                        // and ColumnsText also name one, the property's text replaces the default
                        // row "row" and column column{i}.
                        if ( !string.IsNullOrEmpty(ValuesText) )
                        {
                            Type t = temp.GetType();

                            if ( GetAttribute(t.GetProperties(), ValuesText) )
                            {
                                ChartsColumn ccolumn = new ChartsColumn("column" + i.ToString());
                                ChartsRow crow = new ChartsRow("row");
                                if ( !string.IsNullOrEmpty(RowsText) && GetAttribute(t.GetProperties(), RowsText) )
                                {
                                    // The row title is the ToString text of the RowsText
                                    // property's value.
                                    crow = new ChartsRow(t.GetProperty(RowsText).GetValue(temp, null).ToString());
                                }
                                if ( !string.IsNullOrEmpty(ColumnsText) && GetAttribute(t.GetProperties(), ColumnsText) )
                                {
                                    ccolumn = new ChartsColumn(t.GetProperty(ColumnsText).GetValue(temp, null).ToString());
                                }
                                double d = 0;
                                // The value property's text goes through double.TryParse, so
                                // non-numeric text becomes 0.
                                double.TryParse(t.GetProperty(ValuesText).GetValue(temp, null).ToString(), out d);
                                ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                                clist.Add(cv, true);
                            }
                        }
                    }
                    i++;
                }
                this.chartslists = clist;
            }
            else if ( o is IDictionary )
            {
                ChartsDataLists clist = new ChartsDataLists();
                IDictionary table = o as IDictionary;
                int j = 0;
                // A key that is an IList supplies the column title from item 0 and the row title
                // from item 1. Any other key's text becomes the column title, with row "row".
                // Entries come in the dictionary's own enumeration order, which for a Hashtable is
                // unspecified.
                foreach ( DictionaryEntry temp in table )
                {
                    ChartsColumn ccolumn = new ChartsColumn("column" + j.ToString());
                    ChartsRow crow = new ChartsRow("row");
                    if ( temp.Key is IList )
                    {
                        IList key = temp.Key as IList;
                        if ( key.Count > 0 )
                        {
                            // An empty list key keeps column{j} and "row"; a list with one item
                            // sets only the column.
                            ccolumn = new ChartsColumn(key[0].ToString());
                        }
                        if ( key.Count > 1 )
                        {
                            crow = new ChartsRow(key[1].ToString());
                        }
                    }
                    else
                    {
                        ccolumn = new ChartsColumn(temp.Key.ToString());
                    }
                    double d = 0;
                    // Values are parsed from their text, so a non-numeric value gives 0.
                    double.TryParse(temp.Value.ToString(), out d);
                    ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                    clist.Add(cv, true);
                    j++;
                }
                this.chartslists = clist;
            }
            else if ( o is DataTable )
            {
                ChartsDataLists clist = new ChartsDataLists();
                DataTable table = o as DataTable;
                int j = 0;

                // Every cell becomes a value: rows are named row0, row1 and so on, and columns
                // take the DataColumn names. Text columns and DBNull cells, whose text is empty,
                // give 0, so a table with Name and Sales columns also charts a Name column of
                // zeros.
                foreach ( DataRow temp in table.Rows )
                {
                    ChartsRow crow = new ChartsRow("row" + j.ToString());
                    foreach ( DataColumn temp2 in table.Columns )
                    {
                        ChartsColumn ccolumn = new ChartsColumn(temp2.ColumnName);
                        double d = 0;
                        double.TryParse(temp[temp2].ToString(), out d);
                        ChartsValue cv = new ChartsValue(ccolumn, crow, d);
                        clist.Add(cv, true);
                    }
                    j++;
                }
                this.chartslists = clist;
            }
        }
        #endregion
        #region 配置信息
        /// <summary>
        /// 获取配置说明及示例字符串
        /// </summary>
        public string GetConfigInnerText()
        {
            // Returns fixed help text for both setups the constructors read. One is connection
            // strings named PiePath, BarPath, LinePath and LorbeNoConfig with lockItem true. The
            // other is an XML file whose FilePath and ColorLists children have the shape parsed
            // above. In that XML sample IsRgb is "false", so Red, Green and Blue are used, giving
            // {51, 102, 204}, and RGB is ignored.
            string str = "1. 配置文件(Web.config)配置:\n<connectionStrings><add name=\"PiePath\" connectionString=\"/ChartsSource/pieSource/\" lockItem=\"true\"/><add name=\"BarPath\" connectionString=\"/ChartsSource/barSource/\" lockItem=\"true\"/><add name=\"LinePath\" connectionString=\"/ChartsSource/lineSource/\" lockItem=\"true\"/><add name=\"LorbeNoConfig\" connectionString=\"/ChartsSource/LorbeNoConfig.xml\" lockItem=\"true\"/></connectionStrings>\n2.xml文件配置(默认的是主目录下的 : LorbeNoConfig.xml文件,如果配置文件里给了路径则使用配置文件里面的xml文件路径)\n<?xml version=\"1.0\" encoding=\"utf-8\" ?><KennCharts><FilePath><PiePath Path=\"/ChartsSource/pieSource/\" Lock=\"true\"/><BarPath Path=\"/ChartsSource/barSource/\" Lock=\"true\"/><LinePath Path=\"/ChartsSource/lineSource/\" Lock=\"true\"/></FilePath><ColorLists><Color IsRgb=\"false\" RGB=\"#ff00ff\" Red=\"51\" Green=\"102\" Blue=\"204\" /></ColorLists></KennCharts>";
            return str;
        }
        #endregion

        #endregion

        #region 枚举
        /// <summary>
        /// 分组方式
        /// </summary>
        public enum GroupStyles
        {
            Row = 0,
            Column = 1,
        }
        /// <summary>
        /// 示例图位置
        /// </summary>
        public enum LabelValign
        {
            /// <summary>
            /// The constructor picks Right as the default.
            /// </summary>
            Right = 0,
            Bottom = 1,
        }
        /// <summary>
        /// 折线显示方式
        /// </summary>
        public enum LineShowStyles
        {
            Broken = 0,
            SmoothBorken = 1,
        }
        /// <summary>
        /// 线条样式
        /// </summary>
        public enum LineStyle
        {
            /// <summary>
            /// GetPenStyle maps these values: None makes it return false, SolidLine and BoldLine
            /// set widths 1 and 2, and DottedLine and StubLine set dash patterns {1, 3} and {5, 3}.
            /// </summary>
            None = 0,
            SolidLine = 1,
            BoldLine = 2,
            DottedLine = 3,
            StubLine = 4,
        }
        /// <summary>
        /// 文字信息显示方式
        /// </summary>
        public enum ShowInfoStyle
        {
            /// <summary>
            /// GetStringInfo maps each value to an order of title, value and percent; the numbers
            /// are given explicitly.
            /// </summary>
            None = 0,
            Title_Value = 1,
            Value_Title = 2,
            Title = 3,
            Value = 4,
            Title_Value_Percent = 5,
            Title_Percent_Value = 6,
            Title_Perent = 7,
            Value_Perent = 8,
            Perent_Title = 9,
            Perent_Value = 10,
            Perent = 11,
        }
        /// <summary>
        /// 文字排列方式
        /// </summary>
        public enum TextShowStyle
        {
            Level = 0,
            Vertical = 1,
        }
        /// <summary>
        /// 文字对齐方式
        /// </summary>
        public enum TextValign
        {
            /// <summary>
            /// DrawTitle uses these values to choose the x position and StringAlignment of the
            /// title and extra-info lines.
            /// </summary>
            Left = 0,
            Right = 1,
            Center = 2,
        }
        #endregion

        #region 变量

        #region 静态变量
        /// <summary>
        /// 是否一开始是静态的
        /// </summary>
        private static bool isstatic;
        /// <summary>
        /// 颜色集合.
        /// </summary>
        private static List<byte[]> colors;
        /// <summary>
        /// 饼状图
        /// </summary>
        private static string picpath;
        /// <summary>
        /// 条状图
        /// </summary>
        private static string barpath;
        /// <summary>
        /// 折线图
        /// </summary>
        private static string linepath;
        #endregion
        #region 父类传过来的
        /// <summary>
        /// Page的父类称.
        /// </summary>
        private Page proPage;
        #endregion
        #region 是否
        /// <summary>
        /// 是否显示标题(一般特征).
        /// </summary>
        private bool isTitle;
        /// <summary>
        /// 是否显示附加信息(一般特征).
        /// </summary>
        private bool isAppendInfo;
        /// <summary>
        /// 图片是否显示alt提示.
        /// </summary>
        private bool isAltData;
        /// <summary>
        /// 是否自动更新.
        /// </summary>
        private bool isAotuUpdate;
        #endregion
        #region 字段
        /// <summary>
        /// 图片的alt数据(一般特征).
        /// </summary>
        private string altData;
        /// <summary>
        /// 距离右边的长度(一般特征).
        /// </summary>
        private int rightWidth;
        /// <summary>
        /// 距离底部的长度(一般特征).
        /// </summary>
        private int bottomHeith;
        /// <summary>
        /// 距离上面的长度(一般特征).
        /// </summary>
        private int topHeith;
        /// <summary>
        /// 距离左边的长度(一般特征).
        /// </summary>
        private int leftWidth;
        /// <summary>
        /// 图表和右边之间的距离(一般特征).
        /// </summary>
        private int middleWidth;
        /// <summary>
        /// 图片的实际宽度(一般特征).
        /// </summary>
        private int realityWidth;
        /// <summary>
        /// 图片的实际高度(含命名等)(一般特征).
        /// </summary>
        private int realityHeight;
        /// <summary>
        /// 图像背景色(一般特征).
        /// </summary>
        private System.Drawing.Color backGroundColor;
        /// <summary>
        /// 是否需要刷新(一般特征).
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// 外框颜色(一般特征).
        /// </summary>
        private System.Drawing.Color borderColor;
        /// <summary>
        /// 外框样式(一般特征).
        /// </summary>
        private LineStyle borderStyle;
        /// <summary>
        ///设计模板的名称(一般特征).
        /// </summary>
        private string templateName;
        /// <summary>
        /// 鼠标移入左键等触发的脚本代码(一般特征).
        /// </summary>
        private string clientOutString;
        /// <summary>
        /// 标题位置(如: <code>ChartsBase.TextValign.Left </code>).
        /// </summary>
        private TextValign titleValign;
        /// <summary>
        /// 附加信息位置(如: <code>ChartsBase.TextValign.Left </code>).
        /// </summary>
        private TextValign appendInfoValign;
        /// <summary>
        /// 标题字体颜色.
        /// </summary>
        private System.Drawing.Color titleColor;
        /// <summary>
        /// 附加信息字体颜色.
        /// </summary>
        private System.Drawing.Color appendInfoColor;
        /// <summary>
        /// 标题字体(如: <code>style ., size </code>).
        /// </summary>
        private Font titleFont;
        /// <summary>
        /// 附加信息字体(如: <code>style ., size </code>).
        /// </summary>
        private Font appendInfoFont;
        /// <summary>
        /// 距离上面的距离.
        /// </summary>
        private int titleTop;
        /// <summary>
        /// 距离左边的距离.
        /// </summary>
        private int titleLeft;
        /// <summary>
        /// 距离右边边的距离.
        /// </summary>
        private int titleRight;
        /// <summary>
        /// 距离上面的距离.
        /// </summary>
        private int appendInfoTop;
        /// <summary>
        /// 距离左边的距离.
        /// </summary>
        private int appendInfoLeft;
        /// <summary>
        /// 距离右边边的距离.
        /// </summary>
        private int appendInfoRight;
        /// <summary>
        /// 标题文字.
        /// </summary>
        private string title;
        /// <summary>
        /// 附加信息文字(含认证, 报表等).
        /// </summary>
        private string appendInfo;
        /// <summary>
        /// 数据提示分隔符.
        /// </summary>
        private char separator;
        /// <summary>
        /// 示例图的宽度.
        /// </summary>
        private int cutlineWidth;
        /// <summary>
        /// 示例图的高度.
        /// </summary>
        private int cutlineHeight;
        /// <summary>
        /// 示例图距离上面的长度.
        /// </summary>
        private int cutlineTop;
        /// <summary>
        /// 示例图距离左边的长度.
        /// </summary>
        private int cutlineLeft;
        /// <summary>
        /// 示例图距离右边的长度.
        /// </summary>
        private int cutlineRight;
        /// <summary>
        /// 各个示例图之间间隔的长度.
        /// </summary>
        private int cutlineGap;
        /// <summary>
        /// 示例图说明文字字体的颜色.
        /// </summary>
        private Color cutlineInfoTextColor;
        /// <summary>
        /// 示例图说明文字字体(如: <code>style ., size </code>).
        /// </summary>
        private Font cutlineInfoTextFont;
        /// <summary>
        /// 示例图和文字的布局(如 <code>ChartsBase.LabelValign.Bottom </code>).默认为横排和右边
        /// </summary>
        private LabelValign cutlineValign;
        /// <summary>
        /// 是否显示示例图.
        /// </summary>
        private bool iscutlineShow;
        /// <summary>
        /// 示例图的外框边线样式(针对饼形图，和条形图有效,如: <code>ChartsBase.LineStyle.SolidLine </code>).
        /// </summary>
        private LineStyle cutlineOutBorder;
        /// <summary>
        /// 示例图的外框边线颜色.
        /// </summary>
        private Color cutlineBorderOutColor;
        #endregion
        #region 对象
        /// <summary>
        /// 数据集合.
        /// </summary>
        private ChartsDataLists chartslists;
        /// <summary>
        /// 指定的行对应的字段名称
        /// </summary>
        private string rowsText;
        /// <summary>
        /// 指定的列对应的字段名称
        /// </summary>
        private string columnsText;
        /// <summary>
        /// 指定的值对应的字段名称
        /// </summary>
        private string valuesText;
        /// <summary>
        /// 数据源
        /// </summary>
        private object dataSource;
        /// <summary>
        /// 数据源js形式
        /// </summary>
        private string jsdataSource;
        /// <summary>
        /// 输出图像的字符串.
        /// </summary>
        private string imgStr;
        #endregion
        #endregion

    }
}
