/*
 * Supports editing label elements in the designer. EditorItem.Display draws an element's content
 * and, when the element is selected, eight resize handles from labelcorneritems. Each handle's
 * execute call records that handle's square, so InRect can later find the handle under the
 * pointer. LabelFontDef reads bitmap font cell sizes from the FontSize section of the language ini
 * through a static instance shared by all items. It sizes an element's box from its caption with
 * SkiaSharp, GDI+ or the bitmap font, depending on Pub.labelmodeIndex. The SR attributes fetch
 * property grid names and descriptions from the same ini, and MyEditor turns a subclass's list
 * into a dropdown editor.
 */
using System;
using SkiaSharp;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using System.Resources;
using System.Reflection;
using ThoughtWorks.QRCode.Codec;

namespace LS2.Class
{
    /// <summary>
    /// One resize handle. Its cursor and Index are fixed when labelcorneritems builds it, but Rect
    /// only gets a value once execute has drawn it. Before the first draw Rect is an empty
    /// rectangle at the origin, so hit tests against it never match.
    /// </summary>
    public class labelcorneritem
    {
        public Color CanvasColor
        {
            get
            {
                return canvasColor;
            }
            set
            {
                canvasColor = value;
            }
        }
        public Color LockedColor
        {
            get
            {
                return lockedColor;
            }
            set
            {
                lockedColor = value;
            }
        }
        public Boolean Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }
        public Cursor Cr
        {
            get
            {
                return cr;
            }
            set
            {
                cr = value;
            }
        }
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        public Rectangle Rect
        {
            get
            {
                return rect;
            }
        }
        /// <summary>
        /// Draws the handle as a size by size square at (left, top) with a one-pixel black border.
        /// The fill is LockedColor when locked is 1 and CanvasColor otherwise. The square is stored
        /// in rect, so later hit tests use the position drawn last. The brush and pen are made on
        /// each call and disposed at its end.
        /// </summary>
        public void execute(int left,int top,int size,Graphics g,int locked)
        {
            rect = new Rectangle(left, top, size, size);
            SolidBrush myBrush = null;
            if (locked == 1)
                myBrush = new SolidBrush(LockedColor);
            else
                myBrush = new SolidBrush(CanvasColor);
            Pen myPen = new Pen(Color.Black, 1);
            g.FillRectangle(myBrush, rect);
            g.DrawRectangle(myPen, rect);
            myBrush.Dispose();
            myPen.Dispose();
        }
        /// <summary>
        /// Position number 1 to 8, given by labelcorneritems; it is 0 until then.
        /// </summary>
        private int index = 0;
        private Rectangle rect;
        private Boolean visible = false;
        private Color canvasColor = Color.GreenYellow;
        private Color lockedColor = Color.LightGray;
        /// <summary>
        /// Resize cursor paired with this handle, set in labelcorneritems.Add.
        /// </summary>
        private Cursor cr;
    }

    public class labelcorneritems
    {
        List<labelcorneritem> buttons = new List<labelcorneritem>();
        /// <summary>
        /// Adds the handles in a fixed order, which must match the xs and ys arrays in
        /// EditorItem.Display. The order is 1 top-left, 2 top-middle, 3 top-right, 4 middle-left, 5
        /// middle-right, 6 bottom-left, 7 bottom-middle and 8 bottom-right. Each handle gets the
        /// resize cursor for its direction.
        /// </summary>
        public labelcorneritems()
        {
            Add(1, Cursors.SizeNWSE);
            Add(2, Cursors.SizeNS);
            Add(3, Cursors.SizeNESW);
            Add(4, Cursors.SizeWE);
            Add(5, Cursors.SizeWE);
            Add(6, Cursors.SizeNESW);
            Add(7, Cursors.SizeNS);
            Add(8, Cursors.SizeNWSE);
        }
        void Add(int id, Cursor cr)
        {
            labelcorneritem corneritem = new labelcorneritem();
            corneritem.Index = id;
            corneritem.Cr = cr;
            buttons.Add(corneritem);
        }
        /// <summary>
        /// A half-open test like Rectangle.Contains: the left and top edges count, the right and
        /// bottom edges do not. A 6-pixel handle at left 7 therefore covers x 7 to 12.
        /// </summary>
        private Boolean PtInRect(Rectangle Rect, Point P)
        {
            return
            P.X >= Rect.Left && P.X < Rect.Right &&
             P.Y >= Rect.Top && P.Y < Rect.Bottom;
        }
        /// <summary>
        /// index is the 0-based list position, so Items(0) is the handle whose Index is 1. Values
        /// outside 0 to 7 throw from the list indexer.
        /// </summary>
        public labelcorneritem Items(int index)
        {
            return buttons[index];
        }
        /// <summary>
        /// Returns the first handle, in list order, whose last drawn square contains p, or null if
        /// none does. Handles overlap on small elements. With width 4 the top-left square spans
        /// left-3 to left+2 and the top-middle square spans left-1 to left+4, so a point at left+1
        /// returns handle 1.
        /// </summary>
        public labelcorneritem InRect(Point p)
        {
            labelcorneritem tmpCorneritem = null;
            for (int i = 0; i < buttons.Count; i++)
            {
                tmpCorneritem = buttons[i];
                if (PtInRect(tmpCorneritem.Rect, p))
                {
                    return tmpCorneritem;
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Cell size of one bitmap font, filled from the FontSize section. A default record has option
    /// value 0 and zero width and height.
    /// </summary>
    public struct fontRecord
    {
        public FontOption option;
        public int height;
        public int width;
        /// <summary>
        /// Parameters come as width then height, the same order as the "WxH" text in the ini.
        /// </summary>
        public fontRecord(FontOption mode, int w, int h) { option = mode; height = h; width = w; }
    }

    public class LabelFontDef
    {
        /// <summary>
        /// Slot i holds the font whose FontOption value is i; slots the ini does not fill stay
        /// default.
        /// </summary>
        fontRecord[] fonts = new fontRecord[20];

        public LabelFontDef()
        {
            try
            {
                inifiles languageini = new inifiles(Pub.CurrentlyLanguage);
                string[] fontitems = languageini.GetIdents("FontSize");
                if (fontitems != null)
                {
                    for (int i = 0; i < fontitems.Length; i++)
                    {
                        // Each ident of the FontSize section names the slot it fills.
                        int id = Convert.ToInt32(fontitems[i]);
                        // An ident above 19 ends the whole loop, so later idents are not read
                        // either. A negative or non-numeric ident throws and lands in the catch.
                        if (id > 19) return;
                        string v = languageini.IniReadValue("FontSize", fontitems[i], "");
                        // An empty value leaves its slot default.
                        if (v == string.Empty)
                            continue;
                        string[] vv = v.Split(new char[] { 'x' });//先分割数据
                        // An ident 3 with value "8x16" fills slot 3 with width 8 and height 16. A
                        // value without an 'x' throws on vv[1].
                        fonts[id] = new fontRecord((FontOption)id, Convert.ToInt32(vv[0].Trim()), Convert.ToInt32(vv[1].Trim()));
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure shows its message and abandons the remaining idents; slots already
                // filled are kept.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Sets w and h to the size an element needs for caption. Pub.labelmodeIndex picks the
        /// branch: modes 3 to 8, 12 and 13 measure with SkiaSharp. Other modes use GDI+ for id 7031
        /// and render the bitmap font for any other id. Each Max then Min pair leaves w and h equal
        /// to the measured size, whatever they held on entry.
        /// </summary>
        public void AdjustFont(int id,FontOption mode, Font font, string caption,LabelEddy shapeeddy, ref int w, ref int h)
        {
            EditorItem item = new EditorItem();
            if (Pub.labelmodeIndex==3 || Pub.labelmodeIndex == 4 || Pub.labelmodeIndex == 5 || Pub.labelmodeIndex == 6 || Pub.labelmodeIndex == 7 || Pub.labelmodeIndex == 8|| Pub.labelmodeIndex==12 || Pub.labelmodeIndex==13)
            {
                SKPaint paint = new SKPaint();
                paint.TextSize = font.Size;
                // These ids measure with Pub.numberTypeface, all others with Pub.defaultTypeface.
                if (id == 9302 || id == 9303 || id == 9304 || id == 9305 || id == 9320 || id == 9322 ||id==9324)
                {
                    paint.Typeface = Pub.numberTypeface;
                }
                else
                {
                    paint.Typeface = Pub.defaultTypeface;
                }
                
                // Lines split only on CRLF, so a lone LF does not start a new measured line here.
                string[] lines = caption.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                var textwidth = lines.Max(s => paint.MeasureText(s));
                SKFontMetrics fontMetrics = paint.FontMetrics;
                float fontHeight = (fontMetrics.Descent - fontMetrics.Ascent) + paint.FontSpacing * (lines.Length - 1);//字符串的高度
                paint.Dispose();
                // The widest line sets the width, plus 13 padding. Height is one line's
                // ascent-to-descent span plus the line spacing for every further line, as the
                // text is drawn, plus 6.
                w = Math.Max(w, (int)textwidth + 13);
                // For two lines with ascent -10, descent 3 and spacing 15, fontHeight is 13 + 15 =
                // 28 and h becomes 34. Unlike the other branches, this one does not swap w and h
                // for Eddy90 or Eddy270.
                h = Math.Max(h, (int)fontHeight + 6);
                w = Math.Min(w, (int)textwidth + 13);
                h = Math.Min(h, (int)fontHeight + 6);
            }
            else
            {
                if (id == 7031)
                {
                    // MeasureString needs a Graphics. A scratch 1024 x 1024 bitmap supplies one
                    // and is disposed right after; the result then gets 5 pixels of width and 1 of
                    // height.
                    Bitmap image = new Bitmap(1024, 1024);
                    Graphics g = Graphics.FromImage(image);
                    SizeF size1 = g.MeasureString(caption, font);
                    g.Dispose();
                    image.Dispose();
                    w = Math.Max(w, (int)size1.Width + 5);
                    h = Math.Max(h, (int)size1.Height + 1);
                    w = Math.Min(w, (int)size1.Width + 5);
                    h = Math.Min(h, (int)size1.Height + 1);
                }
                else
                {
                    // The size comes from the bitmap DrawFont renders for caption. It is then
                    // raised to at least one cell of the mode's font, so a 20 x 12 bitmap with a
                    // 24 x 16 cell gives 24 x 16.
                    fontRecord fr = GetFont(mode);
                    // DrawFont runs on a new EditorItem, so its colours come from that item's
                    // Background and Foreground, not from the element being sized.
                    Bitmap bm = item.DrawFont(mode, caption, (BackgroundColor)item.Background, (ForegroundColor)item.Foreground);
                    w = Math.Max(w, bm.Width);
                    h = Math.Max(h, bm.Height);
                    w = Math.Min(w, bm.Width);
                    h = Math.Min(h, bm.Height);
                    if (fr.width > w)
                    {
                        w = fr.width;
                    }
                    if (fr.height > h)
                    {
                        h = fr.height;
                    }
                }
                // For a quarter-turn rotation the element's box is the turned text box, so width
                // and height swap. This applies to both the GDI+ and the bitmap-font results.
                if (shapeeddy == LabelEddy.Eddy90 || shapeeddy == LabelEddy.Eddy270)
                {
                    int tmp = w;
                    w = h;
                    h = tmp;
                }
            }
        }
        
        /// <summary>
        /// A variant of AdjustFont without the SkiaSharp path. Because &amp;&amp; binds tighter
        /// than ||, the GDI+ branch runs for any mode other than 0, 1, 2, 9, 10 and 11, and for id
        /// 7031 in any mode. Its padding is 1 pixel each way, and it never swaps that result for
        /// rotation.
        /// </summary>
        public void AdjustFont1(int id,FontOption mode, Font font, string caption, LabelEddy shapeeddy, ref int w, ref int h)
        {
            if (Pub.labelmodeIndex != 0 && Pub.labelmodeIndex != 1 && Pub.labelmodeIndex != 2 && Pub.labelmodeIndex != 9 && Pub.labelmodeIndex != 10 && Pub.labelmodeIndex != 11 || id== 7031)
            {
                Bitmap image = new Bitmap(1024, 1024);
                Graphics g = Graphics.FromImage(image);
                SizeF size = g.MeasureString(caption, font);
                g.Dispose();
                image.Dispose();
                w = Math.Max(w, (int)size.Width + 1);
                h = Math.Max(h, (int)size.Height + 1);
                w = Math.Min(w, (int)size.Width + 1);
                h = Math.Min(h, (int)size.Height + 1);
            }
            else
            {
                fontRecord fr = GetFont(mode);
                EditorItem item = new EditorItem();
                Bitmap bm = item.DrawFont(mode, caption, (BackgroundColor)item.Background, (ForegroundColor)item.Foreground);
                w = Math.Max(w, bm.Width);
                h = Math.Max(h, bm.Height);
                w = Math.Min(w, bm.Width);
                h = Math.Min(h, bm.Height);
                if (fr.width > w)
                {
                    w = fr.width;
                }
                if (fr.height > h)
                {
                    h = fr.height;
                }
                if (shapeeddy == LabelEddy.Eddy90 || shapeeddy == LabelEddy.Eddy270)
                {
                    int tmp = w;
                    w = h;
                    h = tmp;
                }
            }
        }
        /// <summary>
        /// Sizes an element to the bitmap that DrawQRCode returns on a new EditorItem, plus one
        /// pixel of height. Display draws QR codes at their own size from Rect's corner.
        /// </summary>
        public void AdjustQRCode(ref int w, ref int h)
        {
            EditorItem item = new EditorItem();
            Bitmap bm = item.DrawQRCode();
            w = Math.Max(w, bm.Width);
            h = Math.Max(h, bm.Height + 1);
            w = Math.Min(w, bm.Width);
            h = Math.Min(h, bm.Height + 1);
        }
        /// <summary>
        /// Slot i is either unfilled, with option value 0, or filled, with option i. A mode with a
        /// nonzero value can therefore match only its own slot. The result is fonts[(int)mode] when
        /// that slot was loaded, and fonts[0] otherwise.
        /// </summary>
        public fontRecord GetFont(FontOption mode)
        {
            for (int i = 0; i < fonts.Length; i++)
            {
                if (fonts[i].option == mode)
                {
                    return fonts[i];
                }
            }
            return fonts[0];
        }
        /// <summary>
        /// Number of whole cells of the mode's font that fit in width, at least 1: width 100 with
        /// 8-pixel cells gives 12. Unlike GetFont there is no fallback, so a nonzero mode whose
        /// slot was not loaded gives 0.
        /// </summary>
        public int GetWidth(FontOption mode, int width)
        {
            for (int i = 0; i < fonts.Length; i++)
            {
                if (fonts[i].option == mode)
                {
                    return Math.Max(width / fonts[i].width, 1);
                }
            }
            return 0;
        }
        /// <summary>
        /// Same as GetWidth but for rows: height 40 with 16-pixel cells gives 2.
        /// </summary>
        public int GetHeight(FontOption mode, int height)
        {
            for (int i = 0; i < fonts.Length; i++)
            {
                if (fonts[i].option == mode)
                {
                    return Math.Max(height / fonts[i].height, 1);
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Reads the property grid name from key DisplayKey in the SR section of the language ini,
    /// passing the base DisplayName as the default value.
    /// </summary>
    public class SRDisplayNameAttribute : DisplayNameAttribute
    {
        private string DisplayKey = "";
        private inifiles languageini = null;
        public SRDisplayNameAttribute(string displaykey)
        {
            DisplayKey = displaykey;
            // The ini is picked from Pub.CurrentlyLanguage when the attribute object is created;
            // the lookup itself runs on every read of DisplayName.
            languageini = new inifiles(Pub.CurrentlyLanguage);
        }

        public override string DisplayName
        {
            get
            {
                return languageini.IniReadValue("SR", DisplayKey, base.DisplayName);
            }
        }
    }

    /// <summary>
    /// Same scheme as SRDisplayNameAttribute, applied to the property description.
    /// </summary>
    public class SRDescriptionAttribute : DescriptionAttribute
    {
        private string DescriptionKey = "";
        private inifiles languageini = null;
        public SRDescriptionAttribute(string descriptionKey)
        {
            DescriptionKey = descriptionKey;
            languageini = new inifiles(Pub.CurrentlyLanguage);
        }

        public override string Description
        {
            get
            {
                return languageini.IniReadValue("SR", DescriptionKey, base.Description);
            }
        }
    }

    /// <summary>
    /// Base for property grid dropdown editors: a subclass fills _list in GetConvertList, and
    /// EditValue shows those entries in a ComboBox.
    /// </summary>
    public abstract class MyEditor : UITypeEditor
    {
        public abstract void GetConvertList();
        public List<object> _list = null;

        public MyEditor()
        {
            _list = new List<object>();
            // This is a virtual call from the base constructor, so it runs before the subclass
            // constructor body. It can rely on the subclass's field initializers but not on values
            // set in that body. _list must already exist, which is why it is created first.
            GetConvertList();
        }

        //获取编辑器样式         
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // We will show a dropdown menu 
            return UITypeEditorEditStyle.DropDown;
        }

        //编辑值
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The value being edited sits in an anonymous object, which the event handler replaces
            // with the chosen item. Reading it back by reflection returns the original value when
            // nothing is picked.
            object d = new { value = value };
            IWindowsFormsEditorService svc =
                (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service no dropdown appears and the value comes back unchanged.
            if (svc != null)
            {
                ComboBox comboBox = new ComboBox();
                comboBox.Items.AddRange(_list.ToArray());
                // A value not found in _list gives index -1, so the box opens with nothing
                // selected.
                comboBox.SelectedIndex = comboBox.Items.IndexOf(d.GetType().GetProperty("value").GetValue(d));
                comboBox.SelectedIndexChanged += delegate (object s, EventArgs e)
                {
                    d = new { value = comboBox.SelectedItem };
                };
                // DropDownControl blocks until the dropdown closes, so by the return d holds the
                // last selection.
                svc.DropDownControl(comboBox);
            }
            return d.GetType().GetProperty("value").GetValue(d);
        }
    }

    /// <summary>
    /// Maps 0 and 1 to the texts that Pub.systemstringdefine1 gives for "No" and "Yes".
    /// </summary>
    public class PropertyGridBoolItem : ComboboxItemTypeConvert
    {

        /// <summary>
        /// What is stored is what Pub.systemstringdefine1.IndexOf returns for each text.
        /// </summary>
        public override void GetConvertHash()
        {
            _hash.Add(0, Pub.systemstringdefine1.IndexOf("No"));
            _hash.Add(1, Pub.systemstringdefine1.IndexOf("Yes"));

        }
    }
}

namespace LS2.Class
{
    /// <summary>
    /// 标签上的一个元素：字段、构造与各分部文件共用的成员。
    /// </summary>
    public partial class EditorItem : Attribute, IComparable<EditorItem>
    {
        #region 变量
        /// <summary>
        /// 元素目录与字体定义只读一次，所有元素共用
        /// </summary>
        private static Element elementcatalog = new Element();
        private static LabelFontDef labelfontdef = new LabelFontDef();
        private static CFont cfont = new CFont();
        private static QRCodeEncoder qrencoder = new QRCodeEncoder();

        /// <summary>
        /// Each item has its own eight handles, so their rectangles follow this item's last
        /// Display.
        /// </summary>
        private labelcorneritems labelcorner = new labelcorneritems();
        private QuanotraEncoding encoding = new QuanotraEncoding();

        private int id = 0;
        private int type = 0;
        private int property = 0;
        private int property2 = 0;
        private int x = 0;
        private int y = 0;
        private int width = 0;
        private int height = 0;
        private int oldx = 0;
        private int oldy = 0;
        private int oldwidth = 0;
        private int oldheight = 0;
        private int labelwidth = 0;
        private int labelheight = 0;
        private float coefficient = 1.0f;
        private int itemindex = 0;
        private int olditem = 0;
        private int flag1 = 0;
        private int flag2 = 0;
        private int horizontalCnt = 0;
        private int verticalCnt = 0;

        private string caption = "";
        private string name = "";
        private string displayname = "";
        private string imagefile = "";
        private Bitmap imagemap = null;
        private Font font = new Font("Arial", 12f);
        private int fontsize = 12;
        private FontOption fonttype = FontOption.Font0;
        private int fontthickness = 0;
        private int fontpropbold = 0;
        private int fontpropreverse = 0;
        private int fixheight = 0;
        private int autoline = 0;
        private bool isbold = false;
        private bool strikeout = false;
        private bool printunit = false;
        private bool isprint = true;
        private bool locked = false;
        private bool islabelcorneritemuse = true;

        private SelectOption option = SelectOption.soNULL;
        private LabelDataOption labeloption = LabelDataOption.ldoNULL;
        private PackageDataOption pdataoption = PackageDataOption.pdoNULL;
        private DesignOption designoption = DesignOption.doDesign;
        private HorizontalOption horizontalAlign = HorizontalOption.hoLeft;
        private VerticalOption verticalAlign = VerticalOption.hoCenter;
        private BackgroundColor background = BackgroundColor.bgTransparent;
        private ForegroundColor foreground = ForegroundColor.fgBlack;
        private BackgroundColor epbackground = BackgroundColor.bgWhite;
        private ForegroundColor epforeground = ForegroundColor.fgBlack;
        private int regions = 0;
        private LabelEddy shapeeddy = LabelEddy.Eddy0;
        private EddyOption eddy = EddyOption.eo0;
        private EddyOption b_eddy = EddyOption.eo0;
        private FrameOption frame = FrameOption.foNULL;
        private FillOption fill = FillOption.None;
        private ShapeOption shape = ShapeOption.Rectangle;
        private LineSizeOption linesize = LineSizeOption.Line1;
        private int rows = 2;
        private int cols = 2;

        private BarcodeTypeOption barcodetype = BarcodeTypeOption.Barcode;
        private BarcodeSizeOption barcodesize = BarcodeSizeOption.WidthInt;
        private BarcodeHeightSize barcodeheight = BarcodeHeightSize.barcode_height0;
        private TwoDimensionCodeSizeOption twodimensioncode = TwoDimensionCodeSizeOption.opSize3;
        private XGCodeVerOption xgtwodimensioncodever = XGCodeVerOption.Ver1;
        private XGCodeSizeOption xgtwodimensioncodesize = XGCodeSizeOption.Size2;

        private TimeFormatOption timeformat = TimeFormatOption.NULL;
        private DateFormatOption dateformat = DateFormatOption.NULL;
        private int dateformatchar = 0;
        private MonthFormatOption monthformat = MonthFormatOption.Monthformat1;
        private HoursClockFormatOption hoursclock = HoursClockFormatOption.hcf24;
        private PriceStyleOption pricestyle = PriceStyleOption.NoDecimal;
        private int thousandsplit = 0;
        private int textformat = 0;
        private TextSplitTypeOption textsplittype = TextSplitTypeOption.tstoNULL;
        private int textsplitchar = 0;
        private PrefixionZeroOption prefixionzero = PrefixionZeroOption.pzPrint;
        private Advert advertnumber = Advert.Number0;
        private ExtNum extendnumber = ExtNum.Number0;
        private int textNo = 0;
        private int imageno = 0;
        private int stretch = 0;
        private PropertyPeriods visibles = new PropertyPeriods();
        #endregion

        #region 属性
        [Browsable(false)]
        public Rectangle Rect
        {
            // Built fresh from x, y, width and height on every read. The Rectangle is a value
            // copy, so changing it does not move the item.
            get { return new Rectangle(x, y, width, height); }
        }
        [Browsable(false)]
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
        [Browsable(false)]
        public int Property
        {
            get { return property; }
            set { property = value; }
        }
        [Browsable(false)]
        public int Property2
        {
            get { return property2; }
            set { property2 = value; }
        }
        [Browsable(false)]
        public SelectOption Option
        {
            get { return option; }
            set { option = value; }
        }
        [Browsable(false)]
        public LabelDataOption Labeloption
        {
            get { return labeloption; }
            set { labeloption = value; }
        }
        [Browsable(false)]
        public PropertyPeriods Visibles
        {
            get { return visibles; }
            set { visibles = value; }
        }
        [SRDisplayName("EditorItemFontSize")]
        [Editor(typeof(PropertyGridComboxItemFontSize), typeof(UITypeEditor))]
        [SRDescription("EditorItemFontSizeSize")]
        public float FontSize
        {
            get { return font.Size; }
            set
            {
                // Font is immutable, so a new one is made with the same family and style.
                font = new Font(font.FontFamily, value, font.Style);
                // Only the integer part is kept here: a size of 10.5 stays in font but is stored
                // as 10.
                fontsize = (int)value;
                PrintRefresh();
            }
        }
        #endregion

        /// <summary>
        /// 点是否在元素内（左、上边在内，右、下边在外）
        /// </summary>
        public bool PtInRect(Point p)
        {
            return Rect.Contains(p);
        }

        /// <summary>
        /// 按形状画出元素的轮廓
        /// </summary>
        public void displayshape(Graphics e, Pen pen)
        {
            if (shape == ShapeOption.Ellipse)
                e.DrawEllipse(pen, Rect);
            else
                e.DrawRectangle(pen, Rect);
        }

        /// <summary>
        /// 与编辑器背景同色或透明的画笔颜色改为黑色，免得边框看不见
        /// </summary>
        public Color CheckPenColor(Color color, labeleditor editor)
        {
            // editor may be null; then only fully transparent colours are replaced. Colours are
            // compared by ARGB, so a shade that differs only in alpha counts as different.
            if (color.A == 0 || (editor != null && color.ToArgb() == editor.BackColor.ToArgb()))
                return Color.Black;
            return color;
        }

        /// <summary>
        /// 在编辑器上画出元素，选中时再画 8 个控制点
        /// </summary>
        public void Display(Graphics g, labeleditor editor)
        {
            Pen blackPen = new Pen(Color.Black, 1);
            // Items whose pdataoption is pdoNULL get a dotted outline pen.
            if (pdataoption == PackageDataOption.pdoNULL)
                blackPen.DashStyle = DashStyle.Dot;
            // Content branches are checked in this order: table, image or picture, the three
            // QR-style barcode types, then text. The first match wins.
            if (labeloption == LabelDataOption.ldoTable)
            {
                drawTable(g, editor);
            }
            else if (labeloption == LabelDataOption.ldoImage || labeloption == LabelDataOption.ldoPicture)
            {
                // An image item with no loaded bitmap shows only its outline.
                if (imagemap != null)
                    g.DrawImage(imagemap, Rect);
                else
                    displayshape(g, blackPen);
            }
            else if (barcodetype == BarcodeTypeOption.QRCode || barcodetype == BarcodeTypeOption.GS1QR || barcodetype == BarcodeTypeOption.GS1MATRIX)
            {
                // The QR bitmap is drawn at its own size from the top-left corner, not scaled to
                // Rect; AdjustQRCode sizes the item to match.
                g.DrawImage(DrawQRCode(), Rect.Location);
            }
            else
            {
                DisplayString(g, editor, blackPen);
            }
            // Handles are drawn after the content so they stay on top of it.
            if (option == SelectOption.soSelected && islabelcorneritemuse)
            {
                // Each 6-pixel handle is centred on a corner or an edge midpoint. For Rect (10,
                // 20, 50, 30), handle 1 starts at (7, 17) and handle 2 at (32, 17).
                int size = 6;
                int[] xs = { Rect.Left, Rect.Left + Rect.Width / 2, Rect.Right, Rect.Left, Rect.Right, Rect.Left, Rect.Left + Rect.Width / 2, Rect.Right };
                int[] ys = { Rect.Top, Rect.Top, Rect.Top, Rect.Top + Rect.Height / 2, Rect.Top + Rect.Height / 2, Rect.Bottom, Rect.Bottom, Rect.Bottom };
                for (int i = 0; i < 8; i++)
                {
                    // execute also stores each handle's square, which labelcorneritems.InRect
                    // tests later. The order of xs and ys must match the order in which the
                    // handles were added.
                    labelcorner.Items(i).execute(xs[i] - size / 2, ys[i] - size / 2, size, g, Locked);
                }
            }
        }
    }
}
