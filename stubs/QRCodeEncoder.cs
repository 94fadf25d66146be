// Stand-in for the ThoughtWorks QRCode library (ThoughtWorks.QRCode.Codec.QRCodeEncoder), which no
// package registry serves: it keeps the one call EditorItem.DrawQRCode makes,
// Encode(content, mode, scale, version, errorCorrection), and hands the QR encoding itself on to
// ZXing.Net (ZXing.QrCode.Internal.Encoder). The result is a 24-bpp bitmap with scale x scale pixels
// a module, black modules on white, and no quiet zone around the symbol.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ZXing;
using ZXing.QrCode.Internal;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        /// <summary>
        /// How the content is encoded. BYTE encodes the text as UTF-8 bytes; for the other two
        /// ZXing picks the most compact mode the content allows.
        /// </summary>
        public enum ENCODE_MODE
        {
            ALPHA_NUMERIC,
            NUMERIC,
            BYTE
        }

        /// <summary>
        /// QR error-correction level.
        /// </summary>
        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        private const int minVersion = 1;
        private const int maxVersion = 40;

        /// <summary>
        /// Encodes content as a QR code bitmap.
        /// </summary>
        /// <param name="content">the text (null is taken as empty)</param>
        /// <param name="mode">the encoding mode</param>
        /// <param name="scale">pixels a module, each way (below 1 is taken as 1)</param>
        /// <param name="version">the smallest QR version wanted (1..40; others mean automatic); a larger
        /// version is chosen automatically when the content does not fit in it</param>
        /// <param name="errorCorrection">the error-correction level</param>
        /// <returns>a 24-bpp bitmap, black modules on white, no quiet zone</returns>
        public Bitmap Encode(string content, ENCODE_MODE mode, int scale, int version, ERROR_CORRECTION errorCorrection)
        {
            if (content == null)
            {
                content = "";
            }
            if (scale < 1)
            {
                scale = 1;
            }

            ErrorCorrectionLevel level = ToLevel(errorCorrection);
            ByteMatrix matrix = null;
            if (version >= minVersion && version <= maxVersion)
            {
                try
                {
                    matrix = ZXing.QrCode.Internal.Encoder.encode(content, level, MakeHints(mode, version)).Matrix;
                }
                catch (WriterException)
                {
                    // The content does not fit in the requested version: let ZXing choose.
                    matrix = null;
                }
            }
            if (matrix == null)
            {
                matrix = ZXing.QrCode.Internal.Encoder.encode(content, level, MakeHints(mode, 0)).Matrix;
            }
            return Paint(matrix, scale);
        }

        private static ErrorCorrectionLevel ToLevel(ERROR_CORRECTION errorCorrection)
        {
            switch (errorCorrection)
            {
                case ERROR_CORRECTION.M:
                    return ErrorCorrectionLevel.M;
                case ERROR_CORRECTION.Q:
                    return ErrorCorrectionLevel.Q;
                case ERROR_CORRECTION.H:
                    return ErrorCorrectionLevel.H;
                default:
                    return ErrorCorrectionLevel.L;
            }
        }

        /// <summary>
        /// The ZXing hints: UTF-8 for BYTE mode, and the exact version when version is not 0.
        /// </summary>
        private static IDictionary<EncodeHintType, object> MakeHints(ENCODE_MODE mode, int version)
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            if (mode == ENCODE_MODE.BYTE)
            {
                hints[EncodeHintType.CHARACTER_SET] = "UTF-8";
            }
            if (version != 0)
            {
                hints[EncodeHintType.QR_VERSION] = version;
            }
            return hints;
        }

        /// <summary>
        /// Paints each dark module as a scale x scale black block on a white 24-bpp bitmap.
        /// </summary>
        private static Bitmap Paint(ByteMatrix matrix, int scale)
        {
            int modulesWide = matrix.Width;
            int modulesHigh = matrix.Height;
            int width = modulesWide * scale;
            int height = modulesHigh * scale;
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            try
            {
                int stride = Math.Abs(data.Stride);
                byte[] row = new byte[stride];
                for (int my = 0; my < modulesHigh; my++)
                {
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i] = 0xFF;
                    }
                    for (int mx = 0; mx < modulesWide; mx++)
                    {
                        if (matrix[mx, my] == 1)
                        {
                            int start = mx * scale * 3;
                            int end = start + scale * 3;
                            for (int i = start; i < end; i++)
                            {
                                row[i] = 0;
                            }
                        }
                    }
                    for (int sy = 0; sy < scale; sy++)
                    {
                        int y = my * scale + sy;
                        IntPtr line = data.Stride > 0
                            ? new IntPtr(data.Scan0.ToInt64() + (long)y * stride)
                            : new IntPtr(data.Scan0.ToInt64() - (long)y * stride);
                        Marshal.Copy(row, 0, line, stride);
                    }
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return bmp;
        }
    }
}
