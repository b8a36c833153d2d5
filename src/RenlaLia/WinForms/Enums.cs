/*
 * Declares the public enumerations that configure barcode output, covering add-on digits, text
 * position, Codabar start and stop characters, check-digit modes, Code 128 subsets, GS1 text
 * formatting, image formats, bearer bars, render methods, rotation, symbology and measurement
 * units. Every member has an explicit value, so stored numbers do not shift when members are
 * reordered.
 */
namespace RenlaLia.WinForms
{
    public enum AddOnOptions
    {
        None = 0,
        Add2 = 1,
        Add5 = 2
    }

    public enum BarcodeTextPosition
    {
        /// <summary>
        /// Values 0 to 2 are top positions and 3 to 5 are bottom ones, so a value below 3 means the
        /// text sits above.
        /// </summary>
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomCenter = 4,
        BottomRight = 5
    }

    public enum CodabarStartStopChar
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3
    }

    public enum Code11CheckDigitOptions
    {
        None = 0,
        One = 1,
        Two = 2,
        Automatic = 3
    }

    public enum Code128Subset
    {
        /// <summary>
        /// Auto is 0, so an unset Code128Subset is Auto.
        /// </summary>
        Auto = 0,
        SubsetA = 1,
        SubsetB = 2,
        SubsetC = 3
    }

    public enum Gs1TextFormat
    {
        None = 0,
        Parentheses = 1,
        ParenthesesAndSpaces = 2
    }

    public enum ImageFileFormat
    {
        Gif = 0,
        Png = 1,
        Jpeg = 2
    }

    public enum Interleaved2Of5BearerBars
    {
        None = 0,
        Rectangle = 1,
        HorizontalOnly = 2
    }

    public enum MsiPlesseyCheckDigit
    {
        None = 0,
        Mod10 = 1,
        Mod1010 = 2
    }

    public enum RenderMethodType
    {
        InlineImage = 0,
        LinkToSelf = 1,
        HttpHandler = 2
    }

    public enum RotateDegrees
    {
        None = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3
    }

    public enum Symbology
    {
        /// <summary>
        /// Values run from 0 to 13 with no gaps.
        /// </summary>
        Codabar = 0,
        Code11 = 1,
        Code39 = 2,
        Code39Extended = 3,
        Code93 = 4,
        Code128 = 5,
        Gs1128 = 6,
        Interleaved2Of5 = 7,
        MsiPlessey = 8,
        Standard2Of5 = 9,
        UpcA = 10,
        UpcE = 11,
        Ean13 = 12,
        Ean8 = 13
    }

    public enum UnitOfMeasureType
    {
        /// <summary>
        /// Numbering starts at 1, so default(UnitOfMeasureType) is 0 and matches no named unit.
        /// </summary>
        Pixel = 1,
        Mil = 2,
        Inch = 3,
        Mm = 4,
        Cm = 5,
        Twip = 6,
        Point = 7
    }
}
