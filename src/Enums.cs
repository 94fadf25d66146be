/*
 * Enumerations for label elements, colours, fonts, barcodes and formats. Most members count up
 * implicitly from the first, so inserting or reordering a member shifts every later number.
 * Several enums use 0 as the value that an unset field reads.
 */
namespace LS2.Class
{
    // 标签设计器用到的枚举。数值固定处按标签格式与下拉框的键给出。
    public enum BackgroundColor
    {
        /// <summary>
        /// bgTransparent is 13, one past bgOlivine at 12.
        /// </summary>
        bgBlack = 0, bgWhite, bgBrown, bgRed, bgorange, bgYellow, bgGreen, bgBlue, bgPurple, bgDarkgrey, bgCyan, bgPink, bgOlivine, bgTransparent = 13
    }
    public enum ForegroundColor
    {
        /// <summary>
        /// Values 0 to 12 index the 13 rows of LEDDrawerProvider's palette by number.
        /// </summary>
        fgBlack = 0, fgWhite, fgBrown, fgRed, fgorange, fgYellow, fgGreen, fgBlue, fgPurple, fgDarkgrey, fgCyan, fgPink, fgOlivine = 12
    }
    public enum LabelEddy
    {
        Eddy0 = 0, Eddy90 = 1, Eddy180 = 2, Eddy270 = 3
    }
    public enum EddyOption
    {
        /// <summary>
        /// Repeats LabelEddy's four values, 0 to 3, in the same order.
        /// </summary>
        eo0 = 0, eo90 = 1, eo180 = 2, eo270 = 3
    }
    public enum FontOption
    {
        /// <summary>
        /// There are 39 members, Font0 to Font38, and each equals its suffix.
        /// </summary>
        Font0 = 0,
        Font1 = 1,
        Font2 = 2,
        Font3 = 3,
        Font4 = 4,
        Font5 = 5,
        Font6 = 6,
        Font7 = 7,
        Font8 = 8,
        Font9 = 9,
        Font10 = 10,
        Font11 = 11,
        Font12 = 12,
        Font13 = 13,
        Font14 = 14,
        Font15 = 15,
        Font16 = 16,
        Font17 = 17,
        Font18 = 18,
        Font19 = 19,
        Font20 = 20,
        Font21 = 21,
        Font22 = 22,
        Font23 = 23,
        Font24 = 24,
        Font25 = 25,
        Font26 = 26,
        Font27 = 27,
        Font28 = 28,
        Font29 = 29,
        Font30 = 30,
        Font31 = 31,
        Font32 = 32,
        Font33 = 33,
        Font34 = 34,
        Font35 = 35,
        Font36 = 36,
        Font37 = 37,
        Font38 = 38
    }
    public enum BarcodeTypeOption
    {
        /// <summary>
        /// The implicit values run from Barcode 0 to CODE128 11, so EAN13_EXT2_5 = 12 matches its
        /// place.
        /// </summary>
        Barcode = 0, EAN13, QRCode, EAN128, EN8, INT25, XG, GS1128, GS1DATABAR, GS1QR, GS1MATRIX, CODE128, EAN13_EXT2_5 = 12
    }
    public enum HorizontalOption
    {
        /// <summary>
        /// hoCoordinate follows the three alignments with the value 3.
        /// </summary>
        hoLeft = 0, hoCenter, hoRight, hoCoordinate
    }
    public enum VerticalOption
    {
        hoTop = 0, hoCenter, hoBottom
    }
    public enum PriceStyleOption
    {
        NoDecimal = 0, XYZW, XYC
    }
    public enum LanguageType
    {
        /// <summary>
        /// US is 2, the same number Pub uses as the default LanguageId.
        /// </summary>
        CN = 0, TW = 1, US = 2, RUSIA = 3, TH = 4
    }
    public enum ElementLabelOption
    {
        /// <summary>
        /// Only three explicit values; the numbers between them are not members.
        /// </summary>
        eloBarcode = 1, eloDate = 4, eloCode = 9
    }
    /// <summary>
    /// 元素组类型，1 到 13 与 Element.cs 中元素编号的千位一致。
    /// </summary>
    public enum ElementLabelType
    {
        /// <summary>
        /// eltBarcode starts at 1, so eltHardwareInfo is 11 and eltESL is 12, and the explicit 13
        /// agrees with the sequence.
        /// </summary>
        eltBarcode = 1, eltWeight, eltPrice, eltDate, eltTime, eltNumber, eltText, eltImage, eltNutrition, eltTextCode, eltHardwareInfo, eltESL, eltCustomizeMessage = 13,
        /// <summary>
        /// Continues from 14: eltTable is 16, and eltOLDLabel1 to eltOLDLabel6 are 17 to 22.
        /// PropertyPeriodBars chooses property lists by these values.
        /// </summary>
        eltAdvertisement, eltMltOther, eltTable, eltOLDLabel1, eltOLDLabel2, eltOLDLabel3, eltOLDLabel4, eltOLDLabel5, eltOLDLabel6
    }
    public enum LogoFilenameType
    {
        /// <summary>
        /// No member is 0, so a default value of this type has no name. The same holds for
        /// LineSizeOption, XGCodeVerOption and XGCodeSizeOption.
        /// </summary>
        Logo1 = 1, Logo2, Logo3, Logo4, Logo5, Logo6, Logo7, Logo8, Logo9, Logo10
    }
    public enum LineSizeOption
    {
        Line1 = 1, Line2 = 2, Line3 = 3
    }
    public enum TwoDimensionCodeSizeOption
    {
        opSize0 = 0, opSize1, opSize2, opSize3, opSize4
    }
    public enum HoursClockFormatOption
    {
        hcf24 = 0, hcf12 = 1
    }
    public enum TimeFormatOption
    {
        /// <summary>
        /// NULL = 0 makes an unset field read as NULL, here and in DateFormatOption.
        /// </summary>
        NULL = 0, hhmmss
    }
    public enum DateFormatOption
    {
        NULL = 0, YYYYMMDD, YYMMDD, MMDDYYYY, MMDD, DDMMYYYY, DDMMYY, DDMM, DD, DDD
    }
    public enum LabelDataOption
    {
        ldoNULL = 0, ldoText, ldoImage, ldoPicture, ldoTable
    }
    public enum DesignOption
    {
        doNULL = 0, doDesign = 1
    }
    public enum PagerOrientationOption
    {
        Top = 0, Right, Bottom, Left
    }
    public enum PackageDataOption
    {
        pdoNULL = 0, pdoPackage
    }
    public enum LabelVersion
    {
        /// <summary>
        /// lvM3Label is 0, the value ElementItems.LVersion starts with.
        /// </summary>
        lvM3Label = 0, lvOLDLabel = 1
    }
    public enum SelectOption
    {
        soNULL = 0, soSelected
    }
    public enum ShapeOption
    {
        Rectangle = 0, Ellipse = 1
    }
    public enum LoadDataOption
    {
        loNULL = 0
    }
    public enum DataType
    {
        dtBCD = 0, dtBCDE, dtBIN, dtASC, dtDATE, dtTIME, dtDATETIME
    }
    public enum ConvertType
    {
        ctDATATOBUFFER = 0, CTBUFFERTODATA
    }
    /// <summary>
    /// 旧版标签格式的字段号。
    /// </summary>
    public enum ISOElement
    {
        /// <summary>
        /// Field numbers run from BarCode 1 through Message2 32 without gaps.
        /// </summary>
        BarCode = 1, LFCode, LabelNo, Sale, SaleMessage, Operator, Name, Message, HeadMessage, BottomMessage, Text,
        UnitPrice, Price, UnitPriceRebate, Rebate, Weight, Tare, Gross, Infortep, IceWeight, NetWeight,
        ValidDate, PackageDate, Date, ProductionDate, AvaTime, PackTime, Shelflife, FabricateDate, ImageData, Message1, Message2
    }
    public enum UndoOption
    {
        uoNULL = 0, uoUndo, uoRedo, uoUndoRedo
    }
    public enum Advert
    {
        /// <summary>
        /// There are 33 members, Number0 to Number32; ExtNum below has Number0 to Number9.
        /// </summary>
        Number0 = 0, Number1, Number2, Number3, Number4, Number5, Number6, Number7, Number8, Number9, Number10, Number11, Number12, Number13, Number14, Number15, Number16, Number17, Number18, Number19, Number20, Number21, Number22, Number23, Number24, Number25, Number26, Number27, Number28, Number29, Number30, Number31, Number32
    }
    public enum ExtNum
    {
        Number0 = 0, Number1, Number2, Number3, Number4, Number5, Number6, Number7, Number8, Number9
    }
    public enum BarcodeHeightSize
    {
        barcode_height0 = 0, barcode_height1, barcode_height2, barcode_height3, barcode_height4, barcode_height5, barcode_height6
    }
    public enum BarcodeSizeOption
    {
        WidthInt = 0, NarrowInt = 1
    }
    public enum FillOption
    {
        None = 0, Fill = 1
    }
    public enum FrameOption
    {
        foNULL = 0, foLine = 1
    }
    public enum MonthFormatOption
    {
        Monthformat1 = 0, Monthformat2, Monthformat3, Monthformat4
    }
    public enum PrefixionZeroOption
    {
        /// <summary>
        /// pzPrint is 0, so an unset field means print.
        /// </summary>
        pzPrint = 0, pzNoPrint = 1
    }
    public enum TextSplitTypeOption
    {
        tstoNULL = 0, tsto4C, tsto5C, tsto6C, tsto4_6_C
    }
    public enum XGCodeVerOption
    {
        Ver1 = 1, Ver2, Ver3, Ver4, Ver5, Ver6, Ver7, Ver8, Ver9, Ver10, Ver11, Ver12, Ver13
    }
    public enum XGCodeSizeOption
    {
        Size1 = 1, Size2, Size3, Size4, Size5, Size6, Size7, Size8
    }
}
