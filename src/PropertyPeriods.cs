/*
 * Builds the set of property names the grid shows for an element type. PropertyPeriodBars.IndexOf
 * joins the common names, one base group and any type-specific extras into a new PropertyPeriods,
 * whose IndexOf reports whether a name is in the set.
 */
using System;
using System.Collections.Generic;

namespace LS2.Class
{
    /// <summary>
    /// 某一类元素在属性表中可以显示的属性名。
    /// </summary>
    public class PropertyPeriods
    {
        private List<string> names = new List<string>();

        public PropertyPeriods(params string[] propertyNames)
        {
            // A call with no names gives an empty set, so every lookup returns false.
            names.AddRange(propertyNames);
        }

        public bool IndexOf(string propertyName)
        {
            // Exact, case-sensitive ordinal match, so a name must be spelled exactly as listed.
            return names.Contains(propertyName);
        }
    }

    /// <summary>
    /// 各元素类型对应的可显示属性表。
    /// </summary>
    public class PropertyPeriodBars
    {
        static readonly string[] common = { "X", "Y", "Width", "Height", "LHeight", "LWidth", "Labelx", "Labely", "LabelName", "Locked" };
        static readonly string[] text = { "Caption", "Font", "Fonttype", "FontSize", "Bold", "Background", "Foreground", "Epbackground", "Epforeground",
            "SL3Epbackground", "SL3Epforeground", "Regions", "Fontthickness", "HorizontalAlign", "VerticalAlign", "ShapeEddy", "Frame", "LineSize",
            "StrikeOut", "Shape", "Fill" };

        public PropertyPeriods IndexOf(ElementLabelType type)
        {
            // A new list is made on each call, so results share nothing and the static arrays are
            // never changed.
            List<string> names = new List<string>(common);
            switch (type)
            {
                case ElementLabelType.eltBarcode:
                    names.AddRange(new string[] { "Caption", "BarcodeType", "BarcodeSize", "BarcodeHeight", "Eddy", "Twodimensioncode", "Xgtwodimensioncodever", "Xgtwodimensioncodesize" });
                    break;
                case ElementLabelType.eltImage:
                    names.AddRange(new string[] { "ImageNo", "Stretch" });
                    break;
                case ElementLabelType.eltTable:
                    names.AddRange(new string[] { "Rows", "Cols", "LineSize" });
                    break;
                // Every other type gets the text group, which the second switch may then extend.
                default:
                    names.AddRange(text);
                    break;
            }
            // Only types that took the text group appear here, so extras are never added to
            // barcode, image or table lists. For example, eltPrice ends with 10 + 21 + 4 = 35
            // names.
            switch (type)
            {
                case ElementLabelType.eltPrice:
                    names.AddRange(new string[] { "PriceStyle", "ThousandSplit", "PrintUnit", "TextFormat" });
                    break;
                case ElementLabelType.eltWeight:
                    names.Add("PrintUnit");
                    break;
                case ElementLabelType.eltDate:
                    names.AddRange(new string[] { "DateFormat", "DateFormatChar", "Monthformat" });
                    break;
                case ElementLabelType.eltTime:
                    names.AddRange(new string[] { "TimeFormat", "HoursClock" });
                    break;
                case ElementLabelType.eltText:
                    names.AddRange(new string[] { "Autoline", "AdvertNumber", "ExtendNumber", "TextNo" });
                    break;
                case ElementLabelType.eltTextCode:
                    names.AddRange(new string[] { "TextSplitType", "TextSplitChar", "PrefixionZero" });
                    break;
            }
            return new PropertyPeriods(names.ToArray());
        }
    }
}
