/*
 * Copies, positions and serializes one label element whose settings live in the fields of
 * EditorItem. The two ref byte[] methods pack the element into a fixed-layout byte record. Before
 * packing, they recompute horizontalCnt and verticalCnt from the font and Rect. executeesl adds
 * colour bytes chosen by Pub.labelmodeIndex, while execute(ref) shifts y by Pub.HeadPreHeight and
 * packs extra number-format bits. executetbs and execute(float) build the same comma-separated
 * text record but differ in scaling and in how the image is stored; executepic builds a separate
 * image header record. GetImageData, SetImageData and ComputeFileChecksum move image files to and
 * from Base64 and the tbz\res folder for these records, while Assign and InitProperty fill the
 * fields from another item or from the element catalog.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Drawing;
using System.Windows.Forms;

namespace LS2.Class
{
    /// <summary>
    /// 元素属性类定义
    /// </summary>
    public partial class EditorItem : Attribute, IComparable<EditorItem>
    {
        /// <summary>
        /// Copies the listed settings from item into this element so that both draw and serialize
        /// alike. The int flags Print, StrikeOut, PrintUnit and Bold become bools only when they
        /// equal 1, so 2 or -1 reads as false. Values such as Eddy, BarcodeSize and LineSize are
        /// cast back to their enum types with no range check, so an unknown number passes through
        /// as an unnamed enum value.
        /// </summary>
        public void Assign(EditorItem item)
        {
            HorizontalAlign = item.HorizontalAlign;
            VerticalAlign = item.VerticalAlign;
            coefficient = item.Coefficient;
            Frame = item.Frame;
            Option = item.Option;
            x = item.X;
            y = item.Y;
            fontsize = (int)item.FontSize;
            Type = item.Type;
            Property = item.Property;
            property2 = item.Property2;
            Fonttype = item.Fonttype;
            HorizontalCnt = item.HorizontalCnt;
            VerticalCnt = item.VerticalCnt;
            isprint = (item.Print == 1);
            Caption = item.Caption;
            // Id is copied too, and SetRect and the serializers branch on it (7038, 7043, 7045,
            // 8005), so the copy takes the same special paths as its source.
            Id = item.Id;
            width = item.Width;
            height = item.Height;

            eddy = (EddyOption)item.Eddy;
            b_eddy = (EddyOption)item.B_Eddy;

            labeloption = item.Labeloption;

            displayname = item.DisplayName;
            name = item.Name;
            // imagefile and imagemap are read as fields of item, so after Assign both elements
            // refer to the same image object.
            imagefile = item.imagefile;
            imagemap = item.imagemap;
            strikeout = (item.StrikeOut == 1);
            barcodesize = (BarcodeSizeOption)item.BarcodeSize;
            timeformat = item.TimeFormat;
            dateformat = item.DateFormat;
            dateformatchar = item.DateFormatChar;

            printunit = (item.PrintUnit == 1);

            barcodetype = item.BarcodeType;

            linesize = (LineSizeOption)item.LineSize;

            Visibles = item.Visibles;
            islabelcorneritemuse = item.IslabelcorneritemUse;
            font = item.Font;
            twodimensioncode = (TwoDimensionCodeSizeOption)item.Twodimensioncode;
            xgtwodimensioncodever = (XGCodeVerOption)item.Xgtwodimensioncodever;
            xgtwodimensioncodesize = (XGCodeSizeOption)item.Xgtwodimensioncodesize;
            shapeeddy = (LabelEddy)item.ShapeEddy;
            monthformat = (MonthFormatOption)item.Monthformat;
            textsplittype = (TextSplitTypeOption)item.TextSplitType;
            textsplitchar = item.TextSplitChar;
            fontpropbold = item.FontPropBold;
            fontthickness = item.Fontthickness;
            fontpropreverse = item.FontPropReverse;
            labelwidth = item.LabelWidth;
            barcodeheight = (BarcodeHeightSize)item.BarcodeHeight;
            advertnumber = (Advert)item.AdvertNumber;
            TextNo = item.TextNo;
            autoline = item.Autoline;
            background = item.background;
            foreground = item.foreground;
            epbackground = item.epbackground;
            epforeground = item.epforeground;
            pricestyle = item.pricestyle;
            regions = item.regions;
            stretch = item.stretch;
            isbold= (item.Bold == 1);
        }
        /// <summary>
        /// Resolves the font through labelfontdef using only the argument; the element's own
        /// fonttype is not consulted here.
        /// </summary>
        public fontRecord GetFontInfo(FontOption fonttype)
        {
            return labelfontdef.GetFont(fonttype);
        }

        /// <summary>
        /// Orders elements by type alone: a larger type sorts later, and equal types compare as 0,
        /// so a sort leaves no defined order among elements of the same type. A null other throws
        /// when other.type is read.
        /// </summary>
        public int CompareTo(EditorItem other)
        {
            if (type > other.type) return 1;
            if (type == other.type) return 0;
            return -1;
        }
        /// <summary>
        /// Stores position and size together. A negative w or h is turned into its absolute value,
        /// but x and y are kept as given, so a rectangle dragged up or left keeps its original
        /// corner. For example, SetRect(10, 20, -30, 40) stores width 30 and height 40 at (10, 20).
        /// </summary>
        public void SetRect(int xx, int yy, int w, int h)
        {
            x = xx;
            if (w < 0)
                width = Math.Abs(w);
            else
                width = w;
            y = yy;
            if (h < 0)
                height = Math.Abs(h);
            else
                height = h;
            // Elements with Id 7045 get their width capped at 384: w = 500 stores width 384, and w
            // = 200 stores 200.
            if (Id == 7045)
            {
                if (w > 384)
                    width = 384;
                else
                    width = w;
                if (h > height)
                    height = h;
            }
        }

        /// <summary>
        /// Unlike the four-argument overload, this stores w and h exactly as given, so negative
        /// values are kept and the 7045 width cap is not applied; x and y are unchanged.
        /// </summary>
        public void SetRect(int w, int h)
        {
            width = w;
            height = h;
        }

        public void SetPoint(int xx, int yy)
        {
            x = xx;
            y = yy;
        }

        /// <summary>
        /// Packs the element into buf starting at index 0 and writes 23 bytes (indices 0 to 22), so
        /// the caller must pass a buffer at least that long or an IndexOutOfRangeException is
        /// thrown. The layout matches execute(ref) up to index 20; colour bytes follow it.
        /// </summary>
        public void executeesl(ref byte[] buf)
        {
            int a = 0;
            // The character counts are recomputed from the current fonttype and Rect and stored in
            // the fields on every call. executetbs and execute(float) write these fields without
            // recomputing them, so those methods show fresh values only after one of the byte
            // serializers has run.
            verticalCnt = labelfontdef.GetHeight(fonttype, Rect.Height);
            horizontalCnt = labelfontdef.GetWidth(fonttype, Rect.Width);
            buf[a] = encoding.Lo(type); //1
            a++;
            // For Id 7038, bytes 1 and 2 carry the constant 0x80 and textNo instead of property2
            // and the property/barcode-type byte.
            if (id != 7038)
            {
                buf[a] = encoding.Lo(property2); //2
                a++;
                // property and barcodetype share byte 2 through OR, so their bits must not overlap
                // for both to survive.
                buf[a] = (byte)(encoding.Lo(property) | (byte)barcodetype); //3
                a++;
            }
            else
            {
                buf[a] = 0x80;
                a++;
                buf[a] = (byte)textNo;
                a++;
            }
            // x and y each take two bytes, written through encoding.Lo followed by encoding.Hi at
            // indices 3 to 6.
            buf[a] = encoding.Lo(x); //4
            a++;
            buf[a] = encoding.Hi(x); //5
            a++;
            buf[a] = encoding.Lo(y); //6
            a++;
            buf[a] = encoding.Hi(y); //7
            a++;
            // Byte 7 is the font code. For types 2 and 3 whose Fonttype is 12, the code 3 is
            // written whenever printunit is off; in every other case fonttype is written as is.
            if ((type == 0x02) || (type == 0x03))
            {
                if (Fonttype == 12)
                {
                    if (!printunit)
                    {
                        buf[a] = encoding.Lo(3);
                    }
                    else
                    {
                        buf[a] = encoding.Lo((int)fonttype); //8
                    }
                }
                else
                {
                    buf[a] = encoding.Lo((int)fonttype); //8
                }
            }
            else
            {
                buf[a] = encoding.Lo((int)fonttype); //8
            }
            // Reverse, bold and strikeout are ORed into bits 5, 6 and 7 of the font byte. The font
            // code therefore has to fit in bits 0 to 4, or it would merge with these flags.
            if (fontpropreverse == 1)
                buf[a] |= 0x20;
            if (fontpropbold == 1)
                buf[a] |= 0x40;
            if (strikeout)
                buf[a] |= 0x80;
            a++;
            // Byte 8 holds fontsize in its low bits and barcodesize shifted into bits 5 to 7. For
            // example, fontsize 12 (0x0C) with barcodesize 2 gives 0x40 | 0x0C = 0x4C.
            buf[a] = encoding.Lo(fontsize);//9					
            if (barcodesize > 0)
                buf[a] |= (byte)((byte)barcodesize << 5);
            a++;
            buf[a] = encoding.Lo(horizontalCnt);//10				
            a++;
            buf[a] = encoding.Lo(verticalCnt);//11				
            a++;
            // flag1 is a field and is only masked, not reset, so bits outside the alignment fields
            // (2, 3 and 7) carry over between calls. Horizontal alignment goes in bits 0 to 1 and
            // vertical alignment in bits 4 to 5. For example, hoRight with vertical hoCenter
            // leaves the low bits as 2 | 0x10 = 0x12.
            switch (horizontalAlign)
            {
                case HorizontalOption.hoLeft: flag1 &= (0xFC); break;
                case HorizontalOption.hoCenter: flag1 &= (0xFC); flag1 |= 1; break;
                case HorizontalOption.hoRight: flag1 &= (0xFC); flag1 |= 2; break;
                case HorizontalOption.hoCoordinate: flag1 &= (0xFC); flag1 |= 3; break;
            }
            switch (verticalAlign)
            {
                case VerticalOption.hoTop: flag1 &= (0x8F); break;
                case VerticalOption.hoCenter: flag1 &= (0x8F); flag1 |= (1 << 4); break;
                case VerticalOption.hoBottom: flag1 &= (0x8F); flag1 |= (2 << 4); break;
            }
            // flag2 starts from the shape rotation (0 to 3), and the text rotation is then ORed
            // in. Eddy180 with eo90 gives 2 | 1 = 3. If shapeeddy matches no case, flag2 keeps its
            // value from the previous call.
            switch (shapeeddy)
            {
                case LabelEddy.Eddy0: flag2 = 0; break;
                case LabelEddy.Eddy90: flag2 = 1; break;
                case LabelEddy.Eddy180: flag2 = 2; break;
                case LabelEddy.Eddy270: flag2 = 3; break;
            }
            switch (eddy)
            {
                case EddyOption.eo0: break;
                case EddyOption.eo90: flag2 |= 1; break;
                case EddyOption.eo270: flag2 |= 3; break;
            }
            buf[a] = encoding.Lo(flag1);//12					
            a++;
            buf[a] = encoding.Lo(flag2);//13				
            a++;
            // Bytes 13 to 16 carry Width then Height, each as a Lo/Hi pair in the same order as x
            // and y.
            buf[a] = encoding.Lo(Width);//14					
            a++;
            buf[a] = encoding.Hi(Width);//15				
            a++;
            buf[a] = encoding.Lo(Height);//16				
            a++;
            buf[a] = encoding.Hi(Height);//17				
            a++;
            // Byte 17 combines timeformat, monthformat and date-order bits through OR. DDMMYY, for
            // instance, adds 12 | 64 = 0x4C on top of the time and month values. printunit then
            // sets 0x01, and a 12-hour clock sets 0x04.
            buf[a] = (byte)timeformat;//18
            buf[a] |= (byte)monthformat;
            switch (dateformat)
            {
                case DateFormatOption.DD: buf[a] |= 4; break;
                case DateFormatOption.DDMM: buf[a] |= 8; buf[a] |= 64; break;
                case DateFormatOption.DDMMYY: buf[a] |= 12; buf[a] |= 64; break;
                case DateFormatOption.DDMMYYYY: buf[a] |= 16; buf[a] |= 64; break;
                case DateFormatOption.MMDDYYYY: buf[a] |= 16; buf[a] |= 32; break;
                case DateFormatOption.MMDD: buf[a] |= 8; buf[a] |= 32; break;
                case DateFormatOption.YYMMDD: buf[a] |= 12; break;
                case DateFormatOption.YYYYMMDD: buf[a] |= 16; break;
                case DateFormatOption.DDD: buf[a] |= 16; buf[a] |= 96; break;
            }
            if (printunit)
            {
                buf[a] |= 0x01;
            }
            if (hoursclock == HoursClockFormatOption.hcf12)
            {
                buf[a] |= 0x04;
            }
            a++;
            // Byte 18 depends on the element type. Date elements store dateformatchar. Code
            // elements store textsplitchar in the high nibble and textsplittype in the low one, so
            // char 3 with type 1 gives 0x31. Barcodes store the two-dimension code size, and every
            // other type stores 0.
            switch ((ElementLabelOption)type)
            {
                case ElementLabelOption.eloDate:
                    buf[a] = (byte)dateformatchar; break;
                case ElementLabelOption.eloCode:
                    buf[a] = (byte)((byte)textsplitchar << 4);
                    buf[a] |= (byte)textsplittype;
                    break;
                case ElementLabelOption.eloBarcode:
                    buf[a] = (byte)twodimensioncode;
                    break;
                default:
                    buf[a] = 0;
                    break;
            }
            a++;//19
            // Byte 19 is fixheight with autoline ORed in as 0x02 and fontthickness as 0x04, so
            // fixheight has to stay within bit 0 for these flags to read back cleanly.
            buf[a] = (byte)(fixheight);
            buf[a] |= (byte)((autoline == 1) ? 0x02 : 0);
            buf[a] |= (byte)((fontthickness == 1) ? 0x04 : 0);
            a++;//20
            buf[a] = (byte)advertnumber;
            a++;//21
            // Label modes 2, 7, 8, 10 and 12 take background/foreground; every other mode takes
            // epbackground/epforeground. White on black is the starting value, but both branches
            // overwrite it.
            BackgroundColor bg = BackgroundColor.bgWhite;
            ForegroundColor fg = ForegroundColor.fgBlack;
            if (Pub.labelmodeIndex == 2
                || Pub.labelmodeIndex == 7 || Pub.labelmodeIndex == 8
                || Pub.labelmodeIndex == 10 || Pub.labelmodeIndex == 12)
            {
                bg = background;
                fg = foreground;
            }
            else
            {
                bg = epbackground;
                fg = epforeground;
            }
            // The post-increment puts the background at index 21 and the foreground at index 22,
            // the last byte written.
            buf[a++] = encoding.Lo((int)bg);
            buf[a] = encoding.Lo((int)fg);
        }

        /// <summary>
        /// Writes the same byte layout as executeesl for indices 0 to 20 but stops before the
        /// colour bytes, so buf needs 21 bytes. It differs from executeesl in four ways: it has the
        /// 7043 byte, the y offset, the thousand-separator and leading-zero bits, and the olditem
        /// bit.
        /// </summary>
        public void execute(ref byte[] buf)
        {
            int a = 0;
            verticalCnt = labelfontdef.GetHeight(fonttype, Rect.Height);
            horizontalCnt = labelfontdef.GetWidth(fonttype, Rect.Width);
            buf[a] = encoding.Lo(type); //1
            a++;
            if (id != 7038)
            {
                buf[a] = encoding.Lo(property2); //2
                a++;
                // For Id 7043, byte 2 holds extendnumber in place of the property/barcode-type
                // byte.
                if (id != 7043)
                {
                    buf[a] = (byte)(encoding.Lo(property) | (byte)barcodetype); //3
                    a++;
                }
                else
                {
                    buf[a] = encoding.Lo((int)extendnumber);
                    a++;
                }
            }
            else
            {
                buf[a] = 0x80;
                a++;
                buf[a] = (byte)textNo;
                a++;
            }
            buf[a] = encoding.Lo(x); //4
            a++;
            buf[a] = encoding.Hi(x); //5
            a++;
            // When Pub.IsSetPreHeight is on, y is written relative to the head area. For example,
            // y = 200 with HeadPreHeight 40 is sent as 160. The field y itself is not changed.
            int v = y;
            if (Pub.IsSetPreHeight)
            {
                v = y - Pub.HeadPreHeight;
            }
            buf[a] = encoding.Lo(v); //6
            a++;
            buf[a] = encoding.Hi(v); //7
            a++;
            if ((type == 0x02) || (type == 0x03))
            {
                if (Fonttype == 12)
                {
                    if (!printunit)
                    {
                        buf[a] = encoding.Lo(3);
                    }
                    else
                    {
                        buf[a] = encoding.Lo((int)fonttype); //8
                    }
                }
                else
                {
                    buf[a] = encoding.Lo((int)fonttype); //8
                }
            }
            else
            {
                buf[a] = encoding.Lo((int)fonttype); //8
            }
            if (fontpropreverse == 1)
                buf[a] |= 0x20;
            if (fontpropbold == 1)
                buf[a] |= 0x40;
            if (strikeout)
                buf[a] |= 0x80;
            a++;
            buf[a] = encoding.Lo(fontsize);//9					
            if (barcodesize > 0)
                buf[a] |= (byte)((byte)barcodesize << 5);

            a++;
            buf[a] = encoding.Lo(horizontalCnt);//10				
            a++;
            buf[a] = encoding.Lo(verticalCnt);//11				
            a++;
            switch (horizontalAlign)
            {
                case HorizontalOption.hoLeft: flag1 &= (0xFC); break;
                case HorizontalOption.hoCenter: flag1 &= (0xFC); flag1 |= 1; break;
                case HorizontalOption.hoRight: flag1 &= (0xFC); flag1 |= 2; break;
                case HorizontalOption.hoCoordinate: flag1 &= (0xFC); flag1 |= 3; break;
            }
            switch (verticalAlign)
            {
                case VerticalOption.hoTop: flag1 &= (0x8F); break;
                case VerticalOption.hoCenter: flag1 &= (0x8F); flag1 |= (1 << 4); break;
                case VerticalOption.hoBottom: flag1 &= (0x8F); flag1 |= (2 << 4); break;
            }
            switch (shapeeddy)
            {
                case LabelEddy.Eddy0: flag2 = 0; break;
                case LabelEddy.Eddy90: flag2 = 1; break;
                case LabelEddy.Eddy180: flag2 = 2; break;
                case LabelEddy.Eddy270: flag2 = 3; break;
            }
            switch (eddy)
            {
                case EddyOption.eo0: break;
                case EddyOption.eo90: flag2 |= 1; break;
                case EddyOption.eo270: flag2 |= 3; break;
            }
            buf[a] = encoding.Lo(flag1);//12					
            a++;
            buf[a] = encoding.Lo(flag2);//13				
            a++;
            buf[a] = encoding.Lo(Width);//14					
            a++;
            buf[a] = encoding.Hi(Width);//15				
            a++;
            buf[a] = encoding.Lo(Height);//16				
            a++;
            buf[a] = encoding.Hi(Height);//17				
            a++;
            buf[a] = (byte)timeformat;//18
            buf[a] |= (byte)monthformat;
            switch (dateformat)
            {
                case DateFormatOption.DD: buf[a] |= 4; break;
                case DateFormatOption.DDMM: buf[a] |= 8; buf[a] |= 64; break;
                case DateFormatOption.DDMMYY: buf[a] |= 12; buf[a] |= 64; break;
                case DateFormatOption.DDMMYYYY: buf[a] |= 16; buf[a] |= 64; break;
                case DateFormatOption.MMDDYYYY: buf[a] |= 16; buf[a] |= 32; break;
                case DateFormatOption.MMDD: buf[a] |= 8; buf[a] |= 32; break;
                case DateFormatOption.YYMMDD: buf[a] |= 12; break;
                case DateFormatOption.YYYYMMDD: buf[a] |= 16; break;
                case DateFormatOption.DDD: buf[a] |= 16; buf[a] |= 96; break;
            }
            if (printunit)
            {
                buf[a] |= 0x01;
            }
            // Byte 17 also carries thousandsplit as 0x02. Both pzNoPrint and the 12-hour clock set
            // 0x04 in this byte.
            if (thousandsplit == 1)
            {
                buf[a] |= 0x02;
            }
            if (prefixionzero == PrefixionZeroOption.pzNoPrint)
            {
                buf[a] |= 0x04;
            }
            if (hoursclock == HoursClockFormatOption.hcf12)
            {
                buf[a] |= 0x04;
            }
            a++;
            switch ((ElementLabelOption)type)
            {
                case ElementLabelOption.eloDate:
                    buf[a] = (byte)dateformatchar; break;
                case ElementLabelOption.eloCode:
                    buf[a] = (byte)((byte)textsplitchar << 4);
                    buf[a] |= (byte)textsplittype;
                    break;
                case ElementLabelOption.eloBarcode:
                    buf[a] = (byte)twodimensioncode;
                    break;
                default:
                    buf[a] = 0;
                    break;
            }
            a++;//19
            buf[a] = (byte)(fixheight);
            buf[a] |= (byte)((autoline == 1) ? 0x02 : 0);
            buf[a] |= (byte)((fontthickness == 1) ? 0x04 : 0);
            // Byte 19 additionally carries olditem as 0x10.
            buf[a] |= (byte)((olditem == 1) ? 0x10 : 0);
            a++;//20
            buf[a] = (byte)advertnumber;
            a++;//21
        }

        /// <summary>
        /// Returns the file's whole content as Base64, or an empty string when the path does not
        /// exist, so callers can always append the result as a field.
        /// </summary>
        public string GetImageData(string imgfilename)
        {
            string est = "";
            if (File.Exists(imgfilename))
            {

                using (FileStream fs = new FileStream(imgfilename, FileMode.Open, FileAccess.Read))
                {
                    int filelength = (int)fs.Length;
                    byte[] b_fout = new byte[filelength];
                    fs.Read(b_fout, 0, filelength);
                    est = System.Convert.ToBase64String(b_fout, 0, filelength);
                }
            }
            return est.Trim();
        }

        /// <summary>
        /// Decodes the Base64 into the temp folder as &lt;name&gt;_bg32.bmp and overwrites any
        /// earlier file of that name. The temp folder must already exist. The Bitmap is loaded from
        /// that file's bytes.
        /// </summary>
        public string SetImageData(string value, string imagename)
        {
            string bmpimagefile = Application.StartupPath + "\\temp\\" + imagename + "_bg32.bmp";
            // FileMode.Create truncates or creates the file before the string is decoded, so
            // invalid Base64 throws a FormatException after leaving an empty file behind.
            using (FileStream fsWrite = new FileStream(bmpimagefile, FileMode.Create))
            {
                byte[] bts = System.Convert.FromBase64String(value);
                fsWrite.Write(bts, 0, bts.Length);
            }
            if (File.Exists(bmpimagefile))
            {
                imagefile = bmpimagefile;
                // The bytes are read fully into memory, so the Bitmap does not keep the bmp file
                // open and a later call can overwrite it. The path is returned even if the
                // existence check fails.
                imagemap = new Bitmap(new MemoryStream(File.ReadAllBytes(imagefile)));
            }
            return bmpimagefile;
        }

        /// <summary>
        /// Returns the MD5 of the file as 32 lowercase hex characters: BitConverter's "AB-CD-..."
        /// form loses its dashes and is lowered. The serializers use it as the file name in
        /// tbz\res, so identical images share one stored copy.
        /// </summary>
        public static string ComputeFileChecksum(string filePath)
        {
            using (FileStream fs = File.OpenRead(filePath))
            {
                return BitConverter.ToString(MD5.Create().ComputeHash(fs)).Replace("-", "").ToLower();
            }
        }


        /// <summary>
        /// Builds one comma-separated text record with the fields in a fixed order. Position, size
        /// and font size are divided by coefficient, and images are stored as files referenced by
        /// hash. Readers of this record depend on the field order, and the last field has no
        /// trailing comma.
        /// </summary>
        public string executetbs(float coefficient)
        {
            int a = 0;
            string est = "";
            a = (int)horizontalAlign;
            est = a.ToString() + ",";
            a = (int)verticalAlign;
            est += a.ToString() + ",";
            a = (int)frame;
            est += a.ToString() + ",";
            a = (int)option;
            est += a.ToString() + ",";
            // Position and size are divided by coefficient and rounded up. For example, x = 101
            // with coefficient 2 gives 50.5, which is written as 51.
            est += (int)Math.Ceiling(x / coefficient) + ",";
            est += (int)Math.Ceiling(y / coefficient) + ",";
            est += fontsize.ToString() + ",";
            est += type.ToString() + ",";
            est += property.ToString() + ",";
            a = (int)fonttype;
            est += a.ToString() + ",";
            // horizontalCnt and verticalCnt are written as stored; this method does not recompute
            // them.
            est += horizontalCnt.ToString() + ",";
            est += verticalCnt.ToString() + ",";
            est += flag1.ToString() + ",";
            est += flag2.ToString() + ",";
            // Commas in the caption are replaced by commaescape so the caption cannot split the record.
            est += caption.Replace(",", commaescape) + ",";
            est += (int)Math.Ceiling(Width / coefficient) + ",";
            est += (int)Math.Ceiling(Height / coefficient) + ",";
            est += id.ToString() + ",";
            a = (int)Labeloption;
            est += a.ToString() + ",";

            if (strikeout) est += "1,";
            else est += "0,";
            a = (int)barcodesize;
            est += a.ToString() + ",";

            a = (int)timeformat;
            est += a.ToString() + ",";

            a = (int)dateformat;
            est += a.ToString() + ",";

            est += dateformatchar.ToString() + ",";

            if (printunit) est += "1,";
            else est += "0,";
            // A non-empty imagefile is copied into tbz\res under its checksum name, overwriting
            // any same-named copy, and referenced as image:res/<hash>.bmp. An empty imagefile
            // leaves the field blank, though its comma is still written.
            if (imagefile != string.Empty)
            {
                string respath = Application.StartupPath + "\\tbz\\res\\";
                if (!Directory.Exists(respath))
                    Directory.CreateDirectory(respath);
                string imagefilehashsum = ComputeFileChecksum(imagefile) + ".bmp";
                File.Copy(imagefile, respath + imagefilehashsum, true);
                est += "image:res/" + imagefilehashsum + ",";
            }
            else
                est += ",";


            if (islabelcorneritemuse) est += "1,";
            else est += "0,";

            // Three font fields follow: the FontStyle value as an int, the size divided by
            // coefficient without rounding, and the family name.
            int size = (int)font.Style;
            est += size.ToString() + "," + (font.Size / coefficient).ToString() + "," + font.Name + ",";

            a = (int)linesize;
            est += a.ToString() + ",";
            a = (int)fill;
            est += a.ToString() + ",";
            a = (int)shapeeddy;
            est += a.ToString() + ",";
            a = (int)barcodetype;
            est += a.ToString() + ",";
            a = (int)shape;
            est += a.ToString() + ",";
            a = (int)eddy;
            est += a.ToString() + ",";
            a = (int)textsplittype;
            est += a.ToString() + ",";
            est += textsplitchar.ToString() + ",";
            est += fontpropbold.ToString() + ",";
            est += fontpropreverse.ToString() + ",";
            est += fixheight.ToString() + ",";
            est += imageno.ToString() + ",";
            est += textNo.ToString() + ",";
            a = (int)twodimensioncode;
            est += a.ToString() + ",";
            a = (int)barcodeheight;
            est += a.ToString() + ",";
            est += name + ",";

            if (locked) est += "1,";
            else est += "0,";
            a = (int)advertnumber;
            est += a.ToString() + ",";

            est += autoline.ToString() + ",";
            est += fontthickness.ToString() + ",";

            est += olditem.ToString() + ",";

            a = (int)extendnumber;
            est += a.ToString() + ",";

            a = thousandsplit;
            est += a.ToString() + ",";

            // Colour selection uses the label modes 2, 7, 8 and 12, and emits the background
            // before the foreground.
            if (Pub.labelmodeIndex == 2
                || Pub.labelmodeIndex == 7 || Pub.labelmodeIndex == 8
                || Pub.labelmodeIndex == 12)
            {
                a = (int)background;
                est += a.ToString() + ",";
                a = (int)foreground;
                est += a.ToString() + ",";
            }
            else
            {
                a = (int)epbackground;
                est += a.ToString() + ",";
                a = (int)epforeground;
                est += a.ToString() + ",";
            }

            a = (int)pricestyle;
            est += a.ToString() + ",";

            a = regions;
            est += a.ToString() + ",";

            a = textformat;
            est += a.ToString() + ",";
            a = rows;
            est += a.ToString() + ",";
            a = cols;
            est += a.ToString() + ",";
            if (prefixionzero == PrefixionZeroOption.pzNoPrint)
            {
                est += "1,";
            }
            else
            {
                est += "0,";
            }
            if (isbold)
            {
                est += "1,";
            }
            else
            {
                est += "0,";
            }
            // Monthformat closes the record with no comma after it.
            a = Monthformat;
            est += a.ToString();
            return est;
        }

        /// <summary>
        /// Same field order as executetbs, but position, size and font size are written unscaled,
        /// and the image is embedded as Base64 rather than referenced.
        /// </summary>
        public string execute(float coefficient)
        {
            int a = 0;
            string est = "";
            a = (int)horizontalAlign;
            est = a.ToString() + ",";
            a = (int)verticalAlign;
            est += a.ToString() + ",";
            a = (int)frame;
            est += a.ToString() + ",";
            a = (int)option;
            est += a.ToString() + ",";
            // Position, size and font size are written as stored, with no division by coefficient.
            est += x.ToString() + ",";
            est += y.ToString() + ",";
            est += fontsize.ToString() + ",";
            est += type.ToString() + ",";
            est += property.ToString() + ",";
            a = (int)fonttype;
            est += a.ToString() + ",";
            est += horizontalCnt.ToString() + ",";
            est += verticalCnt.ToString() + ",";
            est += flag1.ToString() + ",";
            est += flag2.ToString() + ",";
            est += caption.Replace(",", commaescape) + ",";
            est += Width.ToString() + ",";
            est += Height.ToString() + ",";
            est += id.ToString() + ",";
            a = (int)Labeloption;
            est += a.ToString() + ",";

            if (strikeout) est += "1,";
            else est += "0,";
            a = (int)barcodesize;
            est += a.ToString() + ",";

            a = (int)timeformat;
            est += a.ToString() + ",";

            a = (int)dateformat;
            est += a.ToString() + ",";

            est += dateformatchar.ToString() + ",";

            if (printunit) est += "1,";
            else est += "0,";
            // For Id 8005 the image is copied into tbz\res under its checksum name and referenced,
            // exactly as executetbs does.
            if (id == 8005)
            {
                string respath = Application.StartupPath + "\\tbz\\res\\";
                if (!Directory.Exists(respath))
                    Directory.CreateDirectory(respath);
                string imagefilehashsum = ComputeFileChecksum(imagefile) + ".bmp";
                File.Copy(imagefile, respath + imagefilehashsum, true);
                est += "image:res/" + imagefilehashsum + ",";
            }
            else
                est += GetImageData(imagefile) + ",";
            if (islabelcorneritemuse) est += "1,";
            else est += "0,";

            int size = (int)font.Style;
            est += size.ToString() + "," + font.Size.ToString() + "," + font.Name + ",";

            a = (int)linesize;
            est += a.ToString() + ",";
            a = (int)fill;
            est += a.ToString() + ",";
            a = (int)shapeeddy;
            est += a.ToString() + ",";
            a = (int)barcodetype;
            est += a.ToString() + ",";
            a = (int)shape;
            est += a.ToString() + ",";
            a = (int)eddy;
            est += a.ToString() + ",";
            a = (int)textsplittype;
            est += a.ToString() + ",";
            est += textsplitchar.ToString() + ",";
            est += fontpropbold.ToString() + ",";
            est += fontpropreverse.ToString() + ",";
            est += fixheight.ToString() + ",";
            est += imageno.ToString() + ",";
            est += textNo.ToString() + ",";
            a = (int)twodimensioncode;
            est += a.ToString() + ",";
            a = (int)barcodeheight;
            est += a.ToString() + ",";
            est += name + ",";

            if (locked) est += "1,";
            else est += "0,";
            a = (int)advertnumber;
            est += a.ToString() + ",";

            est += autoline.ToString() + ",";
            est += fontthickness.ToString() + ",";

            est += olditem.ToString() + ",";

            a = (int)extendnumber;
            est += a.ToString() + ",";

            a = thousandsplit;
            est += a.ToString() + ",";

            if (Pub.labelmodeIndex == 2
                || Pub.labelmodeIndex == 7 || Pub.labelmodeIndex == 8
                || Pub.labelmodeIndex == 12)
            {
                a = (int)background;
                est += a.ToString() + ",";
                a = (int)foreground;
                est += a.ToString() + ",";
            }
            else
            {
                a = (int)epbackground;
                est += a.ToString() + ",";
                a = (int)epforeground;
                est += a.ToString() + ",";
            }

            a = (int)pricestyle;
            est += a.ToString() + ",";

            a = regions;
            est += a.ToString() + ",";

            a = textformat;
            est += a.ToString() + ",";
            a = rows;
            est += a.ToString() + ",";
            a = cols;
            est += a.ToString() + ",";
            if (prefixionzero == PrefixionZeroOption.pzNoPrint)
            {
                est += "1,";
            }
            else
            {
                est += "0,";
            }
            if (isbold)
            {
                est += "1,";
            }
            else
            {
                est += "0,";
            }
            a = Monthformat;
            est += a.ToString();
            return est;
        }

        /// <summary>
        /// Builds a separate picture record from imagefile. The record holds a short name, the
        /// padded file name, the stored width and height, a fixed page field, and the image as
        /// Base64 followed by a trailing comma.
        /// </summary>
        public string executepic()
        {
            string est = "";
            string path = imagefile;
            string[] pathstr;
            // The file name is whatever follows the last backslash. head is the part before the
            // first dot, so "C:\img\ab.bmp" gives fn "ab.bmp" and head "ab".
            pathstr = path.Split('\\');
            string fn = pathstr[pathstr.Length - 1];
            string[] fnstrs = fn.Split('.');

            string head = fnstrs[0];
            string page = "00000000";
            //获取图片的像素宽高度
            string imagewidth = width.ToString();
            string imageheight = height.ToString();
            // Every field is padded on the right with spaces to a minimum width: head to 4, fn to
            // 32, and width and height to 2 each. Longer values are not truncated, so the fields
            // stay fixed-width only when the values fit. A width of 5, for example, becomes "5 ".
            while (head.Length < 4)
            {
                head += " ";
            }
            while (fn.Length < 32)
            {
                fn += " ";
            }

            while (imagewidth.Length < 2)
            {
                imagewidth += " ";
            }
            while (imageheight.Length < 2)
            {
                imageheight += " ";
            }

            est += head + ",";
            est += fn + ",";
            est += imagewidth + ",";
            est += imageheight + ",";
            // The page field is always the fixed eight-character string of zeros.
            est += page + ",";

            est += GetImageData(imagefile) + ",";
            return est;
        }


        /// <summary>
        /// Loads the default settings for catalog entry id into this element; when the catalog has
        /// no such entry, nothing changes. The argument does not set the element's own Id.
        /// </summary>
        public void InitProperty(int id)
        {
            //设置默认值
            ElementItem item = elementcatalog.IndexOf(id);
            if (item != null)
            {
                type = item.Type;
                labeloption = item.LabelOption;
                islabelcorneritemuse = item.IslabelcorneritemUse;
                property = item.Value;
                printunit = item.PrintUnit;
                dateformat = item.DateFormat;
                timeformat = item.TimeFormat;
                // displayname and name both come from the catalog entry's Caption, while the
                // visible caption comes from its DisplayName.
                displayname = item.Caption;
                name = item.Caption;
                eddy = item.Eddy;
                // caption is filled only when it is an empty string, so text already set by the
                // user survives re-initialisation.
                if (caption == "") caption = item.DisplayName;
                property2 = item.PropertyId;
                Visibles = item.Visibles; //初始化显示格式
            }
        }
    }


}
