/*
 * Converts values to and from fixed-width byte fields in a caller-owned buffer. ConvertData is the
 * entry point: it switches on direction and DataType and hands off to a private helper for that
 * format. ASC fields hold ASCII bytes, zero-padded. BCD and BCDE fields hold two digits per byte,
 * and BIN holds a big-endian integer scaled by a power of ten. Dates and times are stored as BCD
 * digit pairs. The helpers share no state and write or read count bytes starting at offset, so
 * calls can come in any order.
 */
using System;
using SkiaSharp;
using System.Data;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using System.Resources;
using ThoughtWorks.QRCode.Codec;
using System.Text;

namespace LS2.Class
{
    public class QuanotraEncoding
    {

        /// <summary>
        /// High byte of a 16-bit value: 0x1234 gives 0x12.
        /// </summary>
        public byte Hi(ushort val)

        {
            return (byte)((val & 0xff00) >> 8);
        }
        /// <summary>
        /// Low byte of a 16-bit value: 0x1234 gives 0x34.
        /// </summary>
        public byte Lo(ushort val)
        {
            return (byte)(val & 0xff);
        }

        /// <summary>
        /// The int overloads keep only the low 16 bits: 0x12345 becomes 0x2345, so Hi gives 0x23.
        /// </summary>
        public byte Hi(int val)
        {
            return Hi((ushort)val);

        }
        public byte Lo(int val)
        {
            return Lo((ushort)val);

        }
      
        /// <summary>
        /// Writes value as a big-endian field of count bytes by way of its hex text. 300 with count
        /// 2 is "12c", padded to "012c", which gives 0x01 0x2C. ConvertData has already applied the
        /// decimal scaling.
        /// </summary>
        private bool DataToBufferBin(Int64 value, ref Byte[] Buf, int offset, int count, int iDec)
        {
            String s1 = null;
            String s2 = null;

            s1 = System.Convert.ToString(value, 16).PadLeft(count * 2, '0');
            for (int i = 0; i < count; i++)
            {
                s2 = s1.Substring(i * 2, 2);
                Buf[offset + i] = (Byte)System.Convert.ToInt16(s2, 16);
            }
            return true;
        }

        /// <summary>
        /// Trims value, then writes one byte per character, keeping each char's low 8 bits, and
        /// zero-fills the rest of the field. Characters past count are dropped, and a null value
        /// gives an all-zero field.
        /// </summary>
        private bool DataToBufferAsc(String value, ref Byte[] Buf, int offset, int count)
        {
            String str = (value == null) ? "" : value.Trim();
            char[] cs = str.ToCharArray(0, str.Length);
            for (int i = 0; i < count; i++)
            {
                if (i < str.Length)
                {
                    Buf[offset + i] = (Byte)cs[i];
                }
                else
                {
                    Buf[offset + i] = 0x00;
                }
            }
            return true;
        }

        /// <summary>
        /// Left-pads value with '0' to two digits per byte and reads each pair as hex, so decimal
        /// digits land as BCD nibbles. "123" with count 2 becomes "0123", which gives 0x01 0x23.
        /// </summary>
        private bool DataToBufferBcd(String value, ref Byte[] Buf, int offset, int count)
        {
            value = value.PadLeft(count * 2, '0');
            String s1 = value;
            String s2 = null;
            for (int i = 0; i < count; i++)
            {
                if (i * 2 > value.Length)
                {
                    break;
                }
                s2 = s1.Substring(i * 2, 2);
                Buf[offset + i] = (Byte)System.Convert.ToInt16(s2, 16);
            }
            return true;
        }
        /// <summary>
        /// Like the BCD form, but the leading zeros are first turned into F nibbles before padding.
        /// "0012" with count 3 becomes "FF12", padded to "00FF12", which gives 0x00 0xFF 0x12. Only
        /// the run of zeros before the first other character changes.
        /// </summary>
        private bool DataToBufferBcde(String value, ref Byte[] Buf, int offset, int count)
        {
            char[] charlist = value.ToCharArray();
            for (int i = 0; i < charlist.Length; i++)
            {
                if (charlist[i] == '0')
                {
                    charlist[i] = 'F';
                }
                else
                {
                    break;
                }
            }
            String s1 = new String(charlist);
            s1 = s1.PadLeft(count * 2, '0');

            String s2 = null;
            for (int i = 0; i < count; i++)
            {
                s2 = s1.Substring(i * 2, 2);
                Buf[i + offset] = (Byte)System.Convert.ToInt16(s2, 16);
            }

            return true;
        }
        /// <summary>
        /// Writes the yyMMdd digits two per byte as BCD, so count can be at most 3; a larger count
        /// runs past the six characters and Substring throws.
        /// </summary>
        private bool DataToBufferDate(DateTime value, ref Byte[] Buf, int offset, int count)
        {
            String s1 = null;
            String s2 = value.ToString("yyMMdd");

            for (int i = 0; i < count; i++)
            {
                s1 = s2.Substring(i * 2, 2);
                Buf[offset + i] = (Byte)System.Convert.ToInt16(s1, 16);
            }

            return true;
        }

