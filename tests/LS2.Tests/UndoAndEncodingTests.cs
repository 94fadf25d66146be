/*
 * Unit tests for UndoManager, QuanotraEncoding field conversion, the Element catalogue and
 * ElementItem's 24-bit to 1-bit image conversion. The undo test pushes one-item snapshots that
 * differ only in X, then follows Prior, Next and the Onundo event. The encoding test writes four
 * fields side by side into one buffer and reads them back. The Element tests cover what the
 * catalogue lists, saving and loading its layout, and language captions. The assembly attribute
 * turns off parallel runs for the whole test assembly, so tests that change static Pub fields
 * never run at the same time.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using LS2.Class;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LS2.Tests
{
    public class UndoAndEncodingTests
    {
        /// <summary>
        /// Builds an EditorItems with one item whose X is the given value, so snapshots can be told
        /// apart by X.
        /// </summary>
        private static EditorItems Snapshot(int x)
        {
            EditorItems items = new EditorItems();
            items.AddItem(7001, x, 0, 10, 10, "t", "t");
            return items;
        }

        [Fact]
        public void UndoManagerStepsBackAndForward()
        {
            UndoManager undo = new UndoManager();
            undo.Back(Snapshot(1));
            undo.Back(Snapshot(2));
            undo.Back(Snapshot(3));
            // After three Back calls, Prior returns the snapshot before the newest one (X = 2),
            // and Next steps forward to X = 3 again.
            Assert.Equal(3, undo.Count);
            Assert.Equal(2, undo.Prior()[0].X);
            Assert.Equal(3, undo.Next()[0].X);

            // a new edit after an undo drops what could be redone
            undo.Prior();
            undo.Back(Snapshot(4));
            Assert.Null(undo.Next());

            // the event tells what is offered after each step
            UndoOption offered = UndoOption.uoNULL;
            undo.Onundo += (sender, option) => offered = option;
            // After Back(4) the history is 1, 2, 4. The first Prior lands on 2, where undo and
            // redo are both open. The second lands on 1, the oldest, where only redo is left. Next
            // goes back to 2, where both are offered again.
            undo.Prior();
            Assert.Equal(UndoOption.uoUndoRedo, offered);
            undo.Prior();
            Assert.Equal(UndoOption.uoRedo, offered);
            undo.Next();
            Assert.Equal(UndoOption.uoUndoRedo, offered);

            // With only one snapshot there is nothing to step back to, so Prior returns null both
            // before and after Next. Next1 on an empty manager also returns null.
            UndoManager single = new UndoManager();
            Assert.Null(single.Next1());
            single.Back(Snapshot(1));
            Assert.Null(single.Prior());
            Assert.Equal(1, single.Next()[0].X);
            Assert.Null(single.Prior());
        }

        [Fact]
        public void ConvertDataWritesFieldsAndReadsThemBack()
        {
            QuanotraEncoding enc = new QuanotraEncoding();
            // The 13-byte buffer holds four fields side by side, each call giving offset, length
            // and decimals: BCD at 0 (2 bytes), BIN at 2 (3 bytes, 2 decimals), ASC at 5 (5 bytes)
            // and DATE at 10 (3 bytes).
            byte[] buf = new byte[13];
            object bcd = "1234";
            object bin = 12.345;
            object asc = "LS2";
            object date = new DateTime(2024, 3, 15);
            Assert.True(enc.ConvertData(ConvertType.ctDATATOBUFFER, DataType.dtBCD, ref bcd, ref buf, 0, 2, 0));
            Assert.True(enc.ConvertData(ConvertType.ctDATATOBUFFER, DataType.dtBIN, ref bin, ref buf, 2, 3, 2));
            Assert.True(enc.ConvertData(ConvertType.ctDATATOBUFFER, DataType.dtASC, ref asc, ref buf, 5, 5, 0));
            // "LS2" fills 3 of its 5 ASC bytes and the other 2 stay zero. The date is written as
            // BCD year within the century, month and day: 0x24 0x03 0x15.
            Assert.True(enc.ConvertData(ConvertType.ctDATATOBUFFER, DataType.dtDATE, ref date, ref buf, 10, 3, 0));
            // BCD 1234 is 0x12 0x34; BIN 12.345 with 2 decimals is floored to 1234 = 0x00 0x04 0xD2.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x00, 0x04, 0xD2, (byte)'L', (byte)'S', (byte)'2', 0, 0, 0x24, 0x03, 0x15 }, buf);

            object value = null;
            enc.ConvertData(ConvertType.CTBUFFERTODATA, DataType.dtBCD, ref value, ref buf, 0, 2, 0);
            Assert.Equal("1234", value);
            enc.ConvertData(ConvertType.CTBUFFERTODATA, DataType.dtBIN, ref value, ref buf, 2, 3, 2);
            // Reading BIN back divides 1234 by 100, so the result is 12.34, not the 12.345 that
            // was written.
            Assert.Equal(12.34, value);
            enc.ConvertData(ConvertType.CTBUFFERTODATA, DataType.dtASC, ref value, ref buf, 5, 5, 0);
            // The zero padding comes back as part of the string and is not trimmed.
            Assert.Equal("LS2\0\0", value);
            enc.ConvertData(ConvertType.CTBUFFERTODATA, DataType.dtDATE, ref value, ref buf, 10, 3, 0);
            Assert.Equal(new DateTime(2024, 3, 15), value);

            // The 5-byte DATETIME at offset 0 overwrites the earlier fields. With seconds at 0,
            // the value read back equals the value written.
            object stamp = new DateTime(2024, 3, 15, 14, 5, 0);
            Assert.True(enc.ConvertData(ConvertType.ctDATATOBUFFER, DataType.dtDATETIME, ref stamp, ref buf, 0, 5, 0));
            enc.ConvertData(ConvertType.CTBUFFERTODATA, DataType.dtDATETIME, ref value, ref buf, 0, 5, 0);
            Assert.Equal(stamp, value);
        }

        // The shipped label.ini turns every switch on; the language (US) hides member price.
        [Fact]
        public void ElementListsWhatLabelIniAndLanguageTurnOn()
        {
            Element element = new Element();
            Assert.NotNull(element.IndexOfName("eltBarcode"));
            Assert.NotNull(element.IndexOfName("eltWeight"));
            Assert.NotNull(element.IndexOfName("eltPrice"));
            Assert.NotNull(element.IndexOfName("eltDate"));
            // IndexOf finds an entry by numeric id and returns null for an id that is not listed,
            // as 3009 shows below.
            Assert.NotNull(element.IndexOf(4001));
            Assert.Equal(LanguageType.US, (LanguageType)Pub.CurrentlyLanguageId);
            Assert.Null(element.IndexOf(3009));
        }

        [Fact]
        public void ElementLayoutSurvivesSaveAndLoad()
        {
            string file = Path.Combine(Path.GetTempPath(), "ls2-elements-" + Guid.NewGuid().ToString("N") + ".txt");
            Element saved = new Element();
            // Row, Index, X and Y are changed, written with SaveToFile and read into a second
            // Element by LoadFormFile. The file is deleted before the checks because the data has
            // already been loaded.
            ElementItems weight = saved.IndexOfName("eltWeight");
            weight.Row = 7;
            weight.Index = 3;
            weight.X = 11;
            weight.Y = 22;
            saved.SaveToFile(file);

            Element loaded = new Element();
            loaded.LoadFormFile(file);
            File.Delete(file);
            ElementItems items = loaded.IndexOfName("eltWeight");
            Assert.Equal(new[] { 7, 3, 11, 22 }, new[] { items.Row, items.Index, items.X, items.Y });
        }

        [Fact]
        public void ElementLoadLanguageTakesGroupCaptions()
        {
            Element element = new Element();
            // A new Element has its built-in group caption. LoadLanguage replaces it with the
            // caption for the current language, here "ESL".
            Assert.Equal("电子价签", element.IndexOfName("eltESL").Caption);
            element.LoadLanguage();
            Assert.Equal("ESL", element.IndexOfName("eltESL").Caption);
        }

        // A pixel is dark when R+G+B < 512; bit 7 is the leftmost pixel of a byte.
        [Fact]
        public void Convert24bppTo1bppSetsTheBitsOfDarkPixels()
        {
            Bitmap src = new Bitmap(10, 3, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(src))
            {
                g.Clear(Color.White);
            }
            src.SetPixel(0, 0, Color.Black);
            src.SetPixel(9, 0, Color.Black);
            // 170 + 170 + 171 = 511, which is below 512, so pixel (3, 1) is dark. The next pixel
            // sums to 512 and stays light.
            src.SetPixel(3, 1, Color.FromArgb(170, 170, 171));
            src.SetPixel(4, 1, Color.FromArgb(171, 171, 170));
            // 0 + 0 + 255 = 255, so this pixel is dark. Pixel 8 is bit 7 of the second byte, so
            // row 2 reads 0x00 0x80.
            src.SetPixel(8, 2, Color.FromArgb(0, 0, 255));

            ElementItem element = new ElementItem(1, 8, 0, "", "", 0, 10, 3, true, LabelDataOption.ldoNULL, true, null);
            Bitmap map = element.Convert24bppTo1bpp(src);

            Assert.Equal(PixelFormat.Format1bppIndexed, map.PixelFormat);
            BitmapData data = map.LockBits(new Rectangle(0, 0, 10, 3), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            // Ten pixels need two bytes per row at 1 bit per pixel, so only the first 2 bytes of
            // each row are compared.
            byte[] rows = new byte[6];
            for (int y = 0; y < 3; y++)
            {
                // Bitmap rows are padded, so Stride can be larger than 2 bytes. Each row is
                // therefore found through Stride, not by packing rows together.
                Marshal.Copy(data.Scan0 + y * data.Stride, rows, y * 2, 2);
            }
            map.UnlockBits(data);
            // In row 0, pixel 0 gives 0x80 in the first byte and pixel 9 gives 0x40 in the second.
            // In row 1, pixel 3 gives 0x10.
            Assert.Equal(new byte[] { 0x80, 0x40, 0x10, 0x00, 0x00, 0x80 }, rows);

            // an image file set in printer label mode 0 is loaded as 1 bit per pixel
            string file = Path.Combine(Path.GetTempPath(), "ls2-image-" + Guid.NewGuid().ToString("N") + ".bmp");
            src.Save(file, ImageFormat.Bmp);
            element.Imagefile = file;
            // The file is deleted before Imagemap is read, so the test expects the map to be
            // loaded when Imagefile is set.
            File.Delete(file);
            Assert.Equal(PixelFormat.Format1bppIndexed, element.Imagemap.PixelFormat);
        }
    }
}
