/*
 * Round-trips labels through frmMain's file handling and checks that what comes back matches what
 * was built. BuildLabel places five catalogue elements on the form's current page and gives the
 * last one a small bitmap. The .tbl and .gz tests save that page with SaveFile, reopen it with
 * OpenFile and compare the items through AssertSameItems. The .scr test writes an import file by
 * hand and checks the page size, tab text, background and items it yields, while the last test
 * feeds one short record straight to EditorItem.unexecute. Each test resets the static
 * Pub.labelmodeIndex and deletes its temporary folder in finally.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using LS2.Class;
using LS2.frm;
using Xunit;

namespace LS2.Tests
{
    public class LabelFileTests
    {
        /// <summary>
        /// Makes a new folder under the temp path with a GUID in its name, so tests do not share
        /// files; each test deletes it, with its contents, in finally.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ls2-labelfile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A text, a price, a date, a QR code and an image, each at its own place.
        /// </summary>
        private static MyTabPage BuildLabel(frmMain form, string dir)
        {
            MyTabPage page = form.CurrentPage;
            Element catalogue = new Element();
            int[] ids = { 7001, 3001, 4001, 1003, 8001 };
            for (int i = 0; i < ids.Length; i++)
            {
                // catalogue.IndexOf turns an element id into the catalogue entry that AddElement
                // places on the page. The lines below reach items by position 0 and 4 in
                // LabelItems, which assumes the items are kept in the order they were added.
                EditorItem item = form.AddElement(page, catalogue.IndexOf(ids[i]));
                // Each item is 7 to the right of and 30 below the one before, so the fifth item (i
                // = 4) sits at (38, 125) and no two items share a place.
                item.SetPoint(10 + i * 7, 5 + i * 30);
            }
            // A changed font size on the first item means the round trip has to carry a value that
            // is not the default.
            page.Label.LabelItems[0].FontSize = 20;
            string image = dir + "/logo.bmp";
            using (Bitmap bmp = new Bitmap(24, 16))
            {
                // The bitmap is written to disk because the image item takes a file path.
                // AssertSameItems checks its 24 x 16 size on the reopened item.
                bmp.Save(image, ImageFormat.Bmp);
            }
            page.Label.LabelItems[4].Imagefile = image;
            return page;
        }

        /// <summary>
        /// Items are compared position by position, so a reload that reorders them fails even if
        /// the same items are present. Only item 4 has its image checked, against the fixed 24 x 16
        /// from BuildLabel.
        /// </summary>
        private static void AssertSameItems(EditorItems expected, EditorItems actual)
        {
            Assert.Equal(expected.Count, actual.Count);
            for (int i = 0; i < expected.Count; i++)
            {
                Assert.Equal(expected[i].Id, actual[i].Id);
                Assert.Equal(expected[i].Rect, actual[i].Rect);
                Assert.Equal(expected[i].Caption, actual[i].Caption);
                Assert.Equal(expected[i].FontSize, actual[i].FontSize);
                Assert.Equal(expected[i].BarcodeType, actual[i].BarcodeType);
            }
            Assert.Equal(new Size(24, 16), actual[4].Imagemap.Size);
        }

        [Fact]
        public void TblSavedAndOpenedGivesTheSameItems()
        {
            string dir = NewFolder();
            try
            {
                using (frmMain form = new frmMain())
                {
                    MyTabPage page = BuildLabel(form, dir);
                    // Zooming before the save lets the test check that SaveFile leaves the page at
                    // coefficient 1 afterwards.
                    page.Zoom();

                    form.SaveFile(page, dir + "/label.tbl");
                    Assert.Equal(1f, page.Coefficient);
                    MyTabPage opened = form.OpenFile(dir + "/label.tbl");

                    // OpenFile is expected to build a new page rather than return the page that
                    // was saved.
                    Assert.NotSame(page, opened);
                    Assert.Equal(page.Width, opened.Width);
                    Assert.Equal(page.Height, opened.Height);
                    AssertSameItems(page.Label.LabelItems, opened.Label.LabelItems);
                }
            }
            finally
            {
                // Pub.labelmodeIndex is static and outlives the form, so it is set back to 0 for
                // the tests that follow.
                Pub.labelmodeIndex = 0;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GzSavedAndOpenedGivesTheSameItems()
        {
            string dir = NewFolder();
            try
            {
                using (frmMain form = new frmMain())
                {
                    MyTabPage page = BuildLabel(form, dir);
                    // This is the same round trip through a .gz file, with Reduce used instead of
                    // Zoom.
                    page.Reduce();

                    form.SaveFile(page, dir + "/label.gz");
                    Assert.Equal(1f, page.Coefficient);
                    Assert.True(File.Exists(dir + "/label.gz"));
                    // Checking that no plain "label" file exists confirms that the save leaves
                    // only the .gz file in the folder.
                    Assert.False(File.Exists(dir + "/label"));
                    MyTabPage opened = form.OpenFile(dir + "/label.gz");

                    AssertSameItems(page.Label.LabelItems, opened.Label.LabelItems);
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ScrImportGivesLabelSizeAndItems()
        {
            string dir = NewFolder();
            try
            {
                StringBuilder scr = new StringBuilder();
                // The header sets the page to width 320 and height 200, as the assertions below
                // expect.
                scr.AppendLine("SCR,320,200,7");
                // A record line gives x, y, width, height, then Type, Property and Print. This one
                // becomes Rect (10, 20, 100, 30) with 2, 1, 1.
                scr.AppendLine("10,20,100,30,2,1,1");
                scr.AppendLine("0");
                scr.AppendLine("50,60,80,40,3,2,0");
                // Pads the text past 1100 characters with '#' lines. The item count of 2 below
                // shows that these lines add no items.
                while (scr.Length <= 1100)
                {
                    scr.AppendLine("# padding");
                }
                File.WriteAllText(dir + "/label.scr", scr.ToString());

                using (frmMain form = new frmMain())
                {
                    MyTabPage page = form.OpenFile(dir + "/label.scr");

                    Assert.Equal(320, page.Width);
                    Assert.Equal(200, page.Height);
                    Assert.Equal(1, page.LabelIndex);
                    Assert.StartsWith("2" + Pub.arrCap[1], page.Pagetab.Text);
                    // The import is expected to produce a background image file that exists on
                    // disk.
                    Assert.True(File.Exists(page.Label.BackGroundFile));
                    EditorItems items = page.Label.LabelItems;
                    Assert.Equal(2, items.Count);
                    Assert.Equal(new[] { 1, 3 }, new[] { items[0].Id, items[1].Id });
                    Assert.Equal(new Rectangle(10, 20, 100, 30), items[0].Rect);
                    Assert.Equal(new Rectangle(50, 60, 80, 40), items[1].Rect);
                    Assert.Equal(new[] { 2, 1, 1 }, new[] { items[0].Type, items[0].Property, items[0].Print });
                    Assert.Equal(new[] { 3, 2, 0 }, new[] { items[1].Type, items[1].Property, items[1].Print });
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ShortRecordKeepsTheFieldsReadBeforeItEnds()
        {
            // 30 fields: reading stops at field 30 (line size), after the font in fields 27-29.
            string record = "2,0,0,0,15,25,12,4,0,0,0,0,0,0,Day,60,40,4001,0,1,0,0,0,2,0,,1,1,20,DejaVu Sans";
            EditorItem item = new EditorItem();
            // The record ends before any field that sets Shape, so the last assertion checks that
            // this preset value is kept. The x and y come from the fifth and sixth fields, the
            // width and height from the two fields after "Day", and the id from the field after
            // those.
            item.Shape = 1;

            item.unexecute(record, false);

            Assert.Equal(new Rectangle(15, 25, 60, 40), item.Rect);
            Assert.Equal(4001, item.Id);
            Assert.Equal("Day", item.Caption);
            Assert.Equal(2, item.HorizontalAlign);
            Assert.Equal(1, item.StrikeOut);
            Assert.Equal(2, item.DateFormatChar);
            Assert.Equal(20f, item.FontSize);
            Assert.True(item.Font.Bold);
            Assert.Equal(1, item.Shape);
        }
    }
}
