/*
 * Each test builds the main window, sometimes with one catalogue element added at a point, and
 * checks it through public members, menu items or, where needed, reflection on private members.
 * Drawing tests paint the current page's label onto a white offscreen bitmap with PaintLabel and
 * classify pixels with IsDark. Tests that set the static Pub.labelmodeIndex reset it to 0 in
 * finally, because new pages take their mode from it and later tests expect 0. Every test disposes
 * the form it creates.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LS2.Class;
using LS2.frm;
using Xunit;

namespace LS2.Tests
{
    public class DrawingTests
    {
        private static bool IsDark(Color c)
        {
            // A pixel is dark when its channel sum is below 384, i.e. a mean under 128:
            // (127,127,127) sums to 381 and is dark, (128,128,128) sums to 384 and is not.
            return c.R + c.G + c.B < 384;
        }

        /// <summary>
        /// The label as it goes into a package: white ground, items only, no handles.
        /// </summary>
        private static Bitmap PaintLabel(labeleditor label)
        {
            // The bitmap is the label's own size, so anything drawn past the label's bounds is
            // lost instead of being counted as outside an item.
            Bitmap bmp = new Bitmap(label.Width, label.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Passing true paints the items without selection handles, so handles cannot add
                // dark pixels around an item.
                label.PaintLabel(g, true);
            }
            return bmp;
        }

        /// <summary>
        /// Dark pixels strictly inside r (its outline excluded) and outside r and its outline.
        /// </summary>
        private static int[] CountDark(Bitmap bmp, Rectangle r)
        {
            int inside = 0;
            int outside = 0;
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    if (!IsDark(bmp.GetPixel(x, y)))
                    {
                        continue;
                    }
                    // The strict comparisons put outline pixels in neither count. For r = (40, 40,
                    // 20, 10), Right is 60 and Bottom is 50: x 41..59 with y 41..49 is inside, and
                    // a pixel at x 60 or y 40 is neither inside nor outside.
                    if (x > r.Left && x < r.Right && y > r.Top && y < r.Bottom)
                    {
                        inside++;
                    }
                    else if (x < r.Left || x > r.Right || y < r.Top || y > r.Bottom)
                    {
                        outside++;
                    }
                }
            }
            return new[] { inside, outside };
        }

        private static bool SamePixels(Bitmap a, Bitmap b)
        {
            for (int y = 0; y < a.Height; y++)
            {
                for (int x = 0; x < a.Width; x++)
                {
                    // The size test comes first in the condition, so a b of another size returns
                    // false before GetPixel reads b; if a has no pixels the loops never run and
                    // the result is true.
                    if (a.Size != b.Size || a.GetPixel(x, y) != b.GetPixel(x, y))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A main window whose first page has the catalogue element id added (as a double-click
        /// in the catalogue does) and moved to (x, y).
        /// </summary>
        private static EditorItem AddToNewForm(out frmMain form, int id, int x, int y)
        {
            form = new frmMain();
            // The element is looked up in a fresh catalogue by its id, and SetPoint then moves the
            // new item so its top-left corner is at (x, y).
            EditorItem item = form.AddElement(form.CurrentPage, new Element().IndexOf(id));
            item.SetPoint(x, y);
            return item;
        }

        [Fact]
        public void MainWindowOpensWithOnePageAndBothRulers()
        {
            frmMain form = new frmMain();
            try
            {
                // Showing the form and pumping pending messages lets it finish layout before the
                // page's controls are inspected.
                form.Show();
                Application.DoEvents();
                Assert.Equal(1, form.TabControl.TabCount);
                MyTabPage page = form.CurrentPage;
                Assert.NotNull(page);
                // The first control on the page tab is the panel holding the two rulers and the
                // label; the two rulers are told apart only by orientation.
                Control panel = page.Pagetab.Controls[0];
                RuleAndGrid[] rulers = panel.Controls.OfType<RuleAndGrid>().ToArray();
                Assert.Equal(2, rulers.Length);
                Assert.Contains(rulers, r => r.Width > r.Height);
                Assert.Contains(rulers, r => r.Height > r.Width);
                Assert.Contains(page.Label, panel.Controls.Cast<Control>());
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }

        [Fact]
        public void NewPageSwitchTabsAndCloseBox()
        {
            frmMain form = new frmMain();
            try
            {
                form.Show();
                Application.DoEvents();
                MyTabControl tabs = form.TabControl;
                // With Pub.labelmodeIndex at 4, the first item of the first menu opens a second
                // page in mode 4; selecting a tab then copies that page's mode back into
                // Pub.labelmodeIndex.
                Pub.labelmodeIndex = 4;
                ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
                Assert.Equal(2, tabs.TabCount);
                Assert.Equal(4, form.CurrentPage.labelmodeIndex);

                tabs.SelectedIndex = 0;
                Assert.Equal(0, Pub.labelmodeIndex);
                tabs.SelectedIndex = 1;
                Assert.Equal(4, Pub.labelmodeIndex);

                tabs.Refresh();
                Application.DoEvents();
                // The private imagerect field holds the close-box rectangle. It is read after a
                // forced repaint, and the test needs it to be non-empty.
                Rectangle box = (Rectangle)typeof(MyTabControl).GetField("imagerect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tabs);
                Assert.False(box.IsEmpty);
                MethodInfo down = typeof(MyTabControl).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(MouseEventArgs) }, null);
                // The private OnMouseDown(object, MouseEventArgs) handler is invoked directly with
                // a left click at the box centre. With page 1 selected this closes it and leaves
                // the mode-0 page.
                down.Invoke(tabs, new object[] { tabs, new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0) });
                Assert.Equal(1, tabs.TabCount);
                Assert.Single(tabs.Pages);
                Assert.Equal(0, tabs.Pages[0].labelmodeIndex);

                // the clicked tab's close box closes that tab alone, not the selected one, and a
                // stock-out page alone, not the others of its template
                Action<int> close = i =>
                {
                    Rectangle tab = tabs.GetTabRect(i);
                    // Each click lands 11 pixels left of tab i's right edge and 10 pixels down,
                    // where that tab's close box is expected.
                    down.Invoke(tabs, new object[] { tabs, new MouseEventArgs(MouseButtons.Left, 1, tab.Right - 11, 10, 0) });
                    Application.DoEvents();
                };
                Pub.labelmodeIndex = 4;
                form.NewPage();
                // Page 1 is given page 0's LabelGUID and the "Stockout" template type, so it looks
                // like a stock-out page of page 0's template.
                tabs.Pages[1].Label.LabelGUID = tabs.Pages[0].Label.LabelGUID;
                tabs.Pages[1].Label.LabelTempletType = "Stockout";
                tabs.SelectedIndex = 0;
                close(1);
                Assert.Single(tabs.Pages);
                Assert.Equal(0, tabs.Pages[0].labelmodeIndex);

                // closing the selected first page with another one behind it shows that one
                Pub.labelmodeIndex = 4;
                form.NewPage();
                tabs.SelectedIndex = 0;
                close(0);
                // After the selected first page closes, the former second page is at index 0, its
                // mode 4 is copied into Pub.labelmodeIndex and its label is visible.
                Assert.Equal(4, tabs.Pages[0].labelmodeIndex);
                Assert.Equal(4, Pub.labelmodeIndex);
                Assert.True(tabs.Pages[0].Label.Visible);

                // with no page left a click where a close box was does nothing
                close(0);
                // box still holds the close-box rectangle read before the first close.
                down.Invoke(tabs, new object[] { tabs, new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0) });
                Assert.Empty(tabs.Pages);
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                form.Close();
                form.Dispose();
            }
        }

        [Fact]
        public void ZoomInAndOutScalesLabelItemsAndRulers()
        {
            frmMain form;
            // Catalogue element 2001 is placed at (10, 20). The first View item doubles position,
            // size, label size and ruler coefficient, and the second restores every value exactly.
            // For example, X goes 10, 20, 10.
            EditorItem item = AddToNewForm(out form, 2001, 10, 20);
            try
            {
                MyTabPage page = form.CurrentPage;
                int width = item.Width;
                int labelWidth = page.Label.Width;
                int labelHeight = page.Label.Height;
                ToolStripMenuItem view = (ToolStripMenuItem)form.MainMenuStrip.Items[1];

                view.DropDownItems[0].PerformClick();
                Assert.Equal(new[] { 20, 40, 2 * width, 2 * labelWidth, 2 * labelHeight }, new[] { item.X, item.Y, item.Width, page.Label.Width, page.Label.Height });
                Assert.All(page.Pagetab.Controls[0].Controls.OfType<RuleAndGrid>(), r => Assert.Equal(2f, r.Coefficient));

                view.DropDownItems[1].PerformClick();
                Assert.Equal(new[] { 10, 20, width, labelWidth, labelHeight }, new[] { item.X, item.Y, item.Width, page.Label.Width, page.Label.Height });
            }
            finally
            {
                form.Dispose();
            }
        }

        // Printer mode 0 draws text with the LED dot fonts, clipped to the item.
        [Fact]
        public void TextInPrinterModeIsDrawnInsideItsRect()
        {
            frmMain form;
            EditorItem item = AddToNewForm(out form, 2001, 40, 40);
            try
            {
                Assert.Equal(0, Pub.labelmodeIndex);
                // In mode 0, with the item at (40, 40), some ink must fall strictly inside the
                // item and none outside it or its outline.
                int[] dark = CountDark(PaintLabel(form.CurrentPage.Label), item.Rect);
                Assert.True(dark[0] > 0, "no text drawn inside the item");
                Assert.Equal(0, dark[1]);

                // Font8 stretches whole glyphs: 8x24 ones as Font2 draws them, 24x24 ones as Font6.
                BackgroundColor bg = (BackgroundColor)item.Background;
                ForegroundColor fg = (ForegroundColor)item.Foreground;
                // The Bitmap(Image, Size) constructor scales Font2's "9g" image to 64x24 with
                // GDI+. The comparison is pixel for pixel, so Font8 has to produce exactly that
                // result.
                Assert.True(SamePixels(new Bitmap(item.DrawFont(FontOption.Font2, "9g", bg, fg), new Size(64, 24)), item.DrawFont(FontOption.Font8, "9g", bg, fg)));
                Assert.True(SamePixels(item.DrawFont(FontOption.Font6, "中", bg, fg), item.DrawFont(FontOption.Font8, "中", bg, fg)));
            }
            finally
            {
                form.Dispose();
            }
        }

        // ESL mode 4 draws text through Skia, clipped to the item.
        [Fact]
        public void TextInEslModeIsDrawnInsideItsRect()
        {
            // The mode is set before the form is built, so its first page is made in mode 4.
            Pub.labelmodeIndex = 4;
            frmMain form;
            EditorItem item = AddToNewForm(out form, 2001, 40, 40);
            try
            {
                Assert.Equal(4, Pub.labelmodeIndex);
                int[] dark = CountDark(PaintLabel(form.CurrentPage.Label), item.Rect);
                Assert.True(dark[0] > 0, "no text drawn inside the item");
                Assert.Equal(0, dark[1]);

                // Several lines: the widest sets the width, and the last is cut no more than a
                // single line is (an empty line after it shows how much was cut).
                Func<string, int> ink = caption =>
                {
                    item.Caption = caption;
                    item.Fonttype = item.Fonttype;
                    return CountDark(PaintLabel(form.CurrentPage.Label), item.Rect)[0];
                };
                // Adding a narrow line under a wide one must add ink inside the item, so the
                // second line is drawn within the item and not cut off entirely.
                Assert.True(ink("WWWWWWWW\r\ng") > ink("WWWWWWWW"));
                Assert.Equal(ink("g\r\n") - ink("g"), ink("g\r\ng\r\ng\r\n") - ink("g\r\ng\r\ng"));
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                form.Dispose();
            }
        }

        // The QR element is painted as a QR code of its caption.
        [Fact]
        public void QrItemIsPaintedAsItsCaption()
        {
            frmMain form;
            // Element 1003 is the QR element. The reader decodes the whole painted label, so the
            // white label around the item is the margin around the symbol.
            EditorItem item = AddToNewForm(out form, 1003, 40, 40);
            try
            {
                Assert.Equal("www.Quanotra.com", item.Caption);
                ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
                ZXing.Result result = reader.Decode(PaintLabel(form.CurrentPage.Label));
                Assert.NotNull(result);
                Assert.Equal("www.Quanotra.com", result.Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        // A table of 2 rows and 3 columns has its inner lines on the cell borders.
        [Fact]
        public void TableDrawsInnerLinesAtCellBorders()
        {
            frmMain form;
            // With 2 rows and 3 columns, integer division gives the cell size. For a 150x60 rect,
            // cw is 50 and rh is 30, so the inner vertical lines are probed at r.X + 50 and r.X +
            // 100, and the horizontal line at r.Y + 30.
            EditorItem item = AddToNewForm(out form, 7045, 20, 20);
            try
            {
                Assert.Equal(LabelDataOption.ldoTable, item.Labeloption);
                item.Rows = 2;
                item.Cols = 3;
                Rectangle r = item.Rect;
                int cw = r.Width / 3;
                int rh = r.Height / 2;
                Bitmap bmp = PaintLabel(form.CurrentPage.Label);

                Assert.True(IsDark(bmp.GetPixel(r.X + cw, r.Y + rh / 2)));
                Assert.True(IsDark(bmp.GetPixel(r.X + 2 * cw, r.Y + rh + rh / 2)));
                Assert.True(IsDark(bmp.GetPixel(r.X + cw / 2, r.Y + rh)));
                for (int row = 0; row < 2; row++)
                {
                    for (int col = 0; col < 3; col++)
                    {
                        // The centre of each of the six cells must be light, so lines or fills
                        // cover no cell's middle.
                        Assert.False(IsDark(bmp.GetPixel(r.X + cw * col + cw / 2, r.Y + rh * row + rh / 2)));
                    }
                }
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
