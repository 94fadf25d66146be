/*
 * Paints a ruler beside the label canvas, with a red marker at the mouse position. Orientation,
 * length and the number of ticks are worked out from the control's size at every paint. Tick
 * spacing is scaled by Coefficient, but the pointer offset is used as given. Setting Coefficient
 * or calling SetPointer invalidates the control, so a change shows on the next paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LS2.Class
{
    /// <summary>
    /// 标尺控件: 宽大于高时为横向标尺(刻度沿 x), 否则为纵向标尺(刻度沿 y).
    /// The label sits 20 pixels past the ruler's start, so tick 0 is drawn at offset 20.
    /// Ticks every 10 label dots (10 * Coefficient screen pixels), long numbered ticks every 50.
    /// </summary>
    public class RuleAndGrid : Control
    {
        /// <summary>刻度单位(目前只有像素)</summary>
        public enum scaletype { pixel }

        #region 字段

        private const int origin = 20;              //标签相对标尺起点的偏移
        private scaletype unit = scaletype.pixel;
        private float coefficient = 1f;             //缩放比例
        private int pointer = -1;                   //鼠标指针位置(相对标签), -1 表示不显示

        #endregion

        public RuleAndGrid()
        {
            this.DoubleBuffered = true;
            // User painting with buffering avoids flicker. ResizeRedraw repaints on resize, which
            // is needed because orientation and ticks depend on the size.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Font = new Font(FontFamily.GenericSansSerif, 7f);
        }

        #region 属性

        /// <summary>标尺宽度(即控件宽度)</summary>
        public int RulerWidth
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        /// <summary>标尺高度(即控件高度)</summary>
        public int RulerHeight
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        /// <summary>刻度单位</summary>
        public scaletype Unit
        {
            get { return unit; }
            set { unit = value; Invalidate(); }
        }

        /// <summary>缩放比例, 设置后重绘</summary>
        public float Coefficient
        {
            get { return coefficient; }
            set
            {
                // Zero or negative values become 1, which keeps tick spacing positive and the
                // paint loop finite.
                coefficient = value > 0 ? value : 1f;
                Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// 标记鼠标指针位置: position 为相对标签左(上)边的屏幕像素偏移, -1 隐藏.
        /// </summary>
        public void SetPointer(int position)
        {
            // Returns without invalidating when the position is unchanged, so repeating the same
            // position causes no repaint.
            if (pointer == position)
            {
                return;
            }
            pointer = position;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // A square control counts as vertical.
            bool horizontal = this.Width > this.Height;
            int length = horizontal ? this.Width : this.Height;    //沿刻度方向的长度
            int depth = horizontal ? this.Height : this.Width;     //垂直于刻度方向的厚度
            g.Clear(this.BackColor);

            using (Pen pen = new Pen(Color.FromArgb(90, 90, 90)))
            using (Brush brush = new SolidBrush(Color.Black))
            {
                //面向标签一侧的边线(横向标尺在底边, 纵向标尺在右边)
                if (horizontal)
                {
                    g.DrawLine(pen, 0, depth - 1, length, depth - 1);
                }
                else
                {
                    g.DrawLine(pen, depth - 1, 0, depth - 1, length);
                }

                // The test uses the unrounded position. For example, width 200 and Coefficient 1.5
                // place ticks at 20, 35, 50 and so on up to dot 110 at 185, because dot 120 would
                // land at 200.
                for (int dot = 0; origin + dot * coefficient < length; dot += 10)
                {
                    int p = origin + (int)Math.Round(dot * coefficient);
                    bool major = dot % 50 == 0;
                    // Example: depth 20 gives major ticks 10 pixels long and minor ticks 4.
                    int tick = major ? depth / 2 : depth / 5;
                    if (horizontal)
                    {
                        g.DrawLine(pen, p, depth - 1 - tick, p, depth - 1);
                        if (major)
                        {
                            // Places the number to the right of the tick, with the bottom of its
                            // text box overlapping the tick's top by 4 pixels.
                            g.DrawString(dot.ToString(), this.Font, brush, p + 1, depth - 1 - tick - this.Font.Height + 4);
                        }
                    }
                    else
                    {
                        g.DrawLine(pen, depth - 1 - tick, p, depth - 1, p);
                        if (major)
                        {
                            g.DrawString(dot.ToString(), this.Font, brush, 1, p + 1);
                        }
                    }
                }

                //指针标记: 一条红线加一个指向标签的小三角
                if (pointer >= 0)
                {
                    // The pointer is added to origin without Coefficient, unlike the ticks, so
                    // callers pass an offset that is already scaled.
                    int p = origin + pointer;
                    using (Pen red = new Pen(Color.Red))
                    using (Brush redBrush = new SolidBrush(Color.Red))
                    {
                        if (horizontal)
                        {
                            g.DrawLine(red, p, 0, p, depth - 1);
                            // An 8-pixel-wide triangle whose tip touches the edge facing the
                            // label.
                            g.FillPolygon(redBrush, new Point[] { new Point(p - 4, depth - 6), new Point(p + 4, depth - 6), new Point(p, depth - 1) });
                        }
                        else
                        {
                            g.DrawLine(red, 0, p, depth - 1, p);
                            g.FillPolygon(redBrush, new Point[] { new Point(depth - 6, p - 4), new Point(depth - 6, p + 4), new Point(depth - 1, p) });
                        }
                    }
                }
            }
        }
    }
}
