/*
 * Exposes the editable state of one label element as properties for a property grid. Most setters
 * write a private backing field and then call PrintRefresh, which raises OnRefresh so a subscriber
 * can redraw. Many public properties are typed int and cast to or from an enum field, and their
 * TypeConverter attributes attach the converter classes that supply the choices. Some setters also
 * derive other state from the new value. ThousandSplit and TextFormat rewrite the sample caption;
 * ShapeEddy, Stretch, FixHeight, BarcodeType, Eddy, Fonttype, Font and Twodimensioncode move or
 * resize the item's box. ShapeEddy picks an AdjustShapeEddy helper by the current rotation, so it
 * must adjust the geometry before it stores the new rotation.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.ComponentModel;

namespace LS2.Class
{
    #region EditorItem可通过选中的Label修改属性
    //==================================================================
    //		class EditorItem
    //		描    述：可修改选中的图形元素个对象
    //==================================================================
    [TypeConverter(typeof(EditorItem.PropertyConverter))]
    public partial class EditorItem : Attribute, IComparable<EditorItem>
    {
        const string commaescape = "{$2C}";
        /// <summary>
        /// Raised only through PrintRefresh, with this item as sender and a null EventArgs, so
        /// handlers must not read members of e.
        /// </summary>
        public event EventHandler OnRefresh;
        /// <summary>
        /// ID and Id further down both read and write the same id field. ThousandSplit, Font, Eddy
        /// and Fonttype compare id against fixed numbers, so changing it through either name
        /// changes how those setters behave. Neither setter raises OnRefresh.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public int OldItem { get => olditem; set => olditem = value; }

        /// <summary>
        /// Fires OnRefresh only when at least one handler is attached, so setters may call it
        /// freely before anyone subscribes. The second argument is null rather than
        /// EventArgs.Empty.
        /// </summary>
        private void PrintRefresh()
        {
            if (OnRefresh != null)
                OnRefresh(this, null);
        }
        /// <summary>
        /// Rows, Cols and Coefficient store the value as given, with no range check, so zero or
        /// negative values pass through; each then raises OnRefresh.
        /// </summary>
        [SRDisplayName("EditorItemRows"), SRDescription("EditorItemRowsDesc")]
        public int Rows
        {
            get
            {
                return rows;
            }
            set
            {
                rows = value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemCols"), SRDescription("EditorItemColshDesc")]
        public int Cols
        {
            get
            {
                return cols;
            }
            set
            {
                cols = value;
                PrintRefresh();
            }
        }
        public float Coefficient
        {
            get
            {
                return coefficient;
            }
            set
            {
                coefficient = value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// LabelWidth and LabelHeight store without raising OnRefresh. Stretch and FixHeight read
        /// these fields to make the item span the label, so set them before using those options.
        /// </summary>
        public int LabelWidth
        {
            get
            {
                return labelwidth;
            }
            set
            {
                labelwidth = value;
            }
        }
        public int LabelHeight
        {
            get
            {
                return labelheight;
            }
            set
            {
                labelheight = value;
            }
        }
        /// <summary>
        /// Moves the box when the rotation changes away from Eddy0; ShapeEddy calls it with the
        /// target rotation. Quarter turns swap width and height, and Eddy180 shifts x left by the
        /// old width. Example for Eddy180 with x=100 and width=40: x becomes 60. A target of Eddy0
        /// matches no case and leaves the box unchanged. Each move here is undone exactly by the
        /// matching case in the helper for the target rotation.
        /// </summary>
        private void AdjustShapeEddy0(LabelEddy e)
        {
            // The snapshot is taken before any field changes, so later assignments in a case still
            // read the box as it was before the rotation.
            int oldx = x, oldy = y;
            int oldwidth = width, oldheight = height;
            switch (e)
            {
                case LabelEddy.Eddy90:
                    {
                        width = oldheight;
                        height = oldwidth;
                        break;
                    }
                case LabelEddy.Eddy180:
                    {
                        x = oldx - oldwidth;
                        break;
                    }
                case LabelEddy.Eddy270:
                    {
                        width = oldheight;
                        height = oldwidth;
                        // This reads height after it has been swapped, so y moves up by the old
                        // width. Example: x=0, y=50, width=40, height=10 becomes width=10,
                        // height=40, y=10. AdjustShapeEddy270's Eddy0 case adds the old height
                        // (40) back, which restores y=50.
                        y = y - height;
                        break;
                    }
            }
        }
        /// <summary>
        /// Moves the box when leaving Eddy90. Going to Eddy0 only swaps the sides. Going to Eddy180
        /// shifts x left by the old height and swaps. Going to Eddy270 shifts y up by the height.
        /// Example for Eddy180 with x=100, width=10 and height=40: x=60, width=40, height=10.
        /// </summary>
        private void AdjustShapeEddy90(LabelEddy e)
        {
            int oldx = x, oldy = y;
            int oldwidth = width, oldheight = height;
            switch (e)
            {
                case LabelEddy.Eddy0:
                    {
                        width = oldheight;
                        height = oldwidth;
                        break;
                    }
                case LabelEddy.Eddy180:
                    {
                        x = oldx - oldheight;
                        width = oldheight;
                        height = oldwidth;
                        break;
                    }
                case LabelEddy.Eddy270:
                    {
                        // Height is unchanged in this case, so this is the same as subtracting
                        // oldheight. AdjustShapeEddy270's Eddy90 case adds it back.
                        y = y - height;
                        break;
                    }
            }
        }
        /// <summary>
        /// Moves the box when leaving Eddy180; each case is the inverse of the move that led into
        /// Eddy180. Example for Eddy0 with x=60 and width=40: x returns to 100. For Eddy90, x also
        /// grows by the old width and the sides swap.
        /// </summary>
        private void AdjustShapeEddy180(LabelEddy e)
        {
            int oldx = x, oldy = y;
            int oldwidth = width, oldheight = height;
            switch (e)
            {
                case LabelEddy.Eddy0:
                    {
                        x = oldx + oldwidth;
                        break;
                    }
                case LabelEddy.Eddy90:
                    {
                        x = oldx + oldwidth;
                        width = oldheight;
                        height = oldwidth;
                        break;
                    }
                case LabelEddy.Eddy270:
                    {
                        // Going to Eddy270, y moves up and x moves right by the old width, and the
                        // sides swap. Example: x=0, y=100, width=40, height=10 gives x=40, y=60,
                        // width=10, height=40.
                        y = oldy - oldwidth;
                        x = oldx + oldwidth;
                        width = oldheight;
                        height = oldwidth;
                        break;
                    }
            }
        }
        /// <summary>
        /// Moves the box when leaving Eddy270. Every case moves y down by the old height, which
        /// undoes the upward shift made on the way in. Eddy0 and Eddy180 also swap the sides, and
        /// Eddy180 moves x back left by the old height.
        /// </summary>
        private void AdjustShapeEddy270(LabelEddy e)
        {
            int oldx = x, oldy = y;
            int oldwidth = width, oldheight = height;
            switch (e)
            {
                case LabelEddy.Eddy0:
                    {
                        y = oldy + oldheight;
                        width = oldheight;
                        height = oldwidth;
                        break;
                    }
                case LabelEddy.Eddy90:
                    {
                        y = oldy + oldheight;
                        break;
                    }
                case LabelEddy.Eddy180:
                    {
                        y = oldy + oldheight;
                        x = oldx - oldheight;
                        width = oldheight;
                        height = oldwidth;
                        break;
                    }
            }
        }
        /// <summary>
        /// The int is cast straight to the enum. C# does not check the cast, so a number outside
        /// the defined options is stored as is. This setter does not raise OnRefresh.
        /// </summary>
        [SRDescription("Monthformat")]
        [TypeConverter(typeof(PropertyGridComboxItemMonthformat))]
        [SRDisplayName("Monthformat")]
        public int Monthformat
        {
            get
            {
                return (int)monthformat;
            }
            set
            {
                monthformat = (MonthFormatOption)value;
            }
        }
        /// <summary>
        /// Any value other than 1 counts as no separator when the sample caption is chosen.
        /// </summary>
        [SRDescription("ThousandSplitDesc"), SRDisplayName("EditorItemThousandSplit"), TypeConverter(typeof(PropertyGridComboxItemThousandSplit))]
        public int ThousandSplit
        {
            get
            {
                return thousandsplit;
            }
            set
            {
                // The caption is rewritten as sample text, with or without a thousands comma. Ids
                // 3001, 3003, 3004 and 3009 get a "/kg" suffix. Example: id 3003 with value 1
                // gives "999,999.99/kg"; id 3002 with value 0 gives "999999.99". The field is
                // written directly rather than through Caption, so only the single PrintRefresh at
                // the end fires.
                thousandsplit = value;
                if (thousandsplit == 1)
                {
                    if ((id == 3001) || (id == 3003) || (id == 3004) || (id == 3009))
                    {
                        caption = "999,999.99/kg";
                    }
                    else
                    {
                        caption = "999,999.99";
                    }
                }
                else
                {
                    if ((id == 3001) || (id == 3003) || (id == 3004) || (id == 3009))
                    {
                        caption = "999999.99/kg";
                    }
                    else
                    {
                        caption = "999999.99";
                    }
                }
                // Runs after the caption changes so that the new sample text is measured. Width
                // and height are passed by ref, so AdjustFont can resize the box in place.
                labelfontdef.AdjustFont(id, fonttype, font, Caption, shapeeddy, ref width, ref height);
                PrintRefresh();
            }
        }
        /// <summary>
        /// Background, Foreground and PriceStyle each cast the int to its enum without a range
        /// check and then raise OnRefresh.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemBackground))]
        [SRDisplayName("EditorItemBackgroundColor"), SRDescription("BackgroundDesc")]
        public int Background
        {
            get
            {
                return (int)background;
            }
            set
            {
                background = (BackgroundColor)value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemForegroundColor"), SRDescription("ForegroundDesc"), TypeConverter(typeof(PropertyGridComboxItemForeground))]
        public int Foreground
        {
            get
            {
                return (int)foreground;
            }
            set
            {
                foreground = (ForegroundColor)value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemPriceStyle"), TypeConverter(typeof(PropertyGridComboxItemPriceStyle)), SRDescription("PriceStyleDesc")]
        public int PriceStyle
        {
            get
            {
                return (int)pricestyle;
            }
            set
            {
                pricestyle = (PriceStyleOption)value;
                PrintRefresh();
            }
        }
        [TypeConverter(typeof(PropertyGridComboxItemRegions))]
        [SRDescription("RegionsDesc")]
        [SRDisplayName("EditorItemRegions")]
        public int Regions
        {
            get
            {
                return regions;
            }
            set
            {
                regions = value;
            }
        }
        /// <summary>
        /// Epforeground and SL3Epforeground read and write the same epforeground field, and the two
        /// background properties share epbackground in the same way. Only the attached converter
        /// lists differ.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemEpForeground))]
        [SRDisplayName("EditorItemForegroundColor"), SRDescription("ForegroundDesc")]
        public int Epforeground
        {
            get
            {
                return (int)epforeground;
            }
            set
            {
                epforeground = (ForegroundColor)value;
                PrintRefresh();
            }
        }
        [SRDescription("BackgroundDesc")]
        [SRDisplayName("EditorItemBackgroundColor")]
        [TypeConverter(typeof(PropertyGridComboxItemEpBackground))]
        public int Epbackground
        {
            get
            {
                return (int)epbackground;
            }
            set
            {
                epbackground = (BackgroundColor)value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemForegroundColor"), SRDescription("ForegroundDesc"), TypeConverter(typeof(PropertyGridComboxItemSL3EpForeground))]
        public int SL3Epforeground
        {
            get
            {
                return (int)epforeground;
            }
            set
            {
                epforeground = (ForegroundColor)value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemBackgroundColor")]
        [SRDescription("BackgroundDesc")]
        [TypeConverter(typeof(PropertyGridComboxItemSL3EpBackground))]
        public int SL3Epbackground
        {
            get
            {
                return (int)epbackground;
            }
            set
            {
                epbackground = (BackgroundColor)value;
                PrintRefresh();
            }
        }

        public int ItemIndex { get { return itemindex; } set { itemindex = value; } }

        /// <summary>
        /// Only 1 and 0 change the geometry; any other number is stored and refreshed with the box
        /// left as it is.
        /// </summary>
        [SRDescription("EditorItemStretchDesc")]
        [SRDisplayName("EditorItemStretch")]
        [TypeConverter(typeof(PropertyGridBoolItem))]
        public int Stretch
        {
            get
            {
                return stretch;
            }
            set
            {
                // Value 1 saves the current box into the oldx, oldy, oldwidth and oldheight fields
                // and fills the whole label from the origin. Value 0 restores the saved box.
                // Setting 1 twice saves the already stretched box, so a later 0 restores the
                // full-label size rather than the original one.
                stretch = value;
                if (stretch == 1)
                {
                    oldwidth = width;
                    oldheight = height;
                    oldx = x;
                    oldy = y;
                    x = 0;
                    y = 0;
                    width = labelwidth;
                    height = labelheight;
                }
                else if (stretch == 0)
                {
                    x = oldx;
                    y = oldy;
                    width = oldwidth;
                    height = oldheight;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Values 0, 1 and 2 replace the caption with sample text that matches the format. Other
        /// values keep the current caption. The caption field is written directly, so only the one
        /// refresh below fires.
        /// </summary>
        [SRDescription("TextFormat"), TypeConverter(typeof(PropertyGridComboxItemTextFormat)), SRDisplayName("TextFormat")]
        public int TextFormat
        {
            get
            {
                return textformat;
            }
            set
            {
                textformat = value;

                if (textformat == 0)
                {
                    caption = "01/01-12/31";
                }
                else if (textformat == 1)
                {
                    caption = "09:00-12:00";
                }
                else if (textformat == 2)
                {
                    caption = "TO 02/01 12:00";
                }

                PrintRefresh();
            }
        }
        /// <summary>
        /// The value is stored as an enum without a range check and without a refresh.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemHoursClock))]
        [SRDescription("HoursClock"), SRDisplayName("HoursClock")]
        public int HoursClock
        {
            get
            {
                return (int)hoursclock;
            }
            set
            {
                hoursclock = (HoursClockFormatOption)value;
            }
        }
        /// <summary>
        /// A value that matches none of the four rotations, or equals the current one, skips all
        /// adjustment, and the new value is still stored.
        /// </summary>
        [SRDescription("EditorItemShapeEddyDesc"), TypeConverter(typeof(PropertyGridComboxItemEddy))]
        [SRDisplayName("EditorItemShapeEddy")]
        public int ShapeEddy
        {
            get
            {
                return (int)shapeeddy;
            }
            set
            {
                // The helper is chosen by the rotation being left, so this switch has to run
                // before shapeeddy is overwritten on the next statement. Reversing the order would
                // always run the helper for the new rotation, and the box would not move.
                switch (shapeeddy)
                {
                    case LabelEddy.Eddy0:
                        {
                            AdjustShapeEddy0((LabelEddy)value);
                            break;
                        }
                    case LabelEddy.Eddy90:
                        {
                            AdjustShapeEddy90((LabelEddy)value);
                            break;
                        }
                    case LabelEddy.Eddy180:
                        {
                            AdjustShapeEddy180((LabelEddy)value);
                            break;
                        }
                    case LabelEddy.Eddy270:
                        {
                            AdjustShapeEddy270((LabelEddy)value);
                            break;
                        }
                }
                shapeeddy = (LabelEddy)value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// Only 1 sets bold; any other number clears it. The getter reports 1 or 0.
        /// </summary>
        [TypeConverter(typeof(PropertyGridBoolItem))]
        [SRDescription("EditorItemBold"), SRDisplayName("EditorItemBold")]
        public int Bold
        {
            get
            {
                if (isbold)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                isbold = value == 1;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemFont")]
        [SRDescription("EditorItemFontDesc")]
        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // For id 7031 the font is also copied into savedfont. Only ids 7031 and 9302 to
                // 9305 have their box resized by AdjustFont; other ids just store the font.
                font = value;
                if (id == 7031)
                {
                    savedfont = value;
                }
                if (id == 7031 || id == 9302 || id == 9303 || id == 9304 || id == 9305) labelfontdef.AdjustFont(id, fonttype, font, Caption, shapeeddy, ref width, ref height);
                PrintRefresh();
            }
        }
        /// <summary>
        /// Read-only view of the same name field that Name sets.
        /// </summary>
        [SRDisplayName("EditorItemLabelName")]
        [SRDescription("EditorItemLabelNameDesc")]
        public string LabelName
        {
            get
            {
                return name;
            }
        }
        /// <summary>
        /// Only 1 locks the item. No refresh is raised, because locking does not change what is
        /// drawn.
        /// </summary>
        [TypeConverter(typeof(PropertyGridBoolItem))]
        [SRDescription("EditorItemLocked")]
        [SRDisplayName("EditorItemLocked")]
        public int Locked
        {
            get
            {
                return locked ? 1 : 0;
            }
            set
            {
                locked = value == 1;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// PdataOption and Design store the value and raise OnRefresh.
        /// </summary>
        public PackageDataOption PdataOption
        {
            get
            {
                return pdataoption;
            }
            set
            {
                pdataoption = value;
                PrintRefresh();
            }
        }
        public DesignOption Design
        {
            get
            {
                return designoption;
            }
            set
            {
                designoption = value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// Shape, the two Xg code settings and Fill cast the int to their enums unchecked and raise
        /// OnRefresh.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemShape))]
        [SRDisplayName("EditorItemShape")]
        [SRDescription("EditorItemShapeDesc")]
        public int Shape
        {
            get
            {
                return (int)shape;
            }
            set
            {
                shape = (ShapeOption)value;
                PrintRefresh();
            }
        }
        [TypeConverter(typeof(PropertyGridComboxItemXgtwodimensioncodever))]
        [SRDescription("Xgtwodimensioncodever")]
        [SRDisplayName("Xgtwodimensioncodever")]
        public int Xgtwodimensioncodever
        {
            get
            {
                return (int)xgtwodimensioncodever;
            }
            set
            {
                xgtwodimensioncodever = (XGCodeVerOption)value;
                PrintRefresh();
            }
        }
        [TypeConverter(typeof(PropertyGridComboxItemXgtwodimensioncodesize))]
        [SRDisplayName("Xgtwodimensioncodesize")]
        [SRDescription("Xgtwodimensioncodesize")]
        public int Xgtwodimensioncodesize
        {
            get
            {
                return (int)xgtwodimensioncodesize;
            }
            set
            {
                xgtwodimensioncodesize = (XGCodeSizeOption)value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemFill"), TypeConverter(typeof(PropertyGridComboxItemFill)), SRDescription("EditorItemFillDesc")]
        public int Fill
        {
            get
            {
                return (int)fill;
            }
            set
            {
                fill = (FillOption)value;
                PrintRefresh();
            }
        }

        /// <summary>
        /// Delegates the hit test for point p to the labelcorner object exposed by Labelcorner and
        /// returns its result unchanged.
        /// </summary>
        public labelcorneritem GetLabelCorner(Point p)
        {
            return labelcorner.InRect(p);
        }

        /// <summary>
        /// A plain flag whose change still raises OnRefresh.
        /// </summary>
        public bool IslabelcorneritemUse
        {
            get
            {
                return islabelcorneritemuse;
            }
            set
            {
                islabelcorneritemuse = value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// The size depends on eddy, not shapeeddy, and on whether the type is EAN13, EN8 or
        /// EAN13_EXT2_5. Example at eo0: EAN13 gives 226 by 50, and any other type gives 288 by 50.
        /// </summary>
        [SRDescription("EditorItemBarcodeTypeDesc"), SRDisplayName("EditorItemBarcodeType")]
        public BarcodeTypeOption BarcodeType
        {
            get
            {
                return barcodetype;
            }
            set
            {
                barcodetype = value;
                // At eo90 and eo270 the width is fixed at 56 and the height takes the long side,
                // 226 or 288. eo180 has no case, so the size is left unchanged. Width and Height
                // are set through their properties, each of which refreshes, so one change can
                // raise OnRefresh three times.
                switch (eddy)
                {
                    case EddyOption.eo0:
                        if ((BarcodeType == BarcodeTypeOption.EAN13) || (BarcodeType == BarcodeTypeOption.EN8) || (BarcodeType == BarcodeTypeOption.EAN13_EXT2_5))
                        {
                            Width = 226;
                            Height = 50;
                        }
                        else
                        {
                            Width = 288;
                            Height = 50;
                        }
                        break;
                    case EddyOption.eo90:
                        if ((BarcodeType == BarcodeTypeOption.EAN13) || (BarcodeType == BarcodeTypeOption.EN8) || (BarcodeType == BarcodeTypeOption.EAN13_EXT2_5))
                        {
                            Width = 56;
                            Height = 226;
                        }
                        else
                        {
                            Width = 56;
                            Height = 288;
                        }
                        break;
                    case EddyOption.eo270:
                        if ((BarcodeType == BarcodeTypeOption.EAN13) || (BarcodeType == BarcodeTypeOption.EN8) || (BarcodeType == BarcodeTypeOption.EAN13_EXT2_5))
                        {
                            Width = 56;
                            Height = 226;
                        }
                        else
                        {
                            Width = 56;
                            Height = 288;
                        }
                        break;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Set only by the Imagefile setter, which replaces this bitmap whenever the named file
        /// exists.
        /// </summary>
        public Bitmap Imagemap
        {
            get
            {
                return imagemap;
            }
        }
        public string Imagefile
        {
            get
            {
                return imagefile;
            }
            set
            {
                // If the path does not exist, the name is still stored but the previous bitmap and
                // size stay. When the file loads, the item takes the image's pixel size. The Bitmap
                // is built from the file's bytes, so the file is not held open. The previous bitmap
                // is not disposed: copies made by Assign may still share it.
                imagefile = value;
                if (File.Exists(imagefile))
                {
                    imagemap = new Bitmap(new MemoryStream(File.ReadAllBytes(imagefile)));
                    Width = imagemap.Width;
                    Height = imagemap.Height;
                }
            }
        }

        /// <summary>
        /// Converts bmp to gray in place and returns the same object. It returns null for null
        /// input or when any step throws. The bits are locked as 24-bit RGB, so each pixel is three
        /// bytes.
        /// </summary>
        private Bitmap ToGray(Bitmap bmp, int mode)
        {
            if (bmp == null)
            {
                return null;
            }
            int w = bmp.Width, h = bmp.Height, x, y;
            try
            {
                unsafe
                {
                    byte pixel = 0;
                    BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h),
                        ImageLockMode.ReadWrite,
                        PixelFormat.Format24bppRgb);
                    byte* scan0 = (byte*)data.Scan0.ToPointer();
                    for (y = 0; y < h; y++)
                    {
                        for (x = 0; x < w; x++)
                        {
                            // Mode 0 takes a weighted luminance, and any other mode a plain mean.
                            // In this pixel format the bytes run blue, green, red, so blue gets
                            // 0.114 and red 0.299. Example for pure red (0,0,255): mode 0 gives
                            // 76, since 76.245 is truncated, and the mean gives 85.
                            if (mode == 0)
                            {
                                pixel = (byte)(scan0[0] * 0.114f + scan0[1] * 0.587f + scan0[2] * 0.299f);
                            }
                            else
                            {
                                pixel = (byte)((scan0[0] + scan0[1] + scan0[2]) / 3f);
                            }
                            scan0[0] = pixel;
                            scan0[1] = pixel;
                            scan0[2] = pixel;
                            // All three channels get the same value, which is what makes the pixel
                            // gray. The pointer then moves to the next pixel.
                            scan0 += 3;
                        }
                        // Rows are padded to Stride bytes, so the leftover bytes are skipped.
                        // Example: w=5 uses 15 bytes; with a stride of 16, 1 byte is skipped
                        // before the next row.
                        scan0 += data.Stride - w * 3;
                    }
                    bmp.UnlockBits(data);
                    return bmp;
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Only 1 turns unit printing on; the getter reports 1 or 0.
        /// </summary>
        [SRDescription("EditorItemPrintUnitDesc")]
        [TypeConverter(typeof(PropertyGridBoolItem))]
        [SRDisplayName("EditorItemPrintUnit")]
        public int PrintUnit
        {
            get
            {
                return (printunit ? 1 : 0);
            }
            set
            {
                printunit = value == 1;
                PrintRefresh();
            }
        }

        /// <summary>
        /// DateFormatChar, AdvertNumber, ExtendNumber and BarcodeHeight store the value, the last
        /// three as unchecked enum casts, and each raises OnRefresh.
        /// </summary>
        [SRDisplayName("EditorItemDateFormatChar"), TypeConverter(typeof(PropertyGridComboxItemDateFormatChar)), SRDescription("EditorItemDateFormatCharDesc")]
        public int DateFormatChar
        {
            get
            {
                return dateformatchar;
            }
            set
            {
                dateformatchar = value;
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemAdvertNumberDesc")]
        [SRDisplayName("EditorItemAdvertNumber")]
        [TypeConverter(typeof(PropertyGridComboxItemAdvertNumber))]
        public int AdvertNumber
        {
            get
            {
                return (int)advertnumber;
            }
            set
            {
                advertnumber = (Advert)value;
                PrintRefresh();
            }
        }
        [TypeConverter(typeof(PropertyGridComboxItemExtendNumber))]
        [SRDisplayName("EditorItemExtendNumber")]
        [SRDescription("EditorItemExtendNumberDesc")]
        public int ExtendNumber
        {
            get
            {
                return (int)extendnumber;
            }
            set
            {
                extendnumber = (ExtNum)value;
                PrintRefresh();
            }
        }

        [SRDisplayName("EditorItemBarcodeHeight"), TypeConverter(typeof(PropertyGridComboxItemBarcodeHeight)), SRDescription("EditorItemBarcodeHeightDesc")]
        public int BarcodeHeight
        {
            get
            {
                return (int)barcodeheight;
            }
            set
            {
                barcodeheight = (BarcodeHeightSize)value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// TextSplitType, PrefixionZero, TextSplitChar, FontPropBold and FontPropReverse store
        /// without raising OnRefresh, so a redraw waits for another change.
        /// </summary>
        [SRDisplayName("EditorItemTextSplitType"), SRDescription("EditorItemTextSplitTypeDesc"), TypeConverter(typeof(PropertyGridComboxItemTextSplitType))]
        public int TextSplitType
        {
            get
            {
                return (int)textsplittype;
            }
            set
            {
                textsplittype = (TextSplitTypeOption)value;
            }
        }
        [TypeConverter(typeof(PropertyGridComboxItemPrefixionZero))]
        [SRDisplayName("EditorItemPrefixionZero")]
        [SRDescription("EditorItemPrefixionZeroDesc")]
        public int PrefixionZero
        {
            get
            {
                return (int)prefixionzero;
            }
            set
            {
                prefixionzero = (PrefixionZeroOption)value;
            }
        }
        [SRDescription("EditorItemTextSplitCharDesc"), SRDisplayName("EditorItemTextSplitChar"), TypeConverter(typeof(PropertyGridComboxItemTextSplitChar))]
        public int TextSplitChar
        {
            get
            {
                return textsplitchar;
            }
            set
            {
                textsplitchar = value;
            }
        }
        /// <summary>
        /// DateFormat and TimeFormat take their enums directly and raise OnRefresh.
        /// </summary>
        [SRDisplayName("EditorItemDateFormat"), SRDescription("EditorItemDateFormatDesc")]
        public DateFormatOption DateFormat
        {
            get
            {
                return dateformat;
            }
            set
            {
                dateformat = value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemTimeFormat"), SRDescription("EditorItemTimeFormatDesc")]
        public TimeFormatOption TimeFormat
        {
            get
            {
                return timeformat;
            }
            set
            {
                timeformat = value;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemBarcodeSize"), SRDescription("EditorItemBarcodeSizeDesc"), TypeConverter(typeof(PropertyGridComboxItemBarcodeSize))]
        public int BarcodeSize
        {
            get
            {
                return (int)barcodesize;
            }
            set
            {
                barcodesize = (BarcodeSizeOption)value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// Only 1 sets strike-out; any other number clears it.
        /// </summary>
        [TypeConverter(typeof(PropertyGridBoolItem))]
        [SRDisplayName("EditorItemStrikeOut")]
        [SRDescription("EditorItemStrikeOutDesc")]
        public int StrikeOut
        {
            get
            {
                if (strikeout)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                strikeout = value == 1;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemFontPropBold"), TypeConverter(typeof(PropertyGridComboxItemFontPropBold)), SRDescription("EditorItemFontPropBoldDesc")]
        public int FontPropBold
        {
            get
            {
                return fontpropbold;
            }
            set
            {
                fontpropbold = value;
            }
        }
        [SRDisplayName("EditorItemFontPropReverse"), TypeConverter(typeof(PropertyGridComboxItemFontPropReverse))]
        [SRDescription("EditorItemFontPropReverseDesc")]
        public int FontPropReverse
        {
            get
            {
                return fontpropreverse;
            }
            set
            {
                fontpropreverse = value;
            }
        }
        [SRDescription("EditorItemFixHeightDesc"), SRDisplayName("EditorItemFixHeight"), TypeConverter(typeof(PropertyGridComboxItemFixHeight))]
        public int FixHeight
        {
            get
            {
                return fixheight;
            }
            set
            {
                fixheight = value;
                // Value 1 pins the item to the left edge and spans the label width. X goes through
                // its property, which already refreshes, so this path raises OnRefresh twice.
                // Other values store the number and leave the box unchanged.
                if (fixheight == 1)
                {
                    X = 0;
                    width = labelwidth;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Autoline, Fontthickness, ImageNo, TextNo and LineSize store their values unchecked and
        /// raise OnRefresh.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemAutoline))]
        [SRDescription("EditorItemAutolineDesc")]
        [SRDisplayName("EditorItemAutoline")]
        public int Autoline
        {
            get
            {
                return autoline;
            }
            set
            {
                autoline = value;
                PrintRefresh();
            }
        }

        [TypeConverter(typeof(PropertyGridComboxItemFontthickness))]
        [SRDescription("EditorItemFontthicknessDesc")]
        [SRDisplayName("EditorItemFontthickness")]
        public int Fontthickness
        {
            get
            {
                return fontthickness;
            }
            set
            {
                fontthickness = value;
                PrintRefresh();
            }
        }
        [SRDescription("EditorImageNo"), SRDisplayName("EditorImageNo")]
        public int ImageNo
        {
            get
            {
                return imageno;
            }
            set
            {
                imageno = value;
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemTextNoDesc"), SRDisplayName("EditorItemTextNo")]
        public int TextNo
        {
            get
            {
                return textNo;
            }
            set
            {
                textNo = value;
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemLineSizeDesc"), SRDisplayName("EditorItemLineSize"), TypeConverter(typeof(PropertyGridComboxItemLineSize))]
        public int LineSize
        {
            get
            {
                return (int)linesize;
            }
            set
            {
                linesize = (LineSizeOption)value;
                PrintRefresh();
            }
        }

        public string DisplayName
        {
            get
            {
                return displayname;
            }
            set
            {
                displayname = value;
                PrintRefresh();
            }
        }

        /// <summary>
        /// Exposes the same corner object that GetLabelCorner queries.
        /// </summary>
        public labelcorneritems Labelcorner { get => labelcorner; }
        /// <summary>
        /// Holds the rotation that was current before the last Eddy change; the Eddy setter writes
        /// it. Setting it directly raises no refresh.
        /// </summary>
        public int B_Eddy
        {
            get
            {
                return (int)b_eddy;
            }
            set
            {
                b_eddy = (EddyOption)value;
            }
        }
        [SRDescription("EditorItemEddyDesc"), TypeConverter(typeof(PropertyGridComboxItemElementEddy))]
        [SRDisplayName("EditorItemEddy")]
        public int Eddy
        {
            get
            {
                return (int)eddy;
            }
            set
            {
                // The previous rotation is kept in b_eddy before eddy is overwritten, so the
                // orientation test below can compare old and new.
                b_eddy = eddy;
                eddy = (EddyOption)value;
                // For ids 1001, 1002, 1004 and 1005, the sides swap only when the orientation
                // changes between horizontal (eo0 or eo180) and vertical. Example: eo0 at 226 by
                // 50 turned to eo90 becomes 50 by 226, while eo90 to eo270 keeps the size. The
                // swap goes through Width and Height, which refresh on their own.
                if (id == 1001 || id == 1002 || id == 1004 || id == 1005)
                {
                    bool wasHorizontal = b_eddy == EddyOption.eo0 || b_eddy == EddyOption.eo180;
                    bool isHorizontal = eddy == EddyOption.eo0 || eddy == EddyOption.eo180;
                    if (wasHorizontal != isHorizontal)
                    {
                        int tmp = Width;
                        Width = Height;
                        Height = tmp;
                    }
                }
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemPrintDesc"), SRDisplayName("EditorItemPrint")]
        [TypeConverter(typeof(PropertyGridBoolItem))]
        public int Print
        {
            get
            {
                return (isprint ? 1 : 0);
            }
            set
            {
                isprint = value == 1;
                // Bit 7 of flag1 mirrors the print switch. Setting ORs in 0x80 and clearing ANDs
                // with 0x7F, and the lower seven bits are kept either way.
                if (isprint)
                {
                    flag1 = (flag1 | 0x80); //10000000
                }
                else
                {
                    flag1 = (flag1 & 0x7F);//01111111
                }
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemHeightDesc"), SRDisplayName("EditorItemHeight")]
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// Expresses the height in units of 8 by integer division. The setter adds 1, so LHeight=5
        /// stores 41, and reading it back gives 41/8 = 5. Heights 40 to 47 all read as 5.
        /// </summary>
        [SRDisplayName("EditorItemLHeight"), SRDescription("EditorItemLHeightDesc")]
        public int LHeight
        {
            get
            {
                return height / 8;
            }
            set
            {
                height = value * 8 + 1;
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemWidthDesc"), SRDisplayName("EditorItemWidth")]
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// Same unit-of-8 mapping as LHeight, applied to width: LWidth=3 stores 25, and widths 24
        /// to 31 read back as 3.
        /// </summary>
        [SRDisplayName("EditorItemLWidth"), SRDescription("EditorItemLWidthDesc")]
        public int LWidth
        {
            get
            {
                return width / 8;
            }
            set
            {
                width = value * 8 + 1;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorItemX"), SRDescription("EditorItemXDesc")]
        public int X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// Labelx and Labely map x and y in steps of 8 with no added 1: 3 stores 24. C# integer
        /// division truncates toward zero, so x=-5 reads as 0.
        /// </summary>
        [SRDisplayName("EditorlabelX"), SRDescription("EditorlabelXDesc")]
        public int Labelx
        {
            get
            {
                return x / 8;
            }
            set
            {
                x = value * 8;
                PrintRefresh();
            }
        }
        [SRDisplayName("EditorlabelY"), SRDescription("EditorlabelYDesc")]
        public int Labely
        {
            get
            {
                return y / 8;
            }
            set
            {
                y = value * 8;
                PrintRefresh();
            }
        }
        [SRDescription("Twodimensioncodedes"), TypeConverter(typeof(PropertyGridComboxItemQRCodeSize))]
        [SRDisplayName("Twodimensioncode")]
        public int Twodimensioncode
        {
            get
            {
                return (int)twodimensioncode;
            }
            set
            {
                // The new size option is stored first, so AdjustQRCode runs after the change. It
                // then resizes width and height in place through ref.
                twodimensioncode = (TwoDimensionCodeSizeOption)value;
                labelfontdef.AdjustQRCode(ref width, ref height);
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemYDesc"), SRDisplayName("EditorItemY")]
        public int Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
                PrintRefresh();
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        /// <summary>
        /// ThousandSplit and TextFormat write the caption field directly and bypass this setter's
        /// refresh.
        /// </summary>
        [SRDisplayName("EditorItemCaption"), SRDescription("EditorItemCaptionDesc")]
        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
                PrintRefresh();
            }
        }
        /// <summary>
        /// VerticalCnt and HorizontalCnt store their counts without a refresh.
        /// </summary>
        public int VerticalCnt
        {
            get
            {
                return verticalCnt;
            }
            set
            {
                verticalCnt = value;
            }
        }
        public int HorizontalCnt
        {
            get
            {
                return horizontalCnt;
            }
            set
            {
                horizontalCnt = value;
            }
        }

        [TypeConverter(typeof(PropertyGridComboxItemFonttype)), SRDisplayName("EditorItemFonttype"), SRDescription("EditorItemFonttypeDesc")]
        public int Fonttype
        {
            get
            {
                return (int)fonttype;
            }
            set
            {
                fonttype = (FontOption)value;
                // The size is captured before any adjustment so the 7001 branch can keep each side
                // from shrinking.
                int oldwidth = width, oldheight = height;
                // Ids outside this list get the size AdjustFont computes. Listed ids other than
                // 7001 keep their current box.
                if (Id!=7004 && Id!=7005 && Id!=7039 && Id != 7043 && Id != 7041 && Id != 7001 && Id != 7002 && Id != 7003 && Id != 7042 && Id!=7022 && Id != 7023)
                {
                    labelfontdef.AdjustFont(id, fonttype, font, Caption, shapeeddy, ref width, ref height);
                }
                else if (Id == 7001)
                {
                    labelfontdef.AdjustFont(id, fonttype, font, Caption, shapeeddy, ref width, ref height);
                    // For id 7001 each side becomes the larger of its old and new value. Example:
                    // old 100 by 30 with AdjustFont giving 80 by 40 ends as 100 by 40.
                    if (oldwidth > width)
                        width = oldwidth;
                    if (oldheight > height)
                        height = oldheight;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// HorizontalAlign, VerticalAlign and Frame cast the int to their enums unchecked and raise
        /// OnRefresh.
        /// </summary>
        [SRDescription("EditorItemHorizontalAlignDesc"), SRDisplayName("EditorItemHorizontalAlign"), TypeConverter(typeof(PropertyGridComboxItemHorizontalAlign))]
        public int HorizontalAlign
        {
            get
            {
                return (int)horizontalAlign;
            }
            set
            {
                horizontalAlign = (HorizontalOption)value;
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemVerticalAlignDesc"), SRDisplayName("EditorItemVerticalAlign"), TypeConverter(typeof(PropertyGridComboxItemVerticalAlign))]
        public int VerticalAlign
        {
            get
            {
                return (int)verticalAlign;
            }
            set
            {
                verticalAlign = (VerticalOption)value;
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemFrameDesc"), SRDisplayName("EditorItemFrame"), TypeConverter(typeof(PropertyGridComboxItemFrame))]
        public int Frame
        {
            get
            {
                return (int)frame;
            }
            set
            {
                frame = (FrameOption)value;
                PrintRefresh();
            }
        }
    }
    #endregion
}
