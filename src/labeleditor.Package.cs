/*
 * Turns the label into print package files: the binary format record file, 1-bit dot maps, RGB565
 * colour data and logo images. DrawLabel paints the whole label onto a white 24-bit bitmap, with
 * every element switched to package drawing while it paints. To1bpp reduces that bitmap to one bit
 * per dot for the map and logo files. Sizes in the format header are divided by the coefficient,
 * so they are the scale-1 values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace LS2.Class
{
    /// <summary>
    /// 打印包：标签格式（.lf/.lf51/.lfesl）、点阵图（.lm/.lm51）、彩色数据（.cr）与 logo。
    /// 数字都是高字节在前。
    /// </summary>
    public partial class labeleditor
    {
        /// <summary>
        /// Splits numbers into bytes; Hi is written before Lo.
        /// </summary>
        private QuanotraEncoding encoding = new QuanotraEncoding();

        /// <summary>
        /// 头：宽(2) 高(2) 记录数(1)，然后每个打印元素取 size 字节的记录
        /// </summary>
        private void WritePackage(string filename, int size, bool esl)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                // Scale-1 size: a 600-pixel-wide label at coefficient 2 is written as 300.
                int w = (int)(Width / coefficient);
                int h = (int)(Height / coefficient);
                EditorItems items = new EditorItems();
                foreach (EditorItem item in labelitems)
                {
                    if (item.Print == 1)
                        items.Add(item);
                }
                // The record count takes only one byte, taken through Lo.
                fs.Write(new byte[] { encoding.Hi(w), encoding.Lo(w), encoding.Hi(h), encoding.Lo(h), encoding.Lo(items.Count) }, 0, 5);
                foreach (EditorItem item in items)
                {
                    // The ESL record is 23 bytes and the other one 21, but only size bytes are
                    // written: PackageOLD keeps the first 20 of the 21-byte record.
                    byte[] buf = new byte[esl ? 23 : 21];
                    if (esl)
                        item.executeesl(ref buf);
                    else
                        item.execute(ref buf);
                    fs.Write(buf, 0, size);
                }
            }
        }

        public void Package(string filename)
        {
            WritePackage(filename, 21, false);
        }

        public void PackageOLD(string filename)
        {
            WritePackage(filename, 20, false);
        }

        public void PackageESL(string filename)
        {
            WritePackage(filename, 23, true);
        }

        public void PackageTag(string filename)
        {
            WritePackage(filename, 23, true);
        }

        /// <summary>
        /// 把标签画到位图上（不画控制点），package 时元素按打印包方式画
        /// </summary>
        private Bitmap DrawLabel(PackageDataOption pdo)
        {
            // At least 1×1, because a Bitmap of zero width or height can't be created.
            Bitmap bmp = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1), PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Package mode is set for painting only and reset to pdoNULL afterwards, so screen
                // painting is unaffected.
                foreach (EditorItem item in labelitems)
                    item.PdataOption = pdo;
                PaintLabel(g, true);
                foreach (EditorItem item in labelitems)
                    item.PdataOption = PackageDataOption.pdoNULL;
            }
            return bmp;
        }

        private Bitmap To1bpp(Bitmap bmp)
        {
            ElementItem converter = new ElementItem(0, 0, 0, "", "", 0, 0, 0, false, LabelDataOption.ldoNULL, false, null);
            return converter.Convert24bppTo1bpp(bmp);
        }

        /// <summary>
        /// 经文件流保存 BMP（路径可含反斜杠）
        /// </summary>
        private void SaveBmp(Bitmap bmp, string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                bmp.Save(fs, ImageFormat.Bmp);
            }
        }

        public void PackageMap(string filename)
        {
            SaveBmp(To1bpp(DrawLabel(PackageDataOption.pdoPackage)), filename);
        }

        /// <summary>
        /// 与 .lm 相同的点，按行存放（第 7 位为最左点，每行补足整字节），没有文件头
        /// </summary>
        public void PackageOLDMap(string filename)
        {
            Bitmap map = To1bpp(DrawLabel(PackageDataOption.pdoPackage));
            // Rows are copied one at a time because Stride is padded to 4 bytes: a width of 203
            // dots gives 26 bytes a row but a stride of 28.
            BitmapData data = map.LockBits(new Rectangle(0, 0, map.Width, map.Height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            int rowbytes = (map.Width + 7) / 8;
            byte[] row = new byte[rowbytes];
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                for (int y = 0; y < map.Height; y++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, rowbytes);
                    fs.Write(row, 0, rowbytes);
                }
            }
            // Unlocked only after every row has been written.
            map.UnlockBits(data);
        }

        /// <summary>
        /// 彩色标签缩放到 320×240，RGB565，每点 2 字节高字节在前
        /// </summary>
        public void Package320X240ColorData(string filename)
        {
            // The Bitmap(Image, Size) constructor scales the painted label to 320×240 whatever its
            // own size.
            using (Bitmap bmp = new Bitmap(DrawLabel(PackageDataOption.pdoNULL), new Size(320, 240)))
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                for (int y = 0; y < 240; y++)
                {
                    for (int x = 0; x < 320; x++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        // For example, orange (255,128,0) gives 31<<11 | 32<<5 | 0 = 0xFC00,
                        // written as FC then 00.
                        int v = ((c.R >> 3) << 11) | ((c.G >> 2) << 5) | (c.B >> 3);
                        fs.WriteByte(encoding.Hi(v));
                        fs.WriteByte(encoding.Lo(v));
                    }
                }
            }
        }

        /// <summary>
        /// 打印的图片元素（logo），logo 号为 Property
        /// </summary>
        private EditorItems LogoItems()
        {
            EditorItems items = new EditorItems();
            foreach (EditorItem item in labelitems)
            {
                // Logos are only printed picture elements that hold an image.
                if (item.Print == 1 && item.Labeloption == LabelDataOption.ldoPicture && item.Imagemap != null)
                    items.Add(item);
            }
            return items;
        }

        public void GetLogoMap(string dir)
        {
            foreach (EditorItem item in LogoItems())
            {
                // The name is joined to dir directly, so dir needs its trailing separator; logo
                // number 3 gives "0.lf.logo03.lm".
                SaveBmp(To1bpp(new Bitmap(item.Imagemap)), dir + "0.lf.logo" + item.Property.ToString("00") + ".lm");
            }
        }

        public void PackageLogo(string dir)
        {
            Directory.CreateDirectory(dir);
            foreach (EditorItem item in LogoItems())
            {
                // Unlike GetLogoMap, this saves the image unchanged, without converting it to 1
                // bit.
                SaveBmp(item.Imagemap, dir + "logo" + item.Property.ToString("00") + ".bmp");
            }
        }
    }
}
