/*
 * Nested converters give EditorItem's property-grid fields fixed drop-down choices. Each
 * ComboboxItemTypeConvert subclass overrides GetConvertHash to fill the inherited _hash: the
 * integer key is the value the field holds, and the entry is the result of
 * Pub.systemstringdefine1.IndexOf for a name, or a literal string for the split character. The
 * font-type converter reads the FontType section of the current language profile instead. It keeps
 * a static position-to-font-number map that ConvertTo, ConvertFrom and GetStandardValues all
 * depend on, so its GetConvertHash must run first. The font-size editor fills _list with fixed
 * point sizes.
 */
using LS2.Class;
using LS2.frm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LS2.Class

{
    public partial class EditorItem: Attribute,IComparable<EditorItem>
    {

        #region 值类型转换

        #region 文本

        #region 广告机编号

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemAdvertNumber : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Keys 0 through 32 give 33 choices, each paired with the lookup of the same-numbered
            /// name, so key 5 pairs with Number5; keys must stay in step with the enum the class
            /// comment refers to.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Number0"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("Number1"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Number2"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Number3"));
                _hash.Add(4, Pub.systemstringdefine1.IndexOf("Number4"));
                _hash.Add(5, Pub.systemstringdefine1.IndexOf("Number5"));
                _hash.Add(6, Pub.systemstringdefine1.IndexOf("Number6"));
                _hash.Add(7, Pub.systemstringdefine1.IndexOf("Number7"));
                _hash.Add(8, Pub.systemstringdefine1.IndexOf("Number8"));
                _hash.Add(9, Pub.systemstringdefine1.IndexOf("Number9"));
                _hash.Add(10, Pub.systemstringdefine1.IndexOf("Number10"));
                _hash.Add(11, Pub.systemstringdefine1.IndexOf("Number11"));
                _hash.Add(12, Pub.systemstringdefine1.IndexOf("Number12"));
                _hash.Add(13, Pub.systemstringdefine1.IndexOf("Number13"));
                _hash.Add(14, Pub.systemstringdefine1.IndexOf("Number14"));
                _hash.Add(15, Pub.systemstringdefine1.IndexOf("Number15"));
                _hash.Add(16, Pub.systemstringdefine1.IndexOf("Number16"));
                _hash.Add(17, Pub.systemstringdefine1.IndexOf("Number17"));
                _hash.Add(18, Pub.systemstringdefine1.IndexOf("Number18"));
                _hash.Add(19, Pub.systemstringdefine1.IndexOf("Number19"));
                _hash.Add(20, Pub.systemstringdefine1.IndexOf("Number20"));
                _hash.Add(21, Pub.systemstringdefine1.IndexOf("Number21"));
                _hash.Add(22, Pub.systemstringdefine1.IndexOf("Number22"));
                _hash.Add(23, Pub.systemstringdefine1.IndexOf("Number23"));
                _hash.Add(24, Pub.systemstringdefine1.IndexOf("Number24"));
                _hash.Add(25, Pub.systemstringdefine1.IndexOf("Number25"));
                _hash.Add(26, Pub.systemstringdefine1.IndexOf("Number26"));
                _hash.Add(27, Pub.systemstringdefine1.IndexOf("Number27"));
                _hash.Add(28, Pub.systemstringdefine1.IndexOf("Number28"));
                _hash.Add(29, Pub.systemstringdefine1.IndexOf("Number29"));
                _hash.Add(30, Pub.systemstringdefine1.IndexOf("Number30"));
                _hash.Add(31, Pub.systemstringdefine1.IndexOf("Number31"));
                _hash.Add(32, Pub.systemstringdefine1.IndexOf("Number32"));
            }
        }
      
        #endregion

        #region 扩展编号

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemExtendNumber : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Only keys 0 to 9 are listed, so this field offers ten choices, using the same
            /// Number0 to Number9 lookups as the first ten entries of the list above.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Number0"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("Number1"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Number2"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Number3"));
                _hash.Add(4, Pub.systemstringdefine1.IndexOf("Number4"));
                _hash.Add(5, Pub.systemstringdefine1.IndexOf("Number5"));
                _hash.Add(6, Pub.systemstringdefine1.IndexOf("Number6"));
                _hash.Add(7, Pub.systemstringdefine1.IndexOf("Number7"));
                _hash.Add(8, Pub.systemstringdefine1.IndexOf("Number8"));
                _hash.Add(9, Pub.systemstringdefine1.IndexOf("Number9"));
            }
        }

        #endregion

        #region 条码高度

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemBarcodeHeight : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Seven height choices, keys 0 to 6, each paired with the barcode_height entry of the
            /// same number.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("barcode_height0"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("barcode_height1"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("barcode_height2"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("barcode_height3"));
                _hash.Add(4, Pub.systemstringdefine1.IndexOf("barcode_height4"));
                _hash.Add(5, Pub.systemstringdefine1.IndexOf("barcode_height5"));
                _hash.Add(6, Pub.systemstringdefine1.IndexOf("barcode_height6"));
            }
        }

        #endregion

        #region 尾数分离符位置

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemTextSplitType : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Five choices, keys 0 to 4; key 0 pairs with the tstoNULL entry and key 4 with
            /// tsto4_6_C.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("tstoNULL"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("tsto4C"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("tsto5C"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("tsto6C"));
                _hash.Add(4, Pub.systemstringdefine1.IndexOf("tsto4_6_C"));
            }
        }
        #endregion

        #region 分隔字符

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemPrefixionZero : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Two choices: key 0 pairs with pzPrint and key 1 with pzNoPrint, so a stored 0
            /// selects the print entry.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("pzPrint"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("pzNoPrint"));
            }
        }
        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemTextSplitChar : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Unlike the other lists, the values here are the separator characters themselves
            /// rather than lookups: key 0 is a space, 1 a hyphen and 2 a slash.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, " ");
                _hash.Add(1, "-");
                _hash.Add(2, "/");
            }
        #endregion

        }
        #endregion

        #region 条码

        #region 条码宽窄

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemBarcodeSize : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Two choices: key 0 is the WidthInt entry and key 1 the NarrowInt entry.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("WidthInt"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("NarrowInt"));
            }
        }
        #endregion

        #region 文本条形码项

        #region 粗体

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemFontPropBold : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Bold is key 0 and normal is key 1, so a stored 0 means bold here, while in the
            /// reverse-display list below a stored 0 means normal.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("fpbBold"));
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("fpbNormal"));
            }
        }
        #endregion

        #region 反显

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemFontPropReverse : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Key 0 is normal and key 1 reversed, the opposite order from the bold list above.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("fprNormal"));
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("fprReverse"));
            }
        }
        #endregion

        #region 固定高度

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemFixHeight : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Key 0 is the fixed-height entry and key 1 the unfixed one, so a stored 0 selects
            /// fixed height.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("fhFixHeight"));
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("fhUnFixHeight"));
            }
        }
        #endregion

        #region 自动换行

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemAutoline : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Yes is key 0 and No is key 1, so a stored 0 selects the Yes entry.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("Yes"));
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("No"));
            }
        }
        #endregion

        #region 字体粗细

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemFontthickness:ComboboxItemTypeConvert
        {
            /// <summary>
            /// Two thickness choices: fontthickness1 at key 0 and fontthickness2 at key 1.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("fontthickness1"));
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("fontthickness2"));
            }
        }
        #endregion

        #region 线宽

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemLineSize:ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                // Keys start at 1, not 0, so the stored value equals the line width: 1, 2 or 3. A
                // stored 0 has no matching entry here.
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("line1"));
                _hash.Add(2,Pub.systemstringdefine1.IndexOf("line2"));
                _hash.Add(3,Pub.systemstringdefine1.IndexOf("line3"));
            }
        }
        #endregion

        #endregion

        #region 倒置
        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemElementEddy : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Four rotation choices in quarter turns: key n pairs with Eddy0, Eddy90, Eddy180 and
            /// Eddy270 in order, so key 2 pairs with Eddy180.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Eddy0"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("Eddy90"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Eddy180"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Eddy270"));
            }
        }
        #endregion

        #region 条码倒置
        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemEddy : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Same four keys and lookups as the element rotation converter above; change both
            /// together if their stored values must keep the same meaning.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Eddy0"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("Eddy90"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Eddy180"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Eddy270"));
            }
        }
        #endregion


        #region 二维码

        #region 纠错等级

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemQRCodeSize : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Five choices, keys 0 to 4, each paired with the QRCodeSize entry of the same number.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("QRCodeSize0"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("QRCodeSize1"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("QRCodeSize2"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("QRCodeSize3"));
                _hash.Add(4, Pub.systemstringdefine1.IndexOf("QRCodeSize4"));
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// 字体变成索引值
        /// </summary>   
        public class PropertyGridComboxItemFonttype : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Static, so every instance shares it; each GetConvertHash call rebuilds it from the
            /// language profile. It maps a list position, 0 to count-1, to the font number taken
            /// from that position's ini key.
            /// </summary>
            public static Dictionary<int, int> fontDct = new Dictionary<int, int>();

            public override void GetConvertHash()
            {
                // 避免带样式的字符串  从其他位置强制取得数字索引

                inifiles mProfiles = new inifiles(Pub.CurrentlyLanguage);
                // Each ident in the FontType section is both a font number and the key of its
                // display text; the loop below parses it with Convert.ToInt32, so a non-numeric
                // ident throws FormatException.
                string[] keys = mProfiles.GetIdents("FontType");


                // Needed because Dictionary.Add throws on a key that already exists, so a second
                // call without clearing would fail at position 0.
                fontDct.Clear();
                int count = keys.Length;
                // Positions are assigned in ident order, so with idents "3", "7", "22" fontDct
                // becomes {0:3, 1:7, 2:22}.
                for (int i = 0; i < count; i++)
                {
                    // 将字符串索引转为标准录入索引 (由于语言包带有索引字符 转换后必须保证有序连续 )
                    fontDct.Add(i, Convert.ToInt32(keys[i]));
                }

                // Fills _hash with the same positions, so _hash key i and fontDct key i describe
                // the same ini entry; with the example above, _hash key 2 holds the text stored
                // under ident "22".
                for (int i = 0; i < count; i++)
                {
                    //将标准录入索引  转为列表中可见文本
                    _hash.Add(i, mProfiles.IniReadValue("FontType", keys[i], ""));
                }
            }


            /// <summary>
            /// 编辑窗口需要的数值与索引
            /// 与 _hash 对应
            /// 不对应无法赋值到编辑器
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Returns the font numbers, not the positions, since the field holds font numbers;
                // for the example above the list is 3, 7, 22.
                int[] items = new int[fontDct.Count];

                int index = 0;



                // Indexing by position works only because the fill loop made the keys exactly 0 to
                // Count-1; a gap would throw KeyNotFoundException.
                for (index = 0; index < fontDct.Count; index++)
                {
                    items[index] = fontDct[index];

                }
                

                return new StandardValuesCollection(items);
            }

            /// <summary>
            /// 字体转索引
            /// </summary>
            /// <param name="fontnumber"></param>
            /// <returns></returns>
            public int GetFontIndex(int fontnumber)
            {
                // Stays 0 when no entry has this font number, so an unknown number is shown as the
                // first list entry.
                int index = 0;
                // Linear search of values; if two idents parsed to the same number, the first
                // match in enumeration order wins.
                foreach (KeyValuePair<int, int> item in fontDct)
                {
                    if (item.Value == fontnumber)
                    {
                        index = item.Key;
                        break;
                    }

                }
                return index;
            }
            /// <summary>
            /// 将值转换为字符串
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // The value is cast to int, so a boxed value of another type throws
                // InvalidCastException. Example: 22 gives position 2 via GetFontIndex, and the
                // text at _hash key 2 is returned.
                if (destinationType == typeof(string))
                {
                    foreach (DictionaryEntry item in _hash)
                    {
                        //字体系列转索引  赋值时去改
                        //直接给%22   22位列表中的值 就入不了合集
                        //直接给%0  0处列表中无值
                        int index = GetFontIndex((int)value);
                        // _hash keys are boxed ints, so Equals compares them by value with the
                        // boxed position.
                        if (item.Key.Equals(index))
                        {
                            return item.Value.ToString();
                        }
                    }

                    // Reached when _hash has no key equal to the position, for example when no
                    // FontType entries were loaded.
                    return "";
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            /// <summary>
            /// 从字符串中返回该类型
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // Text chosen in the combo box is matched against the display texts, and the font
                // number at the same position is returned, so "text of 22" gives 22.
                if (value is string)
                {
                    foreach (DictionaryEntry item in _hash)
                    {
                        // Compared by string value; the first match found in _hash enumeration
                        // wins when two idents share a display text.
                        if (item.Value.Equals(value.ToString()))
                        {
                            //从comboBox赋值过来
                            return fontDct[(int)item.Key];
                        }
                    }
                }

                // Non-string values and text not in the list fall through to the base converter.
                return base.ConvertFrom(context, culture, value);
            }
        }

        #endregion

        #region 文本内容

        #region 横向对齐

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemHorizontalAlign : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Three choices: left, center and right at keys 0, 1 and 2.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("hoLeft"));
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("hoCenter"));
                _hash.Add(2,Pub.systemstringdefine1.IndexOf("hoRight"));
            }
        }
        #endregion

        #region 垂直对齐

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemVerticalAlign : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Key 1 reuses the hoCenter entry from the horizontal list, between top at 0 and
            /// bottom at 2.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0,Pub.systemstringdefine1.IndexOf("hoTop"));
                _hash.Add(1,Pub.systemstringdefine1.IndexOf("hoCenter"));
                _hash.Add(2,Pub.systemstringdefine1.IndexOf("hoBottom"));
            }
        }
        #endregion

        #endregion

        #region 边框类型

        //同时反序列化改类型的话需要改下面的枚举（反序列化必须使用枚举）
        public class PropertyGridComboxItemFrame : ComboboxItemTypeConvert
        {
            /// <summary>
            /// Two choices: key 0 is the no-frame entry and key 1 the line entry.
            /// </summary>
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("foNULL"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("foLine"));
            }
        }
        #endregion


        #region 字体大小
        /// <summary>
        /// 字体大小
        /// </summary>
        public class PropertyGridComboxItemFontSize : MyEditor
        {
            //新增字号项
            public override void GetConvertList()
            {
                // Fifteen point sizes in ascending order: every even size from 10 to 28, then 36,
                // 40, 42, 48 and 72.
                _list.Add(10);
                _list.Add(12);
                _list.Add(14);
                _list.Add(16);
                _list.Add(18);
                _list.Add(20);
                _list.Add(22);
                _list.Add(24);
                _list.Add(26);
                _list.Add(28);
                _list.Add(36);
                _list.Add(40);
                _list.Add(42);
                _list.Add(48);
                _list.Add(72);
            }

        }
        #endregion
        #endregion


    }
}