        /// <summary>
        /// Writes the HHmm digits as BCD, so 09:30 gives 0x09 0x30; count can be at most 2.
        /// </summary>
        private bool DataToBufferTime(DateTime value, ref Byte[] Buf, int offset, int count)
        {
            String s1 = null;
            String s2 = value.ToString("HHmm");

            for (int i = 0; i < count; i++)
            {
                s1 = s2.Substring(i * 2, 2);
                Buf[offset + i] = (Byte)System.Convert.ToInt16(s1, 16);
            }

            return true;
        }
        /// <summary>
        /// count selects the layout: 5 writes yyMMddHHmm and 6 writes the four-digit-year form
        /// yyyyMMddHHmm. With any other nonzero count the text stays empty and Substring throws.
        /// </summary>
        private bool DataToBufferDateTime(DateTime value, ref Byte[] Buf, int offset, int count)
        {
            String s1 = null;
            String s2 = "";
            if (count == 5)
            {
                s2 = value.ToString("yyMMddHHmm");
            }
            if (count == 6)
            {
                s2 = value.ToString("yyyyMMddHHmm");
            }
            for (int i = 0; i < count; i++)
            {
                s1 = s2.Substring(i * 2, 2);
                Buf[offset + i] = (Byte)System.Convert.ToInt16(s1, 16);
            }

            return true;
        }
        /// <summary>
        /// Rebuilds the big-endian integer from count bytes through hex text, so 0x01 0x2C gives
        /// 300. An 8-byte field with its top bit set reads as a negative Int64, and more than 8
        /// bytes overflows.
        /// </summary>
        private bool BufferToDataBin(ref Int64 value, Byte[] Buf, int offset, int count, int iDec)
        {

            String s1 = null;
            for (int i = 0; i < count; i++)
            {
                s1 += System.Convert.ToString(Buf[offset + i], 16).PadLeft(2, '0');
            }
            value = System.Convert.ToInt64(s1, 16);

            return true;
        }
        /// <summary>
        /// Bytes equal to 0xFF stay 0 in the copy. All count bytes are then decoded as ASCII, so
        /// zero padding comes back as NUL characters and is not trimmed. Bytes above 0x7F decode as
        /// '?'.
        /// </summary>
        private bool BufferToDataAsc(ref String value, Byte[] Buf, int offset, int count)
        {
            byte[] bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                if (Buf[offset + i] != 0xff)
                {
                    bytes[i] = Buf[offset + i];
                }
            }
            value = System.Text.Encoding.ASCII.GetString(bytes, 0, count);
            return true;
        }
        /// <summary>
        /// Each byte becomes two lowercase hex digits: 0x01 0x23 gives "0123". Leading zeros are
        /// kept, and count 0 leaves value null.
        /// </summary>
        private bool BufferToDataBcd(ref String value, Byte[] Buf, int offset, int count)
        {

            String s1 = null;
            for (int i = 0; i < count; i++)
            {
                s1 += (System.Convert.ToString(Buf[offset + i], 16).PadLeft(2, '0'));
            }
            value = s1;
            return true;
        }
        /// <summary>
        /// Leading '0' digits become spaces and are trimmed away, and the hex text is lowercase. So
        /// 0x00 0xFF 0x12 gives "ff12".
        /// </summary>
        private bool BufferToDataBcde(ref String value, Byte[] Buf, int offset, int count)
        {
            String s1 = null;
            for (int i = 0; i < count; i++)
            {
                s1 += (System.Convert.ToString(Buf[offset + i], 16).PadLeft(2, '0'));
            }
            char[] charlist = s1.ToCharArray();
            for (int i = 0; i < charlist.Length; i++)
            {
                if (charlist[i] == '0')
                {
                    charlist[i] = ' ';
                }
                else
                {
                    break;
                }
            }
            s1 = new String(charlist);
            value = s1.Trim();

            return true;
        }
        /// <summary>
        /// Reads three bytes whatever count is, parsing each byte's hex text as decimal, which
        /// undoes BCD. 0x24 gives 24, and since years count from 2000 that is year 2024. A byte
        /// holding a hex letter throws FormatException, and an out-of-range month or day throws
        /// from the DateTime constructor.
        /// </summary>
        private bool BufferToDataDate(ref DateTime value, Byte[] Buf, int offset, int count)
        {

            String year = System.Convert.ToString(Buf[offset], 16);
            String month = System.Convert.ToString(Buf[offset + 1], 16);
            String day = System.Convert.ToString(Buf[offset + 2], 16);

            value = new DateTime(System.Convert.ToInt32(year, 10) + 2000, System.Convert.ToInt32(month, 10), System.Convert.ToInt32(day, 10));

            return true;
        }
        /// <summary>
        /// Takes the hour and minute BCD bytes and joins them to today's date from DateTime.Now,
        /// with seconds 0.
        /// </summary>
        private bool BufferToDataTime(ref DateTime value, Byte[] Buf, int offset, int count)
        {

            String hour = System.Convert.ToString(Buf[offset], 16);
            String minute = System.Convert.ToString(Buf[offset + 1], 16);
            value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, System.Convert.ToInt32(
                    hour, 10), System.Convert.ToInt32(minute, 10), 0);

