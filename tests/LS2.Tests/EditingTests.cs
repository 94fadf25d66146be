/*
 * Tests editing behaviour without user input. Property-grid rows are read through the object's
 * TypeConverter, and mouse drags are simulated by invoking the label control's protected mouse
 * handlers through reflection. Only the grid-version test shows its form, because the grid's rows
 * are needed there. Tests that set Pub.labelmodeIndex restore it to 0 in finally, since new pages
 * and items take their mode from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LS2.Class;
using LS2.frm;
using Xunit;

namespace LS2.Tests
{
    public class EditingTests
    {
        /// <summary>
        /// The rows the property grid shows: it asks the object's TypeConverter for them.
        /// </summary>
        private static List<string> Rows(object selected)
        {
            List<string> names = new List<string>();
            // The converter's GetProperties is used instead of TypeDescriptor.GetProperties, so
            // rows that a converter hides or adds for a label mode appear here exactly as the grid
            // lists them.
            foreach (PropertyDescriptor pd in TypeDescriptor.GetConverter(selected).GetProperties(selected))
            {
                names.Add(pd.Name);
            }
            return names;
        }

        private static void Mouse(labeleditor label, string handler, int x, int y)
        {
            // The handler is found on Control and invoked on the label. Reflection calls virtual
            // methods through the object's type, so labeleditor's overrides run.
            MethodInfo m = typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            m.Invoke(label, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        private static void Drag(labeleditor label, Point from, Point to)
        {
            // A drag has a single move straight from the press point to the release point, with no
            // intermediate steps.
            Mouse(label, "OnMouseDown", from.X, from.Y);
            Mouse(label, "OnMouseMove", to.X, to.Y);
            Mouse(label, "OnMouseUp", to.X, to.Y);
        }

        /// <summary>
        /// Handles get their hit rectangles when painted.
        /// </summary>
        private static void Paint(labeleditor label)
        {
            using (Bitmap bmp = new Bitmap(label.Width, label.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Painting with false draws the selection handles. Their hit rectangles are set
                // only here, so a resize drag needs a Paint first.
                label.PaintLabel(g, false);
            }
        }

        private static EditorItem Add(frmMain form, int id, int x, int y, int w, int h)
        {
            EditorItem item = form.AddElement(form.CurrentPage, new Element().IndexOf(id));
            item.SetRect(x, y, w, h);
            return item;
        }

        [Fact]
        public void AddedDateShowsItsRowsPerLabelMode()
        {
            try
            {
                using (frmMain form = new frmMain())
                {
                    MyTabPage page0 = form.CurrentPage;
                    EditorItem date0 = form.AddElement(page0, new Element().IndexOf(4001));
                    Assert.Contains(date0, page0.Label.LabelItems);
                    Assert.Equal(4001, date0.Id);
                    List<string> rows0 = Rows(date0);
                    Assert.Contains("DateFormat", rows0);
                    Assert.DoesNotContain("BarcodeType", rows0);
                    Assert.Contains("Fonttype", rows0);
                    Assert.DoesNotContain("FontSize", rows0);

                    // A mode-4 page lists FontSize and Epforeground instead of Fonttype, the
                    // reverse of the mode-0 item above.
                    Pub.labelmodeIndex = 4;
                    MyTabPage page4 = form.NewPage();
                    EditorItem date4 = form.AddElement(page4, new Element().IndexOf(4001));
                    List<string> rows4 = Rows(date4);
                    Assert.Contains("DateFormat", rows4);
                    Assert.Contains("FontSize", rows4);
                    Assert.Contains("Epforeground", rows4);
                    Assert.DoesNotContain("Fonttype", rows4);
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
            }
        }

        [Fact]
        public void BackgroundDropDownUsesLanguageText()
        {
            inifiles language = new inifiles(Pub.CurrentlyLanguage);
            // The "Red" text comes from the current language's ini file. The converter must map
            // index 3 to that text and back, and the display name must come from the same file.
            string red = language.IniReadValue("SystemString", "Red", "");
            PropertyDescriptor background = TypeDescriptor.GetProperties(new EditorItem())["Background"];

            Assert.Equal(red, background.Converter.ConvertTo(3, typeof(string)));
            Assert.Equal(3, background.Converter.ConvertFrom(red));
            Assert.Equal(language.IniReadValue("SR", "EditorItemBackgroundColor", ""), background.DisplayName);
        }

        [Fact]
        public void NothingSelectedShowsLabelRows()
        {
            using (frmMain form = new frmMain())
            {
                EditorItems label = form.CurrentPage.Label.LabelItems;

                Assert.Same(label, form.Grid.SelectedObject);
                // With nothing selected the grid shows the label's item collection, with exactly
                // these six rows in this order.
                Assert.Equal(new[] { "LVersion", "PagerOrientation", "Eddy", "Option", "IsGridLine", "IsShowLine" }, Rows(label));
            }
        }

        [Fact]
        public void LabelVersionChangedInGridListsThatVersionsGroups()
        {
            using (frmMain form = new frmMain())
            {
                form.Show();
                Application.DoEvents();
                // the grid sets a value it is given as the drop-down's text through its row
                List<GridItem> rows = new List<GridItem> { (GridItem)typeof(PropertyGrid).GetProperty("RootGridItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.Grid) };
                for (int i = 0; i < rows.Count; i++)
                {
                    rows.AddRange(rows[i].GridItems.Cast<GridItem>());
                }
                GridItem version = rows.Single(r => r.PropertyDescriptor != null && r.PropertyDescriptor.Name == "LVersion");
                // The row's SetValue is given the lvOLDLabel index from Pub.systemstringdefine1,
                // as the grid would set it.
                version.GetType().GetMethod("SetValue").Invoke(version, new object[] { Pub.systemstringdefine1.IndexOf("lvOLDLabel"), null });

                Element catalogue = new Element();
                catalogue.LoadLanguage();
                TreeView tree = form.Controls.OfType<TreeView>().Single();
                // The catalogue tree must then hold exactly the captions of the lvOLDLabel groups,
                // in catalogue order. The grid must still show the label's rows.
                Assert.Equal(catalogue.Where(g => g.LVersion == LabelVersion.lvOLDLabel).Select(g => g.Caption), tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Same(form.CurrentPage.Label.LabelItems, form.Grid.SelectedObject);
            }
        }

        [Fact]
        public void DragMovesItemAndCornerHandleResizesIt()
        {
            try
            {
                Pub.labelmodeIndex = 4;
                using (frmMain form = new frmMain())
                {
                    labeleditor label = form.CurrentPage.Label;
                    EditorItem item = Add(form, 7001, 40, 30, 80, 40);

                    // The press at (50, 40) falls inside the item at (40, 30, 80, 40), and the
                    // move by (30, 20) shifts it to (70, 50) without resizing it.
                    Drag(label, new Point(50, 40), new Point(80, 60));
                    Assert.Equal(new Rectangle(70, 50, 80, 40), item.Rect);
                    Assert.Equal(SelectOption.soSelected, item.Option);
                    Assert.Same(item, form.Grid.SelectedObject);

                    Paint(label);
                    // After the move, the bottom-right corner is at (70+80, 50+40) = (150, 90).
                    // Dragging that handle by (20, 15) keeps the top-left corner and gives a
                    // 100x55 size.
                    Drag(label, new Point(150, 90), new Point(170, 105));
                    Assert.Equal(new Rectangle(70, 50, 100, 55), item.Rect);
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
            }
        }

        [Fact]
        public void LockedItemStaysWhenDragged()
        {
            try
            {
                Pub.labelmodeIndex = 4;
                using (frmMain form = new frmMain())
                {
                    EditorItem item = Add(form, 7001, 40, 30, 80, 40);
                    // A locked item takes the same press-and-drag as the first test but keeps its
                    // rectangle.
                    item.Locked = 1;

                    Drag(form.CurrentPage.Label, new Point(50, 40), new Point(80, 60));

                    Assert.Equal(new Rectangle(40, 30, 80, 40), item.Rect);
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
            }
        }

        [Fact]
        public void RubberBandSelectsTheItemsItMeets()
        {
            try
            {
                Pub.labelmodeIndex = 4;
                using (frmMain form = new frmMain())
                {
                    labeleditor label = form.CurrentPage.Label;
                    EditorItem a = Add(form, 7001, 20, 20, 60, 30);
                    EditorItem b = Add(form, 7002, 120, 20, 60, 30);
                    EditorItem c = Add(form, 7003, 20, 150, 60, 30);
                    object selected = null;
                    label.OnSelect += delegate (object sender, EventArgs e)
                    {
                        selected = sender;
                    };

                    // The band spans (10, 10) to (140, 60). Item a lies wholly inside it, b
                    // overlaps it only from x 120 to 140, and c at y 150 misses it. OnSelect must
                    // then report the label's item collection as the sender.
                    Drag(label, new Point(10, 10), new Point(140, 60));

                    Assert.Equal(SelectOption.soSelected, a.Option);
                    Assert.Equal(SelectOption.soSelected, b.Option);
                    Assert.Equal(SelectOption.soNULL, c.Option);
                    Assert.Same(label.LabelItems, selected);
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
            }
        }
    }
}
