/*
 * Renders an editor item's content into bitmaps: prices with Skia or GDI+, QR codes, and text
 * drawn with fixed-size LED-style bitmap fonts. Prices are split at the first dot into an integer
 * part, which keeps the dot, and a smaller decimal part; the price style decides where the
 * decimals go. DrawFont picks a glyph set and a target size from the font option, draws through
 * DrawString2bmp, then often stretches the result. The static LEDFont.bgColor is shared state:
 * DrawString2bmp and FillBackgroundColor set it, and Clear reads it to fill each new 24-bit buffer
 * before anything is drawn on it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LS2.Class;
using ThoughtWorks.QRCode.Codec;
using SkiaSharp;

namespace LS2.Class
{
    /// <summary>
    /// 所有控件的基类,每个控件都可以生成与自己相对应的制签指令。
    /// </summary>
    public partial class EditorItem : Attribute, IComparable<EditorItem>
    {
        /// <summary>
        /// 使用Skia画价格
        /// </summary>
        /// <param name="text"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontColor"></param>
        /// <param name="pricestyle">价格样式</param>
        /// <returns></returns>
        public Bitmap DrawPriceWithSkia(string text, float fontSize, SKColor fontColor,int pricestyle,bool isStrikeOut)
        {

            // Any exception thrown inside, from splitting, measuring, creating the surface or
            // decoding the PNG, is shown in a message box, and a blank 10x10 bitmap is returned so
            // callers still get an image.
            try
            {
                // Sizes above 300 are clamped, so both the integer paint and the half-size decimal
                // paint, and with them the surface, stay bounded.
                if (fontSize > 300)
                    fontSize = 300;
                string integerpart = "";
                string decimalpart = "";

                // The text is split only when the dot is past the first character. A leading dot,
                // or no dot at all, leaves the whole text in integerpart and decimalpart empty.
                if (text.IndexOf(".")>0)
                {
                    // With the NoDecimal style the whole text, dot and digits included, is drawn
                    // at full size as the integer part, and decimalpart stays empty, so it adds no
                    // width.
                    if (pricestyle != (int)PriceStyleOption.NoDecimal)
                    {
                        // For "12.99" this gives integerpart "12." and decimalpart "99": the dot
                        // stays with the integer part and is drawn at full size.
                        integerpart = text.Substring(0, text.IndexOf(".") + 1).TrimEnd();
                        decimalpart = text.Substring(text.IndexOf(".") + 1).TrimEnd();
                    }   
                    else
                    {
                        integerpart = text;
                    }
                 
                }
                else
                {
                    integerpart = text;
                }



                // TextPaint draws the integer part and is also reused for the strike-through line,
                // so its stroke width only matters for that line.
                using (SKPaint TextPaint = new SKPaint())
                {

                    TextPaint.Color = fontColor;
                    TextPaint.IsAntialias = true;
                    TextPaint.TextSize = fontSize;
                    TextPaint.Typeface = Pub.numberTypeface;
                    // The stroke width scales with the text: a size of 60 gives a 4-pixel line,
                    // and the 300 cap gives 20.
                    TextPaint.StrokeWidth = (fontSize / 15);
                    // Bolding comes from the item's isbold field, not from a parameter, and it
                    // applies only to the integer part; decimalpaint never sets it.
                    TextPaint.FakeBoldText = isbold;
                    float textwidth = TextPaint.MeasureText(text);
                    float integerwidth = TextPaint.MeasureText(integerpart);
                    SKFontMetrics metric = TextPaint.FontMetrics;


                    // Ascent is negative in Skia, so the height is the full span from the top of
                    // the tallest glyph to the lowest descender; an ascent of -45 and a descent of
                    // 12 give 57.
                    float textHeight = metric.Descent - metric.Ascent;

                    SKPaint decimalpaint = new SKPaint();
                    decimalpaint.Color = fontColor;
                    decimalpaint.IsAntialias = true;
                    // The decimals are drawn at half the main size, so a size of 60 gives 30, and
                    // they are measured with this paint, not TextPaint.
                    decimalpaint.TextSize = (fontSize / 2);
                    decimalpaint.Typeface = Pub.numberTypeface;
                
                    float decimalwidth = decimalpaint.MeasureText(decimalpart);

                    // The surface is exactly as wide as the two parts, truncated to whole pixels.
                    // The decimal width is reserved for every style that split the text, even one
                    // of the styles below that draws no decimals.
                    SKImageInfo info = new SKImageInfo(
                                      (int)(integerwidth + decimalwidth), (int)textHeight);

                    using (SKSurface surface = SKSurface.Create(info))
                    {
                        SKCanvas canvas = surface.Canvas;
                        canvas.Clear(SKColors.Transparent);
                        // Drawing at y = -Ascent puts the baseline far enough down that the
                        // tallest glyph touches the top edge; with an ascent of -45 the baseline
                        // is at 45.
                        canvas.DrawText(integerpart, -metric.Leading, -metric.Ascent, TextPaint);

                        // XYZW places the decimal baseline at half the canvas height, so the small
                        // digits sit raised beside the integer part; with a height of 57 their
                        // baseline is at 28.5.
                        if (pricestyle == (int)PriceStyleOption.XYZW) //1
                        {
                            canvas.DrawText(decimalpart, -metric.Leading + integerwidth, textHeight / 2, decimalpaint);
                        }
                        else if (pricestyle == (int)PriceStyleOption.XYC)
                        {
                            // XYC puts the decimals on the same baseline as the integer part, so
                            // the small digits line up at the bottom.
                            canvas.DrawText(decimalpart, -metric.Leading + integerwidth, -metric.Ascent, decimalpaint);
                        }

                        if (isStrikeOut)
                        {
                            // The line runs through the vertical middle of the whole image, across
                            // both parts; a height of 57 puts it at y 28 because the division is
                            // between integers.
                            canvas.DrawLine(0, (info.Height / 2), info.Width, (info.Height / 2), TextPaint);
                        }


                        // decimalpaint is not in a using block, so it is released here by hand, after
                        // its last DrawText.
                        decimalpaint.Dispose();
                        
                        // The snapshot is encoded to PNG, which keeps the transparent background
                        // from Clear(SKColors.Transparent), and the PNG is then decoded into a
                        // GDI+ Bitmap.
                        using (SKImage image = surface.Snapshot())
                        {
                            using (SKData datanew = image.Encode(SKEncodedImageFormat.Png, 100))
                            {
                                // The stream stays open: GDI+ reads the image from it for as
                                // long as the returned Bitmap lives.
                                MemoryStream memStream = new MemoryStream(datanew.ToArray());
                                {
                                    Bitmap bmp = new Bitmap(memStream); //gethbitmap只会创建24位bmp
                                    return bmp;
                                }
                            }
                        }




        
                    }
                }

            }
            catch (Exception ex)
            {
                // The placeholder is the same for every failure, so callers cannot tell a failed
                // render from a real 10x10 image.
                MessageBox.Show(ex.Message);
                return new Bitmap(10, 10);
            }
        }



        /// <summary>
        /// 渲染价格数字部分.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="s"></param>
        /// <param name="font"></param>
        /// <param name="brush"></param>
        /// <param name="rect"></param>
        /// <param name="format"></param>
        /// <param name="pricestyle"></param>
        /// <returns></returns>
        public int DrawPriceString(Graphics g, string s, Font font, Brush brush, RectangleF rect, StringFormat format,int pricestyle)
        {
            // x starts at a 3-pixel left margin, and y starts at the top; both are replaced below
            // when an alignment matches.
            float x = 3.0f;
            float y = 0.0f;
            string integerpart = "";
            string decimalpart = "";

            // The split follows the same rule as DrawPriceWithSkia: only a dot past the first
            // character splits the text, and the integer part keeps the dot.
            if (s.IndexOf(".") > 0)
            {
                if (pricestyle != (int)PriceStyleOption.NoDecimal)
                {
                    integerpart = s.Substring(0, s.IndexOf(".") + 1).TrimEnd();
                    decimalpart = s.Substring(s.IndexOf(".") + 1).TrimEnd();
                }
                else
                {
                    integerpart = s;
                }
            }
            else
            {
                integerpart = s;
            }

            // GenericTypographic measures without GDI+'s extra padding, so width is close to the
            // glyphs' own advance, and the drawing below uses the same format so positions match.
            // 1500 caps the layout width.
            float width = g.MeasureString(integerpart, font, 1500, StringFormat.GenericTypographic).Width;

            float height = font.GetHeight(g);
            // The line height is scaled by cell ascent over line spacing, leaving only the part
            // above the baseline; a height of 30 with an ascent that is 0.8 of the spacing gives
            // 24.
            float actualHeight = height / font.FontFamily.GetLineSpacing(font.Style) * font.FontFamily.GetCellAscent(font.Style);

            // The decimals use two thirds of the main size, rounded to two places. A size of 24
            // gives 16, and a size of 10 gives 6.67. This Font is disposed after the last
            // DrawString.
            Font decimalfont = new Font(font.Name, (float)Math.Round(font.Size / 1.5, 2), font.Style);
            float decimalwidth = g.MeasureString(decimalpart, decimalfont, 1500, StringFormat.GenericTypographic).Width;



            // The same ascent-only height is worked out for the smaller decimal font, so the XYC
            // branch can line the two baselines up.
            float decimalheight = decimalfont.GetHeight(g);
            float actualdecimalheight = decimalheight / decimalfont.FontFamily.GetLineSpacing(decimalfont.Style) * decimalfont.FontFamily.GetCellAscent(decimalfont.Style);

            // Horizontal placement centers or right-aligns the combined width of both parts. With
            // rect.Right 200, width 80 and decimalwidth 40, Center gives x 40 and Far gives 200 -
            // 120 - 3 = 77.
            if (format.Alignment == StringAlignment.Near)
            {
                x = 3.0f;
            }
            else if (format.Alignment == StringAlignment.Center)
            {
                //计算边距。
                x = ((rect.Right - width - decimalwidth) / 2);
            }
            else if (format.Alignment == StringAlignment.Far)
            {
                x = rect.Right - width - decimalwidth - 3.0f;
            }

            // Vertical placement uses the ascent height from above and a 3-pixel margin; with
            // rect.Height 60 and actualHeight 24, Center gives (60 - 24 - 3) / 2 = 16.5 and Far
            // gives 33.
            if (format.LineAlignment == StringAlignment.Near)
            {
                y = 0.0f;
            }
            else if (format.LineAlignment == StringAlignment.Center)
            {
                y = (rect.Height - actualHeight - 3f) / 2.0f;
            }
            else if (format.LineAlignment == StringAlignment.Far)
            {
                y = rect.Height - actualHeight - 3.0f;
            }

            // The integer part, which includes the dot, is drawn at the computed point with the
            // same typographic format used to measure it.
            g.DrawString(integerpart, font, brush, new PointF(x, y), StringFormat.GenericTypographic);

            // In every style except XYC the decimals start right after the integer part, with
            // their top aligned to it, so the smaller digits sit high.
            if (pricestyle != (int)PriceStyleOption.XYC)
            {
                g.DrawString(decimalpart, decimalfont, brush, new PointF(x + width, y), StringFormat.GenericTypographic);
            }
            else
            {
                // In XYC the decimals move down by the difference between the two ascents, so both
                // baselines meet. They also shift 2 pixels left, closer to the dot; ascents of 24
                // and 16 move them 8 pixels down.
                g.DrawString(decimalpart, decimalfont, brush, new PointF(x + width - 2.0f, y + actualHeight - actualdecimalheight), StringFormat.GenericTypographic);
            }
            decimalfont.Dispose();

            // The return value counts characters, not pixels: "12.99" gives 3 + 2 = 5, and the dot
            // is counted with the integer part.
            return integerpart.Length + decimalpart.Length;
        }
        /// <summary>
        /// 生成二维码图片
        /// </summary>
        /// <returns>位图</returns>
        public Bitmap DrawQRCode()
        {
            // The size setting is truncated to an integer before it is used as a multiplier.
            int multiple = (int)xgtwodimensioncodesize;

            // The caption is encoded in byte mode with error correction level L. The third
            // argument uses integer arithmetic, with twodimensioncode truncated first: 6 * 2 / 3
            // gives 4, but 4 * 2 / 3 gives 2.
            return qrencoder.Encode(Caption, QRCodeEncoder.ENCODE_MODE.BYTE, (int)twodimensioncode * multiple / 3, 7, QRCodeEncoder.ERROR_CORRECTION.L);
        }

        /// <summary>
        /// 生成字符图片或文字图。
        /// </summary>
        /// <param name="FontType"></param>
        /// <param name="caption"></param>
        /// <param name="bc">背景色</param>
        /// <param name="fc">文字色</param>
        /// <returns></returns>
        public Bitmap DrawFont(FontOption FontType, string caption, BackgroundColor bc, ForegroundColor fc)
        {
            // An empty caption becomes a single space, so every bitmap below is at least one
            // character wide and the first-character test has something to read.
            if (caption == "") caption = " ";
            Bitmap bmp = null;

            // Every bitmap width below is a glyph width times this count, so it counts characters,
            // not display columns.
            int stringlength = caption.Length;
            bool hzFlag = false;

            if (stringlength > 0)
            {
                string firstString = caption.Substring(0, 1);
                // Only the first character is checked: if the default encoding needs two or more
                // bytes for it, the whole caption is treated as double-byte text and gets the
                // wider glyph set.
                byte[] zimu = System.Text.Encoding.Default.GetBytes(firstString);
                if (zimu.Length < 2)
                    hzFlag = false;
                else
                    hzFlag = true;
            }


            // Each case either draws straight at a glyph set's native size, or draws at a native
            // size and then stretches with new Bitmap(source, size). The stretched image has
            // exactly the target size, without the extra padding DrawString2bmp adds.
            switch (FontType)
            {
                // Font1 draws directly: "AB" uses 8x16 glyphs on a 16x16 area, and a double-byte
                // caption of two characters uses 16x16 glyphs on a 32x16 area.
                case FontOption.Font1:
                    if (!hzFlag)
                        bmp = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                    else
                        bmp = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                    break;
                case FontOption.Font2:
                    if (!hzFlag)
                        bmp = DrawString2bmp("8x24", caption, new Size(8 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                    else
                    {
                        // Double-byte text for Font2 is drawn with 12x12 glyphs on a
                        // 16-pixel-per-character canvas, then stretched to 12 wide and 24 high per
                        // character.
                        Bitmap bmpz = DrawString2bmp("12x12", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(12 * stringlength, 24));
                    }
                    break;
                case FontOption.Font3:
                    if (!hzFlag)
                        bmp = DrawString2bmp("16x32", caption, new Size(16 * stringlength, 32), StringAlignment.Near, fontthickness == 1, bc, fc);
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(16 * stringlength, 32));
                    }
                    break;
                case FontOption.Font4:
                    // Font4 ignores the double-byte test and always uses the 24x72 set directly.
                    bmp = DrawString2bmp("24x72", caption, new Size(24 * stringlength, 72), StringAlignment.Near, fontthickness == 1, bc, fc);
                    break;
                case FontOption.Font5:
                    if (!hzFlag)
                    {
                        // Font5 doubles the width only: "AB" is drawn at 8x16 per character and
                        // stretched to 32x16, so each glyph becomes twice as wide but keeps its
                        // height.
                        Bitmap bmpz = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(16 * stringlength, 16));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 16));
                    }
                    break;
                case FontOption.Font6:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("12x24", caption, new Size(12 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(24 * stringlength, 24));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("24x24", caption, new Size(24 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(48 * stringlength, 24));
                    }
                    break;
                case FontOption.Font7:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("16x32", caption, new Size(16 * stringlength, 32), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 32));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 32));
                    }
                    break;
                case FontOption.Font8:
                    if (!hzFlag)
                    {
                        // This case draws 8x24 glyphs before stretching them to 32x24 per
                        // character.
                        Bitmap bmpz = DrawString2bmp("8x24", caption, new Size(8 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 24));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("24x24", caption, new Size(24 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(48 * stringlength, 24));
                    }
                    break;
                case FontOption.Font9:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("16x32", caption, new Size(16 * stringlength, 32), StringAlignment.Near, fontthickness == 1, bc, fc);
                        // Font9 keeps the 16-pixel character width for single-byte text but
                        // stretches the 32-pixel height to 64; double-byte text grows from 16x16
                        // to 32x64 per character.
                        bmp = new Bitmap(bmpz, new Size(16 * stringlength, 64));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 64));
                    }
                    break;
                case FontOption.Font10:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("12x24", caption, new Size(12 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(12 * stringlength, 48));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("24x24", caption, new Size(24 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(24 * stringlength, 48));
                    }
                    break;
                case FontOption.Font11:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("16x32", caption, new Size(16 * stringlength, 32), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 64));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 64));
                    }
                    break;
                case FontOption.Font12:
                    if (!hzFlag)
                    {
                        bmp = DrawString2bmp("24x96", caption, new Size(24 * stringlength, 96), StringAlignment.Near, fontthickness == 1, bc, fc);
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("24x24", caption, new Size(24 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(48 * stringlength, 96));
                    }
                    break;
                case FontOption.Font13:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("12x24", caption, new Size(12 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(24 * stringlength, 72));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("24x24", caption, new Size(24 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(48 * stringlength, 72));
                    }
                    break;
                case FontOption.Font14:
                    // For the Thai language Font14 always uses 16x32 glyphs stretched to 32x96 per
                    // character, and the double-byte test is not used. Other languages double only
                    // the height.
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz = DrawString2bmp("16x32", caption, new Size(16 * stringlength, 32), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(32 * stringlength, 96));
                    }
                    else
                    {
                        if (!hzFlag)
                        {
                            Bitmap bmpz = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                            bmp = new Bitmap(bmpz, new Size(8 * stringlength, 32));
                        }
                        else
                        {
                            Bitmap bmpz = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                            bmp = new Bitmap(bmpz, new Size(16 * stringlength, 32));
                        }
                    }
                    break;
                case FontOption.Font15:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("12x24", caption, new Size(12 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(12 * stringlength, 24));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("24x24", caption, new Size(24 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(24 * stringlength, 24));
                    }
                    break;
                case FontOption.Font16:
                    if (!hzFlag)
                    {
                        Bitmap bmpz = DrawString2bmp("12x24", caption, new Size(12 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(24 * stringlength, 48));
                    }
                    else
                    {
                        Bitmap bmpz = DrawString2bmp("24x24", caption, new Size(24 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(48 * stringlength, 48));
                    }
                    break;
                case FontOption.Font17:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz = DrawString2bmp("24x16", caption, new Size(24 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz, new Size(24 * stringlength, 16));
                    }
                    else
                    {
                        if (!hzFlag)
                        {
                            // Font17 outside Thai draws at 6x12 or 12x12 and "stretches" to the
                            // same size, so the result is a copy without DrawString2bmp's padding.
                            Bitmap bmpz = DrawString2bmp("6x12", caption, new Size(6 * stringlength, 12), StringAlignment.Near, fontthickness == 1, bc, fc);
                            bmp = new Bitmap(bmpz, new Size(6 * stringlength, 12));
                        }
                        else
                        {
                            Bitmap bmpz = DrawString2bmp("12x12", caption, new Size(12 * stringlength, 12), StringAlignment.Near, fontthickness == 1, bc, fc);
                            bmp = new Bitmap(bmpz, new Size(12 * stringlength, 12));
                        }
                    }
                    break;

                case FontOption.Font18:
                    {
                        // Font18 draws the 32x48 set for every language and every caption, then
                        // copies it at the same size.
                        Bitmap bmpz2 = DrawString2bmp("32x48", caption, new Size(32 * stringlength, 48), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(32 * stringlength, 48));
                    }
                    break;                             
                case FontOption.Font25:
                    // Font25 through Font38 draw only when the current language is Thai; for any
                    // other language bmp stays null and DrawFont returns null.
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x8", caption, new Size(8 * stringlength, 8), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(8 * stringlength, 8));
                    }
                    break;
                case FontOption.Font26:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x12", caption, new Size(8 * stringlength, 12), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(8 * stringlength, 12));
                    }
                    break;
                case FontOption.Font27:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("12x12", caption, new Size(12 * stringlength, 12), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(12 * stringlength, 12));
                    }
                    break;
                case FontOption.Font28:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("12x18", caption, new Size(12 * stringlength, 18), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(12 * stringlength, 18));
                    }
                    break;
                case FontOption.Font29:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        // Font29 draws 8x16 glyphs on a canvas 19 pixels high and stretches it to
                        // 35; Font31 and Font32 use heights 17 and 22 on the same set without
                        // stretching.
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 19), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(8 * stringlength, 35));
                    }
                    break;
                case FontOption.Font30:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("6x12", caption, new Size(6 * stringlength, 12), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(6 * stringlength, 12));
                    }
                    break;
                case FontOption.Font31:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 17), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(8 * stringlength, 17));
                    }
                    break;
                case FontOption.Font32:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 22), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(8 * stringlength, 22));
                    }
                    break;
                case FontOption.Font33:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)//泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        // Font33 through Font38 all draw with the 8x16 set at native size and
                        // differ only in the stretched size, here 10x30 per character.
                        bmp = new Bitmap(bmpz2, new Size(10 * stringlength, 30));
                    }
                    break;
                case FontOption.Font34:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH) //泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(12 * stringlength, 16));
                    }
                    break;
                case FontOption.Font35:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH) //泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(14 * stringlength, 28));
                    }
                    break;
                case FontOption.Font36:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH) //泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(16 * stringlength, 34));
                    }
                    break;
                case FontOption.Font37:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH) //泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(16 * stringlength, 44));
                    }
                    break;
                case FontOption.Font38:
                    if (Pub.CurrentlyLanguageId == (int)LanguageType.TH) //泰文
                    {
                        Bitmap bmpz2 = DrawString2bmp("8x16", caption, new Size(8 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                        bmp = new Bitmap(bmpz2, new Size(20 * stringlength, 60));
                    }
                    break;
                // Any other font option falls back to 8x24 glyphs for single-byte text and 16x16
                // for double-byte text, both drawn without stretching.
                default:
                    if (!hzFlag)
                    {
                        bmp = DrawString2bmp("8x24", caption, new Size(8 * stringlength, 24), StringAlignment.Near, fontthickness == 1, bc, fc);
                    }
                    else
                        bmp = DrawString2bmp("16x16", caption, new Size(16 * stringlength, 16), StringAlignment.Near, fontthickness == 1, bc, fc);
                    break;
            }
            // The caller gets null for the Thai-only options when another language is active, and
            // must handle that.
            return bmp;
        }

        /// <summary>
        /// 将字符串写到指定大小的位图中
        /// </summary>
        /// <param name="s">字符串</param>
        /// <param name="bmpsize">位图大小</param>
        /// <param name="isBold"></param>
        /// <returns>返回位图</returns>
        private Bitmap DrawString2bmp(string fontname, string s, Size bmpsize, StringAlignment lineAlignment, bool isBold, BackgroundColor bgc, ForegroundColor fgc)
        {
            // The bitmap is one pixel wider and two pixels taller than requested, so an 8x16 area
            // for "AB" becomes 17x18.
            Bitmap bmp = new Bitmap(bmpsize.Width + 1, bmpsize.Height + 2);
            // The pixels are locked as 24-bit RGB, the layout that Clear walks with its 3-byte
            // step.
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // Both colors are static: they stay set after this call, and any later Clear that does
            // not set them reuses them.
            LEDFont.bgColor = bgc;
            LEDFont.fgColor = fgc;

            // The background must be filled before the glyphs are drawn, or they would land on
            // unfilled pixels.
            this.Clear(bmpData);

            // The drawer is chosen by the bold flag, and the target rectangle covers the whole
            // padded bitmap.
            LEDDrawerProvider.GetInstance(isBold).DrawString(bmpData, fontname, s, new Rectangle(0, 0, bmp.Width, bmp.Height), StringAlignment.Near);
            // Unlocking writes the cleared and drawn 24-bit buffer back into the bitmap; the
            // bitmap must not be used for drawing until this has run.
            bmp.UnlockBits(bmpData);
            return bmp;
        }

        /// <summary>
        /// 将字符串写到指定大小的位图中
        /// </summary>
        /// <param name="isBold"></param>
        /// <returns>返回位图</returns>
        private Bitmap DrawString2bmp(string fontname, string s, bool isBold)
        {
            // This overload takes the glyph cell size from the provider's font table instead of
            // from the caller, and uses the instance returned without a bold flag.
            LEDDrawerProvider ledDrawProvider = LEDDrawerProvider.GetInstance();
            Size bmpsize = ledDrawProvider.GetFontSize(fontname);
            // The width is the glyph width times the character count, with no padding; a 12x24
            // font and "ABC" give 36x24.
            Bitmap bmp = new Bitmap(bmpsize.Width * s.Length, bmpsize.Height);
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // No colors are set here, so Clear fills with whatever LEDFont.bgColor the last
            // colored call left behind.
            this.Clear(bmpData);
            ledDrawProvider.DrawString(bmpData, fontname, s, 0, 0);
            bmp.UnlockBits(bmpData);
            return bmp;
        }


        /// <summary>
        /// The bitmap size comes from the item's Rect, not from the bmpsize argument; the result is
        /// a solid block of the background color.
        /// </summary>
        private Bitmap FillBackgroundColor(Size bmpsize, BackgroundColor  bgc)
        {
            int width = 0;
            int height = 0;
            // A zero or negative Rect side gives a 1x1 bitmap, because GDI+ cannot create an empty
            // one.
            if (Rect.Width <= 0 || Rect.Height <= 0)
            {
                width = 1;
                height = 1;
            }
            else
            {
                width = Rect.Width;
                height = Rect.Height;
            }
            Bitmap bmp = new Bitmap(width, height);
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // The color is set before Clear because Clear reads only the static field.
            LEDFont.bgColor = bgc;

            this.Clear(bmpData);
            bmp.UnlockBits(bmpData);
            return bmp;
        }

        /// <summary>
        /// 这个过程接受一个指针，将上面的位图清空，用来初始化和清除以前上面画的东西
        /// </summary>
        /// <param name="bmpData">指向需要清空的图的图头</param>
        unsafe private void Clear(System.Drawing.Imaging.BitmapData bmpData)
        {
            // The pointer starts at the first row and moves through the locked buffer one byte at
            // a time; the method must get a 24-bit locked buffer, or the 3-byte step would
            // mismatch the pixels.
            byte* ptr = (byte*)bmpData.Scan0;

            for (int i = 0; i < bmpData.Height; i++)
            {
                for (int j = 0; j < bmpData.Width; j++)
                {
                    // The static color is read again for every pixel. Format24bppRgb stores each
                    // pixel as blue, green, red in memory, so ptr[0] is blue and ptr[2] is red.
                    switch (LEDFont.bgColor)//背景色，不包括素材页面的背景色
                    {
                        case BackgroundColor.bgBlack:
                            ptr[0] = 0;
                            ptr[1] = 0;
                            ptr[2] = 0;
                            break;
                        case BackgroundColor.bgWhite:
                            ptr[0] = 255;
                            ptr[1] = 255;
                            ptr[2] = 255;
                            break;
                        case BackgroundColor.bgBrown:
                            ptr[0] = 51;
                            ptr[1] = 0;
                            ptr[2] = 102;
                            break;
                        // Red is written as blue 0, green 0, red 255, so the order of the bytes is
                        // reversed from the usual red-green-blue notation.
                        case BackgroundColor.bgRed:
                            ptr[0] = 0;
                            ptr[1] = 0;
                            ptr[2] = 255;
                            break;
                        case BackgroundColor.bgorange:
                            ptr[0] = 0;
                            ptr[1] = 164;
                            ptr[2] = 252;
                            break;
                        case BackgroundColor.bgYellow:
                            ptr[0] = 0;
                            ptr[1] = 255;
                            ptr[2] = 255;
                            break;
                        case BackgroundColor.bgGreen:
                            ptr[0] = 0;
                            ptr[1] = 255;
                            ptr[2] = 0;
                            break;
                        case BackgroundColor.bgBlue:
                            ptr[0] = 255;
                            ptr[1] = 0;
                            ptr[2] = 0;
                            break;
                        case BackgroundColor.bgPurple:
                            ptr[0] = 128;
                            ptr[1] = 0;
                            ptr[2] = 128;
                            break;
                        case BackgroundColor.bgDarkgrey:
                            ptr[0] = 128;
                            ptr[1] = 128;
                            ptr[2] = 128;
                            break;
                        case BackgroundColor.bgCyan:
                            ptr[0] = 255;
                            ptr[1] = 255;
                            ptr[2] = 0;
                            break;
                        case BackgroundColor.bgPink:
                            ptr[0] = 202;
                            ptr[1] = 192;
                            ptr[2] = 252;
                            break;
                        case BackgroundColor.bgOlivine:
                            ptr[0] = 0;
                            ptr[1] = 255;
                            ptr[2] = 128;
                            break;
                        // Any color not listed, including one not set yet, fills white.
                        default:
                            ptr[0] = 255;
                            ptr[1] = 255;
                            ptr[2] = 255;
                            break;
                    }

                    // Each pixel takes 3 bytes, so after a row of 17 pixels the pointer has moved
                    // 51 bytes.
                    ptr += 3;
                }
                // Rows are padded to the stride, a multiple of 4 bytes, so the padding is skipped;
                // a 17-pixel row uses 51 bytes of a 52-byte stride, which skips 1 byte.
                ptr += bmpData.Stride - bmpData.Width * 3;  //每次循环走过的距离
            }
        }
    }
}
