/*
 * Holds a label's editable elements as a list and also acts as the property-grid object for
 * label-wide settings. Most setters store the value in a private field, copy it onto every element
 * in the list, and raise OnRefresh through PrintRefresh so the listener can redraw. The nested
 * PropertyConverter chooses which settings the grid shows, based on Pub.labelType and
 * Pub.labelmodeIndex. The nested converter classes supply the choices offered for each setting.
 * AddItem creates elements with id-based defaults, and the lookup methods find elements by type,
 * id, point or rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LS2.Class
{
    /// <summary>
    /// The property grid asks the nested PropertyConverter for the property list, so only the
    /// settings it picks are shown. All other public properties stay hidden from the grid, even
    /// without a Browsable attribute.
    /// </summary>
    [TypeConverter(typeof(PropertyConverter))]
    public class EditorItems : List<EditorItem>
    {
        class PropertyConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Builds the shown property list by name on every call, so changes to Pub.labelType or
            /// Pub.labelmodeIndex take effect the next time the grid queries it. For example, with
            /// labelType 1 and labelmodeIndex 3 the list is Regions, FontSize, Bold,
            /// SL3Epbackground, SL3Epforeground, HorizontalAlign, VerticalAlign, Width, Height,
            /// Option, IsGridLine, IsShowLine: twelve entries.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Fetches all of the instance's properties; the entries below are picked from this
                // set by their property names.
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, true);
                List<PropertyDescriptor> listPd = new List<PropertyDescriptor>();
                // Label type 0 shows only the version, the orientation and the rotation settings,
                // plus the three common entries added after the branch.
                if (Pub.labelType == 0)
                {
                    listPd.Add(pdc["LVersion"]);
                    listPd.Add(pdc["PagerOrientation"]);
                    listPd.Add(pdc["Eddy"]);
                }
                else
                {
                    listPd.Add(pdc["Regions"]);
                    listPd.Add(pdc["FontSize"]);
                    listPd.Add(pdc["Bold"]);
                    // At most one colour pair is shown. With modes 0, 1, 9, 10, 11 or any other
                    // value not listed here, the grid shows no colour settings at all.
                    if (Pub.labelmodeIndex == 3)
                    {
                        listPd.Add(pdc["SL3Epbackground"]);
                        listPd.Add(pdc["SL3Epforeground"]);
                    }
                    else if (Pub.labelmodeIndex == 4 || Pub.labelmodeIndex == 5 || Pub.labelmodeIndex == 6)
                    {
                        listPd.Add(pdc["Epbackground"]);
                        listPd.Add(pdc["Epforeground"]);
                    }
                    else if (Pub.labelmodeIndex == 2 || Pub.labelmodeIndex == 7 || Pub.labelmodeIndex == 8 || Pub.labelmodeIndex == 12)
                    {
                        listPd.Add(pdc["Background"]);
                        listPd.Add(pdc["Foreground"]);
                    }
                    listPd.Add(pdc["HorizontalAlign"]);
                    listPd.Add(pdc["VerticalAlign"]);
                    listPd.Add(pdc["Width"]);
                    listPd.Add(pdc["Height"]);
                }
                // These three entries appear in both branches.
                listPd.Add(pdc["Option"]);
                listPd.Add(pdc["IsGridLine"]);
                listPd.Add(pdc["IsShowLine"]);

                return new PropertyDescriptorCollection(listPd.ToArray());
            }
        }


        /// <summary>
        /// Each key is the integer the matching property stores and casts to its enum. Each value
        /// is whatever Pub.systemstringdefine1.IndexOf returns for the given key name. The same
        /// pattern holds for every converter below.
        /// </summary>
        public class PropertyGridComboxItemLVersion : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("lvM3Label"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("lvOLDLabel"));
            }
        }
        /// <summary>
        /// The stored value is one less than the number shown: choosing "3" stores 2 in Regions.
        /// </summary>
        public class PropertyGridComboxItemRegions : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, "1");
                _hash.Add(1, "2");
                _hash.Add(2, "3");
                _hash.Add(3, "4");
            }
        }
        /// <summary>
        /// Supplies the font-size choices as a list of 15 values from 10 to 72, shown through a
        /// UITypeEditor rather than a converter.
        /// </summary>
        public class PropertyGridComboxItemFontSize : MyEditor
        {
            public override void GetConvertList()
            {
                _list.Add(10); _list.Add(12); _list.Add(14); _list.Add(16); _list.Add(18); _list.Add(20);
                _list.Add(22); _list.Add(24); _list.Add(26); _list.Add(28); _list.Add(36); _list.Add(40);
                _list.Add(42); _list.Add(48); _list.Add(72);
            }
        }
        public class PropertyGridComboxItemHorizontalAlign : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("hoLeft"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("hoCenter"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("hoRight"));
            }
        }
        public class PropertyGridComboxItemVerticalAlign : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("hoTop"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("hoCenter"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("hoBottom"));
            }
        }

        /// <summary>
        /// The keys are not contiguous (0, 1, 3, 5). Colour values 2 and 4 are not offered here,
        /// though the setter would accept them if they were set in code.
        /// </summary>
        public class PropertyGridComboxItemEpForeground : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
                _hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
            }
        }
        /// <summary>
        /// Same four colours as the foreground set, plus key 13, which allows a transparent
        /// background.
        /// </summary>
        public class PropertyGridComboxItemEpBackground : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
                _hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
                _hash.Add(13, Pub.systemstringdefine1.IndexOf("Transparent"));
            }
        }
        /// <summary>
        /// The reduced SL3 set offers only keys 0 and 1.
        /// </summary>
        public class PropertyGridComboxItemSL3EpForeground : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
            }
        }
        /// <summary>
        /// Keys 0 and 1 plus 13, so SL3 backgrounds may also be transparent.
        /// </summary>
        public class PropertyGridComboxItemSL3EpBackground : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                _hash.Add(13, Pub.systemstringdefine1.IndexOf("Transparent"));
            }
        }
        /// <summary>
        /// Offers every background key from 0 to 13.
        /// </summary>
        public class PropertyGridComboxItemBackground : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Brown"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
                _hash.Add(4, Pub.systemstringdefine1.IndexOf("Orange"));
                _hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
                _hash.Add(6, Pub.systemstringdefine1.IndexOf("Green"));
                _hash.Add(7, Pub.systemstringdefine1.IndexOf("Blue"));
                _hash.Add(8, Pub.systemstringdefine1.IndexOf("Purple"));
                _hash.Add(9, Pub.systemstringdefine1.IndexOf("Darkgrey"));
                _hash.Add(10, Pub.systemstringdefine1.IndexOf("Cyan"));
                _hash.Add(11, Pub.systemstringdefine1.IndexOf("Pink"));
                _hash.Add(12, Pub.systemstringdefine1.IndexOf("Olivine"));
                _hash.Add(13, Pub.systemstringdefine1.IndexOf("Transparent"));
            }
        }
        /// <summary>
        /// Offers keys 0 to 12; unlike the background set, key 13 is not offered.
        /// </summary>
        public class PropertyGridComboxItemForeground : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Brown"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
                _hash.Add(4, Pub.systemstringdefine1.IndexOf("Orange"));
                _hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
                _hash.Add(6, Pub.systemstringdefine1.IndexOf("Green"));
                _hash.Add(7, Pub.systemstringdefine1.IndexOf("Blue"));
                _hash.Add(8, Pub.systemstringdefine1.IndexOf("Purple"));
                _hash.Add(9, Pub.systemstringdefine1.IndexOf("Darkgrey"));
                _hash.Add(10, Pub.systemstringdefine1.IndexOf("Cyan"));
                _hash.Add(11, Pub.systemstringdefine1.IndexOf("Pink"));
                _hash.Add(12, Pub.systemstringdefine1.IndexOf("Olivine"));
            }
        }

        /// <summary>
        /// Keys 0 to 3 are cast to LabelEddy in the Eddy setter, where each one also picks a page
        /// orientation.
        /// </summary>
        public class PropertyGridComboxItemEddy : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Eddy0"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("Eddy90"));
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Eddy180"));
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Eddy270"));
            }
        }
        /// <summary>
        /// The keys match the PagerOrientationOption values that the Eddy setter assigns, so the
        /// read-only PagerOrientation shows the matching name.
        /// </summary>
        public class PropertyGridComboxItemPagerOrientation : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("Top"));//Top
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("Right"));//Right
                _hash.Add(2, Pub.systemstringdefine1.IndexOf("Bottom"));//Bottom
                _hash.Add(3, Pub.systemstringdefine1.IndexOf("Left"));//Left
            }
        }
        /// <summary>
        /// Keys 0 and 1 are cast to DesignOption by the Option setter.
        /// </summary>
        public class PropertyGridComboxItemOption : ComboboxItemTypeConvert
        {
            public override void GetConvertHash()
            {
                _hash.Add(0, Pub.systemstringdefine1.IndexOf("doNULL"));
                _hash.Add(1, Pub.systemstringdefine1.IndexOf("doDesign"));
            }
        }

        /// <summary>
        /// These are the backing fields of the grid properties below. The properties expose them as
        /// int values and cast them to and from their enums.
        /// </summary>
        private int pty = 0;
        private int elementtype = 0;
        private LabelVersion lversion = LabelVersion.lvM3Label;
        private LabelEddy eddy = LabelEddy.Eddy0;
        private DesignOption option = DesignOption.doDesign;
        private bool suit = true;
        private int regions = 0;
        private float fontsize = 30f;
        private bool isbold = true;
        private HorizontalOption horizontalAlign = HorizontalOption.hoLeft;
        private VerticalOption verticalAlign = VerticalOption.hoCenter;
        private BackgroundColor background = BackgroundColor.bgTransparent;
        private ForegroundColor foreground = ForegroundColor.fgBlack;
        private BackgroundColor epbackground = BackgroundColor.bgWhite;
        private ForegroundColor epforeground = ForegroundColor.fgBlack;
        private PagerOrientationOption pagerorientation = PagerOrientationOption.Top;

        /// <summary>
        /// Only the stored version changes here. It is not pushed to the elements and does not
        /// raise OnRefresh.
        /// </summary>
        [SRDescription("EditorItemsLVersionDesc")]
        [SRDisplayName("EditorItemsLVersion")]
        [TypeConverter(typeof(PropertyGridComboxItemLVersion))]
        public int LVersion
        {
            get { return (int)lversion; }
            set
            {
                lversion = (LabelVersion)value;
            }
        }
        /// <summary>
        /// Hidden from the grid. A value of 1 means true, and any other integer is stored as false.
        /// </summary>
        [Browsable(false)]
        [SRDescription("EditorItemLocked")]
        [SRDisplayName("EditorItemLocked")]
        [TypeConverter(typeof(PropertyGridBoolItem))]
        public int Suit
        {
            get { return suit ? 1 : 0; }
            set { suit = value == 1; }
        }
        [RefreshProperties(RefreshProperties.All)]
        private int labelindex = 0;
        /// <summary>
        /// Stores the value and raises OnRefresh, but changes nothing on the elements.
        /// </summary>
        public int Elementtype
        {
            get { return elementtype; }
            set
            {
                elementtype = value;
                PrintRefresh();
            }
        }
        private int labelmodeindex = 0;
        /// <summary>
        /// Not pushed to the elements; setting it only stores the value and raises OnRefresh.
        /// </summary>
        [Browsable(false)]
        public int Pty
        {
            get { return pty; }
            set
            {
                pty = value;
                PrintRefresh();
            }
        }

        /// <summary>
        /// Setting Regions copies the same value to every element currently in the list. Elements
        /// added later keep their own value until Regions is set again.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemRegions))]
        [SRDisplayName("EditorItemRegions")]
        [SRDescription("RegionsDesc")]
        public int Regions
        {
            get { return regions; }
            set
            {
                regions = value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Regions = regions;
                }
                PrintRefresh();
            }
        }

        /// <summary>
        /// Each setter of this kind affects only the elements present at the time of the call.
        /// </summary>
        [SRDisplayName("EditorItemFontSize")]
        [Editor(typeof(PropertyGridComboxItemFontSize), typeof(System.Drawing.Design.UITypeEditor))]
        [SRDescription("EditorItemFontSizeSize")]
        public float FontSize
        {
            get { return fontsize; }
            set
            {
                fontsize = value;
                for (int i = 0; i < Count; i++)
                {
                    // Every element gets a new regular Arial font at this size. Any family or size
                    // AddItem gave an element, such as HarmonyOS Sans for id 9301, is replaced.
                    this[i].Font = new Font("Arial", value, FontStyle.Regular);
                }
                PrintRefresh();
            }
        }
        [SRDescription("EditorItemBold")]
        [SRDisplayName("EditorItemBold")]
        [TypeConverter(typeof(PropertyGridBoolItem))]
        public int Bold
        {
            get { return isbold ? 1 : 0; }
            set
            {
                // Only a value of 1 counts as bold. The raw integer is still passed on to each
                // element.
                isbold = value == 1;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Bold = value;
                }
                PrintRefresh();
            }
        }

        [TypeConverter(typeof(PropertyGridComboxItemHorizontalAlign))]
        [SRDisplayName("EditorItemHorizontalAlign")]
        [SRDescription("EditorItemHorizontalAlignDesc")]
        public int HorizontalAlign
        {
            get { return (int)horizontalAlign; }
            set
            {
                horizontalAlign = (HorizontalOption)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].HorizontalAlign = value;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Epforeground and SL3Epforeground share the epforeground field, so setting either one
        /// changes what both getters return.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemEpForeground))]
        [SRDescription("ForegroundDesc")]
        [SRDisplayName("EditorItemForegroundColor")]
        public int Epforeground
        {
            get
            {
                return (int)epforeground;
            }
            set
            {
                epforeground = (ForegroundColor)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Epforeground = value;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Epbackground and SL3Epbackground share the epbackground field and the element property
        /// they write to; they differ only in the choices the grid offers.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemEpBackground))]
        [SRDescription("BackgroundDesc")]
        [SRDisplayName("EditorItemBackgroundColor")]
        public int Epbackground
        {
            get { return (int)epbackground; }
            set
            {
                epbackground = (BackgroundColor)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Epbackground = value;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// The grid shows this form only in label mode 3, with the reduced two-colour list.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemSL3EpForeground))]
        [SRDescription("ForegroundDesc")]
        [SRDisplayName("EditorItemForegroundColor")]
        public int SL3Epforeground
        {
            get
            {
                return (int)epforeground;
            }
            set
            {
                epforeground = (ForegroundColor)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Epforeground = value;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Offered in label mode 3; writes the same field and element property as Epbackground.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemSL3EpBackground))]
        [SRDescription("BackgroundDesc")]
        [SRDisplayName("EditorItemBackgroundColor")]
        public int SL3Epbackground
        {
            get { return (int)epbackground; }
            set
            {
                epbackground = (BackgroundColor)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Epbackground = value;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Used in label modes 2, 7, 8 and 12, where the full 14-colour list applies.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemBackground))]
        [SRDescription("BackgroundDesc")]
        [SRDisplayName("EditorItemBackgroundColor")]
        public int Background
        {
            get { return (int)background; }
            set
            {
                background = (BackgroundColor)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Background = value;
                }
                PrintRefresh();
            }
        }
        /// <summary>
        /// Uses its own field, separate from epforeground, so the Ep and the plain foreground
        /// settings do not overwrite each other.
        /// </summary>
        [TypeConverter(typeof(PropertyGridComboxItemForeground))]
        [SRDescription("ForegroundDesc")]
        [SRDisplayName("EditorItemForegroundColor")]
        public int Foreground
        {
            get
            {
                return (int)foreground;
            }
            set
            {
                foreground = (ForegroundColor)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Foreground = value;
                }
                PrintRefresh();
            }
        }

        /// <summary>
        /// Copied to each element's VerticalAlign as the raw integer, the same way HorizontalAlign
        /// is copied.
        /// </summary>
        [SRDisplayName("EditorItemVerticalAlign")]
        [TypeConverter(typeof(PropertyGridComboxItemVerticalAlign))]
        [SRDescription("EditorItemVerticalAlignDesc")]
        public int VerticalAlign
        {
            get { return (int)verticalAlign; }
            set
            {
                verticalAlign = (VerticalOption)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].VerticalAlign = value;
                }
                PrintRefresh();
            }
        }

        /// <summary>
        /// The width field is declared here and height after Height; field order has no effect on
        /// these properties.
        /// </summary>
        private int width = 100;
        /// <summary>
        /// Writes each element's LHeight, not its rectangle height.
        /// </summary>
        [SRDescription("EditorItemHeightDesc")]
        [SRDisplayName("EditorItemHeight")]
        public int Height
        {
            get { return height; }
            set
            {
                height = value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].LHeight = value;
                }
                PrintRefresh();
            }
        }

        private int height = 40;
        /// <summary>
        /// Writes each element's LWidth, mirroring Height.
        /// </summary>
        [SRDescription("EditorItemWidthDesc")]
        [SRDisplayName("EditorItemWidth")]
        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].LWidth = value;
                }
                PrintRefresh();
            }
        }

        /// <summary>
        /// Rotation also sets the page orientation. In label mode 0, 90° is refused when
        /// Pub.labelHeight is above 56. Outside modes 1, 9 and 11, 270° is refused under the same
        /// height rule. A refusal shows a message and returns before eddy changes or OnRefresh is
        /// raised. For example, mode 2 with labelHeight 60 and a choice of Eddy270 leaves eddy as
        /// it was.
        /// </summary>
        [SRDisplayName("EditorItemsEddy")]
        [TypeConverter(typeof(PropertyGridComboxItemEddy))]
        [SRDescription("EditorItemsEddyDesc")]
        public int Eddy
        {
            get { return (int)eddy; }
            set
            {
                LabelEddy e = (LabelEddy)value;
                switch (e)
                {
                    case LabelEddy.Eddy0:
                        pagerorientation = PagerOrientationOption.Top;
                        break;
                    case LabelEddy.Eddy90:
                        // This reads the instance's labelmodeindex, set through LabelmodeIndex,
                        // not Pub.labelmodeIndex. In other modes, 90° is accepted but the
                        // orientation is left as it was.
                        if (labelmodeindex == 0)
                        {
                            if (Pub.labelHeight > 56)
                            {
                                MessageBox.Show(Pub.systemstringdefine1.IndexOf("labelrotate"));
                                return;
                            }
                            pagerorientation = PagerOrientationOption.Right;
                        }
                        break;
                    case LabelEddy.Eddy180:
                        pagerorientation = PagerOrientationOption.Bottom;
                        break;
                    case LabelEddy.Eddy270:
                        // Modes 1, 9 and 11 accept 270° with no height check and leave the
                        // orientation unchanged.
                        if (labelmodeindex == 1 || labelmodeindex == 9 || labelmodeindex == 11 ) { }
                        else
                        {
                            if (Pub.labelHeight > 56)
                            {
                                MessageBox.Show(Pub.systemstringdefine1.IndexOf("labelrotate"));
                                return;
                            }
                            pagerorientation = PagerOrientationOption.Left;
                        }
                        break;
                }
                // A value outside 0 to 3 matches no case, so it is stored without touching the
                // orientation.
                eddy = e;
                PrintRefresh();
            }
        }

        /// <summary>
        /// This property has no setter, so it changes only through the Eddy setter.
        /// </summary>
        [SRDescription("EditorItemPagerOrientationDesc")]
        [TypeConverter(typeof(PropertyGridComboxItemPagerOrientation))]
        [SRDisplayName("EditorItemPagerOrientation")]
        public int PagerOrientation
        {
            get { return (int)pagerorientation; }
        }
        /// <summary>
        /// Pushes the choice to every element's Design property.
        /// </summary>
        [SRDescription("EditorItemsOptionDesc")]
        [SRDisplayName("EditorItemsOption")]
        [TypeConverter(typeof(PropertyGridComboxItemOption))]
        public int Option
        {
            get { return (int)option; }
            set
            {
                option = (DesignOption)value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Design = (DesignOption)value;
                }
                PrintRefresh();
            }
        }

        /// <summary>
        /// The grid-line and section-line flags stay on the list itself: they are not copied to
        /// elements, and only a value of 1 turns them on.
        /// </summary>
        private bool isgridline = false;
        [SRDisplayName("EditorItemsIsGridLine")]
        [SRDescription("EditorItemsIsGridLineDesc")]
        [TypeConverter(typeof(PropertyGridBoolItem))]
        public int IsGridLine
        {
            get { return isgridline ? 1 : 0; }
            set
            {
                isgridline = value == 1;
                PrintRefresh();
            }
        }
        /// <summary>
        /// 行节切割线
        /// </summary>
        private bool isshowline = false;
        [SRDisplayName("EditorItemsIsShowLine")]
        [SRDescription("EditorItemsIsShowLineDesc")]
        [TypeConverter(typeof(PropertyGridBoolItem))]
        public int IsShowLine
        {
            get { return isshowline ? 1 : 0; }
            set
            {
                isshowline = value == 1;
                PrintRefresh();
            }
        }
        /// <summary>
        /// LabelIndex, LabelmodeIndex and Backgroundbmp only store their values. Setting them
        /// raises no OnRefresh.
        /// </summary>
        [SRDescription("EditorItemsLabelIndexDesc")]
        [SRDisplayName("EditorItemsLabelIndex")]
        public int LabelIndex
        {
            get { return labelindex; }
            set { labelindex = value; }
        }
        /// <summary>
        /// The Eddy setter reads this value to decide which rotations are checked against the label
        /// height.
        /// </summary>
        public int LabelmodeIndex
        {
            get { return labelmodeindex; }
            set { labelmodeindex = value; }
        }
        private string backgroundbmp = "";
        public string Backgroundbmp
        {
            get { return backgroundbmp; }
            set { backgroundbmp = value; }
        }
        /// <summary>
        /// Raised through PrintRefresh after most property changes so that a listener can redraw.
        /// </summary>
        public event EventHandler OnRefresh;
        /// <summary>
        /// Replaces the contents of this list with copies of the other list's elements. Each blank
        /// element comes from AddItem with id 0, so no id defaults apply before item.Assign copies
        /// the source element's data onto it. Only the elements are copied: list-level settings
        /// such as FontSize or Regions keep their current values here.
        /// </summary>
        public void Assign(EditorItems items)
        {
            Clear();
            for (int i = 0; i < items.Count; i++)
            {
                EditorItem item = AddItem(0, 0, 0, 0, 0, string.Empty, string.Empty);
                item.Assign(items[i]);
            }
        }

        /// <summary>
        /// Appends the element only if it is not already in the list. The call resolves to
        /// List&lt;T&gt;.IndexOf(EditorItem), not to the id or point lookups declared below.
        /// </summary>
        public void Additem(EditorItem item)
        {
            if (IndexOf(item) == -1)
                Add(item);
        }
        /// <summary>
        /// Creates an element, applies defaults chosen by id, sizes it, appends it and returns it.
        /// Each id check runs independently. For example, id 1003 gets Fonttype 16 and a QR code
        /// barcode type; 9315 gets a 40-point HarmonyOS Sans font and a QR code; 7150 gets
        /// AdvertNumber 10. Note that displayname goes to Caption and name goes to Name.
        /// </summary>
        public EditorItem AddItem(int id, int x, int y, int width, int height, string displayname, string name)
        {
            EditorItem item = new EditorItem();
            item.Id = id;
            item.X = x;
            item.Y = y;
            item.Name = name;
            item.Caption = displayname;
            switch (id)
            {
                case 1003:
                case 9209:
                case 9306:
                case 9307:
                case 9308:
                case 9309:
                case 9310:
                case 9311:
                case 9313:
                case 9314:
                    item.Fonttype = 16;
                    break;
                default:
                    break;
            }
            if (id == 9301 || id == 9315)
            {
                item.Font = new Font("HarmonyOS Sans", 40);
            }

            if (id == 9302 || id == 9303 || id == 9304 || id == 9305 || id == 9322 || id == 9320 || id == 9324)
            {
                item.Font = new Font("HarmonyOS Sans", 30);
            }

            if (id == 3002)
            {
                item.Fonttype = 3;
            }

            if (id == 7004 || id == 7005 || id == 7039 || id == 7043)
            {
                item.Fonttype = 14;
            }
            if (id == 3001)
                item.Fonttype = 14;

            if (id == 7001 || id == 7002 || id == 7003)
            {
                item.Fonttype = 6;
            }

            if (id == 4001 || id == 4002 || id == 4003 || id == 4004 || id == 4005 || id == 4006
                || id == 5001 || id == 5002 || id == 5003 || id == 5004 || id == 5005 || id == 5006)
            {
                item.Fonttype = 0;
            }

            if (id == 2001 || id == 2002 || id == 2003 || id == 2004 || id == 2005)
            {
                item.Fonttype = 14;
            }

            if (id == 7045)
            {
                item.LineSize = 2;
            }

            if (id == 1001 || id == 1002 || id == 1004 || id == 1005)
            {
                item.B_Eddy = (int)EddyOption.eo90;
            }

            if (id == 1003 || id == 9315)
            {
                item.BarcodeType = BarcodeTypeOption.QRCode;
            }
            // Ids 7140 to 7172 map to advert numbers 0 to 32.
            if (id >= 7140 && id <= 7172)
                item.AdvertNumber = item.Id - 7140;
            // The size is set after all the id defaults have been applied.
            item.SetRect(width, height);
            Add(item);
            return item;
        }
        /// <summary>
        /// Creates an element with no id-based defaults and marks it with OldItem = 1.
        /// </summary>
        public EditorItem AddItemscr(int id, int x, int y, int width, int height)
        {
            EditorItem item = new EditorItem();
            item.Id = id;
            item.X = x;
            item.Y = y;
            item.OldItem = 1;
            item.SetRect(width, height);
            Add(item);
            return item;
        }

        /// <summary>
        /// Returns the first element in list order whose Type matches, or null when none does.
        /// </summary>
        public EditorItem IndexOfType(int type)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Type == type)
                {
                    return this[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first element with the given id, or null. Duplicate ids after the first are
        /// never returned.
        /// </summary>
        public EditorItem IndexOf(int id)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Id == id)
                {
                    return this[i];
                }
            }
            return null;
        }




        /// <summary>
        /// Searches from the end, so when elements overlap, the last-added one that contains the
        /// point is returned. Returns null when no element contains the point.
        /// </summary>
        public EditorItem IndexOf(Point p)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i].PtInRect(p))
                {
                    return this[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Marks every element whose Rect touches the rectangle as selected and appends it to e. It
        /// neither clears e nor deselects elements outside the rectangle, so the caller decides
        /// what e holds beforehand.
        /// </summary>
        public void Intersects(EditorItems e, Rectangle rect)
        {
            EditorItem item = null;
            for (int i = 0; i < Count; i++)
            {
                item = this[i];
                if (item.Rect.IntersectsWith(rect))
                {
                    item.Option = SelectOption.soSelected;
                    e.Add(item);
                }
            }
        }
        /// <summary>
        /// Raises OnRefresh with this list as the sender and null event arguments; when there are
        /// no subscribers it does nothing.
        /// </summary>
        private void PrintRefresh()
        {
            if (OnRefresh != null)
                OnRefresh(this, null);
        }
    }
}
