/*
 * Writes fixed-cell dot-matrix text straight into a locked bitmap buffer at three bytes per pixel,
 * so callers must lock it as Format24bppRgb. The font name gives the cell size. Each character is
 * drawn once with GDI+, thresholded, scaled into a grid of dots and kept in the instance's cache.
 * Two shared instances, normal and bold, are created lazily under a lock. The dot colour is read
 * from LEDFont.fgColor on every draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace LS2.Class
{
    /// <summary>
    /// 点阵字体的前景色与背景色（静态，绘制前设置）
    /// </summary>
    public static class LEDFont
    {
        public static BackgroundColor bgColor = BackgroundColor.bgWhite;
        /// <summary>
        /// Read at the start of each Draw; a value with no palette row draws white.
        /// </summary>
        public static ForegroundColor fgColor = ForegroundColor.fgBlack;
    }

    /// <summary>
    /// 打印机点阵字体：字体名即字格大小 "WxH"，字模由系统等宽字体生成并缓存
    /// </summary>
    public class LEDDrawerProvider
    {
        // 与 EditorItem.Clear 相同的调色板，按颜色数值排列，每项 B,G,R
        private static readonly byte[,] palette =
        {
            { 0, 0, 0 }, { 255, 255, 255 }, { 51, 0, 102 }, { 0, 0, 255 }, { 0, 164, 252 },
            { 0, 255, 255 }, { 0, 255, 0 }, { 255, 0, 0 }, { 128, 0, 128 }, { 128, 128, 128 },
            { 255, 255, 0 }, { 202, 192, 252 }, { 0, 255, 128 }
        };

        /// <summary>
        /// These are the shared instances that GetInstance returns; sync guards their creation.
        /// </summary>
        private static LEDDrawerProvider normal;
        private static LEDDrawerProvider bold;
        private static readonly object sync = new object();

        private readonly bool isBold;
        /// <summary>
        /// Keyed by "WxH:char". Each instance has its own cache, so boldness needs no place in the
        /// key. Entries are never removed.
        /// </summary>
        private readonly Dictionary<string, bool[,]> glyphs = new Dictionary<string, bool[,]>();

        private LEDDrawerProvider(bool isBold)
        {
            this.isBold = isBold;
        }

        /// <summary>
        /// 准备普通与加粗两个实例
        /// </summary>
        public static void Initialize()
        {
            // Can be called repeatedly with no effect after the first time. GetInstance calls it
            // on every use, so no separate call is needed first.
            lock (sync)
            {
                if (normal == null) normal = new LEDDrawerProvider(false);
                if (bold == null) bold = new LEDDrawerProvider(true);
            }
        }

        public static LEDDrawerProvider GetInstance()
        {
            return GetInstance(false);
        }

        public static LEDDrawerProvider GetInstance(bool bold)
        {
            Initialize();
            return bold ? LEDDrawerProvider.bold : normal;
        }

        /// <summary>
        /// 字格大小，由 "WxH" 解析；无法解析时按 8x16
        /// </summary>
        public Size GetFontSize(string fontname)
        {
            string[] parts = (fontname ?? "").ToLowerInvariant().Split('x');
            int w, h;
            // The name is lower-cased first, so "12X24" gives 12×24. "0x16", "8x16x2", null or
            // plain text give 8×16.
            if (parts.Length == 2 && int.TryParse(parts[0], out w) && int.TryParse(parts[1], out h) && w > 0 && h > 0)
            {
                return new Size(w, h);
            }
            return new Size(8, 16);
        }

        /// <summary>
        /// 从 rect 左上角起每字一格写点，裁剪到 rect 与位图；alignment 为水平对齐
        /// </summary>
        public void DrawString(BitmapData bmpData, string fontname, string s, Rectangle rect, StringAlignment alignment)
        {
            if (string.IsNullOrEmpty(s)) return;
            int x = rect.X;
            int width = GetFontSize(fontname).Width * s.Length;
            // The offset uses the full text width. For example, with cell width 8, "abc" is 24
            // wide; in a rect 40 wide, Center starts 8 to the right and Far 16 to the right. Wider
            // text gets a negative offset and is clipped on both sides.
            if (alignment == StringAlignment.Center) x += (rect.Width - width) / 2;
            else if (alignment == StringAlignment.Far) x += rect.Width - width;
            // Only horizontal alignment is applied; the top is rect.Y.
            Draw(bmpData, fontname, s, x, rect.Y, rect);
        }

        /// <summary>
        /// 从点 (x, y) 起写点，只裁剪到位图
        /// </summary>
        public void DrawString(BitmapData bmpData, string fontname, string s, int x, int y)
        {
            if (bmpData == null) return;
            Draw(bmpData, fontname, s, x, y, new Rectangle(0, 0, bmpData.Width, bmpData.Height));
        }

        unsafe private void Draw(BitmapData bmpData, string fontname, string s, int x, int y, Rectangle clip)
        {
            if (bmpData == null || string.IsNullOrEmpty(s)) return;
            // Intersecting with the bitmap bounds keeps every pointer write inside the buffer,
            // even when rect or the text runs off the image.
            clip.Intersect(new Rectangle(0, 0, bmpData.Width, bmpData.Height));
            if (clip.IsEmpty) return;
            int c = (int)LEDFont.fgColor;
            byte b = 255, g = 255, r = 255;  // 未列出的颜色按白色，与 Clear 一致
            if (c >= 0 && c < palette.GetLength(0))
            {
                b = palette[c, 0]; g = palette[c, 1]; r = palette[c, 2];
            }
            Size cell = GetFontSize(fontname);
            byte* scan0 = (byte*)(void*)bmpData.Scan0;
            for (int i = 0; i < s.Length; i++)
            {
                bool[,] dots = GetGlyph(cell, s[i]);
                // Characters advance by the full cell width; Render leaves the last column blank
                // as spacing, though bold glyphs can reach into it.
                int x0 = x + i * cell.Width;
                for (int row = 0; row < cell.Height; row++)
                {
                    int py = y + row;
                    if (py < clip.Top || py >= clip.Bottom) continue;
                    byte* line = scan0 + py * bmpData.Stride;
                    for (int col = 0; col < cell.Width; col++)
                    {
                        int px = x0 + col;
                        // Only set dots are written, so pixels under unset dots keep their
                        // existing colour.
                        if (!dots[row, col] || px < clip.Left || px >= clip.Right) continue;
                        byte* p = line + px * 3;
                        p[0] = b; p[1] = g; p[2] = r;
                    }
                }
            }
        }

        // 取字模（缓存），加粗实例把字模与右移一点的自身相或
        private bool[,] GetGlyph(Size cell, char ch)
        {
            string key = cell.Width + "x" + cell.Height + ":" + ch;
            lock (glyphs)
            {
                bool[,] dots;
                if (glyphs.TryGetValue(key, out dots)) return dots;
                dots = Render(cell, ch);
                if (isBold)
                {
                    bool[,] thick = (bool[,])dots.Clone();
                    for (int row = 0; row < cell.Height; row++)
                    {
                        for (int col = 1; col < cell.Width; col++)
                        {
                            // Reads from the unshifted copy, so each row thickens by exactly one
                            // dot; for example, 0110 becomes 0111.
                            thick[row, col] |= dots[row, col - 1];
                        }
                    }
                    dots = thick;
                }
                glyphs[key] = dots;
                return dots;
            }
        }

        // 用系统等宽字体（像素大小≈格高）画字，保留比一半更暗的点放进 W×H 的格子：
        // 西文按 "H" 的基线对齐，宽字符（中日韩）居中；比格子大时按块压缩
        private static bool[,] Render(Size cell, char ch)
        {
            bool[,] dots = new bool[cell.Height, cell.Width];
            // These characters get an all-blank cell; a lone surrogate cannot be drawn by itself.
            if (char.IsWhiteSpace(ch) || char.IsControl(ch) || char.IsSurrogate(ch)) return dots;
            // 西文（Courier 类等宽字体笔画细）按 2 倍画再两两合并，宽字符按 1 倍画；
            // 临时图中的格子为 wv×hv，右边留一列作字间距
            int k = ch < 0x2E80 ? 2 : 1;
            // Example: an 8×16 cell and 'A' give k 2, width 7, wv 14 and hv 32. The temporary
            // image is 96 pixels square with the glyph drawn 32 pixels in, which leaves room for
            // overhang on every side.
            int width = Math.Max(1, cell.Width - 1), wv = width * k, hv = cell.Height * k;
            int big = 3 * Math.Max(wv, hv);
            Rectangle box, h;
            bool[,] ink = Ink(ch.ToString(), hv, big, out box);
            if (box.IsEmpty) return dots;
            int top;  // 临时图中对应格子第 0 行的行号
            if (ch < 0x2E80)
            {
                // 基线在格高约 0.8 处，超出格子的部分移回格内
                Ink("H", hv, big, out h);
                // For cell height 16, the baseline row is round(12.8) = 13, so at k 2 the cell top
                // lies 26 pixels above the bottom of "H".
                top = h.Bottom - (int)Math.Round(cell.Height * 0.8) * k;
                // When the glyph fits, top first moves up to the glyph's top edge if needed, then
                // down so the glyph's bottom stays inside the cell. A glyph taller than the cell
                // starts at its top and is squeezed.
                top = box.Height <= hv ? Math.Max(Math.Min(top, box.Top), box.Bottom - hv) : box.Top;
            }
            else
            {
                // A wide character is centred vertically when it is shorter than the cell;
                // otherwise it starts at its top.
                top = box.Top - Math.Max(0, (hv - box.Height) / 2);
            }
            int left = box.Left - Math.Max(0, (wv - box.Width) / 2);
            // The source span is at least the virtual cell, so a larger glyph spreads its whole
            // box over the grid.
            int rows = Math.Max(hv, box.Height), cols = Math.Max(wv, box.Width);
            for (int row = 0; row < cell.Height; row++)
            {
                for (int col = 0; col < width; col++)
                {
                    // 源块 [r0,r1)×[c0,c1) 中至少 k 个暗点
                    int r0 = top + row * rows / cell.Height, r1 = top + (row + 1) * rows / cell.Height;
                    int c0 = left + col * cols / width, c1 = left + (col + 1) * cols / width;
                    int n = 0;
                    // The loops stop at the image edges, so a block that reaches outside counts
                    // only its inside pixels.
                    for (int r = Math.Max(r0, 0); r < r1 && r < big; r++)
                    {
                        for (int c = Math.Max(c0, 0); c < c1 && c < big; c++)
                        {
                            if (ink[r, c]) n++;
                        }
                    }
                    // At k 2, a glyph that fits maps each 2×2 pixel block to one dot, so two of
                    // the four pixels must be dark to set it. At k 1, each pixel maps to one dot.
                    dots[row, col] = n >= k;
                }
            }
            return dots;
        }

        // 在 big×big 白底上画字，返回比一半更暗的点及其外接矩形
        unsafe private static bool[,] Ink(string text, int pixelSize, int big, out Rectangle box)
        {
            bool[,] ink = new bool[big, big];
            int x0 = big, y0 = big, x1 = -1, y1 = -1;
            using (Bitmap bmp = new Bitmap(big, big, PixelFormat.Format24bppRgb))
            {
                using (Graphics gr = Graphics.FromImage(bmp))
                using (Font font = new Font(FontFamily.GenericMonospace, pixelSize, FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    gr.Clear(Color.White);
                    // Single-bit grid fitting draws without anti-aliasing, and the typographic
                    // format adds no padding, so the box is the actual ink extent.
                    gr.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    gr.DrawString(text, font, Brushes.Black, big / 3, big / 3, StringFormat.GenericTypographic);
                }
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, big, big), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                for (int r = 0; r < big; r++)
                {
                    byte* p = (byte*)(void*)data.Scan0 + r * data.Stride;
                    for (int c = 0; c < big; c++, p += 3)
                    {
                        // A pixel counts as dark when its channels average below 128.
                        if (p[0] + p[1] + p[2] >= 3 * 128) continue;
                        ink[r, c] = true;
                        x0 = Math.Min(x0, c); x1 = Math.Max(x1, c);
                        y0 = Math.Min(y0, r); y1 = Math.Max(y1, r);
                    }
                }
                bmp.UnlockBits(data);
            }
            // x1 stays -1 when nothing was drawn, which gives an empty box; Render treats that as
            // a blank glyph.
            box = x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
            return ink;
        }
    }
}
