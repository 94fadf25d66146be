/*
 * Hosts label editors in an owner-drawn tab strip. Each MyTabPage puts a labeleditor and two
 * rulers into a scrolling panel and keeps the zoom factor the three share. MyTabControl keeps
 * those pages in a list in the same order as its TabPages, paints each tab with a hover highlight
 * and a close box, and closes tabs when that box is clicked. Labels come in through Add or the
 * Load methods, which create a page and then fill its editor from a file. They go out through the
 * Save and Package methods, which have the editor write label files, some into the tbz and
 * LabelPreview folders under the startup path.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ClassLibrary.Class;

using LS2.Class.SharpZipLib;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.BZip2;
using System.Drawing.Imaging;

namespace LS2.Class
{

    /// <summary>
    /// One editor page: a TabPage holding a docked auto-scrolling panel, which carries a horizontal
    /// ruler, a vertical ruler and the labeleditor. Width, Height, LabelIndex and labelmodeIndex
    /// read or write straight through to that editor.
    /// </summary>
    public class MyTabPage
    {
        #region 属性

        /// <summary>
        /// 获取或设置这个TabPage的编辑器标签的缩放比例
        /// </summary>
        public float Coefficient
        {
            get { return coefficient; }
            set { coefficient = value; }
        }
        /// <summary>
        /// 获取或设置这个TabPage关联的文件名
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        /// <summary>
        /// 获取或设置TabPage所在的矩形区域
        /// </summary>
        public Rectangle Rect
        {
            get { return rect; }
            set { rect = value; }
        }    
        /// <summary>
        /// 获取或设置编辑器标签的宽度
        /// </summary>
        public int Width
        {
            get { return label.Width; }
            set { label.Width = value; }
        }
        /// <summary>
        /// 获取或设置编辑器标签的高度
        /// </summary>
        public int Height
        {
            get { return label.Height; }
            set { label.Height = value; }
        }

        /// <summary>
        /// 标签尺寸
        /// </summary>
        public int LabelIndex
        {
            get { return label.LabelItems.LabelIndex; }
        }

        /// <summary>
        /// 标签模板模式ID
        /// </summary>
        public int labelmodeIndex
        {
            get { return label.LabelItems.LabelmodeIndex; }
        }
        
        /// <summary>
        /// 获取编辑器标签
        /// </summary>
        public labeleditor Label
        {
            get { return label; }
        }
        /// <summary>
        /// 获取MyTabControl的页
        /// </summary>
        public TabPage Pagetab
        {
            get { return pagetab; }
        }
        #endregion

        #region 变量
        private Rectangle rect;//小标签页所在的TabControl的矩形区域
        private labeleditor label=null;//编辑器标签
        private TabPage pagetab=null;//小标签所在的MyTabControl的页

        private Panel pnl;//面板
        private VScrollBar vsb;//竖向滚动条
        private HScrollBar hsb;//横向滚动条

        private RuleAndGrid hRule=null;//横向标尺
        private RuleAndGrid vRule=null;//纵向标尺

        /// <summary>
        /// Zoom factor of the editor. Zoom and Reduce keep it at 0.5, 1 or 2 when starting from 1,
        /// and SaveReduce brings it back to 1.
        /// </summary>
        private float coefficient=1.0f;//编辑器标签的缩放比例        

        private string filename="";//与这个TabPage关联的文件名
        #endregion

        #region 初始化
        /// <summary>
        /// 添加TabPage选项卡
        /// </summary>
        public MyTabPage(LabelVersion ver, int labelindex, string caption, int labelmode)
        {
            // The editor is configured before any control is built, because the background file
            // name below is derived from the LabelNo set here.
            label = new labeleditor();
            label.LabelItems.LabelIndex = labelindex;
            label.LabelItems.LVersion = (int)ver;
            label.LabelItems.LabelmodeIndex = labelmode;
            // LabelNo is a timestamp to the millisecond, so two pages created within the same
            // millisecond get the same number and the same background file path.
            label.LabelNo = DateTime.Now.ToString("yyyyMMddHHmmssfff");

            string bgfilename = Application.StartupPath + "\\temp\\" + label.LabelNo + "_bg32.bmp";
            label.BackGroundFile = bgfilename;
            label.BackColor = Color.White;//构造标签编辑器为白色

            //初始化标签页
            pagetab = new TabPage(caption);
            pagetab.Text = caption+"    ";
            pagetab.BorderStyle = BorderStyle.None;
            pagetab.AutoScroll = false;

            //初始化面板
            pnl = new Panel();
            pnl.BorderStyle = BorderStyle.None;
            pnl.Dock = DockStyle.Fill;
            pnl.AutoScroll = true;
            pagetab.Controls.Add(pnl);

            //初始化横向标尺
            hRule = new RuleAndGrid();            
            // The horizontal ruler sits 40 pixels in and the vertical one 40 pixels down, so they
            // meet at the corner. Both are disabled and serve only as display.
            hRule.Left = 40;
            hRule.Top = 0;
            hRule.RulerHeight = 50;
            hRule.RulerWidth = 1800;//设置横向标尺最大宽度为1800
            hRule.Unit = RuleAndGrid.scaletype.pixel;
            pnl.Controls.Add(hRule);

            hRule.Enabled = false;

            //初始化纵向标尺
            vRule = new RuleAndGrid();
            vRule.Left = 0;
            vRule.Top = 40;            
            vRule.RulerWidth = 50;
            vRule.RulerHeight = 2000;//设置纵向标尺的最大高度为2000
            vRule.Unit = RuleAndGrid.scaletype.pixel;
            pnl.Controls.Add(vRule);
            vRule.Enabled = false;


            // The rulers must be linked before the editor is used, because the coefficient changes
            // below are applied to the rulers and the editor together.
            label.setRule(hRule, vRule);//将两个标尺与标签关联

            //添加标签编辑器label 到 TabPage页.
            label.BorderStyle = BorderStyle.FixedSingle;
            
            // Placing the editor at 60,60 leaves room for the 50-pixel rulers above it and to its
            // left.
            label.Top = 60;
            label.Left = 60;
            pnl.Controls.Add(label);
        }

        void hsb_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }
        void hsb_Scroll(object sender, ScrollEventArgs e)
        {
            int step=e.NewValue-e.OldValue;           
            label.Left=label.Left-step;
            hRule.Left = hRule.Left - step;            
        }
        void vsb_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;         
        }
        void vsb_Scroll(object sender, ScrollEventArgs e)
        {
            int step = e.NewValue - e.OldValue;
            label.Top=label.Top-step;
            vRule.Top = vRule.Top - step;            
        }
        #endregion

        /// <summary>
        /// 设置标尺的缩放比例
        /// </summary>
        /// <param name="coefficient"></param>
        public void SetRuleCoefficient(float coefficient)
        {
            // Pushes a coefficient to both rulers and the editor without changing the stored
            // coefficient or the editor's size, so Zoom and Reduce keep working from the old
            // value.
            hRule.Coefficient = coefficient;
            vRule.Coefficient = coefficient;
            label.Coefficient = coefficient;
        }

        public void Zoom()
        {
            // Doubling is allowed only below 2. Starting at 1, a 300x200 editor becomes 600x400
            // and the coefficient becomes 2, after which further calls do nothing.
            if (coefficient < 2)
            {
                if (label != null && hRule != null && vRule != null)
                {
                    label.Width = label.Width * 2;
                    label.Height = label.Height * 2;
                }
                coefficient *= 2;

                hRule.Coefficient = coefficient;
                vRule.Coefficient = coefficient;
                label.Coefficient = coefficient;
            }
        }
        public void Reduce()
        {
            // Halving is allowed only at 1 or above. From 1, a 300x200 editor becomes 150x100 at
            // 0.5, after which further calls do nothing. The int cast truncates odd sizes, so 301
            // becomes 150.
            if (coefficient >= 1)
            {
                if (label != null && hRule != null && vRule != null)
                {
                    label.Width = (int)(label.Width * 0.5);
                    label.Height = (int)(label.Height * 0.5);
                }
                coefficient /= 2;
                
                hRule.Coefficient = coefficient;
                vRule.Coefficient = coefficient;
                label.Coefficient = coefficient;               
            }
        }
        /// <summary>
        /// Returns the label to its unscaled size before saving, from an enlarged or a reduced
        /// state alike.
        /// </summary>
        public void SaveReduce()
        {
            // Dividing by the coefficient undoes either direction: 600/2 and 150/0.5 both give
            // 300. The coefficient is reset only when the editor and both rulers exist.
            if (coefficient != 1)
            {
                if (label != null && hRule != null && vRule != null)
                {
                    label.Width = (int)(label.Width / coefficient);
                    label.Height = (int)(label.Height / coefficient);

                    coefficient = 1;
                    hRule.Coefficient = coefficient;
                    vRule.Coefficient = coefficient;
                    label.Coefficient = coefficient;
                    
                }
               
            }
        }
    }

    /// <summary>
    /// Tab strip whose pages list must stay index-aligned with TabPages, because hover tests,
    /// painting and closing all use a tab's index to find its MyTabPage.
    /// </summary>
    public class MyTabControl : TabControl
    {
        #region 常量
        /// <summary>
        /// Side length in pixels of the close box painted on each tab and tested for clicks.
        /// </summary>
        const int CLOSE_SIZE=15;
        #endregion

        #region 事件
        /// <summary>
        /// Scratch rectangles rewritten on every paint call; they carry no state between tabs.
        /// </summary>
        private Rectangle imagerect;//标签的矩形
        private Rectangle myTabRect;
        #endregion

        #region 变量
        private List<MyTabPage> pages=new List<MyTabPage>();
        /// <summary>
        /// After a successful UnZip, its FileName holds the extracted file that LoadToFileGz then
        /// loads.
        /// </summary>
        private FileZip filezip=new FileZip();
        private EditorItem item = new EditorItem();

        /// <summary>
        /// 标签图片指向
        /// </summary>
        private Bitmap image = ImagesResource.cancel16b;
        /// <summary>
        /// Whether the mouse is over the hovered tab's close box. The old copy lets OnMouseMove
        /// repaint only when this changes.
        /// </summary>
        private bool isCheckCloseImage = false;
        private bool oldisCheckCloseImage = false;

        /// <summary>
        /// 当前点
        /// </summary>
        private Point CurPoint = new Point(0, 0);
        /// <summary>
        /// Index of the tab under the mouse, or -1 when the mouse is over none. OnDrawItem
        /// highlights the tab at this index.
        /// </summary>
        private int selectpage = -1;
        private int oldselectpage = -1;


        #endregion

        #region 初始化
        public MyTabControl()
            : base()
        {
            DrawItem+=new DrawItemEventHandler(OnDrawItem);
            // OwnerDrawFixed is what makes the DrawItem handler above run, so every tab is painted
            // by OnDrawItem.
            DrawMode = TabDrawMode.OwnerDrawFixed;

            MouseDown+=new MouseEventHandler(OnMouseDown); //可以着这个思路 修改了解决标签问题
            MouseMove += new MouseEventHandler(OnMouseMove);
            this.MouseLeave += new EventHandler(OnMouseLeave); //移动标题是 关联对应标签页鼠标移动上去出现效果的事件
           
            LEDDrawerProvider.Initialize();         
            UpdateStyles();           
        }

        /// <summary>
        /// 鼠标没有移到 标签页上 标题的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnMouseLeave(object sender, EventArgs e)
        {                    
            // Clearing the hover index and repainting removes the highlight once the mouse leaves
            // the strip.
            selectpage = -1;
            this.Invalidate();
        }

        /// <summary>
        /// 获取当前的尺寸 给显示效果当前标签头做依据
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        private void getselectpage(int x, int y)
        {
            // Hit-tests against each page's Rect, refreshed here as closing a tab moves the others.
            for (int i = 0; i < pages.Count;i++)
            {
                pages[i].Rect = GetTabRect(i);
               if (x > pages[i].Rect.Left && x < pages[i].Rect.Right && y > pages[i].Rect.Top && y < pages[i].Rect.Bottom)
               {
                   selectpage = i;
                   return;
               }
            }
            // Points exactly on a tab's edge fail the strict comparisons, so they count as no tab.
            selectpage = -1;
        }

        /// <summary>
        /// Whether (x, y) lies in the close box of the tab getselectpage found: the 15 pixel square
        /// OnDrawItem draws 18 pixels in from the tab's right edge and 3 pixels down.
        /// </summary>
        private bool incloseimage(int x, int y)
        {
            // For a tab whose right edge is at x = 200, the box accepts x from 183 to 196 and y
            // from 4 to 17.
            return selectpage >= 0 && x > pages[selectpage].Rect.Right - 18 && x < pages[selectpage].Rect.Right - 18 + CLOSE_SIZE && y > 3 && y < 3 + CLOSE_SIZE;
        }

        //这个是在这个类里面 可以写鼠标移动时 高出标签头的效果 未来改版中需要或者到改动 就不需要修改其他外面的引用了
        void OnMouseMove(object sender, MouseEventArgs e)
        {
            // With no tab selected the control is empty, so hover tracking is skipped.
            if (SelectedIndex == -1) return;
            int x = e.X;
            int y = e.Y;
            CurPoint.X = e.X;
            CurPoint.Y = e.Y;
            oldselectpage = selectpage;
            getselectpage(x, y);
            oldisCheckCloseImage = isCheckCloseImage;
            isCheckCloseImage = incloseimage(x, y);
            // Repaints only when the hovered tab or the close-box state changes, not on every
            // mouse move.
            if (oldselectpage != selectpage || oldisCheckCloseImage != isCheckCloseImage)
                Invalidate();
        }

        /// <summary>
        /// 删除标签点击x按钮删除标签页  左键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int x = e.X;
                int y = e.Y;
                CurPoint.X = e.X;
                CurPoint.Y = e.Y;
                // The close box of the tab under the mouse, where OnDrawItem draws it.
                getselectpage(x, y);
                if (incloseimage(x, y))//当点击x时
                {
                    // Looks the page up by tab index, which relies on pages and TabPages being in
                    // the same order.
                    MyTabPage page = Pages[selectpage];
                    // A page of one of these four template types closes alone. Any other page
                    // closes together with every page sharing its LabelGUID, including itself.
                    if (page.Label.LabelTempletType == "PromoPrice" || page.Label.LabelTempletType == "MemberPrice"
                        || page.Label.LabelTempletType == "Stockout"||page.Label.LabelTempletType =="MultiPrice")
                    {
                        pages.Remove(page);
                        page.Pagetab.Controls.Clear();
                        this.TabPages.Remove(page.Pagetab);
                    }
                    else
                    {
                        // The loop runs backwards so removing an entry does not shift the pages
                        // still to be visited.
                        for (int i = Pages.Count - 1; i >= 0; i--)
                        {
                            MyTabPage linkedpage = Pages[i];
                            if (linkedpage.Label.LabelGUID == page.Label.LabelGUID)
                            {
                                Pages.Remove(linkedpage);
                                linkedpage.Pagetab.Controls.Clear();
                                this.TabPages.Remove(linkedpage.Pagetab);
                            }
                        }
                    }
                    // Removing the selected page does not always show the page left selected or
                    // raise SelectedIndexChanged (Mono keeps the index when the first page goes).
                    if (SelectedTab != null)
                    {
                        SelectedTab.Show();
                        OnSelectedIndexChanged(EventArgs.Empty);
                    }
                }
            }
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Left and Right are marked handled so the arrow keys do not move between tabs.
            // base.OnKeyDown is not called, so KeyDown subscribers are not raised for any key.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Empty override, so KeyUp subscribers are not raised.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
        }

        /// <summary>
        /// 获取标签集合
        /// </summary>
        public List<MyTabPage> Pages
        {
            get { return pages;}
        }       
        #endregion

        /// <summary>
        /// 标签显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDrawItem(object sender, DrawItemEventArgs e)
        { 
            try
            {
                // Paints in layers: a half-transparent blue fill when the tab's state is exactly
                // Selected, a YellowGreen outline and WhiteSmoke overlay when it is the hovered
                // tab, then the caption, then the close box.
                myTabRect= this.GetTabRect(e.Index);
                if (e.State == DrawItemState.Selected)
                {

                    Color Bcolor = Color.FromArgb(128, Color.DodgerBlue);
                    using (Brush br = new SolidBrush(Bcolor))
                    {
                        e.Graphics.FillRectangle(br, myTabRect);
                    }
                   
                }
               
                if (selectpage == e.Index)
                {
                    using (Pen p0 = new Pen(Color.YellowGreen, 1.0f))
                    {
                        e.Graphics.DrawRectangle(p0, myTabRect);
                    }
                    Color fcolor = Color.FromArgb(128, Color.WhiteSmoke);
                    using (Brush br = new SolidBrush(fcolor))
                    {
                        e.Graphics.FillRectangle(br, myTabRect);
                    }
                }

                // The caption starts 2 pixels in from the tab's top-left corner, and the trailing
                // spaces added to captions leave room for the close box.
                e.Graphics.DrawString(TabPages[e.Index].Text, this.Font, SystemBrushes.ControlText, myTabRect.X + 2, myTabRect.Y + 2);
               // A nearly transparent gray outline.
                Pen p = new Pen(Color.FromArgb(15, Color.Gray));
                // The tab rectangle is reused for the close box: for a tab at X = 100 with width
                // 120, the box starts at X = 202, 2 pixels below the tab top, and is 15x15.
                myTabRect.Offset(myTabRect.Width - 18, 2);
                myTabRect.Width = CLOSE_SIZE;
                myTabRect.Height = CLOSE_SIZE;
                e.Graphics.DrawRectangle(p, myTabRect);
                p.Dispose();
                //填充关闭那个矩形
                using (Brush br = new SolidBrush(Color.White))
                {
                    e.Graphics.FillRectangle(br, myTabRect);
                }
                using (Pen p2 = new Pen(Color.Black, 1.0f))
                {   //关闭标签图标绘制                 
                    // The icon is copied and disposed on each paint, so the shared resource image
                    // is never disposed here.
                    Bitmap closeicon = new Bitmap(image);
                    // The close box top is fixed at 3 pixels, which matches the hover test in
                    // incloseimage.
                    imagerect = new Rectangle(myTabRect.X, 3, CLOSE_SIZE, CLOSE_SIZE);
                    e.Graphics.DrawImage(closeicon, imagerect);                   
                    closeicon.Dispose();
                    p = new Pen(Color.Gray, 1.0f);
                    // The close box gets a 2-pixel yellow border only on the hovered tab while the
                    // mouse is inside its box; otherwise the border is 1-pixel gray.
                    if (isCheckCloseImage && selectpage == e.Index)
                    {
                       p.Dispose();
                       p = new Pen(Color.Yellow, 2.0f);
                    }
                    e.Graphics.DrawRectangle(p, imagerect); //画边框
                    p.Dispose();
                }
               
               
            }
            catch (Exception)
            { 
            }
        }

         /// <summary>
         /// Inserts at index + 1 in both the pages list and TabPages, which keeps them aligned; an
         /// index of -1 inserts at the front. The new tab becomes the selected one.
         /// </summary>
         public MyTabPage Add(LabelVersion ver, int labelindex, int width, int height,int index,int labelmode=0,string caption="")
        {
            MyTabPage page = new MyTabPage(ver,labelindex, caption,labelmode);
            page.Width = width;
            page.Height = height;
            pages.Insert(index + 1, page);
            TabPages.Insert(index + 1, page.Pagetab);
            page.Rect = GetTabRect(index + 1);
            SelectTab(page.Pagetab);
            return page;
        }

        /// <summary>
        /// 添加一个新标签
        /// </summary>
        /// <returns>返回新添加的标签页</returns>
        public MyTabPage Add(LabelVersion ver, int labelindex, int width, int height, int labelmode=0,string caption="")
        {
            // Appends to both lists and takes Controls.Count - 1 as the new tab's index for its
            // Rect.
            MyTabPage page = new MyTabPage(ver, labelindex, caption,labelmode);
            page.Width = width;
            page.Height = height;
            pages.Add(page);
            Controls.Add(page.Pagetab);
            page.Rect = GetTabRect(Controls.Count - 1);
            SelectTab(page.Pagetab);
            return page;
        }
       
        /// <summary>
        /// 通过Index获取页
        /// </summary>
        /// <param name="index">与一个页关联的Index</param>
        /// <returns>结果</returns>
        public MyTabPage IndexOf(int index)
        {
            // Returns null for an out-of-range position instead of throwing. It gets a page by
            // position and does not search for one.
            if (index < 0 || index >= pages.Count)
            {
                return null;
            }
            else
            {
                return pages[index];
            }
        }

        /// <summary>
        /// 从一个标签文件中加载数据（不带打印字体）
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public MyTabPage LoadToFileTxt(string filename)
        {
            // Starts from an empty 0x0 page with version lvM3Label, index 0 and mode 0, so every
            // real value must come from the loaded file.
            MyTabPage page = Add(LabelVersion.lvM3Label, 0, 0, 0, 0, "");
            page.FileName = filename;

            page.Label.Clear();
            // 加载到 页控件TabPage中 且默认为一维条码的一代标签cd
            page.Label.LoadToFile(filename, LoadDataOption.loNULL);
            page.Label.InitLabel();

            //设置 页名称
            if (page.Label.LabelItems.LabelIndex < 8)
            {
                // Below 8 the caption is the 1-based index followed by the matching Pub.arrCap
                // entry, for example LabelIndex 2 gives "3" plus arrCap[2]; from 8 up it is the
                // number alone.
                page.Pagetab.Text = (page.Label.LabelItems.LabelIndex +1).ToString() + Pub.arrCap[page.Label.LabelItems.LabelIndex] + "   " ;
            }
            else
            {
                page.Pagetab.Text =(page.Label.LabelItems.LabelIndex +1).ToString();
            }

            //重置标签的GUID
            page.Label.LabelGUID = Guid.NewGuid().ToString();
            return page;
        }

        /// <summary>
        ///标签文件GZ解压后加载数据（不带打印字体）文件名应该为 gif文件名
        /// </summary>
        /// <param name="filename">标签文件名</param>
        /// <returns></returns>
        public MyTabPage LoadToFileGz(string filename)
        {
            //通过filezip 解压文件并加载到页面中
            if (filezip.UnZip(filename))
            {                
                // Returns null when extraction fails; otherwise the extracted file is loaded
                // exactly as LoadToFileTxt loads it.
                return LoadToFileTxt(filezip.FileName);
            }    
            return null;
        }

        /// <summary>
        /// 加载 434文件 AND 适用于zebra标签格式
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public MyTabPage LoadToFileSCR(string filename)
        {
            FileInfo fileinfo = new FileInfo(filename);
            // Files of 1024 bytes or less are rejected before any page is created.
            if (fileinfo.Length <= 1024)
            {
                return null;//文件不可解码
            }

            if (!LabelFormatConvert.PrepareLabel(filename))
            {
                return null;
            }
            MyTabPage page = Add(LabelVersion.lvM3Label, 0, 0, 0, 0, "");
            page.Label.Clear();
            page.Label.Width = LabelFormatConvert.LabelWidth();
            page.Label.Height = LabelFormatConvert.LabelHeight();
            page.Label.LabelNo = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
            StringBuilder sb = new StringBuilder(1024);
            LabelFormatConvert.LabelBmpfile(sb);
            page.Label.BackGroundFile = Application.StartupPath + "\\temp\\" + page.Label.LabelNo + "_bg32.bmp";
            FileInfo fi = new FileInfo(sb.ToString());
            // The background image produced by the converter is moved to the temp path named after
            // the new LabelNo, where the editor expects its background file.
            fi.MoveTo(page.Label.BackGroundFile);
            for (int i = 0; i < LabelFormatConvert.LabelCount(); i++)
            {
                // The per-item getters take no index argument. Entries for which LabelIndexOf(i)
                // returns 0 are skipped, and each added entry gets the 1-based id i + 1.
                if (LabelFormatConvert.LabelIndexOf(i) != 0)
                {
                    page.Label.AddScr((i + 1), LabelFormatConvert.LabelX(), LabelFormatConvert.LabelY(), LabelFormatConvert.LabelW(), LabelFormatConvert.LabelH(), LabelFormatConvert.LabelKind(), LabelFormatConvert.LabelMask(), LabelFormatConvert.LabelBlack_Print());
                }
            }
            // The converter's label kind is offset by 6, so a kind of 8 gives LabelIndex 2.
            page.Label.LabelItems.LabelIndex = LabelFormatConvert.KindOfLabel() - 6;
            page.Label.InitLabel();

            //设置页名称
            if (page.Label.LabelItems.LabelIndex < 8)
            {
                page.Pagetab.Text = (page.Label.LabelItems.LabelIndex+1).ToString() + Pub.arrCap[page.Label.LabelItems.LabelIndex] + "   ";
            }
            else
            {
                page.Pagetab.Text = (page.Label.LabelItems.LabelIndex +1).ToString();
            }
            return page;
        }

        /// <summary>
        /// 将缓冲区中的数据保存到标签文件（不带打印字体）
        /// </summary>
        /// <param name="tabpage"></param>
        /// <param name="filename"></param>
        public void SaveToFileTxt(MyTabPage tabpage, string filename)
        {
            tabpage.Label.SaveToFile(filename);
        }

        /// <summary>
        /// 保存成bmp格式用于打印预览图片的生成
        /// </summary>
        /// <param name="tabpage"></param>
        /// <param name="filename"></param>
        public void SaveLabelPreview(MyTabPage tabpage, string filename)
        { 


        }

        /// <summary>
        /// 将缓冲区中的数据保存到标签文件（带打印字体）
        /// </summary>
        /// <param name="tabpage"></param>
        /// <param name="filename"></param>
        /// <param name="text"></param>
        public void SaveToFileTbz(MyTabPage tabpage, string filename, string text)
        {
            // The branch depends on labelmodeIndex: 0, 1, 2, 9 and 11 take the first branch, 3 to
            // 8, 12 and 13 the second, and every other mode the last. In every branch the files go
            // into the tbz folder, which is then zipped whole.
            if ((tabpage.labelmodeIndex == 0) || (tabpage.labelmodeIndex == 1) || (tabpage.labelmodeIndex == 2) || tabpage.labelmodeIndex == 9 || tabpage.labelmodeIndex == 11)
            {
                //保存临时模板
                tabpage.Label.SaveToFile(Application.StartupPath + "\\tbz\\0.tbl");

                //生成M3S头
                tabpage.Label.Package(Application.StartupPath + "\\tbz\\0.lf");//287*136
                tabpage.Label.PackageESL(Application.StartupPath + "\\tbz\\0.lfesl");//320*136
                tabpage.Label.PackageOLD(Application.StartupPath + "\\tbz\\0.lf51");
                tabpage.Label.PackageMap(Application.StartupPath + "\\tbz\\0.lm");
                tabpage.Label.PackageOLDMap(Application.StartupPath + "\\tbz\\0.lm51");
                tabpage.Label.GetLogoMap(Application.StartupPath + "\\tbz\\");//生成打印用logo,0.lf.logo??.lm  不具备想ESL转换效果

                // Only mode 2 also writes the 0.cr color data.
                if (tabpage.labelmodeIndex == 2)
                {
                    tabpage.Label.Package320X240ColorData(Application.StartupPath + "\\tbz\\0.cr");//320*240
                }

                //生成预览图
                string bkPathLf = Application.StartupPath + "\\LabelPreview\\" + (tabpage.LabelIndex + 1) + ".lf";
                string bkPathLm = Application.StartupPath + "\\LabelPreview\\" + (tabpage.LabelIndex + 1) + ".lm";
                string bkPathTbl = Application.StartupPath + "\\LabelPreview\\" + (tabpage.LabelIndex + 1) + ".tbl"; // 保存1~13打印标签模板文件
                tabpage.Label.SaveToFile(bkPathTbl);
                tabpage.Label.Package(bkPathLf);
                tabpage.Label.PackageMap(bkPathLm);
                tabpage.Label.PackageLogo(Application.StartupPath + "\\LabelPreview\\Logo\\");
            }

            else if (tabpage.labelmodeIndex == 3 || tabpage.labelmodeIndex == 4 || tabpage.labelmodeIndex == 5 || tabpage.labelmodeIndex == 6 || tabpage.labelmodeIndex == 7 || tabpage.labelmodeIndex == 8 || tabpage.labelmodeIndex == 9 || tabpage.labelmodeIndex == 12 || tabpage.labelmodeIndex == 13)
            {
                string curguid = tabpage.Label.LabelGUID;
                string labelname = text;

                // Every open page sharing the current GUID is renamed and saved as <template
                // type>.tbs. Its FileName is updated only for the four known template types.
                foreach (var page in Pages)
                {
                    if (curguid == page.Label.LabelGUID)
                    {
                        // labelname carries over between iterations, so a page of another template
                        // type gets the text argument or the name set for an earlier page.
                        if (page.Label.LabelTempletType == "PromoPrice")
                        {
                            labelname = Pub.systemstringdefine1.IndexOf("PromoPrice");
                            page.FileName = tabpage.FileName;
                        }
                        else if (page.Label.LabelTempletType == "MemberPrice")
                        {
                            labelname = Pub.systemstringdefine1.IndexOf("MemberPrice");
                            page.FileName = tabpage.FileName;
                        }
                        else if (page.Label.LabelTempletType == "Stockout")
                        {
                            labelname = Pub.systemstringdefine1.IndexOf("Stockout");
                            page.FileName = tabpage.FileName;
                        }
                        else if (page.Label.LabelTempletType == "MultiPrice")
                        {
                            labelname = Pub.systemstringdefine1.IndexOf("MultiPrice");
                            page.FileName = tabpage.FileName;
                        }
                        page.Pagetab.Text = labelname + "   ";

                        //保存临时模板
                        page.Label.SaveToFile(Application.StartupPath + "\\tbz\\" + page.Label.LabelTempletType + ".tbs");

                    }
                }
            }
            else
            {
                //保存临时模板
                tabpage.Label.SaveToFile(Application.StartupPath + "\\tbz\\0.tbl"); //先生成tbz的临时tbl文件 之后再PackageTag()
                //生成M3S头
                tabpage.Label.PackageTag(Application.StartupPath + "\\tbz\\0.lf");
                tabpage.Label.PackageMap(Application.StartupPath + "\\tbz\\0.lm");

            }
            //开始压缩临时模板和格式文件
            SharpZipLib.ZipClass.Zip(Application.StartupPath + "\\tbz\\", filename, null);
            // 0.cr is deleted after zipping so that a later save whose mode is not 2 does not pack
            // a leftover color file.
            FileInfo fi = new FileInfo(Application.StartupPath + "\\tbz\\0.cr");
            if (fi.Exists)
                fi.Delete();
        }

        /// <summary>
        /// 将缓冲区中的数据保存到标签文件（GZ到打印机）
        /// </summary>
        /// <param name="tabpage"></param>
        /// <param name="filename"></param>
        public void SaveToFileGz(MyTabPage tabpage, string filename)
        {
            // Writes with the same SaveToFile call as SaveToFileTxt; the page's data is not
            // compressed here.
            tabpage.Label.SaveToFile(filename);
        }

        /// <summary>
        /// 将缓冲区中的数据压缩为GZ
        /// </summary>
        /// <param name="filename"></param>
        public void CompressToGz(string filename)
        {
           //gz压缩 调用ICSharp的库
            filezip.Zip(filename);
        }

        /// <summary>
        /// 包装两个文件
        /// </summary>
        /// <param name="tabpage"></param>
        /// <param name="labelfilename"></param>
        /// <param name="mapfilename"></param>
        public void Packagefile(MyTabPage tabpage, string labelfilename, string mapfilename)
        {
            // Writes the label package and its map to the two paths given by the caller.
            tabpage.Label.Package(labelfilename);
            tabpage.Label.PackageMap(mapfilename);
        }

    }
}
