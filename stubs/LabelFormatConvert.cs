// Stand-in for the vendor's native .scr label converter (LabelFormatConvert), which can't be had:
// it keeps the static calls MyTabControl.LoadToFileSCR makes and reads a plain-text stand-in .scr
// format instead of the vendor's binary one.
//
// The stand-in .scr format (text, one record a line, numbers as decimal integers):
//   SCR,width,height,kind          the header: label width and height in dots, and the label kind
//                                  (the caller maps kind 6..13 onto its label sizes 0..7)
//   x,y,w,h,kind,mask,black_print  one line per label item index, in index order (index 0 first)
//   0                              no item at this index
// Lines starting with '#' are comments or padding (the caller refuses files of 1024 bytes or less,
// so sample files are padded with them) and are skipped, as are empty lines, wherever they stand.
// The first line that is not skipped must start with "SCR", or PrepareLabel returns false; so it does
// when the file can't be read or the header's three numbers don't parse. An item line that does not
// hold seven integers counts as "no item" at its index.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace LS2.Class
{
    public static class LabelFormatConvert
    {
        private static int labelWidth;
        private static int labelHeight;
        private static int labelKind;
        private static List<int[]> items = new List<int[]>();
        private static int[] current;

        /// <summary>
        /// Reads a stand-in .scr file. Returns false when it can't be read or is no .scr file.
        /// </summary>
        public static bool PrepareLabel(string filename)
        {
            labelWidth = 0;
            labelHeight = 0;
            labelKind = 0;
            items = new List<int[]>();
            current = null;

            string[] lines;
            try
            {
                lines = File.ReadAllLines(filename);
            }
            catch (Exception)
            {
                return false;
            }

            bool headerRead = false;
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                if (!headerRead)
                {
                    if (!line.StartsWith("SCR", StringComparison.Ordinal))
                    {
                        return false;
                    }
                    string[] parts = line.Split(',');
                    if (parts.Length < 4
                        || !TryInt(parts[1], out labelWidth)
                        || !TryInt(parts[2], out labelHeight)
                        || !TryInt(parts[3], out labelKind))
                    {
                        labelWidth = 0;
                        labelHeight = 0;
                        labelKind = 0;
                        return false;
                    }
                    headerRead = true;
                    continue;
                }
                items.Add(ParseItem(line));
            }
            return headerRead;
        }

        /// <summary>
        /// Label width in dots.
        /// </summary>
        public static int LabelWidth()
        {
            return labelWidth;
        }

        /// <summary>
        /// Label height in dots.
        /// </summary>
        public static int LabelHeight()
        {
            return labelHeight;
        }

        /// <summary>
        /// Writes a white 24-bit BMP of the label size into a new temporary file and puts its path
        /// into sb (replacing what sb held).
        /// </summary>
        public static void LabelBmpfile(StringBuilder sb)
        {
            int width = Math.Max(1, labelWidth);
            int height = Math.Max(1, labelHeight);
            string path = Path.Combine(Path.GetTempPath(), "scr_" + Guid.NewGuid().ToString("N") + ".bmp");

            int rowSize = (width * 3 + 3) / 4 * 4;
            int imageSize = rowSize * height;
            int offset = 14 + 40;
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (BinaryWriter bw = new BinaryWriter(fs))
            {
                // BITMAPFILEHEADER
                bw.Write((byte)'B');
                bw.Write((byte)'M');
                bw.Write(offset + imageSize);
                bw.Write((short)0);
                bw.Write((short)0);
                bw.Write(offset);
                // BITMAPINFOHEADER
                bw.Write(40);
                bw.Write(width);
                bw.Write(height);
                bw.Write((short)1);
                bw.Write((short)24);
                bw.Write(0);
                bw.Write(imageSize);
                bw.Write(2835);
                bw.Write(2835);
                bw.Write(0);
                bw.Write(0);
                // pixels: every row white, padding bytes zero
                byte[] row = new byte[rowSize];
                for (int i = 0; i < width * 3; i++)
                {
                    row[i] = 0xFF;
                }
                for (int y = 0; y < height; y++)
                {
                    bw.Write(row);
                }
            }

            if (sb != null)
            {
                sb.Clear();
                sb.Append(path);
            }
        }

        /// <summary>
        /// Number of label item indexes (item lines, "0" lines included).
        /// </summary>
        public static int LabelCount()
        {
            return items.Count;
        }

        /// <summary>
        /// Makes index i the current item. Returns 0 when there is no item at i, else 1.
        /// </summary>
        public static int LabelIndexOf(int i)
        {
            if (i < 0 || i >= items.Count || items[i] == null)
            {
                current = null;
                return 0;
            }
            current = items[i];
            return 1;
        }

        /// <summary>
        /// X of the current item.
        /// </summary>
        public static int LabelX()
        {
            return Field(0);
        }

        /// <summary>
        /// Y of the current item.
        /// </summary>
        public static int LabelY()
        {
            return Field(1);
        }

        /// <summary>
        /// Width of the current item.
        /// </summary>
        public static int LabelW()
        {
            return Field(2);
        }

        /// <summary>
        /// Height of the current item.
        /// </summary>
        public static int LabelH()
        {
            return Field(3);
        }

        /// <summary>
        /// Kind of the current item.
        /// </summary>
        public static int LabelKind()
        {
            return Field(4);
        }

        /// <summary>
        /// Mask of the current item.
        /// </summary>
        public static int LabelMask()
        {
            return Field(5);
        }

        /// <summary>
        /// Black-print flag of the current item.
        /// </summary>
        public static int LabelBlack_Print()
        {
            return Field(6);
        }

        /// <summary>
        /// Kind of the label (from the header).
        /// </summary>
        public static int KindOfLabel()
        {
            return labelKind;
        }

        private static int Field(int index)
        {
            return current == null ? 0 : current[index];
        }

        /// <summary>
        /// Parses an item line; null for "0" or a line that does not hold seven integers.
        /// </summary>
        private static int[] ParseItem(string line)
        {
            string[] parts = line.Split(',');
            if (parts.Length != 7)
            {
                return null;
            }
            int[] values = new int[7];
            for (int i = 0; i < 7; i++)
            {
                if (!TryInt(parts[i], out values[i]))
                {
                    return null;
                }
            }
            return values;
        }

        private static bool TryInt(string text, out int value)
        {
            return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
    }
}
