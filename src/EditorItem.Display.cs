/*
 * Draws one label element onto a GDI+ Graphics, either as a grid (drawTable), as plain caption
 * text (DisplayCustomizeText) or through DisplayString. DisplayString branches first on
 * pdataoption and then on the global Pub.labelmodeIndex. For mode groups 3/4/5/6/13 and 7/8/12 it
 * rasterizes the caption with SkiaSharp, through DrawTextWithSkia or DrawPriceWithSkia, into a
 * bitmap sized to the text. It aligns that bitmap inside Rect according to horizontalAlign,
 * verticalAlign and shapeeddy, rotates it with RotateFlip, composites it over a background-filled
 * bitmap the size of Rect, and draws the result at Rect's top-left. Other modes use DrawFont or
 * GDI+ DrawString instead. Afterwards Print, frame and fill decide whether a ButtonFace fill or an
 * outline goes over the element. Rotate is a standalone helper that turns any bitmap about its
 * centre.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text;
using SkiaSharp;

namespace LS2.Class
{
    public partial class EditorItem : Attribute, IComparable<EditorItem>
    {
        /// <summary>
        /// Returns a new bitmap that holds b turned by angle degrees about its centre, on a canvas
        /// enlarged to the rotated bounding box. b itself is left untouched, and the caller owns
        /// and must dispose the returned bitmap.
        /// </summary>
        public static Bitmap Rotate(Bitmap b, int angle)
        {
            // A negative angle stays negative here (-90 % 360 is -90). The trigonometry below
            // still gives the right box, and RotateTransform then receives 450, which is the same
            // turn as 90.
            angle = angle % 360;
            //弧度转换
            double radian = angle * Math.PI / 180.0;
            double cos = Math.Cos(radian);
            double sin = Math.Sin(radian);
            //原图的宽和高
            int w = b.Width;
            int h = b.Height;
            // The bounding box width is the larger of the two projected diagonals of the turned
            // rectangle, truncated to int. For example, w=100, h=50 and angle 90 give cos≈0 and
            // sin=1, so W = max(|0-50|, |0+50|) = 50 and H = max(|100-0|, |100+0|) = 100.
            int W = (int)(Math.Max(Math.Abs(w * cos - h * sin), Math.Abs(w * cos + h * sin)));
            int H = (int)(Math.Max(Math.Abs(w * sin - h * cos), Math.Abs(w * sin + h * cos)));
            //目标位图
            Bitmap dsImage = new Bitmap(W, H);
            System.Drawing.Image Mimage = (System.Drawing.Image)dsImage;
            Graphics g = System.Drawing.Graphics.FromImage(Mimage);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            //计算偏移量
            Point Offset = new Point((W - w) / 2, (H - h) / 2);
            //构造图像显示区域：让图像的中心与窗口的中心点一致
            Rectangle rect = new Rectangle(Offset.X, Offset.Y, w, h);
            // The pivot is the centre of rect, and it coincides with the canvas centre. In the
            // example, rect (-25,25,100,50) gives a centre of (25,50), which is the middle of the
            // 50×100 canvas.
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            // The translate, rotate and translate-back sequence turns drawing about the pivot
            // instead of about the canvas origin. Without the two translations, the image would
            // swing out of the canvas.
            g.TranslateTransform(center.X, center.Y);
            // GDI+ turns clockwise for positive angles in its y-down space, so rotating by 360 -
            // angle turns the picture counter-clockwise by angle.
            g.RotateTransform(360 - angle);
            //恢复图像在水平和垂直方向的平移
            g.TranslateTransform(-center.X, -center.Y);
            // rect has exactly b's size, so DrawImage places the image without scaling, and only
            // the world transform moves it.
            g.DrawImage(b, rect);
            //重至绘图的所有变换
            g.ResetTransform();

            g.Save();
            g.Dispose();
            // The Graphics is already disposed at this point, so the bitmap can be handed back and
            // freely drawn by the caller.
            return dsImage;
        }

        //绘制某个表格。
        private void drawTable(System.Drawing.Graphics g, labeleditor editors)
        {
            // Draws the outer border, then cols-1 vertical and rows-1 horizontal inner lines that
            // split Rect into equal cells. Every pen width is linesize truncated to int, so 1.9
            // becomes 1.
            System.Drawing.Rectangle rect = this.Rect;
            g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, (int)this.linesize), this.Rect);
            int cols = this.cols;
            int rows = this.rows;
            // Each array has cols or rows slots, but the loops fill only the first cols-1 or
            // rows-1 entries, one per inner divider. With cols of 1, no vertical divider is drawn.
            System.Drawing.Point[] pcol1 = new System.Drawing.Point[cols];
            System.Drawing.Point[] pcol2 = new System.Drawing.Point[cols];
            System.Drawing.Point[] prow1 = new System.Drawing.Point[rows];
            System.Drawing.Point[] prow2 = new System.Drawing.Point[rows];
            // Integer division makes all cells equal, and any leftover pixels go to the last
            // column or row. For example, width 103 and cols 4 give colwidth 25, dividers at X+25,
            // X+50 and X+75, and a last column 28 wide. A cols or rows value of zero throws
            // DivideByZeroException here.
            int colwidth = rect.Width / cols;
            int rowheight = rect.Height / rows;
            for (int i = 0; i < cols - 1; i++)
            {
                // Divider i sits at X + colwidth*(i+1). The top endpoints are collected here, and
                // the matching bottom endpoints at Rect's lower edge are collected in the next
                // loop.
                int tempvalue = rect.X + colwidth + colwidth * i;
                System.Drawing.Point p = new System.Drawing.Point(tempvalue, rect.Y);
                pcol1[i] = p;
            }

            for (int i = 0; i < cols - 1; i++)
            {
                int tempvalue = rect.X + colwidth + colwidth * i;
                System.Drawing.Point p = new System.Drawing.Point(tempvalue, rect.Y + rect.Height);
                pcol2[i] = p;
            }

            for (int i = 0; i < rows - 1; i++)
            {
                // Row divider i sits at Y + rowheight*(i+1). It spans from Rect's left edge in
                // prow1 to its right edge in prow2.
                int tempvalue = rect.Y + rowheight + rowheight * i;
                System.Drawing.Point p = new System.Drawing.Point(rect.X, tempvalue);
                prow1[i] = p;
            }

            for (int i = 0; i < rows - 1; i++)
            {
                int tempvalue = rect.Y + rowheight + rowheight * i;
                System.Drawing.Point p = new System.Drawing.Point(rect.X + rect.Width, tempvalue);
                prow2[i] = p;
            }

            // A fresh black pen is created for each divider and released by using. The pen width
            // matches the border.
            for (int i = 0; i < cols - 1; i++)
            {
                using (System.Drawing.Pen linePen = new System.Drawing.Pen(System.Drawing.Brushes.Black, (int)this.linesize))
                    g.DrawLine(linePen, pcol1[i], pcol2[i]);
            }

            for (int i = 0; i < rows - 1; i++)
            {
                using (System.Drawing.Pen linePen = new System.Drawing.Pen(System.Drawing.Brushes.Black, (int)this.linesize))
                    g.DrawLine(linePen, prow1[i], prow2[i]);
            }


        }

        /// <summary>
        /// Wipes the whole target surface to white and then draws Caption in this.font, black,
        /// aligned by horizontalAlign and verticalAlign. The layout box starts at the surface
        /// origin rather than at Rect's position, and only its size comes from Rect.
        /// </summary>
        public void DisplayCustomizeText(System.Drawing.Graphics e, labeleditor editors)
        {
            System.Drawing.Font font = this.font;
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            e.Clear(Color.White);
            // Alignment values that match no case leave StringFormat at its default, Near, which
            // means left or top.
            switch (this.horizontalAlign)
            {
                case HorizontalOption.hoLeft: sf.Alignment = System.Drawing.StringAlignment.Near; break;
                case HorizontalOption.hoCenter: sf.Alignment = System.Drawing.StringAlignment.Center; break;
                case HorizontalOption.hoRight: sf.Alignment = System.Drawing.StringAlignment.Far; break;
            }
            switch (this.verticalAlign)
            {
                case VerticalOption.hoTop: sf.LineAlignment = System.Drawing.StringAlignment.Near; break;
                case VerticalOption.hoCenter: sf.LineAlignment = System.Drawing.StringAlignment.Center; break;
                case VerticalOption.hoBottom: sf.LineAlignment = System.Drawing.StringAlignment.Far; break;
            }
            System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            System.Drawing.Rectangle rect = this.Rect;
            // For 90 and 270 the layout box swaps Rect's sides. For example, Rect 40×120 becomes a
            // layout box of 121×41 after the +1 below.
            if (this.shapeeddy == LabelEddy.Eddy270 || this.shapeeddy == LabelEddy.Eddy90)
            {
                rect.Width = this.Rect.Height;
                rect.Height = this.Rect.Width;
            }
            // The extra pixel on each side keeps text that ends exactly on the far edge from being
            // clipped by DrawString's layout rectangle.
            System.Drawing.RectangleF newrect = new System.Drawing.RectangleF(0, 0, rect.Width + 1, rect.Height + 1);

            e.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            e.DrawString(this.Caption, font, b, newrect, sf);
        }

        //把文本写到图片里面去。
        private void DisplayString(System.Drawing.Graphics e, labeleditor editors, System.Drawing.Pen blackPen)
        {
            // Renders the caption of this element onto e for the current label mode. Colours come
            // from foreground/background or epforeground/epbackground, and position comes from
            // Rect, alignment and shapeeddy. The frame or cover fill is then applied. blackPen is
            // used for the outline in the pdoNULL and filled-package cases.
            fontRecord tempfont = this.GetFontInfo(this.fonttype);
            // The font built from fonttype is replaced on the next line by this.font, and all
            // later drawing and Skia sizing use font.Size of this.font.
            System.Drawing.Font font = cfont.CreateFont("Arial", tempfont.width, tempfont.height);
            font = this.font;
            // This StringFormat serves only the GDI+ DrawString paths. The Skia paths read
            // horizontalAlign and verticalAlign directly and compute pixel offsets themselves.
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            switch (this.horizontalAlign)
            {
                case HorizontalOption.hoLeft: sf.Alignment = System.Drawing.StringAlignment.Near; break;
                case HorizontalOption.hoCenter: sf.Alignment = System.Drawing.StringAlignment.Center; break;
                case HorizontalOption.hoRight: sf.Alignment = System.Drawing.StringAlignment.Far; break;
            }
            switch (this.verticalAlign)
            {
                case VerticalOption.hoTop: sf.LineAlignment = System.Drawing.StringAlignment.Near; break;
                case VerticalOption.hoCenter: sf.LineAlignment = System.Drawing.StringAlignment.Center; break;
                case VerticalOption.hoBottom: sf.LineAlignment = System.Drawing.StringAlignment.Far; break;
            }

            // mark is assigned only in the fallback branch that is neither the Skia mode group,
            // where it holds the DrawFont or DrawString result.
            System.Drawing.Bitmap mark = null;
            System.Drawing.SolidBrush textbrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            // The background starts transparent, so any background value not matched below leaves
            // the element's background clear.
            System.Drawing.SolidBrush bgBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Transparent);
            switch (this.pdataoption)
            {
                case PackageDataOption.pdoNULL:
                    System.Drawing.Pen strikepen = new System.Drawing.Pen(Color.Black, 2);
                    // These points mark two horizontal strike lines drawn for ids 3003 and 3004, 7
                    // pixels apart around Rect's vertical middle and inset 5 pixels at opposite
                    // ends. The code uses this.Width here, not Rect.Width. For example, Rect
                    // (10,20,100,40) with Width 100 gives mid 40, one line from (105,38) to
                    // (10,38) and another from (110,45) to (15,45).
                    System.Drawing.Point p11 = new System.Drawing.Point(this.Rect.Left + this.Width - 5, this.Rect.Top + this.Rect.Height / 2 - 2), p12 = new System.Drawing.Point(this.Rect.Left, this.Rect.Top + this.Rect.Height / 2 - 2),
                        p21 = new System.Drawing.Point(this.Rect.Left + this.Width, this.Rect.Top + this.Rect.Height / 2 + 5), p22 = new System.Drawing.Point(this.Rect.Left + 5, this.Rect.Top + this.Rect.Height / 2 + 5);
                    // A silver brush used only for the design-mode name caption below.
                    System.Drawing.SolidBrush namebrush = new System.Drawing.SolidBrush(Color.FromName("Silver"));
                    // Label modes 3, 4, 5, 6 and 13 take colours from epforeground and
                    // epbackground, with a palette of white, red, black and yellow. Modes 7, 8 and
                    // 12 use foreground and background with a wider palette.
                    if (Pub.labelmodeIndex == 3 || Pub.labelmodeIndex == 4 || Pub.labelmodeIndex == 5 || Pub.labelmodeIndex == 6 || Pub.labelmodeIndex == 13)
                    {
                        // skcolor colours the Skia text, and textbrush is kept in step with it. If
                        // no colour matches, both stay black.
                        var skcolor = SkiaSharp.SKColors.Black;
                        if (this.epforeground == ForegroundColor.fgWhite)
                        {
                            textbrush.Color = Color.White; skcolor = SkiaSharp.SKColors.White;
                        }
                        else if (this.epforeground == ForegroundColor.fgRed)
                        {
                            textbrush.Color = Color.Red; skcolor = SkiaSharp.SKColors.Red;
                        }
                        else if (this.epforeground == ForegroundColor.fgBlack)
                        {
                            textbrush.Color = Color.Black; skcolor = SkiaSharp.SKColors.Black;
                        }
                        else if (this.epforeground == ForegroundColor.fgYellow)
                        {
                            textbrush.Color = Color.Yellow; skcolor = SkiaSharp.SKColors.Yellow;
                        }
                        if (this.epbackground == BackgroundColor.bgWhite)
                        {
                            bgBrush.Color = Color.White;
                        }
                        else if (this.epbackground == BackgroundColor.bgRed)
                        {
                            bgBrush.Color = Color.Red;
                        }
                        else if (this.epbackground == BackgroundColor.bgBlack)
                        {
                            bgBrush.Color = Color.Black;
                        }
                        else if (this.epbackground == BackgroundColor.bgTransparent)
                        {
                            bgBrush.Color = Color.Transparent;
                        }
                        else if (this.epbackground == BackgroundColor.bgYellow)
                        {
                            bgBrush.Color = Color.Yellow;
                        }
                        // tempRect carries Rect's sides swapped for 90 and 270. It is used only to
                        // size the placeholder bitmaptemp2, which is replaced further on.
                        var tempRect = this.Rect;
                        if (this.shapeeddy == LabelEddy.Eddy270 || this.shapeeddy == LabelEddy.Eddy90)
                        {
                            tempRect.Width = this.Rect.Height;
                            tempRect.Height = this.Rect.Width;
                        }
                        // bitmaptemp is the composite the size of Rect. Sides of zero or less are
                        // raised to 1 because a Bitmap cannot be created with a non-positive size.
                        Bitmap bitmaptemp = new Bitmap(this.Rect.Width <= 0 ? 1 : this.Rect.Width, this.Rect.Height <= 0 ? 1 : this.Rect.Height);
                        Bitmap bitmaptemp2 = new Bitmap(tempRect.Width <= 0 ? 1 : tempRect.Width, tempRect.Height <= 0 ? 1 : tempRect.Height);
                        Graphics gTemp = Graphics.FromImage(bitmaptemp);
                        // This hint affects only GDI+ text on gTemp. The Skia text arrives as an
                        // image, so the setting does not change it.
                        gTemp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

                        // The background is painted in the element's shape. Any other shape leaves
                        // the composite transparent, apart from the text.
                        if (shape == ShapeOption.Rectangle) gTemp.FillRectangle(bgBrush, new System.Drawing.Rectangle(0, 0, bitmaptemp.Width, bitmaptemp.Height));
                        else if (shape == ShapeOption.Ellipse) gTemp.FillEllipse(bgBrush, new System.Drawing.Rectangle(0, 0, bitmaptemp.Width, bitmaptemp.Height));

                        // The placeholder is released before being replaced. Its size never
                        // matters because the Skia call returns a new bitmap sized to the text,
                        // not to Rect.
                        bitmaptemp2.Dispose();
                        // The ids listed here are drawn through DrawPriceWithSkia, which also
                        // receives pricestyle and strikeout. Every other id goes through
                        // DrawTextWithSkia. Both calls get font.Size as the Skia text size.
                        if (this.id == 9302 || this.id == 9303 || this.id == 9304 || this.id == 9305 || this.id == 9320 || this.id == 9322 || this.id == 9324)//价格
                        {
                            bitmaptemp2 = DrawPriceWithSkia(this.Caption, font.Size, skcolor, (int)pricestyle, strikeout);
                        }
                        else//新的生成字形
                        {
                            bitmaptemp2 = DrawTextWithSkia(this.Caption, font.Size, skcolor);
                        }

                        // Offsets are computed before the text bitmap is rotated, so for 90 and
                        // 270 its width and height are read swapped to stand for the rotated size.
                        // For example, Rect 100×40, text 60×20, Eddy90 and centre alignment give
                        // tempX = (100-20)/2 = 40 and tempY = (40-60)/2 = -10. The rotated 20×60
                        // image then overhangs by 10 pixels at the top and bottom and is clipped.
                        int tempX = 0, tempY = 0;
                        switch (this.horizontalAlign)
                        {
                            case HorizontalOption.hoLeft:
                                {
                                    tempX = 0;
                                    break;
                                }
                            case HorizontalOption.hoCenter:
                                if (shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempX = (Rect.Width - bitmaptemp2.Width) / 2;
                                }
                                else
                                {
                                    tempX = (Rect.Width - bitmaptemp2.Height) / 2;
                                }
                                break;
                            case HorizontalOption.hoRight:
                                if (shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempX = Rect.Width - bitmaptemp2.Width;
                                }
                                else
                                {
                                    tempX = Rect.Width - bitmaptemp2.Height;
                                }
                                break;
                        }
                        switch (this.verticalAlign)
                        {
                            case VerticalOption.hoTop:
                                {
                                    // Top alignment is 0 when the text fits. When the text is
                                    // taller than Rect, the offset turns negative so the text's
                                    // bottom meets Rect's bottom and its top is clipped. For
                                    // example, Rect.Height 40 and text height 50 give -10. Height
                                    // is used even for 90 and 270.
                                    tempY = Rect.Height - bitmaptemp2.Height < 0 ? Rect.Height - bitmaptemp2.Height : 0;
                                    break;
                                }

                            case VerticalOption.hoCenter:
                                if (shapeeddy == LabelEddy.Eddy0 || shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempY = (Rect.Height - bitmaptemp2.Height) / 2;
                                }
                                else
                                {
                                    tempY = (Rect.Height - bitmaptemp2.Width) / 2;
                                }
                                break;
                            case VerticalOption.hoBottom:
                                if (shapeeddy == LabelEddy.Eddy0 || shapeeddy == LabelEddy.Eddy180)
                                {
                                    // For 0 and 180 the bottom offset is clamped to 0, so text
                                    // taller than Rect keeps its top visible instead. For 90 and
                                    // 270 there is no clamp, and the offset can go negative.
                                    tempY = Rect.Height - bitmaptemp2.Height < 0 ? 0 : Rect.Height - bitmaptemp2.Height;
                                }
                                else
                                {
                                    tempY = Rect.Height - bitmaptemp2.Width;
                                }
                                break;
                        }
                        // RotateFlip turns the bitmap clockwise in place and swaps its sides for
                        // 90 and 270. Eddy0 leaves it unchanged.
                        switch (this.shapeeddy)
                        {
                            case LabelEddy.Eddy0:
                                bitmaptemp2.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                                break;
                            case LabelEddy.Eddy90:
                                bitmaptemp2.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                break;
                            case LabelEddy.Eddy180:
                                bitmaptemp2.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                break;
                            case LabelEddy.Eddy270:
                                bitmaptemp2.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                break;
                        }

                        // The text is composited over the background at the computed offset. Parts
                        // outside bitmaptemp are clipped.
                        gTemp.DrawImage(bitmaptemp2, new Point(tempX, tempY));
                        bitmaptemp2.Dispose();
                        // The finished composite is drawn unscaled with its top-left at Rect's
                        // top-left on the caller's surface.
                        e.DrawImage(bitmaptemp, new System.Drawing.Point(this.Rect.Left, this.Rect.Top));
                        gTemp.Dispose();
                        bitmaptemp.Dispose();
                    }
                    else if (Pub.labelmodeIndex == 7 || Pub.labelmodeIndex == 8 || Pub.labelmodeIndex == 12)
                    {
                        var skcolor = SkiaSharp.SKColors.Black;
                        if (this.foreground == ForegroundColor.fgWhite)
                        {

                            textbrush.Color = Color.White; skcolor = SkiaSharp.SKColors.White;
                        }
                        else if (this.foreground == ForegroundColor.fgRed)
                        {

                            textbrush.Color = Color.Red; skcolor = SkiaSharp.SKColors.Red;
                        }
                        else if (this.foreground == ForegroundColor.fgBlack)
                        {

                            textbrush.Color = Color.Black; skcolor = SkiaSharp.SKColors.Black;
                        }
                        else if (this.foreground == ForegroundColor.fgBlue)
                        {

                            textbrush.Color = Color.Blue; skcolor = SkiaSharp.SKColors.Blue;
                        }
                        else if (this.foreground == ForegroundColor.fgBrown)
                        {

                            textbrush.Color = Color.Brown; skcolor = SkiaSharp.SKColors.Brown;
                        }
                        else if (this.foreground == ForegroundColor.fgCyan)
                        {

                            textbrush.Color = Color.Cyan; skcolor = SkiaSharp.SKColors.Cyan;
                        }
                        else if (this.foreground == ForegroundColor.fgDarkgrey)
                        {

                            textbrush.Color = Color.DarkGray; skcolor = SkiaSharp.SKColors.DarkGray;
                        }
                        else if (this.foreground == ForegroundColor.fgGreen)
                        {

                            textbrush.Color = Color.Green; skcolor = SkiaSharp.SKColors.Green;
                        }
                        else if (this.foreground == ForegroundColor.fgOlivine)
                        {

                            textbrush.Color = Color.Olive; skcolor = SkiaSharp.SKColors.Olive;
                        }
                        else if (this.foreground == ForegroundColor.fgorange)
                        {

                            textbrush.Color = Color.Orange; skcolor = SkiaSharp.SKColors.Orange;
                        }
                        else if (this.foreground == ForegroundColor.fgPink)
                        {

                            textbrush.Color = Color.Pink; skcolor = SkiaSharp.SKColors.Pink;
                        }
                        else if (this.foreground == ForegroundColor.fgPurple)
                        {

                            textbrush.Color = Color.Purple; skcolor = SkiaSharp.SKColors.Purple;
                        }
                        else if (this.foreground == ForegroundColor.fgYellow)
                        {

                            textbrush.Color = Color.Yellow; skcolor = SkiaSharp.SKColors.Yellow;
                        }
                        if (this.background == BackgroundColor.bgWhite)
                        {
                            bgBrush.Color = Color.White;
                        }
                        else if (this.background == BackgroundColor.bgRed)
                        {
                            bgBrush.Color = Color.Red;
                        }
                        else if (this.background == BackgroundColor.bgBlack)
                        {
                            bgBrush.Color = Color.Black;
                        }
                        else if (this.background == BackgroundColor.bgTransparent)
                        {
                            bgBrush.Color = Color.Transparent;
                        }
                        else if (this.background == BackgroundColor.bgBlue)
                        {
                            bgBrush.Color = Color.Blue;
                        }
                        else if (this.background == BackgroundColor.bgBrown)
                        {
                            bgBrush.Color = Color.Brown;
                        }
                        else if (this.background == BackgroundColor.bgCyan)
                        {
                            bgBrush.Color = Color.Cyan;
                        }
                        else if (this.background == BackgroundColor.bgDarkgrey)
                        {
                            bgBrush.Color = Color.DarkGray;
                        }
                        else if (this.background == BackgroundColor.bgGreen)
                        {
                            bgBrush.Color = Color.Green;
                        }
                        else if (this.background == BackgroundColor.bgOlivine)
                        {
                            bgBrush.Color = Color.Olive;
                        }
                        else if (this.background == BackgroundColor.bgorange)
                        {
                            bgBrush.Color = Color.Orange;
                        }
                        else if (this.background == BackgroundColor.bgPink)
                        {
                            bgBrush.Color = Color.Pink;
                        }
                        else if (this.background == BackgroundColor.bgPurple)
                        {
                            bgBrush.Color = Color.Purple;
                        }
                        else if (this.background == BackgroundColor.bgYellow)
                        {
                            bgBrush.Color = Color.Yellow;
                        }
                        // This group follows the same steps as the previous one, except that both
                        // bitmaps use Rect's unswapped size and no text rendering hint is set on
                        // gTemp.
                        Bitmap bitmaptemp = new Bitmap(this.Rect.Width <= 0 ? 1 : this.Rect.Width, this.Rect.Height <= 0 ? 1 : this.Rect.Height);
                        Bitmap bitmaptemp2 = new Bitmap(this.Rect.Width <= 0 ? 1 : this.Rect.Width, this.Rect.Height <= 0 ? 1 : this.Rect.Height);

                        Graphics gTemp = Graphics.FromImage(bitmaptemp);
                        if (shape == ShapeOption.Rectangle) gTemp.FillRectangle(bgBrush, new System.Drawing.Rectangle(0, 0, bitmaptemp.Width, bitmaptemp.Height));
                        else if (shape == ShapeOption.Ellipse) gTemp.FillEllipse(bgBrush, new System.Drawing.Rectangle(0, 0, bitmaptemp.Width, bitmaptemp.Height));


                        bitmaptemp2.Dispose();
                        // This id list and the Skia calls match the earlier mode group. Only the
                        // colour source differs.
                        if (this.id == 9302 || this.id == 9303 || this.id == 9304 || this.id == 9305 || this.id == 9320 || this.id == 9322 || this.id == 9324)//价格
                        {
                            bitmaptemp2 = DrawPriceWithSkia(this.Caption, font.Size, skcolor, (int)pricestyle, strikeout);
                        }
                        else//新的生成字形
                        {
                            bitmaptemp2 = DrawTextWithSkia(this.Caption, font.Size, skcolor);
                        }

                        int tempX = 0, tempY = 0;
                        switch (this.horizontalAlign)
                        {
                            case HorizontalOption.hoLeft:
                                {
                                    tempX = 0;
                                    break;
                                }
                            case HorizontalOption.hoCenter:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempX = (Rect.Width - bitmaptemp2.Width) / 2;
                                }
                                else
                                {
                                    tempX = (Rect.Width - bitmaptemp2.Height) / 2;
                                }
                                break;
                            case HorizontalOption.hoRight:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempX = Rect.Width - bitmaptemp2.Width;
                                }
                                else
                                {
                                    tempX = Rect.Width - bitmaptemp2.Height;
                                }
                                break;
                        }
                        switch (this.verticalAlign)
                        {
                            case VerticalOption.hoTop:
                                {
                                    // Same top rule as before. A too-tall text is bottom-aligned
                                    // with a negative offset, and otherwise the offset is 0.
                                    tempY = Rect.Height - bitmaptemp2.Height < 0 ? Rect.Height - bitmaptemp2.Height : 0;
                                    break;
                                }

                            case VerticalOption.hoCenter:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempY = (Rect.Height - bitmaptemp2.Height) / 2;
                                }
                                else
                                {
                                    tempY = (Rect.Height - bitmaptemp2.Width) / 2;
                                }
                                break;
                            case VerticalOption.hoBottom:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    // Bottom alignment is clamped to 0 for 0 and 180 only,
                                    // matching the earlier group.
                                    tempY = Rect.Height - bitmaptemp2.Height < 0 ? 0 : Rect.Height - bitmaptemp2.Height;
                                }
                                else
                                {
                                    tempY = Rect.Height - bitmaptemp2.Width;
                                }
                                break;
                        }
                        switch (this.shapeeddy)
                        {
                            case LabelEddy.Eddy0:
                                bitmaptemp2.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                                break;
                            case LabelEddy.Eddy90:
                                bitmaptemp2.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                break;
                            case LabelEddy.Eddy180:
                                bitmaptemp2.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                break;
                            case LabelEddy.Eddy270:
                                bitmaptemp2.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                break;
                        }
                        // The composite is drawn the same way as in the other mode group, at
                        // Rect's top-left without scaling.
                        gTemp.DrawImage(bitmaptemp2, new Point(tempX, tempY));
                        bitmaptemp2.Dispose();
                        gTemp.Dispose();
                        e.DrawImage(bitmaptemp, new System.Drawing.Point(this.Rect.Left, this.Rect.Top));
                        bitmaptemp.Dispose();
                    }
                    else
                    {
                        // Every remaining label mode draws into mark, sized to Rect with sides
                        // swapped for 90 and 270 and kept at least 1×1.
                        Rectangle tempRect = this.Rect;
                        if (this.shapeeddy == LabelEddy.Eddy270 || this.shapeeddy == LabelEddy.Eddy90)
                        {
                            tempRect.Width = this.Rect.Height;
                            tempRect.Height = this.Rect.Width;
                        }
                        mark = new Bitmap(tempRect.Width <= 0 ? 1 : tempRect.Width, tempRect.Height <= 0 ? 1 : tempRect.Height);

                        // id 7031 draws the caption with GDI+ DrawString into mark. Every other id
                        // replaces mark with the bitmap DrawFont builds from fonttype, Caption and
                        // the colours. For 7031 with an empty caption, mark stays blank.
                        if (this.id == 7031)
                        {
                            if (this.caption != "")//字符串
                            {
                                Graphics gtemp = Graphics.FromImage(mark);

                                float RowOffset = 0;//调整偏移量
                                // If the first character takes more than one byte in
                                // Encoding.Default, the text box is moved down by font.Size/6. For
                                // example, font size 12 gives a 2-pixel offset.
                                string onecode = caption.Substring(0, 1);
                                byte[] ctemp = Encoding.Default.GetBytes(onecode);
                                if (ctemp.Length > 1)
                                    RowOffset = font.Size * 2 / 12;

                                gtemp.DrawString(Caption, font, textbrush, new System.Drawing.RectangleF(0, RowOffset, mark.Width, mark.Height), sf);
                                gtemp.Dispose();
                            }
                        }
                        else
                        {
                            mark.Dispose();
                            mark = this.DrawFont(this.fonttype, this.Caption, this.background, this.foreground);
                        }


                        // Pixels whose colour equals Color.Transparent become fully transparent
                        // before mark is composited.
                        mark.MakeTransparent(Color.Transparent);

                        // Alignment works as in the Skia groups, with sides swapped for 90 and
                        // 270, except that top is always 0 and bottom is never clamped here.
                        int tempX = 0, tempY = 0;
                        switch (this.horizontalAlign)
                        {
                            case HorizontalOption.hoLeft:
                                {
                                    tempX = 0;
                                    break;
                                }
                            case HorizontalOption.hoCenter:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempX = (Rect.Width - mark.Width) / 2;
                                }
                                else
                                {
                                    tempX = (Rect.Width - mark.Height) / 2;
                                }
                                break;
                            case HorizontalOption.hoRight:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempX = Rect.Width - mark.Width;
                                }
                                else
                                {
                                    tempX = Rect.Width - mark.Height;
                                }
                                break;
                        }
                        switch (this.verticalAlign)
                        {
                            case VerticalOption.hoTop:
                                {
                                    tempY = 0;
                                    break;
                                }

                            case VerticalOption.hoCenter:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempY = (Rect.Height - mark.Height) / 2;
                                }
                                else
                                {
                                    tempY = (Rect.Height - mark.Width) / 2;
                                }
                                break;
                            case VerticalOption.hoBottom:
                                if (this.shapeeddy == LabelEddy.Eddy0 || this.shapeeddy == LabelEddy.Eddy180)
                                {
                                    tempY = Rect.Height - mark.Height;
                                }
                                else
                                {
                                    tempY = Rect.Height - mark.Width;
                                }
                                break;
                        }
                        switch (this.shapeeddy)
                        {
                            case LabelEddy.Eddy0:
                                mark.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                                break;
                            case LabelEddy.Eddy90:
                                mark.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                break;
                            case LabelEddy.Eddy180:
                                mark.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                break;
                            case LabelEddy.Eddy270:
                                mark.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                break;
                        }
                        // The bitmap comes from FillBackgroundColor but is cleared to transparent
                        // right after, so the image drawn on e shows only mark's pixels over
                        // whatever e already holds.
                        Bitmap bitmaptemp = FillBackgroundColor(Rect.Size, background);
                        Graphics g = Graphics.FromImage(bitmaptemp);
                        g.Clear(Color.Transparent);
                        g.DrawImage(mark, new System.Drawing.Point(tempX, tempY));
                        g.Dispose();
                        e.DrawImage(bitmaptemp, new System.Drawing.Point(this.Rect.X, this.Rect.Y));
                        mark.Dispose();
                        bitmaptemp.Dispose();
                        // Only ids 3003 and 3004 get the two strike lines computed at the top,
                        // drawn straight onto e over the text.
                        if (this.id == 3003 || this.id == 3004)
                        {
                            e.DrawLine(strikepen, p11, p12);
                            e.DrawLine(strikepen, p21, p22);
                        }
                    }
                    // In design mode the element's name is drawn in silver 9-point type. With
                    // LineAlignment Far and a point origin, the text ends at Rect.Y+2, so it sits
                    // just above the element.
                    if (this.designoption == DesignOption.doDesign)
                    {

                        System.Drawing.StringFormat sf1 = new System.Drawing.StringFormat();
                        sf1.Alignment = System.Drawing.StringAlignment.Near;
                        sf1.LineAlignment = System.Drawing.StringAlignment.Far;
                        System.Drawing.Font font1 = new System.Drawing.Font("宋体", 9F);
                        e.DrawString(this.name, font1, namebrush, new System.Drawing.Point(this.Rect.X, this.Rect.Y + 2), sf1);
                    }

                    break;
                // In package mode only text items with id 7031 are drawn here. Any other package
                // item gets only the outline and fill handling that follows.
                case PackageDataOption.pdoPackage:
                    if (this.Labeloption == LabelDataOption.ldoText)//文字
                    {
                        if (this.id == 7031)
                        {
                            Rectangle tempRect = this.Rect;
                            if (this.shapeeddy == LabelEddy.Eddy270 || this.shapeeddy == LabelEddy.Eddy90)
                            {
                                tempRect.Width = this.Rect.Height;
                                tempRect.Height = this.Rect.Width;
                            }
                            // The bitmap is one pixel larger than the swapped Rect, and the layout
                            // box is half a pixel larger, so text on the far edge is not cut.
                            // After rotation the whole bitmap, not a text-sized one, is drawn at
                            // Rect's top-left.
                            Bitmap bitmaptemp = new Bitmap(tempRect.Width + 1, tempRect.Height + 1);
                            System.Drawing.RectangleF newrect = new System.Drawing.RectangleF(0, 0, tempRect.Width + 0.5F, tempRect.Height + 0.5F);

                            Graphics gTemp = Graphics.FromImage(bitmaptemp);
                            gTemp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                            gTemp.DrawString(this.Caption, font, textbrush, newrect, sf);
                            switch (this.shapeeddy)
                            {
                                case LabelEddy.Eddy0:
                                    bitmaptemp.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                                    break;
                                case LabelEddy.Eddy90:
                                    bitmaptemp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                    break;
                                case LabelEddy.Eddy180:
                                    bitmaptemp.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                    break;
                                case LabelEddy.Eddy270:
                                    bitmaptemp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                    break;
                            }
                            e.DrawImage(bitmaptemp, new System.Drawing.Point(this.Rect.Left, this.Rect.Top));
                            gTemp.Dispose();
                            bitmaptemp.Dispose();
                        }
                    }
                    break;
            }
            // When Print is 0, a ButtonFace rectangle covers everything drawn into Rect above.
            // Otherwise the outline rules apply.
            if (this.Print == 0)
            {
                System.Drawing.SolidBrush buttonfacebrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromName("ButtonFace"));
                e.FillRectangle(buttonfacebrush, this.Rect);
            }
            else
            {
                if (this.frame == FrameOption.foLine)
                {
                    // A line frame uses a pen whose colour CheckPenColor derives from the text
                    // colour, with width LineSize.
                    System.Drawing.Pen pen = new System.Drawing.Pen(CheckPenColor(textbrush.Color, editors), LineSize);
                    this.displayshape(e, pen);
                }
                else
                {
                    // Without a line frame, only pdoNULL items get the black outline.
                    if (this.pdataoption == PackageDataOption.pdoNULL)
                        this.displayshape(e, blackPen);
                }
                // Filled package items also get a black outline, in addition to any frame drawn
                // above.
                if (this.fill == FillOption.Fill && this.pdataoption == PackageDataOption.pdoPackage)
                {
                    this.displayshape(e, blackPen);
                }
            }

        }
        /// <summary>
        /// 使用默认字体绘制文字
        /// </summary>
        /// <param name="text">文字</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="fontColor">颜色</param>
        /// <returns></returns>
        private Bitmap DrawTextWithSkia(string text, float fontSize, SKColor fontColor)
        {
            // Produces a transparent bitmap with text drawn in Pub.defaultTypeface, sized to the
            // text, with one line per CRLF-separated part. Callers position and rotate this
            // bitmap. Any exception is reported in a message box, and a blank 10×10 bitmap is
            // returned instead, so callers always receive a bitmap.
            try
            {
                using (SKPaint paint = new SKPaint())
                {
                    // The text size is capped at 300, which also bounds the surface height.
                    if (fontSize > 300) fontSize = 300;
                    paint.Color = fontColor;
                    paint.IsAntialias = true;
                    paint.TextSize = fontSize;
                    paint.Typeface = Pub.defaultTypeface;
                    // isbold is applied as synthetic emboldening on the selected typeface.
                    paint.FakeBoldText = isbold;

                    //创建字符位图
                    string[] lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    // The width is measured on the whole string, line breaks included, rather than
                    // per line. The surface is therefore wide enough for the lines placed end to
                    // end.
                    float textwidth = paint.MeasureText(text);
                    var fm = paint.FontMetrics;
                    // Each line is Descent minus Ascent tall, and Ascent is negative. Lines are
                    // spaced by FontSpacing, which also includes leading, so the surface is one
                    // line tall plus FontSpacing for every further line. For example, Ascent -10,
                    // Descent 3 and FontSpacing 15 give 13 + 2 * 15 = 43 pixels for 3 lines.
                    float textheight = fm.Descent - fm.Ascent;
                    // The first baseline sits at -Ascent, so the tallest glyphs touch the top of
                    // the surface. Each further line moves down by FontSpacing.
                    float starty = -fm.Ascent;
                    // One pixel is added to the truncated width so a fractional text width still
                    // fits. Empty text gives a surface 1 pixel wide.
                    SKImageInfo imageInfo = new SKImageInfo((int)textwidth + 1, (int)(textheight + paint.FontSpacing * (lines.Length - 1)));
                    using (SKSurface surface = SKSurface.Create(imageInfo))
                    {
                        //画布
                        SKCanvas canvasT = surface.Canvas;
                        // The surface is cleared to transparent so that only glyph pixels cover
                        // the background when the caller composites the bitmap.
                        canvasT.Clear(SKColors.Transparent);
                        foreach (string line in lines)
                        {
                            // Each line starts at x = -fm.Leading on its own baseline.
                            canvasT.DrawText(line, -fm.Leading, starty, paint);
                            starty += paint.FontSpacing;
                        }


                        //输出
                        using (SKImage image = surface.Snapshot())
                        using (SKData data = image.Encode(SKEncodedImageFormat.Png, 100)) //把它变成一个图像（Bitmap）对象
                        {
                            // The stream is not disposed: GDI+ reads the image from it for as
                            // long as the returned Bitmap lives.
                            return new Bitmap(new MemoryStream(data.ToArray()));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception text is shown to the user, and a small empty bitmap lets the
                // caller's alignment and rotation continue without a null.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return new Bitmap(10, 10);
            }
        }
    }
}
