/*
 * Saves labels as .tbz packages in several label modes, then opens the zip to check which entries
 * it holds and what they contain. NewForm sets the static Pub.labelmodeIndex before it builds
 * frmMain. Add places a catalogue element by id at a point. ReadTbz loads every file entry into a
 * dictionary keyed by entry name. Mode 0 is checked for its entries, its preview files and the
 * byte layout of 0.lf, mode 2 for its 0.cr data, mode 4 for a text template that loads back into
 * items, and a logo item for its own 1-bit map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using LS2.Class;
using LS2.frm;
using Xunit;

namespace LS2.Tests
{
    public class PackageTests
    {
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ls2-package-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string WriteImage(string dir)
        {
            string image = dir + "/logo.bmp";
            using (Bitmap bmp = new Bitmap(24, 16))
            {
                bmp.Save(image, ImageFormat.Bmp);
            }
            return image;
        }

        /// <summary>
        /// The mode is set before frmMain is constructed. Every test sets it back to 0 in finally,
        /// because the field is static and shared with later tests.
        /// </summary>
        private static frmMain NewForm(int labelmode)
        {
            Pub.labelmodeIndex = labelmode;
            return new frmMain();
        }

        private static EditorItem Add(frmMain form, int id, int x, int y)
        {
            EditorItem item = form.AddElement(form.CurrentPage, new Element().IndexOf(id));
            item.SetPoint(x, y);
            return item;
        }

        /// <summary>
        /// Directory entries are skipped and each file's bytes are copied out in full. A name that
        /// appears twice keeps the bytes of the last entry.
        /// </summary>
        private static Dictionary<string, byte[]> ReadTbz(string filename)
        {
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
            using (ZipFile zip = new ZipFile(filename))
            {
                foreach (ZipEntry entry in zip)
                {
                    if (!entry.IsFile)
                        continue;
                    using (Stream s = zip.GetInputStream(entry))
                    using (MemoryStream m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        entries[entry.Name] = m.ToArray();
                    }
                }
            }
            return entries;
        }

        [Fact]
        public void ScaleTbzHoldsFormatMapsAndPreview()
        {
            string dir = NewFolder();
            // The preview files under the application's LabelPreview folder are deleted first, so
            // finding them after the save proves that this save wrote them.
            string preview = Application.StartupPath + "/LabelPreview/1";
            File.Delete(preview + ".lf");
            File.Delete(preview + ".tbl");
            try
            {
                using (frmMain form = NewForm(0))
                {
                    EditorItem date = Add(form, 4001, 30, 40);
                    EditorItem hidden = Add(form, 4002, 30, 100);
                    // With Print set to 0, this item must not reach 0.lf. The length check below
                    // allows room for the date item's record only.
                    hidden.Print = 0;

                    form.SaveFile(form.CurrentPage, dir + "/label.tbz");

                    Dictionary<string, byte[]> tbz = ReadTbz(dir + "/label.tbz");
                    // Each listed entry must be in the package. 0.cr must be absent in this mode;
                    // it appears only in the colour-mode test below.
                    foreach (string name in new[] { "0.tbl", "0.lf", "0.lfesl", "0.lf51", "0.lm", "0.lm51" })
                    {
                        Assert.True(tbz.ContainsKey(name), name);
                    }
                    Assert.False(tbz.ContainsKey("0.cr"));
                    Assert.True(File.Exists(preview + ".lf"));
                    Assert.True(File.Exists(preview + ".tbl"));
                    Assert.Equal(tbz["0.lm"], File.ReadAllBytes(preview + ".lm"));

                    byte[] lf = tbz["0.lf"];
                    // The expected record comes from calling execute on the same item into a
                    // 21-byte buffer. The test therefore checks where the record sits in 0.lf, not
                    // how its fields are encoded.
                    byte[] record = new byte[21];
                    date.execute(ref record);
                    // 0.lf starts with a 5-byte header: 400 and 240 as big-endian 16-bit values
                    // (0x01 0x90, 0x00 0xF0), then 1. One 21-byte record follows, for 26 bytes in
                    // total.
                    Assert.Equal(new byte[] { 400 >> 8, 400 & 0xFF, 240 >> 8, 240 & 0xFF, 1 }, new ArraySegment<byte>(lf, 0, 5));
                    Assert.Equal(5 + 21, lf.Length);
                    Assert.Equal(record, new ArraySegment<byte>(lf, 5, 21));
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ColourModeTbzHoldsColourData()
        {
            string dir = NewFolder();
            try
            {
                using (frmMain form = NewForm(2))
                {
                    form.SaveFile(form.CurrentPage, dir + "/label.tbz");

                    Dictionary<string, byte[]> tbz = ReadTbz(dir + "/label.tbz");
                    // In mode 2 the package gains 0.cr of exactly 320 * 240 * 2 = 153600 bytes,
                    // and 0.lf is still written.
                    Assert.Equal(320 * 240 * 2, tbz["0.cr"].Length);
                    Assert.True(tbz.ContainsKey("0.lf"));
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EslTbzHoldsTemplateThatLoadsBack()
        {
            string dir = NewFolder();
            // The package is unpacked into the application's Decompress folder. finally deletes
            // that folder and creates it again empty.
            string decompress = Application.StartupPath + "/Decompress";
            try
            {
                using (frmMain form = NewForm(4))
                {
                    EditorItem text = Add(form, 7001, 20, 30);
                    EditorItem image = Add(form, 8001, 100, 60);
                    image.Imagefile = WriteImage(dir);

                    form.SaveFile(form.CurrentPage, dir + "/label.tbz");

                    new FastZip().ExtractZip(dir + "/label.tbz", decompress, null);
                    // Normal.tbs holds a LABEL header line and then one line per item, so two
                    // items give three lines.
                    string[] lines = File.ReadAllLines(decompress + "/Normal.tbs");
                    Assert.StartsWith("LABEL,", lines[0]);
                    Assert.Equal(3, lines.Length);
                    EditorItem[] loaded = new EditorItem[2];
                    for (int i = 0; i < 2; i++)
                    {
                        loaded[i] = new EditorItem();
                        // Each item line after the header is read back with unexecute and compared
                        // with the item that was saved.
                        loaded[i].unexecute(lines[i + 1], true);
                    }
                    Assert.Equal(7001, loaded[0].Id);
                    Assert.Equal(text.Rect, loaded[0].Rect);
                    Assert.Equal(text.Caption, loaded[0].Caption);
                    Assert.Equal(8001, loaded[1].Id);
                    Assert.Equal(image.Rect, loaded[1].Rect);
                    // The image line points to a res/ path in the package, and loading that line
                    // back gives an image of the original 24 x 16 size.
                    Assert.Contains(",image:res/", lines[2]);
                    Assert.Equal(new Size(24, 16), loaded[1].Imagemap.Size);
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                Directory.Delete(dir, true);
                Directory.Delete(decompress, true);
                Directory.CreateDirectory(decompress);
            }
        }

        [Fact]
        public void LogoItemGivesItsLogoMap()
        {
            string dir = NewFolder();
            try
            {
                using (frmMain form = NewForm(0))
                {
                    EditorItem logo = Add(form, 8101, 10, 10);
                    logo.Imagefile = WriteImage(dir);
                    // Setting an image file on element 8101 is expected to leave its Property at
                    // 1.
                    Assert.Equal(1, logo.Property);

                    form.SaveFile(form.CurrentPage, dir + "/label.tbz");

                    Dictionary<string, byte[]> tbz = ReadTbz(dir + "/label.tbz");
                    // The logo gets its own entry, named after 0.lf with a logo01.lm suffix. It
                    // holds a 1-bit bitmap the same size as the source image.
                    Assert.True(tbz.ContainsKey("0.lf.logo01.lm"));
                    using (Bitmap map = new Bitmap(new MemoryStream(tbz["0.lf.logo01.lm"])))
                    {
                        Assert.Equal(new Size(24, 16), map.Size);
                        Assert.Equal(PixelFormat.Format1bppIndexed, map.PixelFormat);
                    }
                }
            }
            finally
            {
                Pub.labelmodeIndex = 0;
                Directory.Delete(dir, true);
            }
        }
    }
}
