/*
 * Restores an EditorItem from one comma-separated record and decides which of its properties a
 * property grid may show. unexecute reads the record by fixed position, so fields 0 to 41 must be
 * present, while fields 42 to 62 are applied only when the record is long enough. The nested
 * combobox converters each map a stored integer to display text, mostly looked up in
 * Pub.systemstringdefine1. PropertyConverter then builds the grid's property list from the item's
 * id, its barcode type, its Visibles answers and the shared Pub.labelmodeIndex. That same index
 * also decides, during loading, whether the colour fields go into the background and foreground
 * members or into the ep members.
 */
namespace LS2.Class
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Design;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;

	public partial class EditorItem : Attribute, IComparable<EditorItem>
	{
		/// <summary>
		/// Every field is parsed as base-10 text. A non-numeric field, a record with fewer than 42
		/// fields, or a failed file or font step throws, and the empty catch swallows it. The
		/// members assigned before the failure keep their new values, and the rest keep whatever
		/// they held before. For example, a record with 45 fields sets everything up to
		/// barcodeheight and leaves name, locked and every later member unchanged.
		/// </summary>
		public void unexecute(string val, bool isTBS)
		{
			try
			{
				int num = 0;
				// Members are taken by index, so each index always feeds the same member.
				// Inserting a field in the middle would shift every later field onto the wrong
				// member.
				string[] fields = val.Split(',');
				num = Convert.ToInt32(fields[0], 10);
				this.horizontalAlign = (HorizontalOption)num;
				num = Convert.ToInt32(fields[1], 10);
				this.verticalAlign = (VerticalOption)num;
				num = Convert.ToInt32(fields[2], 10);
				this.frame = (FrameOption)num;
				num = Convert.ToInt32(fields[3], 10);
				this.option = SelectOption.soNULL;
				this.x = Convert.ToInt32(fields[4], 10);
				this.y = Convert.ToInt32(fields[5], 10);
				this.fontsize = Convert.ToInt32(fields[6], 10);
				this.type = Convert.ToInt32(fields[7], 10);
				this.property = Convert.ToInt32(fields[8], 10);
				this.fonttype = (FontOption)Convert.ToInt32(fields[9], 10);
				this.horizontalCnt = Convert.ToInt32(fields[10], 10);
				this.verticalCnt = Convert.ToInt32(fields[11], 10);
				this.flag1 = Convert.ToInt32(fields[12], 10);
				this.flag2 = Convert.ToInt32(fields[13], 10);
				// The caption is stored with commas replaced by commaescape, so that it cannot split the
				// record. Here commaescape is turned back into commas once the record has been split.
				this.caption = fields[14].Replace(commaescape,",");
				this.width = Convert.ToInt32(fields[15], 10);
				this.height = Convert.ToInt32(fields[16], 10);
				this.id = Convert.ToInt32(fields[17], 10);
				// InitProperty runs as soon as the id is known and before fields 18 onward are
				// applied. Any member it sets that is also read below is then overwritten by the
				// record's own value.
				this.InitProperty(this.id);
				num = Convert.ToInt32(fields[18], 10);
				this.labeloption = (LabelDataOption)num;
				num = Convert.ToInt32(fields[19], 10);
				// Only the exact value 1 gives true. Any other integer, such as 0 or 2, gives
				// false, and the later 0/1 fields follow the same rule.
				this.strikeout = num == 1;
				num = Convert.ToInt32(fields[20], 10);
				this.barcodesize = (BarcodeSizeOption)num;
				num = Convert.ToInt32(fields[21], 10);
				this.timeformat = (TimeFormatOption)num;
				num = Convert.ToInt32(fields[22], 10);
				this.dateformat = (DateFormatOption)num;
				this.dateformatchar = Convert.ToInt32(fields[23], 10);
				num = Convert.ToInt32(fields[24], 10);
				this.printunit = num == 1;
				string s = fields[25];
				// Outside the isTBS path, and for every item whose id is not 8005, field 25 is
				// handed to SetImageData under a fresh name. For isTBS, or for id 8005, the
				// field is read as a colon-separated reference whose second part names a file
				// under the Decompress folder.
				if (!isTBS && this.id != 8005)
				{
					if (s.Trim() != "")
					{
						// Each load passes a freshly generated 32-hex-digit name (the "N" format
						// has no hyphens), so two loads of the same record never share a name.
						this.SetImageData(s,Guid.NewGuid().ToString("N"));
					}
				}
				else if (s.Trim() != "")
				{
					// Only the part after the first colon is used. For example, "x:logo.bmp" looks
					// for Decompress\logo.bmp under the startup folder. A value with no colon, or
					// a file that is not there, loads nothing, and imagefile keeps its previous
					// value.
					string[] parts = s.Split(new char[]{':'});
					if (parts.Length > 1)
					{
						string sourcepath = Application.StartupPath + @"\Decompress\" + parts[1];
						if (File.Exists(sourcepath))
						{
							// The file is copied under a new GUID name with a .bmp extension,
							// overwriting any file of that name. The item then points at the copy,
							// not at the Decompress file.
							string copypath = Application.StartupPath + @"\temp\" + Guid.NewGuid().ToString() + ".bmp";
							File.Copy(sourcepath.Replace("/",@"\"), copypath, true);
							this.imagefile = copypath;
							// The bitmap is built from the file's bytes in memory rather than from
							// the path, so the bitmap holds no lock on the temp file.
							this.imagemap = new Bitmap(new MemoryStream(File.ReadAllBytes(this.imagefile)));
						}
					}
				}
				num = Convert.ToInt32(fields[26], 10);
				this.islabelcorneritemuse = num == 1;
				int style = Convert.ToInt32(fields[27], 10);
				double emSize = Convert.ToDouble(fields[28]);
				string familyName = fields[29];
				this.font = new Font(familyName, (float)emSize, (FontStyle)style);
				// Field 30 may hold a "Line1", "Line2" or "Line3" token in place of a digit. The
				// token is swapped for its digit before parsing, so "Line2" becomes 2. The tests
				// run in order and the first match wins, and a plain integer goes to the final
				// branch.
				if (fields[30].Contains("Line1"))
				{
					num = Convert.ToInt32(fields[30].Replace("Line1", "1"), 10);
					linesize = (LineSizeOption)num;
				}
				else if (fields[30].Contains("Line2"))
				{
					num = Convert.ToInt32(fields[30].Replace("Line2", "2"), 10);
					linesize = (LineSizeOption)num;
				}
				else if (fields[30].Contains("Line3"))
				{
					num = Convert.ToInt32(fields[30].Replace("Line3", "3"), 10);
					linesize = (LineSizeOption)num;
				}
				else
				{
					num = Convert.ToInt32(fields[30], 10);
					linesize = (LineSizeOption)num;
				}
				num = Convert.ToInt32(fields[31], 10);
				this.fill = (FillOption)num;
				num = Convert.ToInt32(fields[32], 10);
				this.shapeeddy = (LabelEddy)num;
				num = Convert.ToInt32(fields[33], 10);
				this.barcodetype = (BarcodeTypeOption)num;
				num = Convert.ToInt32(fields[34], 10);
				this.shape = (ShapeOption)num;
				num = Convert.ToInt32(fields[35], 10);
				this.eddy = (EddyOption)num;
				// b_eddy starts out equal to eddy after every load.
				this.b_eddy = this.eddy;
				num = Convert.ToInt32(fields[36], 10);
				this.textsplittype = (TextSplitTypeOption)num;
				this.textsplitchar = Convert.ToInt32(fields[37], 10);
				this.fontpropbold = Convert.ToInt32(fields[38], 10);
				this.fontpropreverse = Convert.ToInt32(fields[39], 10);
				this.fixheight = Convert.ToInt32(fields[40], 10);
				this.imageno = Convert.ToInt32(fields[41], 10);
				// Each test below reads one more field only if the record reaches that far. This
				// lets shorter records load, with the missing members left as they were.
				if (fields.Length > 42)
				{
					this.textNo = Convert.ToInt32(fields[42], 10);
				}
				
				if (fields.Length > 43)
				{
					// This uses the same token scheme as the line size, with opSize1 to opSize4
					// swapped for 1 to 4. For example, "opSize4" becomes 4.
					if (fields[43].Contains("opSize1"))
					{
						num = Convert.ToInt32(fields[43].Replace("opSize1", "1"), 10);
						this.twodimensioncode = (TwoDimensionCodeSizeOption)num;
					}
					else if (fields[43].Contains("opSize2"))
					{
						num = Convert.ToInt32(fields[43].Replace("opSize2", "2"), 10);
						this.twodimensioncode = (TwoDimensionCodeSizeOption)num;
					}
					else if (fields[43].Contains("opSize3"))
					{
						num = Convert.ToInt32(fields[43].Replace("opSize3", "3"), 10);
						this.twodimensioncode = (TwoDimensionCodeSizeOption)num;
					}
					else if (fields[43].Contains("opSize4"))
					{
						num = Convert.ToInt32(fields[43].Replace("opSize4", "4"), 10);
						this.twodimensioncode = (TwoDimensionCodeSizeOption)num;
					}
					else
					{
						num = Convert.ToInt32(fields[43], 10);
						this.twodimensioncode = (TwoDimensionCodeSizeOption)num;
					}
				}
				if (fields.Length > 44)
				{
					num = Convert.ToInt32(fields[44], 10);
					this.barcodeheight = (BarcodeHeightSize)num;
				}
				if (fields.Length > 45)
				{
					this.name = fields[45];
				}
				if (fields.Length > 46)
				{
					this.locked = fields[46] == "1";
				}
                if (fields.Length > 47)
                {
                    num = Convert.ToInt32(fields[47], 10);
                    this.advertnumber = (Advert)num;
                }
                if (fields.Length > 48)
                {
                    this.autoline = Convert.ToInt32(fields[48], 10);
                }
                if (fields.Length > 49)
                {
                    this.fontthickness = Convert.ToInt32(fields[49], 10);
                }
                if (fields.Length > 50)
                {
                    this.olditem = Convert.ToInt32(fields[50], 10);
                }
                if (fields.Length > 51)
                {
                    num = Convert.ToInt32(fields[51], 10);
                    this.extendnumber = (ExtNum)num;
                }
                if (fields.Length > 52)
                {
                    this.thousandsplit =Convert.ToInt32(fields[52],10);
                }
				// In label modes 2, 7, 8 and 12 the colour goes to background, and in every other
				// mode to epbackground. These match the modes in which PropertyConverter lists
				// Background and Foreground.
				if (fields.Length > 53)
				{
					num = Convert.ToInt32(fields[53], 10);
					if ((((Pub.labelmodeIndex == 2) || (Pub.labelmodeIndex == 7)) || (Pub.labelmodeIndex == 8)) || (Pub.labelmodeIndex == 12))
                    {
                        this.background = (BackgroundColor)num;
                    }
                    else
                    {
                        this.epbackground = (BackgroundColor)num;
                    }
				}
				// This uses the same mode split as field 53, here for the foreground colour.
				if (fields.Length > 54)
				{
					num = Convert.ToInt32(fields[54], 10);
					if ((((Pub.labelmodeIndex == 2) || (Pub.labelmodeIndex == 7)) || (Pub.labelmodeIndex == 8)) || (Pub.labelmodeIndex == 12))
                    {
                        this.foreground = (ForegroundColor)num;
                    }
                    else
                    {
                        this.epforeground = (ForegroundColor)num;
                    }
				}
				if (fields.Length > 55)
				{
					num = Convert.ToInt32(fields[55], 10);
					this.pricestyle = (PriceStyleOption)num;
				}
				if (fields.Length > 56)
				{
					num = Convert.ToInt32(fields[56], 10);
					this.regions = num;
				}
				if (fields.Length > 57)
				{
					num = Convert.ToInt32(fields[57], 10);
					this.textformat = num;
				}
				if (fields.Length > 58)
				{
					num = Convert.ToInt32(fields[58], 10);
					this.rows = num;
				}
				if (fields.Length > 59)
				{
					num = Convert.ToInt32(fields[59], 10);
					this.cols = num;
				}
				if (fields.Length > 60)
				{
					num = Convert.ToInt32(fields[60], 10);
					this.prefixionzero = (PrefixionZeroOption)num;
				}
				if (fields.Length > 61)
				{
					num = Convert.ToInt32(fields[61], 10);
					this.isbold = num == 1;
				}
				if (fields.Length > 62)
				{
					num = Convert.ToInt32(fields[62], 10);
					this.monthformat = (MonthFormatOption)num;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Each converter fills _hash with the stored integer as key and the text shown in the
		/// grid's drop-down as value. Here, months are shown as four formats with keys 0 to 3.
		/// </summary>
		public class PropertyGridComboxItemMonthformat : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Monthformat1"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("Monthformat2"));
				this._hash.Add(2, Pub.systemstringdefine1.IndexOf("Monthformat3"));
				this._hash.Add(3, Pub.systemstringdefine1.IndexOf("Monthformat4"));
			}
		}

		/// <summary>
		/// 0 shows the "No" entry and 1 shows the "Yes" entry.
		/// </summary>
		public class PropertyGridComboxItemThousandSplit : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("No"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("Yes"));
			}
		}

		/// <summary>
		/// This is the full colour list with keys 0 to 13. Key 13 ("Transparent") appears only in
		/// the background lists.
		/// </summary>
		public class PropertyGridComboxItemBackground : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
				this._hash.Add(2, Pub.systemstringdefine1.IndexOf("Brown"));
				this._hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
				this._hash.Add(4, Pub.systemstringdefine1.IndexOf("Orange"));
				this._hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
				this._hash.Add(6, Pub.systemstringdefine1.IndexOf("Green"));
				this._hash.Add(7, Pub.systemstringdefine1.IndexOf("Blue"));
				this._hash.Add(8, Pub.systemstringdefine1.IndexOf("Purple"));
				this._hash.Add(9, Pub.systemstringdefine1.IndexOf("Darkgrey"));
				this._hash.Add(10, Pub.systemstringdefine1.IndexOf("Cyan"));
				this._hash.Add(11, Pub.systemstringdefine1.IndexOf("Pink"));
				this._hash.Add(12, Pub.systemstringdefine1.IndexOf("Olivine"));
				this._hash.Add(13, Pub.systemstringdefine1.IndexOf("Transparent"));
			}
		}

		/// <summary>
		/// This is the same list as Background, keys 0 to 12, without the Transparent entry.
		/// </summary>
		public class PropertyGridComboxItemForeground : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
				this._hash.Add(2, Pub.systemstringdefine1.IndexOf("Brown"));
				this._hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
				this._hash.Add(4, Pub.systemstringdefine1.IndexOf("Orange"));
				this._hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
				this._hash.Add(6, Pub.systemstringdefine1.IndexOf("Green"));
				this._hash.Add(7, Pub.systemstringdefine1.IndexOf("Blue"));
				this._hash.Add(8, Pub.systemstringdefine1.IndexOf("Purple"));
				this._hash.Add(9, Pub.systemstringdefine1.IndexOf("Darkgrey"));
				this._hash.Add(10, Pub.systemstringdefine1.IndexOf("Cyan"));
				this._hash.Add(11, Pub.systemstringdefine1.IndexOf("Pink"));
				this._hash.Add(12, Pub.systemstringdefine1.IndexOf("Olivine"));
			}
		}

		/// <summary>
		/// There are three price styles, with keys 0 to 2.
		/// </summary>
		public class PropertyGridComboxItemPriceStyle : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("StyleNormal"));
                this._hash.Add(1, Pub.systemstringdefine1.IndexOf("StyleUp"));
                this._hash.Add(2, Pub.systemstringdefine1.IndexOf("StyleDown"));
			}
		}

		public class PropertyGridComboxItemRegions : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				// The shown text is one more than the stored value. For example, a stored 2 shows
				// "3".
				this._hash.Add(0, "1");
				this._hash.Add(1, "2");
				this._hash.Add(2, "3");
				this._hash.Add(3, "4");
			}
		}

		/// <summary>
		/// The keys are not consecutive but reuse the numbers of the full colour list, so a stored
		/// value means the same colour in either list. For example, 3 is the "Red" entry in both.
		/// </summary>
		public class PropertyGridComboxItemEpForeground : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                this._hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
                this._hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
			}
		}

		/// <summary>
		/// These are the same four colours as EpForeground, plus key 13 as in Background.
		/// </summary>
		public class PropertyGridComboxItemEpBackground : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
                this._hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                this._hash.Add(3, Pub.systemstringdefine1.IndexOf("Red"));
                this._hash.Add(5, Pub.systemstringdefine1.IndexOf("Yellow"));
                this._hash.Add(13, Pub.systemstringdefine1.IndexOf("Transparent"));
			}
		}

		/// <summary>
		/// Only keys 0 and 1 exist, from the same numbering as the full colour list.
		/// </summary>
		public class PropertyGridComboxItemSL3EpForeground : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
			}
		}

		/// <summary>
		/// This adds key 13 to the two SL3 foreground colours, matching the other background lists.
		/// </summary>
		public class PropertyGridComboxItemSL3EpBackground : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Black"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("White"));
                this._hash.Add(13, Pub.systemstringdefine1.IndexOf("Transparent"));
			}
		}

		/// <summary>
		/// There are three text formats, with keys 0 to 2. PropertyConverter offers TextFormat only
		/// for item id 9313.
		/// </summary>
		public class PropertyGridComboxItemTextFormat : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("TextFormat1"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("TextFormat2"));
				this._hash.Add(2, Pub.systemstringdefine1.IndexOf("TextFormat3"));
			}
		}

		/// <summary>
		/// A stored 0 shows "24" and a stored 1 shows "12".
		/// </summary>
		public class PropertyGridComboxItemHoursClock : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, "24");
				this._hash.Add(1, "12");
			}
		}

		/// <summary>
		/// 0 is the "Rectangle" entry and 1 is the "Ellipse" entry.
		/// </summary>
		public class PropertyGridComboxItemShape : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Rectangle"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("Ellipse"));
			}
		}

		/// <summary>
		/// The keys start at 1 and the text equals the key, from 1 to 13, so a stored 0 has no
		/// entry in this list.
		/// </summary>
		public class PropertyGridComboxItemXgtwodimensioncodever : ComboboxItemTypeConvert
		{
            public override void GetConvertHash()
			{
				this._hash.Add(1, "1");
				this._hash.Add(2, "2");
				this._hash.Add(3, "3");
				this._hash.Add(4, "4");
				this._hash.Add(5, "5");
                this._hash.Add(6, "6");
                this._hash.Add(7, "7");
                this._hash.Add(8, "8");
                this._hash.Add(9, "9");
                this._hash.Add(10, "10");
                this._hash.Add(11, "11");
                this._hash.Add(12, "12");
                this._hash.Add(13, "13");
			}
		}

		/// <summary>
		/// The keys run from 1 to 8 with matching text, and there is no key 0.
		/// </summary>
		public class PropertyGridComboxItemXgtwodimensioncodesize : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(1, "1");
				this._hash.Add(2, "2");
				this._hash.Add(3, "3");
				this._hash.Add(4, "4");
                this._hash.Add(5, "5");
                this._hash.Add(6, "6");
                this._hash.Add(7, "7");
                this._hash.Add(8, "8");
			}
		}

		/// <summary>
		/// 0 is the "None" entry and 1 is the "Fill" entry.
		/// </summary>
		public class PropertyGridComboxItemFill : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("None"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("Fill"));
			}
		}

		/// <summary>
		/// There are thirteen barcode kinds with keys 0 to 12, each shown through its
		/// Pub.systemstringdefine1 entry.
		/// </summary>
		public class PropertyGridComboxBarcodeType : ComboboxItemTypeConvert
		{
			public override void GetConvertHash()
			{
				this._hash.Add(0, Pub.systemstringdefine1.IndexOf("Barcode"));
				this._hash.Add(1, Pub.systemstringdefine1.IndexOf("EAN13"));
				this._hash.Add(2, Pub.systemstringdefine1.IndexOf("QRCode"));
				this._hash.Add(3, Pub.systemstringdefine1.IndexOf("EAN128"));
				this._hash.Add(4, Pub.systemstringdefine1.IndexOf("EN8"));
				this._hash.Add(5, Pub.systemstringdefine1.IndexOf("INT25"));
				this._hash.Add(6, Pub.systemstringdefine1.IndexOf("XG"));
                this._hash.Add(7, Pub.systemstringdefine1.IndexOf("GS1128"));
                this._hash.Add(8, Pub.systemstringdefine1.IndexOf("GS1DATABAR"));
                this._hash.Add(9, Pub.systemstringdefine1.IndexOf("GS1QR"));
                this._hash.Add(10, Pub.systemstringdefine1.IndexOf("GS1MATRIX"));
                this._hash.Add(11, Pub.systemstringdefine1.IndexOf("CODE128"));
				this._hash.Add(12, Pub.systemstringdefine1.IndexOf("EAN13+(EAN/2/5)"));
			}
		}

		/// <summary>
		/// The separator character is stored as an index. For example, a dateformatchar of 1 shows
		/// "/" and 3 shows a space.
		/// </summary>
		public class PropertyGridComboxItemDateFormatChar : ComboboxItemTypeConvert
		{
            public override void GetConvertHash()
			{
				this._hash.Add(0, ".");
				this._hash.Add(1, "/");
				this._hash.Add(2, "-");
				this._hash.Add(3, " ");
			}
		}


		/// <summary>
		/// GetProperties replaces the grid's default list with one built name by name. A property
		/// is added only when its id, mode or barcode condition holds and Visibles.IndexOf returns
		/// true for its name. Anything not added is absent from the grid.
		/// </summary>
		private class PropertyConverter : ExpandableObjectConverter
		{
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				// Passing true skips any custom type descriptor and returns the properties the
				// class itself declares. The names below are looked up in this collection.
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, true);
				List<PropertyDescriptor> list = new List<PropertyDescriptor>();
                // The value is assumed to be an EditorItem; any other object makes editorItem
                // null, and the next line then throws.
                EditorItem editorItem = value as EditorItem;
                // AdvertNumber is offered only for ids 7032 and 1017, and ExtendNumber only for
                // id 7043.
                if ((editorItem.id == 7032) || (editorItem.id == 1017))
                {
                    if (editorItem.Visibles.IndexOf("AdvertNumber"))
                    {
                        list.Add(properties["AdvertNumber"]);
                    }
                }

                if (editorItem.id == 7043)
                {
                    if (editorItem.Visibles.IndexOf("ExtendNumber"))
                    {
                        list.Add(properties["ExtendNumber"]);
                    }
                }

                // TextNo has no id or mode condition, so Visibles alone decides whether it is
                // shown.
                if (editorItem.Visibles.IndexOf("TextNo"))
                {
                    list.Add(properties["TextNo"]);
                }
				// Modes 0, 1, 2, 9, 10 and 11 get a font chooser. Modes 7, 8 and 12 get FontSize,
				// Bold and the full colour lists. Every other mode gets FontSize, Bold and the ep
				// colour lists.
				if (((Pub.labelmodeIndex == 0) || (Pub.labelmodeIndex == 1)) || ((((Pub.labelmodeIndex == 2) || (Pub.labelmodeIndex == 9)) || (Pub.labelmodeIndex == 10)) || (Pub.labelmodeIndex == 11)))
				{
					// These five ids get the full Font property, and every other id gets Fonttype
					// instead.
					if (((editorItem.id == 7031) || (editorItem.id == 7050)) || (((editorItem.id == 7047) || (editorItem.id == 7048)) || (editorItem.id == 7049)))
					{
						if (editorItem.Visibles.IndexOf("Font"))
						{
							list.Add(properties["Font"]);
						}
					}
					else if (editorItem.Visibles.IndexOf("Fonttype"))
					{
						list.Add(properties["Fonttype"]);
					}
					// Within this group, only mode 2 also shows the colours and Regions.
					if (Pub.labelmodeIndex == 2)
					{
						if (editorItem.Visibles.IndexOf("Background"))
						{
							list.Add(properties["Background"]);
						}
						if (editorItem.Visibles.IndexOf("Foreground"))
						{
							list.Add(properties["Foreground"]);
						}
						if (editorItem.Visibles.IndexOf("Regions"))
						{
							list.Add(properties["Regions"]);
						}
					}
					if (editorItem.Visibles.IndexOf("Fontthickness"))
					{
						list.Add(properties["Fontthickness"]);
					}
				}
				else if (((Pub.labelmodeIndex == 7) || (Pub.labelmodeIndex == 8)) || (Pub.labelmodeIndex == 12))
				{
					// Modes 7, 8 and 12 also show PriceStyle and Regions, and they use the same
					// colour members that unexecute fills in these modes.
					if (editorItem.Visibles.IndexOf("FontSize"))
					{
						list.Add(properties["FontSize"]);
					}
					if (editorItem.Visibles.IndexOf("Bold"))
					{
						list.Add(properties["Bold"]);
					}
					if (editorItem.Visibles.IndexOf("Background"))
					{
						list.Add(properties["Background"]);
					}
					if (editorItem.Visibles.IndexOf("Foreground"))
					{
						list.Add(properties["Foreground"]);
					}
					if (editorItem.Visibles.IndexOf("PriceStyle"))
					{
						list.Add(properties["PriceStyle"]);
					}
					if (editorItem.Visibles.IndexOf("Regions"))
					{
						list.Add(properties["Regions"]);
					}
				}
				else
				{
					if (editorItem.Visibles.IndexOf("FontSize"))
					{
						list.Add(properties["FontSize"]);
					}
					if (editorItem.Visibles.IndexOf("Bold"))
					{
						list.Add(properties["Bold"]);
					}
					// Mode 3 uses the SL3 lists, with two colours plus Transparent for the
					// background. All other modes in this branch use the four- and five-entry ep
					// lists.
					if (Pub.labelmodeIndex == 3)
					{
						if (editorItem.Visibles.IndexOf("SL3Epbackground"))
						{
							list.Add(properties["SL3Epbackground"]);
						}
						if (editorItem.Visibles.IndexOf("SL3Epforeground"))
						{
							list.Add(properties["SL3Epforeground"]);
						}
					}
					else
					{
						if (editorItem.Visibles.IndexOf("Epbackground"))
						{
							list.Add(properties["Epbackground"]);
						}
						if (editorItem.Visibles.IndexOf("Epforeground"))
						{
							list.Add(properties["Epforeground"]);
						}
					}
					if (editorItem.Visibles.IndexOf("PriceStyle"))
					{
						list.Add(properties["PriceStyle"]);
					}
					if (editorItem.Visibles.IndexOf("Regions"))
					{
						list.Add(properties["Regions"]);
					}
				}
				// From here on the checks apply in every mode.
				if (editorItem.Visibles.IndexOf("HorizontalAlign"))
				{
					list.Add(properties["HorizontalAlign"]);
				}
				if (editorItem.Visibles.IndexOf("VerticalAlign"))
				{
					list.Add(properties["VerticalAlign"]);
				}
				if (editorItem.Visibles.IndexOf("ImageNo"))
				{
					list.Add(properties["ImageNo"]);
				}
				if (editorItem.Visibles.IndexOf("PrintUnit"))
				{
					list.Add(properties["PrintUnit"]);
				}
				if (editorItem.Visibles.IndexOf("DateFormatChar"))
				{
					list.Add(properties["DateFormatChar"]);
				}
				if (editorItem.Visibles.IndexOf("DateFormat"))
				{
					list.Add(properties["DateFormat"]);
				}
				if (editorItem.Visibles.IndexOf("TimeFormat"))
				{
					list.Add(properties["TimeFormat"]);
				}
				if (editorItem.Visibles.IndexOf("HoursClock"))
				{
					list.Add(properties["HoursClock"]);
				}
				if (editorItem.Visibles.IndexOf("StrikeOut"))
				{
					list.Add(properties["StrikeOut"]);
				}
				// TextFormat is offered only for item id 9313.
				if (editorItem.id == 9313)
				{
					if (editorItem.Visibles.IndexOf("TextFormat"))
					{
						list.Add(properties["TextFormat"]);
					}
				}
				// Eddy is hidden only for QRCode. GS1QR and GS1MATRIX still show it.
				if (editorItem.barcodetype != BarcodeTypeOption.QRCode)
				{
					if (editorItem.Visibles.IndexOf("Eddy"))
					{
						list.Add(properties["Eddy"]);
					}
				}
				if (editorItem.Visibles.IndexOf("Height"))
				{
					list.Add(properties["Height"]);
				}
				if (editorItem.Visibles.IndexOf("Width"))
				{
					list.Add(properties["Width"]);
				}
				if (editorItem.Visibles.IndexOf("LHeight"))
				{
					list.Add(properties["LHeight"]);
				}
				if (editorItem.Visibles.IndexOf("LWidth"))
				{
					list.Add(properties["LWidth"]);
				}
				// Rows and Cols are offered only for item id 7045, whatever Visibles says.
				if (editorItem.id == 7045)
				{
					if (editorItem.Visibles.IndexOf("Rows"))
					{
						list.Add(properties["Rows"]);
					}
					if (editorItem.Visibles.IndexOf("Cols"))
					{
						list.Add(properties["Cols"]);
					}
				}
				if (editorItem.Visibles.IndexOf("X"))
				{
					list.Add(properties["X"]);
				}
				if (editorItem.Visibles.IndexOf("Y"))
				{
					list.Add(properties["Y"]);
				}
				if (editorItem.Visibles.IndexOf("Labelx"))
				{
					list.Add(properties["Labelx"]);
				}
				if (editorItem.Visibles.IndexOf("Labely"))
				{
					list.Add(properties["Labely"]);
				}
				if (editorItem.Visibles.IndexOf("Caption"))
				{
					list.Add(properties["Caption"]);
				}
				if (editorItem.Visibles.IndexOf("ShapeEddy"))
				{
					list.Add(properties["ShapeEddy"]);
				}
				if (editorItem.Visibles.IndexOf("Frame"))
				{
					list.Add(properties["Frame"]);
				}
				if (editorItem.Visibles.IndexOf("LineSize"))
				{
					list.Add(properties["LineSize"]);
				}
				if (editorItem.Visibles.IndexOf("BarcodeType"))
				{
					list.Add(properties["BarcodeType"]);
				}
				if (editorItem.Visibles.IndexOf("Shape"))
				{
					list.Add(properties["Shape"]);
				}
				if (editorItem.Visibles.IndexOf("LabelName"))
				{
					list.Add(properties["LabelName"]);
				}
				if (editorItem.Visibles.IndexOf("Fill"))
				{
					list.Add(properties["Fill"]);
				}
                // Autoline is offered only for ids 7004, 7005, 7039 and 7043.
                if (((editorItem.id == 7004) || (editorItem.id == 7005)) || ((editorItem.id == 7039) || (editorItem.id == 7043)))
                {
                    if (editorItem.Visibles.IndexOf("Autoline"))
					{
						list.Add(properties["Autoline"]);
					}
				}
				// The two-dimension size is offered only for these three barcode kinds.
				if ((editorItem.barcodetype == BarcodeTypeOption.QRCode) || (editorItem.barcodetype == BarcodeTypeOption.GS1QR) || (editorItem.barcodetype == BarcodeTypeOption.GS1MATRIX))
				{
					if (editorItem.Visibles.IndexOf("Twodimensioncode"))
					{
						list.Add(properties["Twodimensioncode"]);
					}
				}
				if (editorItem.Visibles.IndexOf("Xgtwodimensioncodever"))
				{
					list.Add(properties["Xgtwodimensioncodever"]);
				}
				if (editorItem.Visibles.IndexOf("Xgtwodimensioncodesize"))
				{
					list.Add(properties["Xgtwodimensioncodesize"]);
				}
				if (editorItem.Visibles.IndexOf("Monthformat"))
				{
					list.Add(properties["Monthformat"]);
				}
				if (editorItem.Visibles.IndexOf("ThousandSplit"))
				{
					list.Add(properties["ThousandSplit"]);
				}
				if (editorItem.Visibles.IndexOf("TextSplitType"))
				{
					list.Add(properties["TextSplitType"]);
				}
				if (editorItem.Visibles.IndexOf("TextSplitChar"))
				{
					list.Add(properties["TextSplitChar"]);
				}
                // PrefixionZero is offered only for item id 9101.
                if (editorItem.id == 9101)
                {
                    if (editorItem.Visibles.IndexOf("PrefixionZero"))
                    {
                        list.Add(properties["PrefixionZero"]);
                    }
                }
                // As with Eddy, only QRCode hides BarcodeSize.
                if (editorItem.barcodetype != BarcodeTypeOption.QRCode)
                {
                    if (editorItem.Visibles.IndexOf("BarcodeSize"))
                    {
						list.Add(properties["BarcodeSize"]);
					}
				}
				if (editorItem.Visibles.IndexOf("Locked"))
				{
					list.Add(properties["Locked"]);
				}
                if (editorItem.Visibles.IndexOf("Stretch"))
                {
                    list.Add(properties["Stretch"]);
                }

				// The descriptors are copied into an array because the collection is built from
				// one. The returned collection keeps the order in which they were added.
				PropertyDescriptor[] descriptorArray = new PropertyDescriptor[list.Count];
				list.CopyTo(descriptorArray, 0);
				return new PropertyDescriptorCollection(descriptorArray);
			}
		}

		/// <summary>
		/// This field is static, so every EditorItem shares one value, and it starts as null.
		/// </summary>
		public static Font savedfont = null;
	}
}
