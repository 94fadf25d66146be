/*
 * Holds the data for one element placed on a label: its Id, Type, caption, Value, size and size
 * limits, print formatting options and an optional picture. The constructor sets the identifying
 * values, which are then read-only, while the formatting options, size limits and caption stay
 * writable. Assigning Imagefile loads the picture and resets Width and Height from it. When the
 * global Pub.labelmodeIndex is below 7 or is 9 or 10, the picture is first converted to a 1-bit
 * bitmap and saved under the temp folder. Convert24bppTo1bpp does that conversion by setting a
 * threshold on the sum of each pixel's three color bytes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ClassLibrary.Class;

namespace LS2.Class
{
    [ListBindable(false)]
    public class ElementItem
    {
        #region 属性

        private int type = 0;
        private int width = 0;
        private int height = 0;
        private string displayname = "";
        private bool islabelcorneritemuse = true;
        /// <summary>
        /// The min and max bounds start at 0 and are only stored; nothing in this class checks
        /// Width or Height against them.
        /// </summary>
        private int maxwidth = 0;
        private int maxheight = 0;
        private int minwidth = 0;
        private int minheight = 0;
        private bool printunit = false;
        private TimeFormatOption timeformat = TimeFormatOption.NULL;
        private DateFormatOption dateformat = DateFormatOption.NULL;
        private EddyOption eddy = EddyOption.eo0;

        public bool PrintUnit
        {
            get { return printunit; }
            set { printunit = value; }
        }
        public TimeFormatOption TimeFormat
        {
            get { return timeformat; }
            set { timeformat = value; }
        }
        public DateFormatOption DateFormat
        {
            get { return dateformat; }
            set { dateformat = value; }
        }

        public EddyOption Eddy
        {
            get { return eddy; }
            set { eddy = value; }
        }
        /// <summary>
        /// 获得对象的宽度
        /// </summary>
        public int Width
        {
            // Width and Height have no setters, so they change only through the constructor or
            // when Imagefile loads a picture.
            get { return width; }
        }

        /// <summary>
        /// 获得对象的高度
        /// </summary>
        public int Height
        {
            get { return height; }
        }
        public string DisplayName
        {
            get { return displayname; }
        }
        public bool IslabelcorneritemUse
        {
            get { return islabelcorneritemuse; }
            set { islabelcorneritemuse = value; }
        }

        /// <summary>
        /// 获得或设置最大宽度
        /// </summary>
        public int MaxWidth
        {
            get { return maxwidth; }
            set { maxwidth = value; }
        }

        /// <summary>
        /// 获得或设置最大高度
        /// </summary>
        public int MaxHeight
        {
            get { return maxheight; }
            set { maxheight = value; }
        }

        /// <summary>
        /// 获得或设置最小宽度
        /// </summary>
        public int MinWidth
        {
            get { return minwidth; }
            set { minwidth = value; }
        }

        /// <summary>
        /// 获得或设置最小高度
        /// </summary>
        public int MinHeight
        {
            get { return minheight; }
            set { minheight = value; }
        }

        /// <summary>
        /// Visible, LabelOption, Id, Multinomial, Type and Value are set once by the constructor
        /// and exposed read-only afterwards.
        /// </summary>
        private bool visible = true;
        public bool Visible
        {
            get { return visible; }
        }


        private LabelDataOption labeloption = LabelDataOption.ldoNULL;

        public LabelDataOption LabelOption
        {
            get { return labeloption; }
        }

        /// <summary>
        /// 获得对象的Id
        /// </summary>
        private int id = 0;
        public int Id
        {
            get { return id; }
        }
        private bool multinomial = true;
        public bool Multinomial
        {
            get { return multinomial; }
        }

        public int Type
        {
            get { return this.type; }
        }

        private string caption = "";
        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
            }
        }
        private int propertyid = 0;
        public int PropertyId
        {
            get { return propertyid; }
            set { propertyid = value; }
        }

        private int elvalue = 0;
        /// <summary>
        /// 获得对象的值
        /// </summary>
        public int Value
        {
            get { return elvalue; }
        }

        /// <summary>
        /// Holds the last assigned path, or after a 1-bit conversion the path of the saved copy;
        /// imagemap is owned by this element and is disposed when another existing file is
        /// assigned.
        /// </summary>
        private string imagefile = "";
        private Bitmap imagemap = null;
        /// <summary>
        /// 获得图片对象
        /// </summary>
        public Bitmap Imagemap
        {
            get { return imagemap; }
        }
        public string Imagefile
        {
            get { return imagefile; }
            set
            {
                // The path is stored even when the file does not exist; in that case the bitmap
                // and the size keep their previous values.
                imagefile = value;
                if (File.Exists(imagefile))
                {
                    if (imagemap != null)
                        imagemap.Dispose();
                    // Pub.labelmodeIndex is read at the moment of assignment, so the same file
                    // loads differently depending on the mode current when it is set.
                    if (Pub.labelmodeIndex < 7 || Pub.labelmodeIndex == 9 || Pub.labelmodeIndex == 10)
                    {
                        Bitmap sbmp = new Bitmap(imagefile);
                        imagemap = Convert24bppTo1bpp(sbmp);
                        // The source is disposed once converted, so only the 1-bit copy stays
                        // held.
                        sbmp.Dispose();
                        // The stored path is replaced by a temp file stamped to the millisecond,
                        // so after this setter Imagefile returns the saved 1-bit file rather than
                        // the path that was assigned.
                        imagefile = Application.StartupPath + "\\temp\\" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_1bit.bmp";
                        imagemap.Save(imagefile);
                    }
                    else
                    {
                        imagemap = new Bitmap(imagefile);
                    }

                    // The size follows the loaded bitmap and overrides whatever the constructor
                    // set.
                    width = imagemap.Width;
                    height = imagemap.Height;
                }
            }
        }
        /// <summary>
        /// Builds a 1-bit indexed copy of the same size by locking the source as 24-bit RGB and
        /// walking each row, packing eight pixels into each destination byte with the leftmost
        /// pixel in the highest bit.
        /// </summary>
        public Bitmap Convert24bppTo1bpp(Bitmap SrcImg)
        {
            Bitmap map = new Bitmap(SrcImg.Width, SrcImg.Height, PixelFormat.Format1bppIndexed);

            BitmapData srcdata = new BitmapData();

            // Locking with Format24bppRgb makes GDI+ supply three bytes per pixel whatever the
            // source's own pixel format is.
            SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), ImageLockMode.ReadOnly,
                            PixelFormat.Format24bppRgb, srcdata);

            BitmapData dstdata = new BitmapData();

            map.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), ImageLockMode.ReadWrite,
                            PixelFormat.Format1bppIndexed, dstdata);

            int w = SrcImg.Width;

            int h = SrcImg.Height;

            // Rows are addressed through each bitmap's own Stride, because rows are padded and a
            // row can be longer than its pixel bytes.
            int stride = srcdata.Stride;
            int dststride = dstdata.Stride;
            unsafe
            {
                byte* srcdatabyte;
                byte* dstdatabyte;

                int bitnum, dstBmpValue, x;

                for (int y = 0; y < h; y++)
                {
                    srcdatabyte = (byte*)srcdata.Scan0 + y * stride;
                    dstdatabyte = (byte*)dstdata.Scan0 + y * dststride;
                    bitnum = 7;
                    dstBmpValue = 0;

                    for (x = 0; x < w; x++)
                    {
                        // A pixel gets bit 1 when its three bytes sum below 512, for example
                        // 100+100+100 = 300. Otherwise it keeps bit 0, for example 200+200+200 =
                        // 600.
                        if (
                                (
                                    *srcdatabyte +
                                        *(srcdatabyte + 1) +
                                        *(srcdatabyte + 2)
                                )
                                    <
                                    512)

                        {
                            dstBmpValue |= (1 << bitnum);
                        }

                        if (bitnum == 0) //写已经处理过的8个像素值
                        {
                            *dstdatabyte = (byte)dstBmpValue;
                            dstBmpValue = 0;
                            bitnum = 7;
                            dstdatabyte++;
                        }
                        else
                        {
                            bitnum--;
                        }

                        srcdatabyte += 3;
                    }

                    // Writes a partial last byte: with a width of 10, the first 8 pixels fill one
                    // byte inside the loop and the last 2 sit in bits 7 and 6 of the second byte.
                    if (bitnum != 7)
                        *dstdatabyte = (byte)dstBmpValue;
                }

            }

            // Both bitmaps are unlocked before returning; the caller owns the new bitmap and is
            // still responsible for the source.
            SrcImg.UnlockBits(srcdata);
            map.UnlockBits(dstdata);
            return map;
        }


        /// <summary>
        /// 构造一个element
        /// </summary>
        /// <param name="n">element的id</param>
        /// <param name="ptyid">elment对应的温度探头编号</param>
        /// <param name="cap">标题</param>
        /// <param name="value">状态码</param>
        /// <param name="w">宽度</param>
        /// <param name="h">高度</param>
        /// <param name="mul">true表示图片中不包括文字</param>
        /// <param name="ldop">像素数据类型</param>
        public ElementItem(int n, int mode, int ptyid, string cap, string display, int value, int w, int h, bool mul, LabelDataOption ldop, bool b, PropertyPeriods Viss)
        {
            // Every argument is stored as given: w and h seed Width and Height, which Imagefile
            // may later overwrite, and b becomes Visible.
            type = mode;
            propertyid = ptyid;
            caption = cap;
            elvalue = value;
            width = w;
            height = h;
            multinomial = mul;
            id = n;
            labeloption = ldop;
            visible = b;
            displayname = display;
            Visibles = Viss;
        }

        /// <summary>
        /// Public field assigned by the constructor; it may be null if the caller passes null.
        /// </summary>
        public PropertyPeriods Visibles = null;
        #endregion
    }
}
