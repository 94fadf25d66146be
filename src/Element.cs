/*
 * Builds the catalogue of fields that a label layout can offer, as a list of groups that each hold
 * field entries, and provides lookups and persistence over it. The constructor reads on/off flags
 * from ini\label.ini beside the executable and checks Pub.CurrentlyLanguageId, and once
 * Pub.ProjectName. It then adds groups and their enabled entries in a fixed order that later
 * lookups depend on. IndexOfName, IndexOf and IndexOfItems scan that order and return the first
 * match. SaveToFile and LoadFormFile store and restore each group's Row, Index, X and Y by type
 * name, and LoadLanguage rewrites captions from the current language file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LS2.Class
{
    /// <summary>
    /// Derives from List&lt;ElementItems&gt;, so callers also get the usual list members. Each
    /// element is one group, and a group's position is the order in which the constructor added it.
    /// Every lookup below relies on that order when an ID appears in more than one group.
    /// </summary>
    public class Element : System.Collections.Generic.List<ElementItems>
    {
        
        /// <summary>
        /// Every entry the constructor adds passes ppbar1.IndexOf of some label type as one
        /// argument, so entries given the same type all receive the value from this one instance.
        /// </summary>
        private PropertyPeriodBars ppbar1 = new PropertyPeriodBars();
        
        /// <summary>
        /// Static, so one value is shared by all Element instances; it backs the hide property.
        /// </summary>
        private static bool hidden;
        /// <summary>
        /// Fills the list on creation, so a new Element already holds every group and entry allowed
        /// by the current ini flags and language. Because the flags and language are read here, a
        /// later change to label.ini or to Pub.CurrentlyLanguageId only shows in Element objects
        /// created afterwards.
        /// </summary>
        public Element()
        {
            // Holds the group being filled. It is reassigned at each group add, and every
            // following Add call goes to that group until the next reassignment.
            ElementItems tElementItems;
            // The path is built from Application.StartupPath, so the file is found next to the
            // executable whatever the working directory is. This reader is used for the barcode
            // flags and again, near the end, for the CustomizeMessage flags.
            inifiles inifile = new inifiles(Application.StartupPath + @"\ini\label.ini");
            //1
            tElementItems = this.Add(ElementLabelType.eltBarcode, "Code", 4, 0);
            // The first barcode entry is added unconditionally for every language and ini setting.
            // It has an empty caption and sample and passes false as its last argument, while the
            // flag-gated entries after it pass true.
            tElementItems.Add(1000, 0, 0, "", "", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, false);
            // Each flag goes through Convert.ToInt32, and only an exact 1 adds the entry; 0, 2 or
            // -1 leave it out. A value that is not an integer, such as "yes", makes
            // Convert.ToInt32 throw FormatException, and the whole constructor fails.
            int num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode0", "0"));
            if (num == 1)
            {
                tElementItems.Add(1001, 1, 1, "Barcode(1)", "2010011000900000", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode1", "0"));
            if (num == 1)
            {
                tElementItems.Add(1002, 1, 2, "Barcode(2)", "2010011000900000", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);
            }
            // PCode needs both the TW language and its Barcode2 flag; under any other language the
            // flag is not even read.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW)
            {
                num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode2", "0"));
                if (num == 1)
                {
                    tElementItems.Add(1003, 1, 3, "PCode", "AS11332652", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
                }
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode3", "0"));
            if (num == 1)
            {
                tElementItems.Add(1004, 1, 4, "LFCode", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode4", "0"));
            if (num == 1)
            {
                tElementItems.Add(1005, 1, 5, "Code", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode5", "0"));
            if (num == 1)
            {
                // Barcode0 to Barcode4 map to IDs 1001 to 1005, but Barcode5 adds 1010 and
                // Barcode6 adds 1009. Keys therefore cannot be derived from IDs, and an entry's
                // position in the group follows the order of these blocks, not its ID.
                tElementItems.Add(1010, 1, 10, "SaleMessage", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode6", "0"));
            if (num == 1)
            {
                tElementItems.Add(1009, 1, 9, "Ingredients", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode7", "0"));
            if (num == 1)
            {
                tElementItems.Add(1013, 1, 13, "NOTE3", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode8", "0"));
            if (num == 1)
            {
                tElementItems.Add(1014, 1, 14, "NOTE4", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode9", "0"));
            if (num == 1)
            {
                tElementItems.Add(1015, 1, 15, "Message1", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode10", "0"));
            if (num == 1)
            {
                tElementItems.Add(1016, 1, 16, "Message2", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            // The Advertisement barcode entry is offered for every language except TH; TH gets a
            // separate advertisement group further down instead.
            if (Pub.CurrentlyLanguageId != (int)LanguageType.TH)
            {
                num = Convert.ToInt32(inifile.IniReadValue("Barcode", "Barcode11", "0"));
                if (num == 1)
                {
                    tElementItems.Add(1017, 1, 17, "Advertisement", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
                }
            }
            //2
            tElementItems = this.Add(ElementLabelType.eltWeight, "Weight", 4, 0);
            // Each group opens its own reader on the same label.ini; only the section name, Weight
            // here, differs between them.
            inifiles iniWeight = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniWeight.IniReadValue("Weight", "Weight0", "0"));
            if (num == 1)
            {
                // In the weight group the ID is 2000 plus the third argument, and the second
                // argument is the group number 2; for example, 2004 passes 2 and 4. The text and
                // ESL groups do not keep that pattern, so copy an existing block rather than
                // computing the numbers.
                tElementItems.Add(2001, 2, 1, "Weight/PCS", "999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniWeight.IniReadValue("Weight", "Weight1", "0"));
            if (num == 1)
            {
                tElementItems.Add(2002, 2, 2, "Tare", "999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniWeight.IniReadValue("Weight", "Weight2", "0"));
            if (num == 1)
            {
                tElementItems.Add(2003, 2, 3, "Ice content", "999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniWeight.IniReadValue("Weight", "Weight3", "0"));
            if (num == 1)
            {
                tElementItems.Add(2004, 2, 4, "Ice content Net weight", "9999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniWeight.IniReadValue("Weight", "Weight4", "0"));
            if (num == 1)
            {
                tElementItems.Add(2005, 2, 5, "Gross Weight", "9999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // InitProperty runs after the first five weight entries and before the Weight5 and
            // Weight6 blocks add 2006 and 2007. Those two are not yet in the group when it is
            // called, so moving this line changes which entries exist at that point.
            tElementItems.InitProperty(true, TimeFormatOption.NULL, DateFormatOption.NULL);
            num = Convert.ToInt32(iniWeight.IniReadValue("Weight", "Weight5", "0"));
            if (num == 1)
            {
                tElementItems.Add(2006, 2, 6, "Weight", "99.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniWeight.IniReadValue("Weight", "Weight6", "0"));
            if (num == 1)
            {
                tElementItems.Add(2007, 2, 7, "PCS","10", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            //3
            tElementItems = this.Add(ElementLabelType.eltPrice, "Price",4,0);
            // Price0 to Price6 are read through this reader, but several price entries below are
            // added without reading any flag.
            inifiles iniPrice = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniPrice.IniReadValue("Price", "Price0", "0"));
            if (num == 1)
            {
                tElementItems.Add(3001, 3, 1, "Price", "999999.99/kg", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniPrice.IniReadValue("Price", "Price1", "0"));
            if (num == 1)
            {
                tElementItems.Add(3002, 3, 2, "Total price", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniPrice.IniReadValue("Price", "Price2", "0"));
            if (num == 1)
            {
                tElementItems.Add(3003, 3, 3, "Non-discout price", "999999999.99/kg", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniPrice.IniReadValue("Price", "Price3", "0"));
            if (num == 1)
            {
                tElementItems.Add(3004, 3, 4, "Total non-discout price", "999999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // For every language except TH, the tax entries 3005 to 3007 are always added, with no
            // ini flag. Under TH they are never added.
            if (Pub.CurrentlyLanguageId != (int)LanguageType.TH)
            {
                tElementItems.Add(3005, 3, 5, "Pre Tax Total price", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(3006, 3, 6, "Should Pay Tax", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(3007, 3, 7, "Tax Rate", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Packing price (3008) has neither a flag nor a language condition, so it is present
            // in every configuration.
            tElementItems.Add(3008, 3, 8, "Packing price", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            // The member price entries need TW or CN plus their own flag. For example, under CN
            // Price4 set to 1 adds 3009, while the same flag under US adds nothing.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW || Pub.CurrentlyLanguageId == (int)LanguageType.CN)
            {
                num = Convert.ToInt32(iniPrice.IniReadValue("Price", "Price4", "0"));
                if (num == 1)
                {
                    tElementItems.Add(3009, 3, 9, "Member price", "999999.99/kg", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                num = Convert.ToInt32(iniPrice.IniReadValue("Price", "Price5", "0"));
                if (num == 1)
                {
                    tElementItems.Add(3010, 3, 10, "Member total", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            // Foreign currency total is limited to CN and RUSIA and is gated by Price6.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.CN || Pub.CurrentlyLanguageId == (int)LanguageType.RUSIA)
            {
                num = Convert.ToInt32(iniPrice.IniReadValue("Price", "Price6", "0"));
                if (num == 1)
                {
                    tElementItems.Add(3011, 3, 11, "Total foreign currency", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            // Unlike the weight group's call, this InitProperty call comes after every price entry
            // has been added. It passes true with both format options NULL, the same arguments as
            // the weight call.
            tElementItems.InitProperty(true, TimeFormatOption.NULL, DateFormatOption.NULL);
            //4
            tElementItems = this.Add(ElementLabelType.eltDate, "Date",5,0);
            // Date keys are read in the order 0, 5, 2, 3, 4, 1, and that fixes the entry order.
            // With all six flags set, the group holds 4001, 4006, 4003, 4004, 4005, 4002.
            inifiles iniDate = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniDate.IniReadValue("Date", "Date0", "0"));
            if (num == 1)
            {
                tElementItems.Add(4001, 4, 1, "Produce date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniDate.IniReadValue("Date", "Date5", "0"));
            if (num == 1)
            {
                tElementItems.Add(4006, 4, 6, "Current date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniDate.IniReadValue("Date", "Date2", "0"));
            if (num == 1)
            {
                tElementItems.Add(4003, 4, 3, "Package date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniDate.IniReadValue("Date", "Date3", "0"));
            if (num == 1)
            {
                tElementItems.Add(4004, 4, 4, "Antistaling agent date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniDate.IniReadValue("Date", "Date4", "0"));
            if (num == 1)
            {
                tElementItems.Add(4005, 4, 5, "Term of validity)", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniDate.IniReadValue("Date", "Date1", "0"));
            if (num == 1)
            {
                tElementItems.Add(4002, 4, 2, "Sale date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // The date group is initialised with false and DateFormatOption.YYYYMMDD, where weight
            // and price use true and no format. The call runs after all date entries are added.
            tElementItems.InitProperty(false, TimeFormatOption.NULL, DateFormatOption.YYYYMMDD);
            //5
            tElementItems = this.Add(ElementLabelType.eltTime, "Time",5,0);
            // Time mirrors the date group: its keys are read as 0, 5, 2, 3, 4, 1, which gives
            // 5001, 5006, 5003, 5004, 5005, 5002 when all are enabled.
            inifiles iniTime = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniTime.IniReadValue("Time", "Time0", "0"));
            if (num == 1)
            {
                tElementItems.Add(5001, 5, 1, "Produce time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTime.IniReadValue("Time", "Time5", "0"));
            if (num == 1)
            {
                tElementItems.Add(5006, 5, 6, "Current time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTime.IniReadValue("Time", "Time2", "0"));
            if (num == 1)
            {
                tElementItems.Add(5003, 5, 3, "Package time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTime.IniReadValue("Time", "Time3", "0"));
            if (num == 1)
            {
                tElementItems.Add(5004, 5, 4, "Antistaling agent time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTime.IniReadValue("Time", "Time4", "0"));
            if (num == 1)
            {
                tElementItems.Add(5005, 5, 5, "Quality time", "hh: mm : ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTime.IniReadValue("Time", "Time1", "0"));
            if (num == 1)
            {
                tElementItems.Add(5002, 5, 2, "Sale time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Time entries get false with TimeFormatOption.hhmmss and no date format, the
            // counterpart of the date group's call.
            tElementItems.InitProperty(false, TimeFormatOption.hhmmss, DateFormatOption.NULL);
            //6
            tElementItems = this.Add(ElementLabelType.eltNumber, "Number",5,0);
            // No InitProperty call follows the number group or any group after it in this
            // constructor.
            inifiles iniNumber = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniNumber.IniReadValue("Number", "Number0", "0"));
            if (num == 1)
            {
                tElementItems.Add(6001, 6, 1, "Antistaling agent day", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniNumber.IniReadValue("Number", "Number1", "0"));
            if (num == 1)
            {
                tElementItems.Add(6002, 6, 2, "Quality day", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniNumber.IniReadValue("Number", "Number2", "0"));
            if (num == 1)
            {
                tElementItems.Add(6003, 6, 3, "Label No.", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Online sell status needs TW plus Number3. Department and Divide Group Number below
            // need any language except TH plus their own flags.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW)
            {
                num = Convert.ToInt32(iniNumber.IniReadValue("Number", "Number3", "0"));
                if (num == 1)
                {
                    tElementItems.Add(6004, 6, 4, "Online sell status", "1", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            if (Pub.CurrentlyLanguageId != (int)LanguageType.TH)
            {
                num = Convert.ToInt32(iniNumber.IniReadValue("Number", "Number4", "0"));
                if (num == 1)
                {
                    tElementItems.Add(6005, 6, 5, "Department", "12", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                num = Convert.ToInt32(iniNumber.IniReadValue("Number", "Number5", "0"));
                if (num == 1)
                {
                    tElementItems.Add(6006, 6, 6, "Divide Group Number", "123", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            //7
            tElementItems = this.Add(ElementLabelType.eltText, "Text",6,0);
            // The text group reads the Text section. Several of its IDs do not match their third
            // argument; for example, 7039 passes 42 and 7006 passes 4. Keep both numbers exactly
            // as written when editing.
            inifiles iniText = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text0", "0"));
            if (num == 1)
            {
                tElementItems.Add(7001, 7, 1, "Name(1)", "PLU Name1", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text1", "0"));
            if (num == 1)
            {
                tElementItems.Add(7002, 7, 2, "Name(2)", "PLU Name2", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text2", "0"));
            if (num == 1)
            {
                tElementItems.Add(7003, 7, 3, "Name(3)", "PLU Name3", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text3", "0"));
            if (num == 1)
            {
                tElementItems.Add(7004, 7, 4, "Sale message", "Note1", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text4", "0"));
            if (num == 1)
            {
                tElementItems.Add(7005, 7, 5, "Material message", "Note2", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text5", "0"));
            if (num == 1)
            {
                tElementItems.Add(7039, 7, 42, "Nutrition information", "Note3", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text6", "0"));
            if (num == 1)
            {
                tElementItems.Add(7043, 7, 46, "NOTE4", "Note4", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Under TW, 7006 and 7007 reuse the captions and third arguments of 7004 and 7005. A
            // TW setup with Text3, Text4, Text7 and Text8 all set to 1 therefore holds two Sale
            // message and two Material message entries with different IDs.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW)
            {
                num = Convert.ToInt32(iniText.IniReadValue("Text", "Text7", "0"));
                if (num == 1)
                {
                    tElementItems.Add(7006, 7, 4, "Sale message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                num = Convert.ToInt32(iniText.IniReadValue("Text", "Text8", "0"));
                if (num == 1)
                {
                    tElementItems.Add(7007, 7, 5, "Material message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                // Prepackaged discount (7053) is added for TW without any flag.
                tElementItems.Add(7053, 7, 50, "Prepackaged discount", "9999999", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Advertisement text (7032) requires TW, CN or US plus Text9. TH has its own
            // advertisement group instead, and other languages get no advertisement text entry.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW || Pub.CurrentlyLanguageId == (int)LanguageType.CN || Pub.CurrentlyLanguageId == (int)LanguageType.US)
            {
                num = Convert.ToInt32(iniText.IniReadValue("Text", "Text9", "0"));
                if (num == 1)
                {
                    tElementItems.Add(7032, 7, 39, "Advertisement", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text10", "0"));
            if (num == 1)
            {
                tElementItems.Add(7022, 7, 22, "Head message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text11", "0"));
            if (num == 1)
            {
                tElementItems.Add(7023, 7, 23, "Tail message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW)
            {
                num = Convert.ToInt32(iniText.IniReadValue("Text", "Text12", "0"));
                if (num == 1)
                {
                    tElementItems.Add(7024, 7, 24, "Country of origin", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                // Departmentname (7044) is added for TW without a flag, in the same branch as the
                // Text12 check.
                tElementItems.Add(7044, 7, 47, "Departmentname", "Name", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text13", "0"));
            if (num == 1)
            {
                tElementItems.Add(7041, 7, 44, "Message 1", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text14", "0"));
            if (num == 1)
            {
                tElementItems.Add(7042, 7, 45, "Message 2", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniText.IniReadValue("Text", "Text15", "0"));
            if (num == 1)
            {
                tElementItems.Add(7046, 7, 40, "Clerk", "admin", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // For TH only, a separate advertisement group is inserted between the text group and
            // the other-text group. It holds 33 fixed entries, 7140 to 7172, and none of them is
            // gated by the ini file.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)
            {
                tElementItems = this.Add(ElementLabelType.eltAdvertisement, "Advertisement", 6, 0);
                // Each advertisement entry passes 7 and 39, the same pair as the Advertisement
                // text entry 7032, and looks up ppbar1 with eltText. Only the ID and the caption
                // suffix advance, so adding more entries means continuing both sequences in step.
                tElementItems.Add(7140, 7, 39, "Advertisement", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7141, 7, 39, "Advertisement1", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7142, 7, 39, "Advertisement2", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7143, 7, 39, "Advertisement3", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7144, 7, 39, "Advertisement4", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7145, 7, 39, "Advertisement5", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7146, 7, 39, "Advertisement6", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7147, 7, 39, "Advertisement7", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7148, 7, 39, "Advertisement8", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7149, 7, 39, "Advertisement9", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7150, 7, 39, "Advertisement10", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7151, 7, 39, "Advertisement11", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7152, 7, 39, "Advertisement12", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7153, 7, 39, "Advertisement13", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7154, 7, 39, "Advertisement14", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7155, 7, 39, "Advertisement15", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7156, 7, 39, "Advertisement16", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7157, 7, 39, "Advertisement17", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7158, 7, 39, "Advertisement18", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7159, 7, 39, "Advertisement19", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7160, 7, 39, "Advertisement20", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7161, 7, 39, "Advertisement21", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7162, 7, 39, "Advertisement22", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7163, 7, 39, "Advertisement23", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7164, 7, 39, "Advertisement24", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7165, 7, 39, "Advertisement25", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7166, 7, 39, "Advertisement26", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7167, 7, 39, "Advertisement27", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7168, 7, 39, "Advertisement28", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7169, 7, 39, "Advertisement29", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7170, 7, 39, "Advertisement30", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7171, 7, 39, "Advertisement31", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                tElementItems.Add(7172, 7, 39, "Advertisement32", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // The other-text group is always added and is held in its own variable. Its two
            // entries are the only ones in the new-format groups that use ldoText and ldoTable.
            ElementItems othertextitems = this.Add(ElementLabelType.eltMltOther, "Other text", 6, 0);
            othertextitems.Add(7031, 7, 255, "Text", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltMltOther), true, 50, 30, LabelDataOption.ldoText, true);
            // The Table entry looks up ppbar1 with eltTable although its group type is
            // eltMltOther, and its 320 by 200 default size is far larger than the 50 by 30 most
            // entries use.
            othertextitems.Add(7045, 7, 256, "Table", "", 0, ppbar1.IndexOf(ElementLabelType.eltTable), true, 320, 200, LabelDataOption.ldoTable, true);
            //8
            tElementItems = this.Add(ElementLabelType.eltImage, "Image", 6, 0);
            // The background and preprint images (8001, 8005) pass 241 rather than 8 and use
            // ldoImage, while the logos pass 8 and ldoPicture. The ESL group adds the same two IDs
            // again. Because lookups return the first match and this group always comes first,
            // IndexOf(8001) yields this entry.
            tElementItems.Add(8001, 241, 1, "backImage", "backImage", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoImage, true);
            tElementItems.Add(8005, 241, 2, "PreprintImage", "PreprintImage", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoImage, true);
            // Logos pass a LogoFilenameType value cast to int in the position where every other
            // entry in this constructor passes 0.
            tElementItems.Add(8101, 8, 1, "logo1", "logo1", (int)LogoFilenameType.Logo1, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
            tElementItems.Add(8102, 8, 2, "logo2", "logo2", (int)LogoFilenameType.Logo2, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
            // Logos 3 to 10 exist only under TH; every other language has logo1 and logo2 alone.
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)
            {
                tElementItems.Add(8103, 8, 3, "logo3", "logo3", (int)LogoFilenameType.Logo3, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
                tElementItems.Add(8104, 8, 4, "logo4", "logo4", (int)LogoFilenameType.Logo4, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
                tElementItems.Add(8105, 8, 5, "logo5", "logo5", (int)LogoFilenameType.Logo5, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
                tElementItems.Add(8106, 8, 6, "logo6", "logo6", (int)LogoFilenameType.Logo6, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
                tElementItems.Add(8107, 8, 7, "logo7", "logo7", (int)LogoFilenameType.Logo7, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
                tElementItems.Add(8108, 8, 8, "logo8", "logo8", (int)LogoFilenameType.Logo8, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
                tElementItems.Add(8109, 8, 9, "logo9", "logo9", (int)LogoFilenameType.Logo9, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
                tElementItems.Add(8110, 8, 10, "logo10", "logo10", (int)LogoFilenameType.Logo10, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoPicture, true);
            }
            //9
            if(Pub.CurrentlyLanguageId == (int)LanguageType.CN || Pub.CurrentlyLanguageId == (int)LanguageType.US || Pub.CurrentlyLanguageId == (int)LanguageType.RUSIA)
            {
                // The nutrition group itself, not just its entry, is created only for CN, US and
                // RUSIA, so under other languages IndexOfName for its type returns null. Its
                // single entry is 208 by 304.
                tElementItems = this.Add(ElementLabelType.eltNutrition, "Nutrition", 7, 0);
                inifiles iniNutrition = new inifiles(Application.StartupPath + @"\ini\label.ini");
                num = Convert.ToInt32(iniNutrition.IniReadValue("Nutrition", "Nutrition0", "0"));
                if (num == 1)
                {
                    tElementItems.Add(9001, 10, 1, "Nutritional", "ABC", 0, ppbar1.IndexOf(ElementLabelType.eltNutrition), true, 208, 304, LabelDataOption.ldoNULL, true);
                }
            }
            //10
            tElementItems = this.Add(ElementLabelType.eltTextCode, "TextCode",6,0);
            // TextCode flags follow the usual pattern, but ClerkID (9108) is always added and
            // PCode (9103) needs TW. Under TW with every flag set, the order is 9101, 9102, 9106,
            // 9107, 9108, 9103.
            inifiles iniTextCode = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniTextCode.IniReadValue("TextCode", "TextCode0", "0"));
            if (num == 1)
            {
                tElementItems.Add(9101, 9, 1, "LFCode", "10010000", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTextCode.IniReadValue("TextCode", "TextCode1", "0"));
            if (num == 1)
            {
                tElementItems.Add(9102, 9, 2, "Code", "10010010", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTextCode.IniReadValue("TextCode", "TextCode2", "0"));
            if (num == 1)
            {
                tElementItems.Add(9106, 9, 6, "BarCode1", "100100000100000010", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniTextCode.IniReadValue("TextCode", "TextCode3", "0"));
            if (num == 1)
            {
                tElementItems.Add(9107, 9, 7, "BarCode2", "100100000100000010", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            tElementItems.Add(9108, 9, 8, "ClerkID", "000001", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW)
            {
                num = Convert.ToInt32(iniTextCode.IniReadValue("TextCode", "TextCode4", "0"));
                if (num == 1)
                {
                    tElementItems.Add(9103, 9, 3, "PCode", "100100", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }

            //11
            tElementItems = this.Add(ElementLabelType.eltHardwareInfo, "hardware info", 6, 0);
            // The section name contains a space, and the keys are "hardware info0" to "hardware
            // info3", so label.ini must use the same spaced names.
            inifiles iniHardwareInfo = new inifiles(Application.StartupPath + @"\ini\label.ini");
            num = Convert.ToInt32(iniHardwareInfo.IniReadValue("hardware info", "hardware info0", "0"));
            if (num == 1)
            {
                // Captions in this group and the ESL group are written in Chinese rather than
                // English. LoadLanguage can still replace them from the language file by entry ID.
                tElementItems.Add(9201, 11, 1, "以太网ip", "192.168.001.001", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniHardwareInfo.IniReadValue("hardware info", "hardware info1", "0"));
            if (num == 1)
            {
                tElementItems.Add(9203, 11, 3, "机器号", "1234567891234", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniHardwareInfo.IniReadValue("hardware info", "hardware info2", "0"));
            if (num == 1)
            {
                tElementItems.Add(9204, 11, 4, "店内机器号", "123", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            num = Convert.ToInt32(iniHardwareInfo.IniReadValue("hardware info", "hardware info3", "0"));
            if (num == 1)
            {
                tElementItems.Add(9206, 11, 6, "当前标签号", "12", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // zoneMachineNumber (9209) is always added, while 9210 below needs TW or CN.
            tElementItems.Add(9209, 11, 9, "zoneMachineNumber", "a12", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TW || Pub.CurrentlyLanguageId == (int)LanguageType.CN)
            {
                tElementItems.Add(9210, 11, 10, "以太网IP末尾", "123", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            //12
            tElementItems = this.Add(ElementLabelType.eltESL, "电子价签", 6, 0);
            // The ESL group mixes its own IDs (93xx, mostly with second argument 12) with IDs used
            // elsewhere: 1001, 1003, 8001, 8005 and 7031. 8001, 8005 and 7031 always exist in
            // earlier groups, and 1001 and 1003 do when their barcode flags are set. When both
            // copies exist, IndexOf and IndexOfItems return the earlier group's entry.
            inifiles iniElec = new inifiles(Application.StartupPath + @"\ini\label.ini"); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL0", "0")); 
            // ESL keys are read in mixed order, and the key number does not always equal the third
            // argument: ESL14 adds third argument 14, but ESL3 adds 4. Keep each key beside its
            // entry when editing.
            if (num == 1)  tElementItems.Add(9301, 12, 1, "商品名称", "Quanotra ESL ", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL14", "0")); 
            if (num == 1)  tElementItems.Add(9302, 12, 14, "价格1", "555.55", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true); 
            // The price descriptions and prices 2 to 4 (9319 to 9325) are added unconditionally,
            // at width 40 instead of 50.
            tElementItems.Add(9319, 12, 17, "价格1描述", "Price1", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9320, 12, 18, "价格2", "666.66", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9321, 12, 19, "价格2描述", "Price2", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9322, 12, 20, "价格3", "777.77", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9323, 12, 21, "价格3描述", "Price3", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9324, 12, 22, "价格4", "888.88", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9325, 12, 23, "价格4描述", "Price4", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL3", "0")); 
            if (num == 1)  tElementItems.Add(9304, 12, 4, "原价", "999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL4", "0")); 
            if (num == 1)  tElementItems.Add(9305, 12, 5, "会员价", "333.33", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
           // The currency symbol sample is "¥" only for TW; every other language, CN included,
           // gets "$".
           string cny = "¥";
            if (Pub.CurrentlyLanguageId != (int)LanguageType.TW) cny = "$"; 
            tElementItems.Add(9317, 12, 15, "货币符号", cny, 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL7", "0")); 
            if (num == 1)  tElementItems.Add(9308, 12, 8, "单位", "PCS", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL9", "0")); 
            if (num == 1)  tElementItems.Add(9310, 12, 10, "产地", "XM", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL5", "0")); 
            if (num == 1)  tElementItems.Add(9306, 12, 6, "规格", "BWR", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL10", "0")); 
            if (num == 1)  tElementItems.Add(9311, 12, 11, "等级", "N/A", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL15", "0")); 
            // The product image and video entries (8009, 8010) share the 241 marker and ldoImage
            // with 8001 and 8005, unlike the 93xx ESL fields.
            if (num == 1)  tElementItems.Add(8009, 241, 6, "商品图片", "PluImage" , 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 50, 30, LabelDataOption.ldoImage, true); 
            tElementItems.Add(8001, 241, 1, "backImage", "backImage", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoImage, true); 
            tElementItems.Add(8005, 241, 2, "PreprintImage", "PreprintImage", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoImage, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL16", "0")); 
            if (num == 1)  tElementItems.Add(8010, 241, 7, "广告视频", "Video", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 50, 30, LabelDataOption.ldoImage, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL1", "0")); 
            // ESL1 adds entry 1001 at 50 by 30, whereas the barcode group's 1001 is 48 by 50.
            // IndexOf(1001) returns the barcode group's copy whenever Barcode0 is 1.
            if (num == 1)  tElementItems.Add(1001, 1, 1, "商品条码ENA", "2010011000900000", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 50, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL13", "0")); 
            if (num == 1)  tElementItems.Add(9314, 12, 2, "商品条码(文本)", "8605925710085", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL6", "0")); 
            if (num == 1)  tElementItems.Add(9307, 12, 7, "商品编码SKU", "0592  ", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL20", "0")); 
            if (num == 1)  tElementItems.Add(9316, 12, 24, "商品描述", "Description", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL12", "0")); 
            if (num == 1)  tElementItems.Add(9313, 12, 13, "促销日期", "01/01-12/31", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 40, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL11", "0")); 
            // ESL11 adds ID 1003, which the barcode group also adds under TW with Barcode2 set. In
            // that case, lookups by ID reach the barcode group's copy first.
            if (num == 1)  tElementItems.Add(1003, 1, 3, "追溯码", "www.Quanotra.com", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 50, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL19", "0")); 
            if (num == 1)  tElementItems.Add(9315, 1, 6, "价签SN", "SN12345678", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 50, 30, LabelDataOption.ldoNULL, true); 
            num = Convert.ToInt32(iniElec.IniReadValue("ESL", "ESL8", "0")); 
            if (num == 1)  tElementItems.Add(9309, 12, 9, "库位", "A0016F", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            // Stock quantity and every entry from here to the end of the group are added without
            // reading any flag.
            tElementItems.Add(9318, 12, 16, "库存数量", "100", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            // This adds a second entry 7031 to the ESL group. IndexOf(7031) and IndexOfItems(7031)
            // return the other-text group's entry and group, because that group always exists and
            // is added earlier.
            tElementItems.Add(7031, 7, 255, "Text", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltMltOther), true, 50, 30, LabelDataOption.ldoText, true); 
            tElementItems.Add(9326, 12, 25, "商品子名称", "Quanotra ESL", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9327, 12, 26, "品牌", "Quanotra", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9328, 12, 27, "供应商名称", "supplier", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9329, 12, 28, "监管热线", "telephone", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9330, 12, 29, "保质期限", "180", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9331, 12, 30, "促销说明", "illustration", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9332, 12, 31, "语音文本", "voice text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9333, 12, 32, "自定义文本1", "text1", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true); 
            tElementItems.Add(9334, 12, 33, "自定义文本2", "text2", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            //13
            if (Pub.CurrentlyLanguageId == (int)LanguageType.TH)
            {
                // Customize messages require TH and a project name that differs, after ToUpper,
                // from the one excluded here. Pub.ProjectName must be non-null because ToUpper is
                // called on it. The flags come from the CustomizeMessage section through the first
                // reader, inifile.
                if (Pub.ProjectName.ToUpper() != "LP66")
                {
                    tElementItems = this.Add(ElementLabelType.eltCustomizeMessage, "Customize Message", 6, 0);
                    num = Convert.ToInt32(inifile.IniReadValue("CustomizeMessage", "Cust0", "0"));
                    if (num == 1)
                    {
                        tElementItems.Add(7047, 13, 1, "客制备注1", "Customize Note1", 0, ppbar1.IndexOf(ElementLabelType.eltCustomizeMessage), true, 50, 30, LabelDataOption.ldoNULL, true);
                    }
                    num = Convert.ToInt32(inifile.IniReadValue("CustomizeMessage", "Cust1", "0"));
                    if (num == 1)
                    {
                        tElementItems.Add(7048, 13, 2, "客制备注2", "Customize Note2", 0, ppbar1.IndexOf(ElementLabelType.eltCustomizeMessage), true, 50, 30, LabelDataOption.ldoNULL, true);
                    }
                    num = Convert.ToInt32(inifile.IniReadValue("CustomizeMessage", "Cust2", "0"));
                    if (num == 1)
                    {
                        tElementItems.Add(7049, 13, 3, "客制备注3", "Customize Note3", 0, ppbar1.IndexOf(ElementLabelType.eltCustomizeMessage), true, 50, 30, LabelDataOption.ldoNULL, true);
                    }
                    num = Convert.ToInt32(inifile.IniReadValue("CustomizeMessage", "Cust3", "0"));
                    if (num == 1)
                    {
                        tElementItems.Add(7050, 13, 4, "客制备注4", "Customize Note4", 0, ppbar1.IndexOf(ElementLabelType.eltCustomizeMessage), true, 50, 30, LabelDataOption.ldoNULL, true);
                    }
                }
            }


            //OLD LABEL FORMAT 1
            tElementItems = this.Add(ElementLabelType.eltOLDLabel1, "Code", 8, 0, LabelVersion.lvOLDLabel);
            // The old-format groups pass LabelVersion.lvOLDLabel, while every group above takes
            // the default lvM3Label from Add. Like 1000 in the barcode group, 90000 has empty
            // texts and false as its last argument.
            tElementItems.Add(90000, 0, 0, "", "", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), false, 233, 50, LabelDataOption.ldoNULL, false);
            // From 90001 on, old-format entries pass an ISOElement value as the second argument
            // and 0 as the third. None of them reads a flag or checks the language, so every
            // old-format group is built in full for all configurations.
            tElementItems.Add(90001, (int)ISOElement.BarCode, 0, "Barcode", "20365821000023532", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), false, 233, 50, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90002, (int)ISOElement.LFCode, 0, "LFCode", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90003, (int)ISOElement.LabelNo, 0, "Number", "1234567890", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90004, (int)ISOElement.Sale, 0, "Ascend", "Code:123456", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90005, (int)ISOElement.SaleMessage, 0, "Salenub", "1", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);

            tElementItems.Add(90006, (int)ISOElement.Operator, 0, "Clerknum", "No.1", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            
            //OLD LABEL FORMAT 2
            tElementItems = this.Add(ElementLabelType.eltOLDLabel2, "Name", 9, 0, LabelVersion.lvOLDLabel);
            // Other text (90031) is out of sequence with its neighbours' IDs and is the only
            // old-format entry using ldoText.
            tElementItems.Add(90007, (int)ISOElement.Name, 0, "Name", "Apple", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90008, (int)ISOElement.Message1, 0, "Message1", "ABC", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90009, (int)ISOElement.Message2, 0, "Message2", "ABC", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90010, (int)ISOElement.HeadMessage, 0, "Head", "Head", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90011, (int)ISOElement.BottomMessage, 0, "Bottom", "Bottom", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90031, (int)ISOElement.Text, 0, "Other text", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoText, true);
            //OLD LABEL FORMAT 3
            tElementItems = this.Add(ElementLabelType.eltOLDLabel3, "Price", 10, 0, LabelVersion.lvOLDLabel);
            tElementItems.Add(90012, (int)ISOElement.UnitPrice, 0, "Unit Price", "99.99", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90013, (int)ISOElement.Price, 0, "Price", "99.99", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90014, (int)ISOElement.UnitPriceRebate, 0, "UnitPriceRebate", "99.99", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90015, (int)ISOElement.Rebate, 0, "Rebate", "10", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);
            //OLD LABEL FORMAT 4
            tElementItems = this.Add(ElementLabelType.eltOLDLabel4, "Weight", 11, 0, LabelVersion.lvOLDLabel);
            tElementItems.Add(90016, (int)ISOElement.Weight, 0, "Weight", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90017, (int)ISOElement.Tare, 0, "Tare", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90018, (int)ISOElement.Gross, 0, "Gross", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            // Besides 90000, Infortep (90019) and fabricateDate (90029) are the only old-format
            // entries that pass false as the last argument.
            tElementItems.Add(90019, (int)ISOElement.Infortep, 0, "Infortep", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, false);
            tElementItems.Add(90020, (int)ISOElement.IceWeight, 0, "IceWeight", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90021, (int)ISOElement.NetWeight, 0, "NetWeight", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            //OLD LABEL FORMAT 5
            tElementItems = this.Add(ElementLabelType.eltOLDLabel5, "Date", 12, 0, LabelVersion.lvOLDLabel);
            tElementItems.Add(90022, (int)ISOElement.ValidDate, 0, "Valid Date", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90023, (int)ISOElement.PackageDate, 0, "Package Date", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90024, (int)ISOElement.Date, 0, "Date", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90025, (int)ISOElement.ProductionDate, 0, "ProductionDate", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90026, (int)ISOElement.AvaTime, 0, "AvaTime", "00:00", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90027, (int)ISOElement.PackTime, 0, "PackTime", "00:00", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90028, (int)ISOElement.Shelflife, 0, "Shelflife", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            tElementItems.Add(90029, (int)ISOElement.FabricateDate, 0, "fabricateDate", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, false);

            //OLD LABEL FORMAT 6
            tElementItems = this.Add(ElementLabelType.eltOLDLabel6, "Image", 13, 0, LabelVersion.lvOLDLabel);
            // This is the final add, so the old-format groups end the list and every ID lookup
            // reaches them last. The single image entry has an empty sample.
            tElementItems.Add(90030, (int)ISOElement.ImageData, 0, "traceImage", "", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel6), true, 50, 30, LabelDataOption.ldoImage, true);
        }
        /// <summary>
        /// Static property over the static hidden field, so a value set through the class applies
        /// to all Element objects at once.
        /// </summary>
        public static bool hide
        {
            get
            {
                return hidden;
            }
            set
            {
                hidden = value;
            }
        }

        /// <summary>
        /// Private overload of the inherited Add. It creates a group, stamps its label version,
        /// appends it and returns it so the constructor can add entries to it. The inherited
        /// Add(ElementItems) stays available to callers and does not set LVersion itself.
        /// </summary>
        private ElementItems Add(ElementLabelType mode,string cap,int row, int idx, LabelVersion lversion = LabelVersion.lvM3Label)
        {
            // Every group the constructor creates passes 0 as idx. Row varies: 4 for barcode,
            // weight and price, 5 for date, time and number, 6 for most others, and 8 to 13 for
            // the old formats.
            ElementItems mItems = new ElementItems(mode,cap,row,idx);
            mItems.LVersion = lversion;
            // Appending makes group order equal constructor order, which decides which group wins
            // when an ID is looked up.
            base.Add(mItems);
            return mItems;
        }
        /// <summary>
        /// Matches on Type's ToString text, which is also the first field SaveToFile writes on each
        /// line, so a saved file maps back onto groups by this name. Returns the first group of
        /// that type, or null when none exists, such as the nutrition type under TW.
        /// </summary>
        public ElementItems IndexOfName(string typename)
        {
            for (int i = 0; i < Count; i++)
            {
                // The string == comparison is ordinal and case-sensitive, so a name that differs
                // only in case does not match.
                if (this[i].Type.ToString() == typename)
                {
                    return this[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Walks the groups in list order and each group's entries in order, and returns the first
        /// entry whose Id matches, or null. For a repeated ID such as 8001, the image group's entry
        /// is returned rather than the ESL copy, because the image group always comes first.
        /// </summary>
        public ElementItem IndexOf(int id)
        {
            for (int x = 0; x < Count; x++)
            {
                // Each call may visit every entry of every group, so its cost grows with the total
                // entry count.
                for (int i = 0; i < this[x].Count; i++)
                {
                    if (this[x][i].Id == id)
                    {
                        return this[x][i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Uses the same traversal as IndexOf but returns the containing group. For example, 7031
        /// yields the other-text group, not the ESL group.
        /// </summary>
        public ElementItems IndexOfItems(int id)
        {
            for (int x = 0; x < Count; x++)
            {
                for (int i = 0; i < this[x].Count; i++)
                {
                    if (this[x][i].Id == id)
                    {
                        return this[x];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Writes one line per group, in list order: Type, Row, Index, X and Y separated by commas.
        /// Entries and captions are not saved. FileMode.Create truncates an existing file, and
        /// FileShare.None keeps other openers out while it is written.
        /// </summary>
        public void SaveToFile(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // LoadFormFile reads with the same Encoding.Default, so the writing and reading
                // sides agree on one machine.
                using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
                {
                    for (int x = 0; x < Count; x++)
                    {
                        // For example, a group whose Type prints as eltPrice, with Row 4, Index 0,
                        // X 10 and Y 20, produces the line eltPrice,4,0,10,20.
                        string outb = this[x].Type.ToString() + "," + this[x].Row.ToString() + "," + this[x].Index.ToString() + "," + this[x].X.ToString() + "," + this[x].Y.ToString();
                        sw.WriteLine(outb);
                    }
                }
            }
        }
        /// <summary>
        /// Reads lines written by SaveToFile and copies Row, Index, X and Y onto the group whose
        /// Type text matches the first field. Lines naming no existing group are skipped; for
        /// example, a nutrition line saved under CN is ignored under TW. If a type appears on
        /// several lines, the last one wins.
        /// </summary>
        public void LoadFormFile(string filename)
        {
            // FileMode.Open throws if the file is missing, and FileShare.None fails if another
            // handle has it open. Neither exception is caught here.
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                {
                    string txt = "";
                    while ((txt = sr.ReadLine()) != null)
                    {
                        // There is no length check after the split. A matched line with fewer than
                        // five fields throws IndexOutOfRangeException, extra fields are ignored,
                        // and a blank line yields a single empty name that matches no group.
                        string[] t = txt.Split(',');
                        ElementItems item = this.IndexOfName(t[0]);
                        if (item != null)
                        {
                            // Each field is parsed as a base-10 integer. A non-numeric field
                            // throws FormatException after earlier lines, and earlier fields of
                            // this line, have already been applied, leaving the groups partly
                            // updated.
                            item.Row = Convert.ToInt32(t[1], 10);
                            item.Index = Convert.ToInt32(t[2], 10);
                            item.X = Convert.ToInt32(t[3], 10);
                            item.Y = Convert.ToInt32(t[4], 10);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rewrites captions from the ini file named by Pub.CurrentlyLanguage: group captions from
        /// section Elements, keyed by the numeric type value, and entry captions from section
        /// Element, keyed by entry ID. It only touches groups and entries that already exist, so it
        /// has effect only after construction.
        /// </summary>
        public void LoadLanguage()
        {
            inifiles inifile = new inifiles(Pub.CurrentlyLanguage);
            for (int x = 0; x < Count; x++)
            {
                ElementItems items = this[x];
                int typeId = (int)items.Type;
                // The current caption is passed as the third argument. Unlike entry captions
                // below, the group caption takes the returned value with no blank check.
                items.Caption = inifile.IniReadValue("Elements", typeId.ToString(), items.Caption);

                for (int i = 0; i < items.Count; i++)
                {
                    ElementItem item = items[i];
                    // The key is the ID alone, so entries that share an ID across groups, such as
                    // the two 8001 entries, receive the same translated caption.
                    string s = inifile.IniReadValue("Element", item.Id.ToString(), item.Caption);
                    // A value that is empty or only whitespace leaves the existing caption in
                    // place, so a blank key in the language file cannot erase an entry caption.
                    if (s.Trim() != "")
                    {
                        item.Caption = s; 
                    }
                }
            }
        }
    }
}
