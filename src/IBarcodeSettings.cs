/*
 * Defines a two-state Toggle enum and the settings contract for a barcode image. The contract
 * covers the data and caption strings and their placement, colors and fonts. Sizes are
 * UnitOfMeasure values and margins, padding and quiet zone are Thickness values. It also sets
 * resolution, symbology, output format, rotation, border style and per-symbology option objects.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using RenlaLia.WinForms;

/// <summary>
/// Off is 0, so a default Toggle value is Off.
/// </summary>
enum Toggle
{
    Off = 0,
    On = 1
}

interface IBarcodeSettings
{
    /// <summary>
    /// The only getter-only member, so callers can read validity through this interface but not set
    /// it.
    /// </summary>
    bool IsBarcodeValid { get;}

    string Barcode { get; set; }

    string BottomText { get; set; }

    string TopText { get; set; }

    BarcodeTextPosition BarcodeTextPosition { get; set; }

    HorizontalAlignment BottomTextAlignment { get; set; }

    HorizontalAlignment TopTextAlignment { get; set; }

    bool BarcodeTextVisible { get; set; }

    TextRenderingHint TextAntiAlias { get; set; }

    Color BackColor { get; set; }

    Color BarcodeColor { get; set; }

    Color BorderColor { get; set; }

    Color BarcodeTextColor { get; set; }

    Color BottomTextColor { get; set; }

    Color TopTextColor { get; set; }

    Font BarcodeTextFont { get; set; }

    Font BottomTextFont { get; set; }

    Font TopTextFont { get; set; }

    UnitOfMeasure BorderThickness { get; set; }

    UnitOfMeasure TotalWidthNew { get; set; }

    UnitOfMeasure TotalHeightNew { get; set; }

    UnitOfMeasure XDimension { get; set; }

    UnitOfMeasure BarcodeHeight { get; set; }

    Thickness ImageMargin { get; set; }

    Thickness ImagePadding { get; set; }

    Thickness QuietZone { get; set; }

    /// <summary>
    /// A plain integer, unlike the sizes above, which carry their own UnitOfMeasure.
    /// </summary>
    int Dpi { get; set; }

    Symbology Symbology { get; set; }

    ImageFileFormat ImageFileFormat { get; set; }

    RotateDegrees Rotate { get; set; }

    DashStyle BorderDashStyle { get; set; }

    CodabarOptions CodabarOptions { get; set; }

    Code11Options Code11Options { get; set; }

    Code39Options Code39Options { get; set; }

    Interleaved2Of5Options Interleaved2Of5Options { get; set; }

    MsiPlesseyOptions MsiPlesseyOptions { get; set; }

    Standard2Of5Options Standard2Of5Options { get; set; }

    /// <summary>
    /// Code128Subset and Gs1TextFormat are enums set directly, not option objects like the members
    /// above.
    /// </summary>
    Code128Subset Code128Subset { get; set; }

    Gs1TextFormat Gs1TextFormat { get; set; }
}