            return true;
        }

        /// <summary>
        /// Reads five BCD bytes yy MM dd HH mm, the count 5 form of DataToBufferDateTime. As in
        /// BufferToDataDate the year is counted from 2000.
        /// </summary>
        private bool BufferToDataDateTime(ref DateTime value, Byte[] Buf, int offset, int count)
        {
            String year = System.Convert.ToString(Buf[offset], 16);
            String month = System.Convert.ToString(Buf[offset + 1], 16);
            String day = System.Convert.ToString(Buf[offset + 2], 16);
            String hour = System.Convert.ToString(Buf[offset + 3], 16);
            String minute = System.Convert.ToString(Buf[offset + 4], 16);
            value = new DateTime(System.Convert.ToInt32(year, 10) + 2000, System.Convert.ToInt32(month, 10), System.Convert.ToInt32(day, 10),
                System.Convert.ToInt32(hour, 10), System.Convert.ToInt32(minute, 10), 0);

            return true;
        }

        /// <summary>
        /// mode picks the direction and dtype the field format. Reading stores a string for ASC,
        /// BCD and BCDE, a double for BIN and a DateTime for the date and time types. Writing casts
        /// value to String or DateTime, so a value of the wrong type throws InvalidCastException.
        /// Every helper returns true or throws, so false comes only from an unlisted mode or dtype.
        /// </summary>
        public bool ConvertData(ConvertType mode, DataType dtype, ref Object value, ref Byte[] buf, int offset, int count, int idec)
        {
            switch (mode)
            {
                case ConvertType.CTBUFFERTODATA:
                    {
                        switch (dtype)
                        {
                            case DataType.dtASC:
                                {
                                    String s1 = null;
                                    if (BufferToDataAsc(ref s1, buf, offset, count))
                                    {
                                        value = s1;
                                        return true;
                                    }
                                    break;
                                }
                            case DataType.dtBCD:
                                {
                                    String s1 = null;
                                    if (BufferToDataBcd(ref s1, buf, offset, count))
                                    {
                                        value = s1;
                                        return true;
                                    }
                                    break;
                                }
                            case DataType.dtBCDE:
                                {
                                    String s1 = null;
                                    if (BufferToDataBcde(ref s1, buf, offset, count))
                                    {
                                        value = s1;
                                        return true;
                                    }
                                    break;
                                }
                            case DataType.dtBIN:
                                {
                                    Int64 s1 = 0;
                                    if (BufferToDataBin(ref s1, buf, offset, count, idec))
                                    {
                                        // The integer is divided by 10 to the power idec, so bytes
                                        // 0x00 0x0F with idec 1 give 1.5 as a double.
                                        value = s1 / Math.Pow(10, idec);
                                        return true;
                                    }
                                    break;
                                }
                            case DataType.dtDATE:
                                {
                                    DateTime dtime = new DateTime(2000, 12, 30);
                                    if (BufferToDataDate(ref dtime, buf, offset, count))
                                    {
                                        value = dtime;
                                        return true;
                                    }
                                    break;
                                }
                            case DataType.dtDATETIME:
                                {
                                    DateTime dtime = new DateTime(2000, 12, 30);
                                    if (BufferToDataDateTime(ref dtime, buf, offset, count))
                                    {
                                        value = dtime;
                                        return true;
                                    }
                                    break;
                                }
                            case DataType.dtTIME:
                                {
                                    DateTime dtime = new DateTime(2000, 12, 30);
                                    if (BufferToDataTime(ref dtime, buf, offset, count))
                                    {
                                        value = dtime;
                                        return true;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                case ConvertType.ctDATATOBUFFER:
                    {
                        switch (dtype)
                        {
                            case DataType.dtASC:
                                {
                                    return DataToBufferAsc((String)value, ref buf, offset, count);
                                }
                            case DataType.dtBCD:
                                {
                                    return DataToBufferBcd((String)value, ref buf, offset, count);
                                }
                            case DataType.dtBCDE:
                                {
                                    return DataToBufferBcde((String)value, ref buf, offset, count);
                                }
                            case DataType.dtBIN:
                                {
                                    // Scales by 10 to the power idec and floors the result before
                                    // writing. 1.5 with idec 1 becomes 15, which count 2 writes as
                                    // 0x00 0x0F.
                                    String svall = Math.Floor(Convert.ToDouble(value) * Math.Pow(10, idec)).ToString();
                                    return DataToBufferBin(Convert.ToInt64(svall, 10), ref buf, offset, count, idec);
                                }
                            case DataType.dtDATE:
                                {
                                    return DataToBufferDate((DateTime)value, ref buf, offset, count);
                                }
                            case DataType.dtDATETIME:
                                {
                                    return DataToBufferDateTime((DateTime)value, ref buf, offset, count);
                                }
                            case DataType.dtTIME:
                                {
                                    return DataToBufferTime((DateTime)value, ref buf, offset, count);
                                }
                        }
                        break;
                    }
            }
            return false;
        }
    }
}
