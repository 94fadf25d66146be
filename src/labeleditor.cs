/*
 * A user control that holds the label's elements. It paints them, lets the mouse select, move and
 * resize them, and reads and writes the text label file. Element positions and sizes are stored
 * already scaled by Coefficient, so the file header divides by it on save and multiplies by it on
 * load. A mouse press starts one of three modes: resizing from a control point, moving an element,
 * or drawing a rubber band. Each move applies the offset from the press point to the rectangle
 * saved at the press. Release raises OnSelect and clears the drag state, and the main window uses
 * OnSelect to show the selection in its property grid.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LS2.Class
{
    /// <summary>
    /// 标签编辑器：画出标签上的元素，用鼠标选择、移动、改变大小，读写标签文件并生成打印包。
    /// 元素按当前缩放比例保存坐标，所以写文件前先由 MyTabPage.SaveReduce 回到比例 1。
    /// </summary>
    public partial class labeleditor : UserControl
    {
        #region 变量
        private EditorItems labelitems = new EditorItems();
        private string labelno = "";
        private string backgroundfile = "";
        /// <summary>
        /// A new GUID for each editor; LoadToFile replaces it with the one from the file.
        /// </summary>
        private string labelguid = Guid.NewGuid().ToString();
        private string labeltemplettype = "Normal";
        private float coefficient = 1.0f;

        private RuleAndGrid hRule = null;//横向标尺
        private RuleAndGrid vRule = null;//纵向标尺

        private EditorItem dragitem = null;//正在移动或改变大小的元素
        private labelcorneritem dragcorner = null;//正在拖动的控制点
        /// <summary>
        /// Moves are computed from this start rectangle plus the total mouse offset, not by adding
        /// small steps.
        /// </summary>
        private Rectangle dragrect;//开始拖动时元素的位置
        private Point downpoint;//鼠标按下的点
        private bool isrubberband = false;
        private Rectangle rubberband;
        #endregion

        /// <summary>
        /// 选择改变：sender 为选中的元素，没有或多个时为 LabelItems
        /// </summary>
        public event EventHandler OnSelect;

        public labeleditor()
        {
            // Double buffering avoids flicker from the many Invalidate calls while dragging.
            DoubleBuffered = true;
            labelitems.OnRefresh += new EventHandler(ItemRefresh);
        }

        #region 属性
        public EditorItems LabelItems
        {
            get { return labelitems; }
        }
        public string LabelNo
        {
            get { return labelno; }
            set { labelno = value; }
        }
        public string BackGroundFile
        {
            get { return backgroundfile; }
            set { backgroundfile = value; }
        }
        public string LabelGUID
        {
            get { return labelguid; }
            set { labelguid = value; }
        }
        public string LabelTempletType
        {
            get { return labeltemplettype; }
            set { labeltemplettype = value; }
        }
        /// <summary>
        /// 缩放比例。设置时按 新/旧 缩放每个元素的位置和大小。
        /// </summary>
        public float Coefficient
        {
            get { return coefficient; }
            set
            {
                // Scales by the ratio of new to old: going from 1 to 2 doubles X 15 to 30, and
                // going from 2 to 1.5 multiplies by 0.75, so 30 becomes 22.5, which Math.Round
                // makes 22.
                float scale = value / coefficient;
                coefficient = value;
                foreach (EditorItem item in labelitems)
                {
                    item.SetPoint((int)Math.Round(item.X * scale), (int)Math.Round(item.Y * scale));
                    item.SetRect((int)Math.Round(item.Width * scale), (int)Math.Round(item.Height * scale));
                    item.Coefficient = value;
                }
                Invalidate();
            }
        }
        #endregion

        public void setRule(RuleAndGrid h, RuleAndGrid v)
        {
            hRule = h;
            vRule = v;
        }

        public void Clear()
        {
            labelitems.Clear();
            Invalidate();
        }

        /// <summary>
        /// 加载或添加元素之后：设置当前标签模式，元素知道标签大小，元素改变时重画。
        /// </summary>
        public void InitLabel()
        {
            // Sets the global label mode from the loaded label.
            Pub.labelmodeIndex = labelitems.LabelmodeIndex;
            foreach (EditorItem item in labelitems)
            {
                // Each element gets the scale-1 label size, matching the size written to the file
                // header.
                item.LabelWidth = (int)(Width / coefficient);
                item.LabelHeight = (int)(Height / coefficient);
                // Removing before adding keeps one hook per element, since InitLabel runs again
                // after each added element.
                item.OnRefresh -= new EventHandler(ItemRefresh);
                item.OnRefresh += new EventHandler(ItemRefresh);
            }
            Invalidate();
        }

        private void ItemRefresh(object sender, EventArgs e)
        {
            Invalidate();
        }

        public void AddScr(int id, int x, int y, int w, int h, int kind, int mask, int blackPrint)
        {
            // The .scr kind, mask and black-print values are stored in Type, Property and Print.
            EditorItem item = labelitems.AddItemscr(id, x, y, w, h);
            item.Type = kind;
            item.Property = mask;
            item.Print = blackPrint;
        }

        #region 标签文件
        /// <summary>
        /// 第一行 LABEL,版本,尺寸,模式,宽,高,GUID,模板类型（比例为 1 时的大小），之后每行一个元素。
        /// </summary>
        public void SaveToFile(string filename)
        {
            // .tbs files get executetbs lines; every other name uses execute, and LoadToFile makes
            // the same choice.
            bool isTBS = filename.ToLower().EndsWith(".tbs");
            using (StreamWriter sw = new StreamWriter(filename, false, Encoding.Default))
            {
                // Width and height are written at scale 1: 800 pixels at coefficient 2 is written
                // as 400.
                sw.WriteLine("LABEL," + labelitems.LVersion + "," + labelitems.LabelIndex + "," + labelitems.LabelmodeIndex + ","
                    + (int)(Width / coefficient) + "," + (int)(Height / coefficient) + "," + labelguid + "," + labeltemplettype);
                foreach (EditorItem item in labelitems)
                {
                    sw.WriteLine(isTBS ? item.executetbs(coefficient) : item.execute(coefficient));
                }
            }
        }

        public void LoadToFile(string filename, LoadDataOption option)
        {
            bool isTBS = filename.ToLower().EndsWith(".tbs");
            string[] lines = File.ReadAllLines(filename, Encoding.Default);
            // Header fields are read by position from 1 to 7; the "LABEL" tag in field 0 is not
            // checked.
            string[] head = lines[0].Split(',');
            labelitems.LVersion = Convert.ToInt32(head[1]);
            labelitems.LabelIndex = Convert.ToInt32(head[2]);
            labelitems.LabelmodeIndex = Convert.ToInt32(head[3]);
            Pub.labelmodeIndex = labelitems.LabelmodeIndex;
            // The scale-1 size from the file is multiplied by the current coefficient to get the
            // control's pixel size.
            Width = (int)(Convert.ToInt32(head[4]) * coefficient);
            Height = (int)(Convert.ToInt32(head[5]) * coefficient);
            labelguid = head[6];
            labeltemplettype = head[7];
            for (int i = 1; i < lines.Length; i++)
            {
                // Blank lines between or after element lines are skipped.
                if (lines[i].Trim() == "")
                    continue;
                EditorItem item = new EditorItem();
                item.unexecute(lines[i], isTBS);
                labelitems.Add(item);
            }
        }
        #endregion

        #region 绘图
        /// <summary>
        /// 背景图、网格线、元素；forPackage 时不画控制点和选择框。
        /// </summary>
        public void PaintLabel(Graphics g, bool forPackage)
        {
            // The background is read from disk on each paint, and the stream is closed right after
            // drawing.
            if (File.Exists(backgroundfile))
            {
                using (FileStream fs = File.OpenRead(backgroundfile))
                using (Image bg = Image.FromStream(fs))
                {
                    g.DrawImage(bg, 0, 0, Width, Height);
                }
            }
            if (labelitems.IsGridLine == 1 && !forPackage)
            {
                using (Pen pen = new Pen(Color.Gainsboro))
                {
                    // A line every 8 scale-1 units: at coefficient 1.5 one every 12 pixels,
                    // starting one step in from the edge.
                    float step = 8 * coefficient;
                    for (float x = step; x < Width; x += step)
                        g.DrawLine(pen, x, 0, x, Height);
                    for (float y = step; y < Height; y += step)
                        g.DrawLine(pen, 0, y, Width, y);
                }
            }
            foreach (EditorItem item in labelitems)
            {
                // The selection is saved and put back so package drawing hides control points
                // without losing it.
                SelectOption option = item.Option;
                if (forPackage)
                    item.Option = SelectOption.soNULL;
                item.Display(g, this);
                item.Option = option;
            }
            if (isrubberband && !forPackage)
            {
                using (Pen pen = new Pen(Color.Blue))
                {
                    pen.DashStyle = DashStyle.Dash;
                    g.DrawRectangle(pen, rubberband);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintLabel(e.Graphics, false);
        }
        #endregion

        #region 鼠标
        /// <summary>
        /// Marks only the given element as selected. With null, nothing is selected and OnSelect
        /// reports LabelItems instead.
        /// </summary>
        private void Select(EditorItem item)
        {
            foreach (EditorItem i in labelitems)
                i.Option = (i == item) ? SelectOption.soSelected : SelectOption.soNULL;
            if (OnSelect != null)
                OnSelect(item == null ? (object)labelitems : item, EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            downpoint = e.Location;
            dragcorner = null;
            // 先看是否按在选中元素的控制点上
            foreach (EditorItem item in labelitems)
            {
                labelcorneritem corner = item.GetLabelCorner(e.Location);
                // Resizing starts only on a control point of an element that is already selected
                // and whose control points are in use.
                if (item.Option == SelectOption.soSelected && item.IslabelcorneritemUse && corner != null)
                {
                    dragitem = item;
                    dragcorner = corner;
                    dragrect = item.Rect;
                    return;
                }
            }
            // Hit test on the element under the point; null starts a rubber band.
            dragitem = labelitems.IndexOf(e.Location);
            if (dragitem != null)
            {
                dragrect = dragitem.Rect;
                Select(dragitem);
            }
            else
            {
                Select(null);
                isrubberband = true;
                rubberband = new Rectangle(e.Location, Size.Empty);
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The rulers follow the pointer even when no button is pressed.
            if (hRule != null) hRule.SetPointer(e.X);
            if (vRule != null) vRule.SetPointer(e.Y);
            int dx = e.X - downpoint.X;
            int dy = e.Y - downpoint.Y;
            if (isrubberband)
            {
                // Normalised so any drag direction works: press at (50,40) and pointer at (20,60)
                // give left 20, top 40, right 50, bottom 60.
                rubberband = Rectangle.FromLTRB(Math.Min(downpoint.X, e.X), Math.Min(downpoint.Y, e.Y), Math.Max(downpoint.X, e.X), Math.Max(downpoint.Y, e.Y));
                Invalidate();
            }
            else if (dragitem != null && e.Button == MouseButtons.Left && dragitem.Locked != 1)
            {
                // Only the left button moves or resizes, and elements with Locked set to 1 stay
                // put.
                if (dragcorner == null)
                {
                    dragitem.SetPoint(dragrect.X + dx, dragrect.Y + dy);
                }
                else
                {
                    // 控制点 1、4、6 动左边，1、2、3 动上边，3、5、8 动右边，6、7、8 动下边
                    int i = dragcorner.Index;
                    // Example: corner 1 dragged by (+10,+5) on a rectangle at (100,50) of size
                    // 40×20 gives left 110, top 55, right 140, bottom 70, so a 30×15 rectangle at
                    // (110,55).
                    int left = dragrect.Left + (i == 1 || i == 4 || i == 6 ? dx : 0);
                    int top = dragrect.Top + (i == 1 || i == 2 || i == 3 ? dy : 0);
                    int right = dragrect.Right + (i == 3 || i == 5 || i == 8 ? dx : 0);
                    int bottom = dragrect.Bottom + (i == 6 || i == 7 || i == 8 ? dy : 0);
                    dragitem.SetRect(Math.Min(left, right), Math.Min(top, bottom), right - left, bottom - top);
                }
                Invalidate();
            }
            else
            {
                // Without a drag, the cursor shows the control point of a selected element under
                // the pointer.
                labelcorneritem corner = null;
                foreach (EditorItem item in labelitems)
                {
                    if (item.Option == SelectOption.soSelected && corner == null)
                        corner = item.GetLabelCorner(e.Location);
                }
                Cursor = corner != null ? corner.Cr : Cursors.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (isrubberband)
            {
                isrubberband = false;
                EditorItems selected = new EditorItems();
                // One element inside the band is reported on its own; none or several report the
                // whole LabelItems.
                labelitems.Intersects(selected, rubberband);
                if (OnSelect != null)
                    OnSelect(selected.Count == 1 ? (object)selected[0] : labelitems, EventArgs.Empty);
            }
            else if (dragitem != null && OnSelect != null)
            {
                OnSelect(dragitem, EventArgs.Empty);
            }
            // Cleared so later moves without a press only update the cursor.
            dragitem = null;
            dragcorner = null;
            Invalidate();
        }
        #endregion
    }
}
