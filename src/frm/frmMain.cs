/*
 * Builds the editor's main window: a menu, an element catalog tree on the left, label tabs in the
 * middle and a property grid on the right. ShowPage links everything. It points the grid at the
 * page's label and hooks the label's OnSelect so a selected element replaces it in the grid. It
 * also refills the catalog with the groups that match the label's version. ShowPage runs for each
 * new, opened or newly selected page, and again when LVersion changes in the grid. Double-clicking
 * a catalog entry adds that element to the current page. Open and save pick their loader or writer
 * from the file extension.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LS2.Class;

namespace LS2.frm
{
    /// <summary>
    /// 主窗口：左边元素目录，中间标签页，右边属性表。
    /// </summary>
    public class frmMain : Form
    {
        #region 变量
        private MyTabControl tabControl1 = new MyTabControl();
        private TreeView treeView1 = new TreeView();
        private PropertyGrid propertyGrid1 = new PropertyGrid();
        /// <summary>
        /// Catalog source: enumerated as ElementItems groups, each holding ElementItem entries;
        /// ShowPage reads it to fill the tree.
        /// </summary>
        private Element element1 = new Element();
        #endregion

        public frmMain()
        {
            Text = "LS2";
            Size = new Size(1280, 800);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("New", null, New_Click);
            file.DropDownItems.Add("Open...", null, Open_Click);
            file.DropDownItems.Add("Save...", null, Save_Click);
            file.DropDownItems.Add("Exit", null, delegate { Close(); });
            ToolStripMenuItem view = new ToolStripMenuItem("View");
            // The grid is refreshed after zooming so it reads again values that may have changed
            // with the scale.
            view.DropDownItems.Add("Zoom in", null, delegate { if (CurrentPage != null) CurrentPage.Zoom(); propertyGrid1.Refresh(); });
            view.DropDownItems.Add("Zoom out", null, delegate { if (CurrentPage != null) CurrentPage.Reduce(); propertyGrid1.Refresh(); });
            menu.Items.Add(file);
            menu.Items.Add(view);

            treeView1.Dock = DockStyle.Left;
            treeView1.Width = 220;
            treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
            propertyGrid1.Dock = DockStyle.Right;
            propertyGrid1.Width = 300;
            propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);

            // WinForms docks controls from the back of the collection first, so the Fill tab
            // control, added first, gets what the side panels and menu leave.
            Controls.Add(tabControl1);
            Controls.Add(treeView1);
            Controls.Add(propertyGrid1);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // element1 is set up before NewPage, because NewPage calls ShowPage, which fills the
            // tree from element1.
            element1.LoadLanguage();
            NewPage();
        }

        /// <summary>
        /// 当前标签页
        /// </summary>
        public MyTabPage CurrentPage
        {
            // Can be null; every caller here tests for null before using it.
            get { return tabControl1.IndexOf(tabControl1.SelectedIndex); }
        }

        public MyTabControl TabControl
        {
            get { return tabControl1; }
        }

        public PropertyGrid Grid
        {
            get { return propertyGrid1; }
        }

        /// <summary>
        /// 按 ini\LS2.ini 的标签设置新建一页
        /// </summary>
        public MyTabPage NewPage()
        {
            // Caption is the one-based number plus a suffix from Pub.arrCap for indexes below 8:
            // index 2 gives "3" followed by arrCap[2], while index 9 gives just "10".
            string caption = (Pub.labelIndex + 1).ToString() + (Pub.labelIndex < 8 ? Pub.arrCap[Pub.labelIndex] : "");
            MyTabPage page = tabControl1.Add(LabelVersion.lvM3Label, Pub.labelIndex, Pub.labelWidth, Pub.labelHeight, Pub.labelmodeIndex, caption);
            ShowPage(page);
            return page;
        }

        /// <summary>
        /// 新页面：选择显示在属性表里，目录按标签版本列出
        /// </summary>
        private void ShowPage(MyTabPage page)
        {
            if (page == null)
                return;
            // Removing before adding keeps one subscription when the same page is shown again, as
            // happens on each tab switch or version change.
            page.Label.OnSelect -= new EventHandler(Label_OnSelect);
            page.Label.OnSelect += new EventHandler(Label_OnSelect);
            Pub.labelmodeIndex = page.labelmodeIndex;
            // The grid starts with the label-wide LabelItems until Label_OnSelect swaps in a
            // selected element.
            propertyGrid1.SelectedObject = page.Label.LabelItems;
            treeView1.Nodes.Clear();
            foreach (ElementItems items in element1)
            {
                // Only catalog groups of the page's label version are listed, so a label can't get
                // elements of another version from the tree.
                if (items.LVersion != (LabelVersion)page.Label.LabelItems.LVersion)
                    continue;
                TreeNode node = treeView1.Nodes.Add(items.Caption);
                foreach (ElementItem item in items)
                {
                    // Hidden entries are skipped, and each child node's Tag holds its ElementItem;
                    // group nodes get no Tag.
                    if (item.Visible)
                        node.Nodes.Add(item.Caption).Tag = item;
                }
            }
        }

        private void Label_OnSelect(object sender, EventArgs e)
        {
            propertyGrid1.SelectedObject = sender;
            propertyGrid1.Refresh();
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (CurrentPage == null)
                return;
            // Redraw so the edited property shows on the label at once.
            CurrentPage.Label.Invalidate();
            // 标签版本变了，目录按新版本重新列出
            if (e.ChangedItem.PropertyDescriptor.Name == "LVersion")
                ShowPage(CurrentPage);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowPage(CurrentPage);
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Group nodes carry no Tag, so the cast yields null and double-clicking them does
            // nothing.
            ElementItem element = e.Node.Tag as ElementItem;
            if (element != null && CurrentPage != null)
                AddElement(CurrentPage, element);
        }

        /// <summary>
        /// 把目录中的元素加到标签的左上角
        /// </summary>
        public EditorItem AddElement(MyTabPage page, ElementItem element)
        {
            // The new element goes at 0,0 with the catalog's width and height, then InitProperty
            // sets its properties by Id, and InitLabel gives it the label size and the refresh
            // hook.
            EditorItem item = page.Label.LabelItems.AddItem(element.Id, 0, 0, element.Width, element.Height, element.DisplayName, element.Caption);
            item.InitProperty(element.Id);
            page.Label.InitLabel();
            return item;
        }

        private void New_Click(object sender, EventArgs e)
        {
            NewPage();
        }

        /// <summary>
        /// 按扩展名打开：.gz、.scr，其余（.tbl、.txt、.tbs）为文本标签文件
        /// </summary>
        public MyTabPage OpenFile(string filename)
        {
            // Lower-cased so ".GZ" and ".gz" match; anything other than .gz or .scr is read as a
            // text label file.
            string ext = Path.GetExtension(filename).ToLower();
            MyTabPage page;
            if (ext == ".gz")
                page = tabControl1.LoadToFileGz(filename);
            else if (ext == ".scr")
                page = tabControl1.LoadToFileSCR(filename);
            else
                page = tabControl1.LoadToFileTxt(filename);
            // A null page shows the file name in a message box, and ShowPage then returns at once.
            if (page == null)
                MessageBox.Show(filename);
            ShowPage(page);
            return page;
        }

        /// <summary>
        /// 按扩展名保存：.gz 先存再压缩，.tbz 为打印包，其余为文本标签文件
        /// </summary>
        public void SaveFile(MyTabPage page, string filename)
        {
            string ext = Path.GetExtension(filename).ToLower();
            page.FileName = filename;
            // 元素按当前缩放写出，存文件前先回到 100%
            page.SaveReduce();
            if (ext == ".gz")
            {
                // The label is written under the name without ".gz", so "a.tbl.gz" is saved as
                // "a.tbl", and CompressToGz then works on that file.
                string name = filename.Substring(0, filename.Length - 3);
                tabControl1.SaveToFileGz(page, name);
                tabControl1.CompressToGz(name);
            }
            else if (ext == ".tbz")
            {
                // 临时目录每次重新生成，免得混入上一次的文件
                string dir = Application.StartupPath + "/tbz";
                Directory.Delete(dir, true);
                Directory.CreateDirectory(dir + "/res");
                // The package gets the page tab's caption with spaces trimmed as its third
                // argument.
                tabControl1.SaveToFileTbz(page, filename, page.Pagetab.Text.Trim());
            }
            else
            {
                tabControl1.SaveToFileTxt(page, filename);
            }
        }

        private void Open_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // These extensions match the cases OpenFile tells apart.
            dlg.Filter = "Label files|*.tbl;*.txt;*.gz;*.scr;*.tbs|All files|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
                OpenFile(dlg.FileName);
        }

        private void Save_Click(object sender, EventArgs e)
        {
            if (CurrentPage == null)
                return;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Label file|*.tbl|Text label file|*.txt|Compressed label file|*.gz|Scale package|*.tbz";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SaveFile(CurrentPage, dlg.FileName);
                // SaveReduce has reset the scale, so the grid reads the changed sizes and
                // positions again.
                propertyGrid1.Refresh();
            }
        }
    }
}
