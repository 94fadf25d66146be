/*
 * Turns a property-grid value into a fixed drop-down of display texts. A subclass fills _hash, the
 * offered values are its sorted keys, and text converts back to a key by matching the stored
 * texts.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace LS2.Class
{
    /// <summary>
    /// 属性表下拉框的转换器：_hash 保存 整数值 → 显示文字。
    /// </summary>
    public abstract class ComboboxItemTypeConvert : TypeConverter
    {
        protected Hashtable _hash = new Hashtable();

        /// <summary>
        /// The abstract GetConvertHash runs from the base constructor, before any subclass
        /// constructor body, so the override must not rely on fields that body sets.
        /// </summary>
        public ComboboxItemTypeConvert()
        {
            GetConvertHash();
        }

        public abstract void GetConvertHash();

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ArrayList keys = new ArrayList(_hash.Keys);
            // Sorting needs keys that compare with each other, so mixing key types such as int and
            // string makes Sort throw.
            keys.Sort();
            return new StandardValuesCollection(keys);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (DictionaryEntry entry in _hash)
                {
                    // Scans the display texts in order. With duplicate texts, the first entry in
                    // Hashtable order wins. An unmatched string falls through to the base, which
                    // throws.
                    if (entry.Value.ToString() == (string)value)
                    {
                        return entry.Key;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Lookup uses the boxed value's Equals, so an enum value does not find an int key.
            // Values that are not found fall back to the base conversion.
            if (destinationType == typeof(string) && value != null && _hash.ContainsKey(value))
            {
                return _hash[value];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
