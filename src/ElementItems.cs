/*
 * A list of catalog elements that also records its group's type, caption and position. Add builds
 * each ElementItem, and InitProperty applies print settings to the items present at that moment.
 */
using System;
using System.Collections.Generic;

namespace LS2.Class
{
    /// <summary>
    /// 元素目录中的一组元素，以及这一组在目录中的位置。
    /// </summary>
    public class ElementItems : List<ElementItem>
    {
        public ElementLabelType Type;
        public string Caption;
        public int Row;
        public int Index;
        /// <summary>
        /// Position defaults to 0,0 and the version to lvM3Label until the caller changes them.
        /// </summary>
        public int X = 0;
        public int Y = 0;
        public LabelVersion LVersion = LabelVersion.lvM3Label;

        public ElementItems(ElementLabelType type, string caption, int row, int index)
        {
            Type = type;
            Caption = caption;
            Row = row;
            Index = index;
        }

        public ElementItem Add(int id, int mode, int ptyid, string caption, string display, int value, PropertyPeriods visibles, bool mul, int w, int h, LabelDataOption ldop, bool b)
        {
            // The constructor takes w, h, mul, ldop and b before visibles, which is a different
            // order from this method's parameters.
            ElementItem item = new ElementItem(id, mode, ptyid, caption, display, value, w, h, mul, ldop, b, visibles);
            Add(item);
            return item;
        }

        /// <summary>
        /// 给目前已加入的元素设置打印单位、时间与日期格式。
        /// </summary>
        public void InitProperty(bool printUnit, TimeFormatOption timeFormat, DateFormatOption dateFormat)
        {
            // Items added after this call keep their own defaults.
            foreach (ElementItem item in this)
            {
                item.PrintUnit = printUnit;
                item.TimeFormat = timeFormat;
                item.DateFormat = dateFormat;
            }
        }
    }
}
