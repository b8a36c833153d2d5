/*
 * Holds the default values and description strings for the settings of a barcode image control,
 * ready to be referenced from elsewhere. The settings cover the symbology, per-symbology option
 * objects, colors, fonts, text placement, supplemental text, sizing, quiet zone, margin, padding,
 * border, rotation and output format. Many settings appear twice, once as a typed value such as a
 * Color, Font or options object, and once as a string form such as "White" or "Arial,10pt". The
 * typed option objects are built during static initialization from const fields of the same class.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The const members are compile-time values, so they can serve as attribute arguments and switch
/// labels. The static readonly objects (colors, fonts, units, thicknesses and option objects) are
/// created once when the type initializes and are then shared by every user of the class.
/// </summary>
internal static class BarcodeDefaults
{
    
    public const string AltTextDescription = "Alt text of the image";
    public const string AltTextDefault = "";
    public const string IsValidDescription = "Returns whether the barcode is valid for the current barcode value";

    /// <summary>
    /// A single category name shared by the per-symbology option groups, so they are listed
    /// together wherever the category is used.
    /// </summary>
    public const string SymbologyOptionsCategory = "Symbology Specific Options";
    
    // Code11Options
    public const RenlaLia.WinForms.Code11CheckDigitOptions Code11CheckDigitDefault = RenlaLia.WinForms.Code11CheckDigitOptions.None; // CheckDigit
    public const string Code11CheckDigitDescription = "Add check digit to Code 11 barcode";
    /// <summary>
    /// Despite its name, this value fills the second Code11Options constructor argument, the same
    /// slot MsiPlesseyShowCheckDigitTextDefault fills for MsiPlesseyOptions.
    /// </summary>
    public const bool Code11CheckDigitEnabledDefault = true; // ShowCheckDigitInText
    public const string Code11ShowCheckDigitTextDescription = "Show check digit in human readable text";
    
    // Code128Options
    public const RenlaLia.WinForms.Code128Subset Code128SubsetDefault = RenlaLia.WinForms.Code128Subset.Auto; // Subset
    /// <summary>
    /// Auto is the default subset, and Code128 is also the default symbology further down, so an
    /// unconfigured control starts in Code 128 Auto mode.
    /// </summary>
    public const string Code128SubsetDescription = "Code 128 Subset. Use Auto unless you have very good reason to do otherwise.";
    
    // Gs1128Options
    public const RenlaLia.WinForms.Gs1TextFormat Gs1TextFormatDefault = RenlaLia.WinForms.Gs1TextFormat.Parentheses; // TextFormat
    public const string Gs1TextFormatDescription = "Format of the text in GS1-128 barcodes";
    
    // MsiPlesseyOptions
    public const RenlaLia.WinForms.MsiPlesseyCheckDigit MsiPlesseyCheckDigitDefault = RenlaLia.WinForms.MsiPlesseyCheckDigit.None; // CheckDigit
    public const string MsiPlesseyCheckDigitDescription = "Add check digit to MSI Plessey barcode";
    public const bool MsiPlesseyShowCheckDigitTextDefault = true; // ShowCheckDigitInText
    public const string MsiPlesseyShowCheckDigitTextDescription = "Show check digit in human readable text";

    // CodabarOptions
    public const RenlaLia.WinForms.CodabarStartStopChar CodabarStartCharDefault = RenlaLia.WinForms.CodabarStartStopChar.A; // StartChar
    /// <summary>
    /// Start A and stop B are the values packed into DefaultCodabarOptions and into the
    /// "A,B,True,3" string form below.
    /// </summary>
    public const string CodabarStartCharDescription = "Start symbol for Codabar barcodes. Added only if symbol is missing.";
    public const RenlaLia.WinForms.CodabarStartStopChar CodabarStopCharDefault = RenlaLia.WinForms.CodabarStartStopChar.B; // StopChar
    public const string CodabarStopCharDescription = "End symbol for Codabar barcodes. Added only if symbol is missing.";
    public const bool CodabarShowStartStopTextDefault = true; // ShowStartStopInText
    public const string CodabarShowStartStopTextDescription = "Display the start and stop characters in human readable text";

    public const string Code39OptionsDescription = "Options for Code 39 and Code 39 Symbologies";
    /// <summary>
    /// The string form lists the three Code 39 defaults in the order DefaultCode39Options passes
    /// them: check digit False, show check digit True, wide-to-narrow ratio 3.
    /// </summary>
    public const string Code39OptionsValue = "False,True,3";

    public const string CodabarOptionsDescription = "Options for Codabar Symbology";
    /// <summary>
    /// This is exactly the four-field form CodabarOptionsConverter parses: start char, stop char,
    /// show start/stop text, ratio. Any other field count makes that converter throw
    /// ArgumentException. The "3" is read with the invariant culture, so it parses the same under
    /// any UI culture.
    /// </summary>
    public const string CodabarOptionsValue = "A,B,True,3";

    public const string Interleaved2Of5OptionsDescription = "Options for Interleaved 2 of 5 Symbology";
    /// <summary>
    /// The six fields follow the DefaultInterleaved2Of5Options constructor order: check digit
    /// False, show check digit True, bearer bars None, bearer bar size 5px, leading zero True,
    /// ratio 3.
    /// </summary>
    public const string Interleaved2Of5OptionsValue = "False,True,None,5px,True,3";

    public const string MsiPlesseyOptionsDescription = "Options for MSI Plessey Symbology";
    /// <summary>
    /// Two fields in MsiPlesseyOptions constructor order: check digit None, then show check digit
    /// True.
    /// </summary>
    public const string MsiPlesseyOptionsValue = "None,True";

    public const string Code11OptionsDescription = "Options for Code 11 Symbology";
    /// <summary>
    /// Two fields in Code11Options constructor order: check digit None, then show check digit True.
    /// </summary>
    public const string Code11OptionsValue = "None,True";

    public const string Standard2Of5OptionsDescription = "Options for Standard 2 Of 5 Symbology";
    /// <summary>
    /// Three fields in Standard2Of5Options constructor order: check digit False, show check digit
    /// True, ratio 3.
    /// </summary>
    public const string Standard2Of5OptionsValue = "False,True,3";
    
    /// <summary>
    /// This static readonly initializer uses constants declared below it. That is fine, because
    /// const values are substituted at compile time and do not depend on static field
    /// initialization order.
    /// </summary>
    public static readonly RenlaLia.WinForms.Code39Options DefaultCode39Options = new RenlaLia.WinForms.Code39Options(Code39ModCheckDigitDefault,
        Code39ShowCheckDigitTextDefault, Code39WideToNarrowRatioDefault);
    public const bool Code39ModCheckDigitDefault = false; // AddCheckDigit
    public const string Code39ModCheckDigitDescription = "Add Mod 43 check digit to Code 39 and Code 39 Extended barcodes";
    public const bool Code39ShowCheckDigitTextDefault = true; // ShowCheckDigitInText
    public const string Code39ShowCheckDigitTextDescription = "Show check digit in human readable text";
    public static readonly RenlaLia.WinForms.Standard2Of5Options DefaultStandard2Of5Options = new RenlaLia.WinForms.Standard2Of5Options(Standard2Of5CheckDigitDefault, Standard2Of5ShowCheckDigitTextDefault, Standard2Of5WideToNarrowRatioDefault);
    public const bool Standard2Of5CheckDigitDefault = false; // AddCheckDigit
    public const string Standard2Of5CheckDigitDescription = "Add check digit to Standard 2 of 5 barcodes";
    public const bool Standard2Of5ShowCheckDigitTextDefault = true; // ShowCheckDigitInText
    public const string Standard2Of5ShowCheckDigitTextDescription = "Show check digit in human readable text";
    /// <summary>
    /// The bearer bar size is 5 pixels here, matching the "5px" in Interleaved2Of5OptionsValue and
    /// BearerBarThicknessDefault. All other arguments are the constants declared near this field.
    /// </summary>
    public static readonly RenlaLia.WinForms.Interleaved2Of5Options DefaultInterleaved2Of5Options = new RenlaLia.WinForms.Interleaved2Of5Options(Interleaved2Of5CheckDigitDefault,
        Interleaved2Of5ShowCheckDigitTextDefault, BearerBarsDefault, /* BearerBarSize */
        new RenlaLia.WinForms.UnitOfMeasure(5d, RenlaLia.WinForms.UnitOfMeasureType.Pixel), Interleaved2Of5LeadingZeroDefault, Interleaved2Of5WideToNarrowRatioDefault);
    public const bool Interleaved2Of5CheckDigitDefault = false; // AddCheckDigit
    public const string Interleaved2Of5CheckDigitDescription = "Add check digit to Interleaved 2 of 5 barcodes";
    public const bool Interleaved2Of5ShowCheckDigitTextDefault = true; // ShowCheckDigitInText
    public const string Interleaved2Of5ShowCheckDigitTextDescription = "Show check digit in human readable text";
    /// <summary>
    /// Leading zero fill is on by default. Per its description, a value with an odd digit count
    /// gets a 0 prefixed.
    /// </summary>
    public const bool Interleaved2Of5LeadingZeroDefault = true; // ZeroFill
    public const string Interleaved2Of5LeadingZeroDescription = "Add the digit 0 to beginning of barcode if the number of digits is not even";
    public static readonly RenlaLia.WinForms.MsiPlesseyOptions DefaultMsiPlesseyOptions = new RenlaLia.WinForms.MsiPlesseyOptions(MsiPlesseyCheckDigitDefault, MsiPlesseyShowCheckDigitTextDefault);
    public static readonly RenlaLia.WinForms.Code11Options DefaultCode11Options = new RenlaLia.WinForms.Code11Options(Code11CheckDigitDefault, Code11CheckDigitEnabledDefault);
    public static readonly RenlaLia.WinForms.CodabarOptions DefaultCodabarOptions = new RenlaLia.WinForms.CodabarOptions(CodabarStartCharDefault, CodabarStopCharDefault,
        CodabarShowStartStopTextDefault, CodabarWideToNarrowRatioDefault);

    /// <summary>
    /// The typed color and its string form "White" on the next line describe the same default and
    /// must be changed together.
    /// </summary>
    public static readonly System.Drawing.Color DefaultBackColor = System.Drawing.Color.White;
    public const string BackColorDefault = "White";
    public const string BackColorDescription = "Background color of the image";
    
    /// <summary>
    /// The sample value is twelve digits, so it is made only of characters 0 to 9.
    /// </summary>
    public const string SampleValueDefault = "123456789012";
    public const string BarcodeValueDescription = "Barcode value";
    
    public static System.Drawing.Color DefaultBarColor = System.Drawing.Color.Black;
    public const string BarColorDefault = "Black";
    public const string BarColorDescription = "Color of the barcode bars ";
    
    public static readonly System.Drawing.Color DefaultTextColor = System.Drawing.Color.Black;
    public const string TextColorDefault = "Black";
    public const string TextColorDescription = "Color of the barcode text";

    /// <summary>
    /// System.Drawing.Font(string, float) measures the size in points. At the 96 pixels per inch
    /// used in BarcodeUtilities, 10pt is 10 × 4 / 3 ≈ 13.33 pixels. This one Font instance is
    /// shared by all callers for the life of the process.
    /// </summary>
    public static readonly System.Drawing.Font DefaultTextFont = new System.Drawing.Font("", 10f);
    public const string TextFontDefault = "Arial,10pt";
    public const string TextFontDescription = "Font of the barcode text";
    
    public const RenlaLia.WinForms.BarcodeTextPosition TextPositionDefault = RenlaLia.WinForms.BarcodeTextPosition.BottomCenter;
    public const string TextPositionDescription = "Position of the human readable text. Note: If BarcodeTextVisible is set to False, this property is ignored.";
    
    public const bool TextVisibleDefault = true;
    public const string TextVisibleDescription = "Visibility of the human readable text";
    
    public const RenlaLia.WinForms.ImageFileFormat ImageFormatDefault = RenlaLia.WinForms.ImageFileFormat.Png;
    public const string ImageFormatDescription = "Type of image used to display the control";
    
    /// <summary>
    /// The System.Web Unit(double) constructor produces a pixel unit, so this value is 3px.
    /// </summary>
    public static readonly System.Web.UI.WebControls.Unit DefaultWebUnit = new System.Web.UI.WebControls.Unit(3d);
    public const string BearerBarThicknessDescription = "Thickness of the bearer bars, if present. ";
    
    public static readonly System.Drawing.Color DefaultBorderColor = System.Drawing.Color.Black;
    public const string BorderColorDefault = "Black";
    public const string BorderColorDescription = "Color of the border around the image";
    
    /// <summary>
    /// No bearer bars by default, which is the third field, "None", of Interleaved2Of5OptionsValue.
    /// </summary>
    public const RenlaLia.WinForms.Interleaved2Of5BearerBars BearerBarsDefault = RenlaLia.WinForms.Interleaved2Of5BearerBars.None;
    public const string BearerBarsDescription = "Type of bearer bars to use. Use the QuietZone Left and Right properties to control horizontal extent of bearer bars.";
    public const string BearerBarThicknessDefault = "5px";
    public const string SupplementalBelowTextDefault = "";
    
    /// <summary>
    /// The border width defaults to zero, with "0px" as its string form further down.
    /// </summary>
    public static readonly RenlaLia.WinForms.UnitOfMeasure DefaultBorderWidth = new RenlaLia.WinForms.UnitOfMeasure(0);
    public const string BorderWidthDescription = "Width of the border around the image";
    
    public const System.Drawing.Drawing2D.DashStyle BorderDashStyleDefault = System.Drawing.Drawing2D.DashStyle.Solid;
    public const string BorderDashStyleDescription = "Dash style of the border around the image.";
    
    public const string BorderWidthDefault = "0px";
    
    public static readonly System.Drawing.Color DefaultSupplementalBelowColor = System.Drawing.Color.Black;
    public const string SupplementalBelowColorDefault = "Black";
    public const string SupplementalBelowColorDescription = "Color of the supplemental text below the barcode";

    public static readonly System.Drawing.Font DefaultSupplementalBelowFont = new System.Drawing.Font("", 10f);
    public const string SupplementalBelowFontDefault = "Arial,10pt";
    public const string SupplementalBelowFontDescription = "Font of the supplemental text below the barcode";

    /// <summary>
    /// Both supplemental text alignments reuse the Windows Forms HorizontalAlignment enum and
    /// default to centered.
    /// </summary>
    public const System.Windows.Forms.HorizontalAlignment SupplementalBelowAlignmentDefault = System.Windows.Forms.HorizontalAlignment.Center;
    public const System.Windows.Forms.HorizontalAlignment SupplementalAboveAlignmentDefault = System.Windows.Forms.HorizontalAlignment.Center;
    public const string SupplementalBelowAlignmentDescription = "Horizontal alignment of supplemental text below the barcode";

    public const string SupplementalBelowTextDescription = "Supplemental text below the barcode";
    public const string SupplementalAboveTextDescription = "Supplemental text above the barcode";
    
    /// <summary>
    /// 96 is the same number as BarcodeUtilities.PixelsPerInch, but the two are separate constants,
    /// so changing one does not change the other.
    /// </summary>
    public const int DpiDefault = 96; // DPI
    public const string DpiDescription = "Dots Per Inch setting used for the image. This setting should be matched with the DPI of the display method. (Most browsers use 96 DPI by default)";

    /// <summary>
    /// The string form "10px,0px" mirrors the two constructor arguments, 10 and 0.
    /// </summary>
    public static readonly RenlaLia.WinForms.Thickness DefaultQuietZone = new RenlaLia.WinForms.Thickness(10, 0); // QuietZone
    public const string QuietZoneDefault = "10px,0px";
    public const string QuietZoneDescription = "Quiet zone is empty space around the barcode. Format: 'Left,Top,Right,Bottom'. For example: 5px,0px,5px,0px";
    
    public static readonly RenlaLia.WinForms.Thickness DefaultMargin = new RenlaLia.WinForms.Thickness(0); // Margin
    /// <summary>
    /// Margin and padding both default to zero, given as the bare string "0" rather than with a
    /// unit.
    /// </summary>
    public const string MarginDefault = "0";
    public const string MarginDescription = "Space around the image, outside of the border, if any.";
    
    public const RenlaLia.WinForms.RenderMethodType RenderMethodDefault = RenlaLia.WinForms.RenderMethodType.InlineImage; // RenderMethod
    public const string RenderMethodDescription = "Method used to display the control in web page";

    public static readonly RenlaLia.WinForms.Thickness DefaultPadding = new RenlaLia.WinForms.Thickness(0); // Padding
    public const string PaddingDefault = "0";
    public const string PaddingDescription = "Space around the image, inside of the border, if any.";
    
    public const RenlaLia.WinForms.RotateDegrees RotationDefault = RenlaLia.WinForms.RotateDegrees.None; // Rotate
    public const string RotationDescription = "Rotation of the barcode";

    /// <summary>
    /// At 96 DPI, 192px is 192 / 96 = 2 inches. The string form "192px" must stay in step with it.
    /// </summary>
    public static readonly RenlaLia.WinForms.UnitOfMeasure DefaultControlHeight = new RenlaLia.WinForms.UnitOfMeasure(192d, RenlaLia.WinForms.UnitOfMeasureType.Pixel); // ControlHeight
    public const string ControlHeightDefault = "192px";
    public const string ControlHeightDescription = "Height of the entire control. Includes height of barcode, text, quiet zone, padding, border, and margin.";

    /// <summary>
    /// The control is 96px wide by default, which is 1 inch at 96 DPI, half the default height.
    /// </summary>
    public static readonly RenlaLia.WinForms.UnitOfMeasure DefaultControlWidth = new RenlaLia.WinForms.UnitOfMeasure(96d, RenlaLia.WinForms.UnitOfMeasureType.Pixel); // ControlWidth
    public const string ControlWidthDefault = "96px";
    public const string ControlWidthDescription = "Width of the entire control. Includes width of barcode, text, quiet zone, padding, border, and margin.";

    /// <summary>
    /// The default barcode height equals the default control height, 192px.
    /// </summary>
    public static readonly RenlaLia.WinForms.UnitOfMeasure DefaultBarcodeHeight = new RenlaLia.WinForms.UnitOfMeasure(192d, RenlaLia.WinForms.UnitOfMeasureType.Pixel);
    public const string BarcodeHeightDefault = "192px";
    public const string BarcodeHeightDescription = "Height of the barcode.  Does not include the height of text, quiet zone, padding, border, nor margin. This setting does not change when rotating the control.";
    public const string BarcodeWidthDescription = "Width of the barcode only.  Does not include the width of text, quiet zone, padding, border, nor margin. This setting does not change when rotating the control.";

    public const bool StretchTextDefault = false; // TextStretch
    public const string StretchTextDescription = "Stretches the human readable text to match the width of the barcode";

    public const RenlaLia.WinForms.Symbology SymbologyDefault = RenlaLia.WinForms.Symbology.Code128;
    public const string SymbologyDescription = "The symbology (type of barcode) used by the control";

    public const string SupplementalAboveTextDefault = "";

    public static readonly System.Drawing.Color DefaultSupplementalAboveColor = System.Drawing.Color.Black;
    public const string SupplementalAboveColorDefault = "Black";
    public const string SupplementalAboveColorDescription = "Color of the supplemental text above the barcode";

    public static readonly System.Drawing.Font DefaultSupplementalAboveFont = new System.Drawing.Font("", 10f);
    public const string SupplementalAboveFontDefault = "Arial,10pt";
    public const string SupplementalAboveFontDescription = "Font of the supplemental text above the barcode";
    
    public const string SupplementalAboveAlignmentDescription = "Horizontal alignment of supplemental text above the barcode";
    
    /// <summary>
    /// AntiAliasGridFit is the System.Drawing text rendering mode that antialiases and also fits
    /// glyphs to the pixel grid.
    /// </summary>
    public const System.Drawing.Text.TextRenderingHint AntialiasDefault = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
    public const string AntialiasDescription = "Antialias setting for all text in the image";
    
    /// <summary>
    /// Escape codes are on by default, so a caret followed by digits or F1 in the value is read as
    /// a code, as the description explains.
    /// </summary>
    public const bool AllowEscapeCodesDefault = true;
    public const string AllowEscapeCodesDescription = "Allows input of ASCII values and special Function characters in the format ^000, where 000 is the decimal ASCII value. (For example, ^009 encodes the TAB character). To encode FNC1 special character, enter ^F1";
    
    /// <summary>
    /// Every wide-to-narrow ratio default, for Code 39, Interleaved 2 of 5, Standard 2 of 5 and
    /// Codabar, is 3.0, the top of each range stated in the descriptions.
    /// </summary>
    public const double Code39WideToNarrowRatioDefault = 3d; // wideToNarrowRatio
    public const string Code39WideToNarrowRatioDescription = "The ratio of the wide bars to narrow bars in a barcode. Value should be between 2.0 and 3.0. For best readability use 3.0, 2.0, or 2.5.";

    public const double Interleaved2Of5WideToNarrowRatioDefault = 3d; // wideToNarrowRatio
    /// <summary>
    /// This range starts at 2.25, unlike the 2.0 lower bound given for the other symbologies.
    /// </summary>
    public const string Interleaved2Of5WideToNarrowRatioDescription = "The ratio of the wide bars to narrow bars in a barcode. Value should be between 2.25 and 3.0. For best readability use 3.0 or 2.5";

    public const double Standard2Of5WideToNarrowRatioDefault = 3d; // wideToNarrowRatio
    public const string Standard2Of5WideToNarrowRatioDescription = "The ratio of the wide bars to narrow bars in a barcode. Value should be between 2.0 and 3.0. For best readability use 3.0 or 2.5";

    public const double CodabarWideToNarrowRatioDefault = 3d; // wideToNarrowRatio
    public const string CodabarWideToNarrowRatioDescription = "The ratio of the wide bars to narrow bars in a barcode. Value should be between 2.0 and 3.0. For best readability use 3.0 or 2.5";

    /// <summary>
    /// With an X dimension of 1px and a ratio of 3, a wide bar is 3px. At 96 DPI, 1px is 1/96 ≈
    /// 0.0104 inch.
    /// </summary>
    public static readonly RenlaLia.WinForms.UnitOfMeasure DefaultXDimension = new RenlaLia.WinForms.UnitOfMeasure(1);
    public const string XDimensionDefault = "1px";
    public const string XDimensionDescription = "X Dimension is the width of the narrowest bars in a barcode. This setting affects the width of the entire barcode, as all bar widths in a barcode are multiples of this value. The X Dimension should be set to a multiple of the printer dot or pixel size. For example, 1px, or 1/96 inch (0.0104in) when DPI is set to 96";
}
