/*
 * Turns barcode settings into a drawn image. The constructor stores the settings, builds the
 * barcode data, gets an encoder from the factory and records whether encoding succeeded.
 * RenderToStream picks the bitmap size from that result, calls Draw on a fresh bitmap and saves it
 * as GIF, JPEG or PNG into a rewound MemoryStream. Draw rotates the surface and measures the text
 * blocks. It then paints the background, border, bearer bars, bars, texts and a top label in that
 * order, so later layers cover earlier ones. Widths and positions are sums of border, margin,
 * padding, quiet zone or text extension, bearer widths and text heights, so the position helpers
 * and CalculateWidth must stay in step.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.IO;

using System.Windows.Forms;

using System.ComponentModel;
using RenlaLia.WinForms;

/// <summary>
/// Encapsulates an "Image renderer".  This class is
/// responsible for three tasks.  One, computing
/// the dimensions of the image it will generate.
/// Two, drawing the encoded barcode pattern onto
/// a <see cref="Bitmap"/>.  Three, writing the
/// <see cref="Bitmap"/> to a <see cref="Stream"/>.
/// </summary>
internal class BarcodeRenderer {

    /// <summary>
    /// Encoder chosen in Initialize for Options.Symbology. The width calculations, unit count, bar
    /// drawing and UPC/EAN text layout below read it, and several helpers expect it to be a
    /// LinearBarcode.
    /// </summary>
    private BarcodeEncoderBase encoder;

    /// <summary>
    /// This is the default width of images drawn without the configured total size (It's in pixels).
    /// </summary>
    public float DefaultWidth {
        // RenderToStream reads this when UseTotalSize is false, that is when encoding failed, so
        // the placeholder message gets a fixed 192 by 96 canvas.
        get { return 192.0f; }  // ~ 2 inches
    }

    /// <summary>
    /// This is the default height of images drawn without the configured total size (It's in pixels).
    /// </summary>
    public float DefaultHeight {
        get { return 96.0f; }   // ~ 1 inch
    }

    /// <summary>
    /// Holds the TryEncode result. True selects TotalWidthNew/TotalHeightNew and the full drawing;
    /// false selects the default size and the placeholder.
    /// </summary>
    private bool useTotalSize;

    private BarcodeData data;

    /// <summary>
    /// Set once in Initialize from Options.Barcode. Its EncodedText supplies the characters drawn
    /// as barcode text.
    /// </summary>
    public BarcodeData Data {
        get { return data; }
        private set { data = value; }
    }

    /// <summary>
    /// Gets the width of the encoded pattern in units.
    /// </summary>
    public double EncodedModules {
        // Raw unit count from the encoder, not pixels. Multiply it by XDimension in pixels to get
        // a width, as CalculateUpcEanWidth does.
        get { return encoder.Units; }
    }

    /// <summary>
    /// Gets the computed overall image width in pixels.
    /// </summary>
    public double ContentWidth {
        get {
            // Recomputed on every read, including the text font measurement for UPC/EAN, so
            // nothing is cached.
            return CalculateWidth();
        }
    }

    /// <summary>
    /// Assigned only in the constructor through the private setter.
    /// </summary>
    private IBarcodeSettings options;

    /// <summary>
    /// Settings of the barcode drawn by this renderer.
    /// </summary>
    public IBarcodeSettings Options {
        get { return options; }
        private set { options = value; }
    }

    /// <summary>
    /// calculates the barcode width (in pixels) based on the desired symbology
    /// </summary>
    private double CalculateWidth() {
        // UPC-A, UPC-E, EAN-13 and EAN-8 are sized from units times XDimension with text-aware
        // side extensions. Every other symbology uses the encoder's own PixelWidth with plain
        // quiet zones.
        switch (Options.Symbology) {
            case Symbology.UpcA:
            case Symbology.UpcE:
            case Symbology.Ean13:
            case Symbology.Ean8:
                return CalculateUpcEanWidth();
            default:
                return CalculateStandardWidth();
        }
    }

    /// <summary>
    /// calculate the overall image width
    /// </summary>
    private double CalculateStandardWidth() {
        // Only rectangular bearers widen the image; horizontal bearers add height, not width.
        // Example: PixelWidth 200, border 2, margins 5 and 5, padding 3 and 3, quiet zones 10 and
        // 10 and no rectangular bearers give 200 + 4 + 10 + 6 + 20 = 240 pixels.
        double result =
            // barcode magic sauce
            encoder.PixelWidth
            // consider border, drawn outside the barcode
            + Options.BorderThickness.ToPixels() * 2.0
            // consider image margins and padding, drawn outside the barcode
            + Options.ImageMargin.Left.ToPixels()
            + Options.ImageMargin.Right.ToPixels()
            + Options.ImagePadding.Left.ToPixels()
            + Options.ImagePadding.Right.ToPixels()
            // consider quietzone, drawn inside the barcode
            + Options.QuietZone.Left.ToPixels()
            + Options.QuietZone.Right.ToPixels()
            // consider rectangular bearer bars on both sides
            + GetRectangleBearerWidth() * 2;
        return result;
    }

    /// <summary>
    /// calculates the overall image width for UPC and EAN barcodes, returning in pixels
    /// </summary>
    private double CalculateUpcEanWidth() {
        // Requires the encoder to be a LinearBarcode, because the as-cast yields null otherwise
        // and reading Units then throws NullReferenceException. Example: 95 units at an XDimension
        // of 2 px give 190, a 1 px border adds 2, zero margins and padding add nothing, and
        // extensions of 24 on each side give 240.
        double width =
            // barcode magic sauce
            (encoder as LinearBarcode).Units * Options.XDimension.ToPixels()
            // consider border, drawn outside the barcode
            + Options.BorderThickness.ToPixels() * 2
            // consider image margins and padding, drawn outside the barcode
            + Options.ImageMargin.Left.ToPixels()
            + Options.ImageMargin.Right.ToPixels()
            + Options.ImagePadding.Left.ToPixels()
            + Options.ImagePadding.Right.ToPixels()
            // consider the quiet zones or the space taken by the barcode text,
            // whichever is larger, on both sides
            + GetLeftExtension()
            + GetRightExtension();
        return width;
    }

    /// <summary>
    /// Measures the first character of a fixed resolved string in the given font and returns its
    /// width plus 2 pixels and its height. The result sizes and spaces the UPC/EAN digits and the
    /// text extension.
    /// </summary>
    private SizeF MeasureSingleChar(Font font) {
        StringFormat format;
        RectangleF bounds;
        CharacterRange[] ranges;
        Region[] regions;
        SizeF size;

        // The 1000 by 1000 bitmap exists only to obtain a Graphics for measuring, and it is
        // disposed right after.
        using (Bitmap bitmap = new Bitmap(1000, 1000)) {
            using (Graphics graphics = Graphics.FromImage(bitmap)) {
                // Uses the same text rendering hint as the drawing code, so the measured glyph
                // matches the drawn one.
                graphics.TextRenderingHint = Options.TextAntiAlias;

                format = new StringFormat();

                bounds = new RectangleF(0, 0, 100, 100);
                // One range covering only character index 0, so the result is the size of a single
                // glyph rather than the whole string.
                ranges = new CharacterRange[] { new CharacterRange(0, 1) };

                format.SetMeasurableCharacterRanges(ranges);

                // The result of MeasureCharacterRanges holds one Region
                // per character range

                regions = graphics.MeasureCharacterRanges(StringResolver.Resolve("", 63390), font, bounds, format);

                // Bounds of the single returned region. The region and the format are disposed by
                // hand because neither sits in a using block.
                bounds = regions[0].GetBounds(graphics);
                regions[0].Dispose();
                format.Dispose();

                // The extra 2 pixels widen the glyph box. GetTextExtension later takes 2 back off
                // after adding the add-on spacing.
                size = new SizeF(bounds.Width + 2F, bounds.Height);
            }
        }

        return size;
    }

    /// <summary>
    /// Indicates whether the barcode was encoded and is drawn at the configured total size.
    /// </summary>
    public bool UseTotalSize {
        get { return useTotalSize; }
        set { useTotalSize = value; }
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="BarcodeRenderer"/> class based on the
    /// provided barcode settings.
    /// </summary>
    /// <param name="settings"></param>
    public BarcodeRenderer(IBarcodeSettings settings) {
        // Options must be set before Initialize, which reads Options.Barcode and
        // Options.Symbology.
        Options = settings;
        Initialize();
    }


    /// <summary>
    /// This method will start an internal initialization sequence
    /// which will define the actual barcode engine to use and
    /// define the barcode pattern and image dimensions.
    /// </summary>
    private void Initialize() {
        // Data is assigned before the factory call, so the renderer handed to the factory already
        // carries the data for Options.Barcode.
        Data = new BarcodeData(Options.Barcode);
        encoder = SymbologyEncoderFactory.CreateEncoder(Options.Symbology, this);
        // The boolean from TryEncode decides the rest of the lifecycle: true leads to a full
        // drawing at the configured total size, false to the placeholder at the default size.
        UseTotalSize = encoder.TryEncode();
    }

    /// <summary>
    /// Creates a new <see cref="Bitmap"/> instance on which the barcode will be drawn
    /// to then be written to and returned in a <see cref="MemoryStream"/> instance .
    /// </summary>
    /// <returns></returns>
    public MemoryStream RenderToStream() {
        // Resolved first, so an unsupported format throws before any stream or bitmap is created.
        ImageFormat format = GetImageFormat();
        MemoryStream result = null;
        float width;
        float height;

        // Width and height here are the final bitmap size. For 90 and 270 degree rotation, Draw
        // swaps them for its own layout space instead of swapping the bitmap.
        if (UseTotalSize) {
            width = (float)Options.TotalWidthNew.ToPixels();
            height = (float)Options.TotalHeightNew.ToPixels();
        } else {
            width = DefaultWidth;    // defaults
            height = DefaultHeight;
        }

        result = new MemoryStream();

        // The casts truncate, so 191.7 pixels becomes a 191 pixel wide bitmap.
        using (Bitmap bitmap = new Bitmap((int)width, (int)height)) {
            using (Graphics graphics = Graphics.FromImage(bitmap)) {
                // Drawn at offset 0,0 so the layout fills the bitmap from its top-left corner.
                Draw(graphics, 0, 0);
                // Saved while the Graphics is still open. The using blocks then dispose both
                // objects, leaving only the encoded bytes in the stream.
                bitmap.Save(result, format);
            }
        }
        // Rewound so the caller reads the image from its first byte. The stream is returned
        // undisposed and the caller owns it.
        result.Position = 0;
        return result;
    }


    /// <summary>
    /// Determines which <see cref="ImageFormat"/> to use when saving the generated image.
    /// </summary>
    /// <returns></returns>
    private ImageFormat GetImageFormat() {
        // Maps the settings enum to GDI+ formats. Only Gif, Jpeg and Png are accepted; any other
        // value throws a plain Exception with a resolved message.
        switch (Options.ImageFileFormat) {
            case ImageFileFormat.Gif:
                return ImageFormat.Gif;
            case ImageFileFormat.Jpeg:
                return ImageFormat.Jpeg;
            case ImageFileFormat.Png:
                return ImageFormat.Png;
            default:
                throw new Exception(StringResolver.Resolve("10635611642178139240766106211661101093508345221725102410642171714520146902400", 58919));
        }
    }



    /// <summary>
    /// Draws the barcode image at the given offset.
    /// </summary>
    /// <param name="graphics"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void Draw(Graphics graphics, int x, int y) {
        // The saved state is restored at the end of the full drawing, undoing the translation,
        // rotation and text hint set below.
        GraphicsState state = graphics.Save();

        // encoding failed: draw a message instead of the barcode
        if (!UseTotalSize) {
            // The placeholder path leaves right after drawing the message, without measuring or
            // painting any barcode parts.
            DrawPlaceholder(graphics);
            return;
        }

        // This is the bulk of the code.
        float width = (float)Options.TotalWidthNew.ToPixels(), height = (float)Options.TotalHeightNew.ToPixels();
        // size is the layout space the stages paint into. It equals the bitmap size or, for
        // quarter turns, that size with width and height swapped.
        SizeF size = SizeF.Empty;
        float rotateAngle, rotateLeft, rotateTop;

        // Each case pairs an angle with the translation that brings the rotated layout back onto
        // the bitmap. Example for Rotate90 with a 300 by 100 total size: the layout space is 100
        // wide and 300 tall and the origin moves to (300, 0). The 90 degree turn then maps layout
        // point (u, v) to (300 - v, u), which stays inside the bitmap.
        switch (Options.Rotate) {
            case RotateDegrees.Rotate90: {
                    size = new SizeF(height, width);
                    rotateAngle = 90.0F;
                    rotateLeft = width;
                    rotateTop = 0.0F;
                    break;
                }
            // Half turn: the origin moves to the opposite corner (width, height), so layout point
            // (u, v) lands at (width - u, height - v).
            case RotateDegrees.Rotate180: {
                    size = new SizeF(width, height);
                    rotateAngle = 180.0F;
                    rotateLeft = width;
                    rotateTop = height;
                    break;
                }
            // Three-quarter turn: the origin moves to (0, height), so layout point (u, v) lands at
            // (v, height - u). The layout space is swapped as for 90 degrees.
            case RotateDegrees.Rotate270: {
                    size = new SizeF(height, width);
                    rotateAngle = 270.0F;
                    rotateLeft = 0.0F;
                    rotateTop = height;
                    break;
                }
            // Rotate0 and any unlisted value draw unrotated, in the bitmap's own orientation.
            default: {
                    size = new SizeF(width, height);
                    rotateAngle = 0.0F;
                    rotateLeft = 0.0F;
                    rotateTop = 0.0F;
                    break;
                }
        }

        // Apply rotation
        if (rotateAngle > 0) {
            // Translate then rotate. GDI+ prepends by default, so points are rotated first and
            // then shifted by the rotation origin plus the x, y offset.
            graphics.TranslateTransform(rotateLeft + x, rotateTop + y);
            graphics.RotateTransform(rotateAngle);
        } else {
            // Without rotation, only the caller's offset is applied.
            graphics.TranslateTransform(x, y);
        }

        // Stage 1: Setup all local measurements
        float borderWidth = (float)Options.BorderThickness.ToPixels();

        // Measured before any painting because the positions of bars, bearers and texts below
        // stack these heights. Empty top or bottom text measures 0 by 0 and takes no space.
        SizeF lsTopText = MeasureText(graphics, Options.TopText, Options.TopTextFont);
        SizeF lsBarcode = new SizeF((float)encoder.PixelWidth, (float)Options.BarcodeHeight.ToPixels());
        // A hidden barcode text contributes zero height, so the bars and bottom text close the gap
        // it would have used.
        SizeF lsBarcodeText = Options.BarcodeTextVisible ? MeasureText(graphics, Data.EncodedText, Options.BarcodeTextFont) : new SizeF(0, 0);
        SizeF lsBotText = MeasureText(graphics, Options.BottomText, Options.BottomTextFont);

        // Stage 2: Erase the image in our background color
        using (Brush brush = new SolidBrush(Options.BackColor)) {
            // Fills the whole layout space in the background colour. Under rotation this covers
            // the whole bitmap, because size was swapped to match.
            graphics.FillRectangle(brush, 0, 0, size.Width, size.Height);
        }

        // Applies the configured hint to the texts drawn from here on.
        graphics.TextRenderingHint = Options.TextAntiAlias;

        // Stage 3: paint the border
        if (borderWidth > 0) {
            // The border comes before bars and text, so anything drawn later paints over it where
            // they overlap.
            DrawBorder(graphics, size, borderWidth);
        }

        // Stage 4: paint the bearers
        DrawBearerBars(graphics, borderWidth, lsTopText, lsBarcodeText, lsBarcode);

        // Stage 5: paint the barcode bars
        PointF barcodePos = GetBarcodePosition(borderWidth, lsTopText, lsBarcodeText);

        // The encoder paints the bars itself, starting at the computed top-left point and using
        // the barcode colour.
        encoder.Draw(graphics, Options.BarcodeColor, barcodePos);

        // Stage 6: render the top text
        PointF ptTopText = GetTopTextPosition(borderWidth, lsBarcode, lsTopText);
        DrawTopText(graphics, ptTopText);

        // Stage 7: render the barcode text

        if (Options.BarcodeTextVisible) {
            // Computed only when the barcode text is visible; its width was measured from
            // Data.EncodedText above.
            PointF barcodeTextPos = GetBarcodeTextPosition(borderWidth, lsTopText, lsBarcode, lsBarcodeText);
            // barcodePos is passed on because UPC/EAN add-on digits are placed relative to the top
            // of the bars rather than the text line.
            DrawBarcodeText(graphics, barcodeTextPos, barcodePos);
        }


        // Stage 8: render the bottom text
        PointF ptBottomText = GetBottomTextPosition(borderWidth, lsBarcode, lsTopText, lsBarcodeText, lsBotText);
        // The bottom text sits below all the stacked blocks, so its Y depends on every measured
        // height.
        DrawBottomText(graphics, ptBottomText);

        // Stage 9: overlay label

        DrawOverlayLabel(graphics, size.Width);

        // Restores the caller's transform and hint after the label is drawn.
        graphics.Restore(state);
    }

    /// <summary>
    /// Draws a centred label near the top of the image.
    /// </summary>
    private void DrawOverlayLabel(Graphics graphics, float width) {
        // Paints a translucent box 6 pixels below the layout's top edge, centred on the given
        // width, and writes a fixed resolved string in white inside it. As the last stage of Draw,
        // it lies over everything else.
        StringFormat format;
        SizeF size;
        float left;
        RectangleF rect;

        // Centre alignment in both directions places the string in the middle of the box
        // rectangle.
        format = new StringFormat();
        format.LineAlignment = StringAlignment.Center;
        format.Alignment = StringAlignment.Center;

        // Alpha 120 of 255 leaves the content underneath partly visible through the box.
        using (Brush brush = new SolidBrush(Color.FromArgb(120, Color.Black))) {
            using (Font font = new Font(FontFamily.GenericSansSerif, 12)) {
                // The box is sized to the measured string so the text fills it; the same resolved
                // string is drawn below.
                size = graphics.MeasureString(StringResolver.Resolve("20151096152840314232211017566", 60881), font);
                // Example: width 300 and a 120 pixel wide string give left = 90, which centres the
                // box.
                left = (width - size.Width) / 2;
                rect = new RectangleF(left, 6, size.Width, size.Height);
                graphics.FillRectangle(brush, rect);

                graphics.DrawString(StringResolver.Resolve("20151096152840314232211017566", 60881), font, Brushes.White, rect, format);
            }
        }
    }

    /// <summary>
    /// Draws a message instead of the barcode when it could not be encoded.
    /// </summary>
    private void DrawPlaceholder(Graphics graphics) {

        // Clear fills the clipping region white without using the world transform, wiping anything
        // drawn before.
        graphics.Clear(Color.White);
        graphics.TextRenderingHint = Options.TextAntiAlias;
        using (Font font = new Font(FontFamily.GenericSansSerif, 10)) {
            const string kStrTitle = "39327738100600 0064 0085 939910084 45270 602411664 5320 353335253525";
            // The message is a fixed resolved string drawn at the surface origin in 10 point black
            // sans serif.
            graphics.DrawString(StringResolver.Resolve(kStrTitle, 59486), font, Brushes.Black, 0, 0);
        }
    }

    /// <summary>
    /// returns size of bearer bars
    /// </summary>
    private double GetBearerBarWidth() {
        // Horizontal bars above and below apply to Interleaved 2 of 5 whenever a bearer style
        // other than None is set, rectangle included. Any other symbology gets 0.
        if (Options.Symbology == Symbology.Interleaved2Of5 &&
              Options.Interleaved2Of5Options.BearerBars != Interleaved2Of5BearerBars.None)
            return Options.Interleaved2Of5Options.BearerBarsWidth.ToPixels();
        return 0;
    }

    /// <summary>
    /// returns size of rectangular bearer bars
    /// </summary>
    private double GetRectangleBearerWidth() {
        // Side bars come only with the Rectangle style, so this is 0 for a horizontal-only style
        // while GetBearerBarWidth is not.
        if (Options.Symbology == Symbology.Interleaved2Of5 &&
              Options.Interleaved2Of5Options.BearerBars == Interleaved2Of5BearerBars.Rectangle)
            return Options.Interleaved2Of5Options.BearerBarsWidth.ToPixels();
        return 0;
    }

    /// <summary>
    /// get the short bar offset, only for EAN, UPCA, UPCE .
    /// </summary>
    private double GetShortBarOffset() {
        // Returns the encoder's ShortBarOffset for the four UPC/EAN symbologies; the position
        // helpers subtract it to raise the barcode text and bottom text. The direct cast throws
        // InvalidCastException if such a symbology has an encoder that is not a LinearBarcode.
        switch (Options.Symbology) {
            case Symbology.UpcA:
            case Symbology.UpcE:
            case Symbology.Ean13:
            case Symbology.Ean8: {
                    return ((LinearBarcode)encoder).ShortBarOffset;
                }
            default: {
                    return 0;
                }
        }
    }

    /// <summary>
    /// Calculates where to position the top text.
    /// </summary>
    private PointF GetTopTextPosition(float borderWidth, SizeF barcodeSize, SizeF textSize) {
        // The X sums match GetBarcodePosition (left extension plus side bearer), so alignments are
        // measured from the bars' left edge across barcodeSize.Width.
        float leftExtension = GetLeftExtension();
        float rectBearerWidth = (float)GetRectangleBearerWidth();
        PointF result = new PointF();
        // An alignment outside Left, Center and Right leaves the point at (0, 0).
        switch (Options.TopTextAlignment) {
            case System.Windows.Forms.HorizontalAlignment.Left: {
                    // Top text starts directly inside border, margin and padding. The top quiet
                    // zone is not added, so the text sits above it.
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels();
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + rectBearerWidth;
                    break;
                }
            case System.Windows.Forms.HorizontalAlignment.Center: {
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels();
                    // Example: bars 200 wide and text 60 wide add (200 - 60) / 2 = 70 past the
                    // bars' left edge.
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + (barcodeSize.Width - textSize.Width) / 2
                        + rectBearerWidth;
                    break;
                }
            case System.Windows.Forms.HorizontalAlignment.Right: {
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels();
                    // The right edge of the text lines up with the right end of the bars. A text
                    // wider than the bars gives a negative offset and starts left of them.
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + barcodeSize.Width - textSize.Width
                        + rectBearerWidth;
                    break;
                }
            default: {
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Calculates where to position the bottom text.
    /// </summary>
    private PointF GetBottomTextPosition(float borderWidth, SizeF barcodeSize, SizeF topTextSize, SizeF barcodeTextSize, SizeF bottomTextSize) {
        // Y stacks the same blocks as the bottom barcode text, plus that text's height. The height
        // is zero when the barcode text is hidden. When the barcode text is on top it still
        // counts, because the bars were moved down by it.
        float shortBarOffset = (float)GetShortBarOffset();
        float leftExtension = GetLeftExtension();
        float bearerWidth = (float)GetBearerBarWidth();
        float rectBearerWidth = (float)GetRectangleBearerWidth();
        PointF result = new PointF();
        switch (Options.BottomTextAlignment) {
            case System.Windows.Forms.HorizontalAlignment.Left: {
                    // Example: border 2, margin 5, padding 3, quiet zones 10 and 10, top text 20,
                    // bars 80, barcode text 15, no bearers and no short bar offset give Y = 145.
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + (float)Options.QuietZone.Bottom.ToPixels()
                        + topTextSize.Height
                        + barcodeSize.Height
                        + barcodeTextSize.Height
                        + bearerWidth * 2
                        - shortBarOffset;
                    // X alignment uses the bars' left edge, including the left extension, exactly
                    // as in GetTopTextPosition.
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + rectBearerWidth;
                    break;
                }
            case System.Windows.Forms.HorizontalAlignment.Center: {
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + (float)Options.QuietZone.Bottom.ToPixels()
                        + topTextSize.Height
                        + barcodeSize.Height
                        + barcodeTextSize.Height
                        + bearerWidth * 2
                        - shortBarOffset;
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + (barcodeSize.Width - bottomTextSize.Width) / 2
                        + rectBearerWidth;
                    break;
                }
            case System.Windows.Forms.HorizontalAlignment.Right: {
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + (float)Options.QuietZone.Bottom.ToPixels()
                        + topTextSize.Height
                        + barcodeSize.Height
                        + barcodeTextSize.Height
                        + bearerWidth * 2
                        - shortBarOffset;
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + barcodeSize.Width - bottomTextSize.Width
                        + rectBearerWidth;
                    break;
                }
            default: {
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Calculates where to position the barcode text.
    /// </summary>
    private PointF GetBarcodeTextPosition(float borderWidth, SizeF topTextSize, SizeF barcodeSize, SizeF barcodeTextSize) {
        // The X values here use QuietZone.Left, where the bars use the larger left extension. For
        // LinearBarcode encoders, DrawBarcodeText uses only the Y from here and computes its own
        // X.
        float shortBarOffset = (float)GetShortBarOffset();
        float bearerWidth = (float)GetBearerBarWidth();
        float rectBearerWidth = (float)GetRectangleBearerWidth();

        PointF result = new PointF();
        // A position outside the six listed values leaves the point at (0, 0).
        switch (Options.BarcodeTextPosition) {
            case BarcodeTextPosition.BottomLeft: {
                    // Below the bars, Y passes the top text, both quiet zones, the bars and both
                    // bearers, then moves up by the short bar offset. Example: border 2, margin 5,
                    // padding 3, quiet zones 10 and 10, bars 80, top text 20 and no bearers or
                    // offset give 130.
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + barcodeSize.Height
                        + bearerWidth * 2
                        + (float)Options.QuietZone.Bottom.ToPixels()
                        + topTextSize.Height
                        - shortBarOffset;
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + (float)Options.QuietZone.Left.ToPixels()
                        + rectBearerWidth;
                    break;
                }
            case BarcodeTextPosition.BottomCenter: {
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + (float)Options.QuietZone.Bottom.ToPixels()
                        + topTextSize.Height
                        + barcodeSize.Height
                        + bearerWidth * 2
                        - shortBarOffset;
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + (float)Options.QuietZone.Left.ToPixels()
                        + (barcodeSize.Width - barcodeTextSize.Width) / 2
                        + rectBearerWidth;
                    break;
                }
            case BarcodeTextPosition.BottomRight: {
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + (float)Options.QuietZone.Bottom.ToPixels()
                        + topTextSize.Height
                        + barcodeSize.Height
                        + bearerWidth * 2
                        - shortBarOffset;
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + (float)Options.QuietZone.Left.ToPixels()
                        + barcodeSize.Width - barcodeTextSize.Width
                        + rectBearerWidth;
                    break;
                }
            case BarcodeTextPosition.TopLeft: {
                    // Above the bars, the text sits right under the top text and before the top
                    // quiet zone, matching GetBarcodePosition, which pushes the bars down by this
                    // text's height.
                    result.Y = borderWidth
                        + topTextSize.Height
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels();
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + (float)Options.QuietZone.Left.ToPixels()
                        + rectBearerWidth;
                    break;
                }
            case BarcodeTextPosition.TopCenter: {
                    result.Y = borderWidth
                        + topTextSize.Height
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels();
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + (float)Options.QuietZone.Left.ToPixels()
                        + (barcodeSize.Width - barcodeTextSize.Width) / 2
                        + rectBearerWidth;
                    break;
                }
            case BarcodeTextPosition.TopRight: {
                    result.Y = borderWidth
                        + topTextSize.Height
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels();
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + (float)Options.QuietZone.Left.ToPixels()
                        + barcodeSize.Width - barcodeTextSize.Width
                        + rectBearerWidth;
                    break;
                }
            default: {
                    break;
                }
        }
        return result;
    }

    // calculate the extra space on left/right due to the text size
    // this is required only for EAN/UPC.
    /// <summary>
    /// returns padding width: for UPC and EAN barcodes other than EAN8 only.
    /// pixel
    /// </summary>
    /// <returns></returns>
    private float GetTextExtension() {
        // Extra side space for the digits printed outside the bars. It is 0 for encoders that are
        // not LinearBarcode and for EAN-8.
        float result = 0;
        if (encoder is LinearBarcode && Options.Symbology != Symbology.Ean8) {
            // AddOnSpacing is in units, so it is scaled by XDimension in pixels.
            float xSize = (float)((encoder as LinearBarcode).AddOnSpacing * Options.XDimension.ToPixels());
            // Example: a measured char width of 12 (already including MeasureSingleChar's extra
            // 2), AddOnSpacing 7 and XDimension 2 give 12 + 14 - 2 = 24 pixels.
            result = MeasureSingleChar(Options.BarcodeTextFont).Width + xSize - 2F;
        }
        return result;
    }

    /// <summary>
    /// Calculates where to position the barcode bars.
    /// </summary>
    private PointF GetBarcodePosition(float borderWidth, SizeF topTextSize, SizeF barcodeTextSize) {
        // The bars start below the top bearer, so bearerWidth is added once here and the bottom
        // bearer follows the bars.
        float bearerWidth = (float)GetBearerBarWidth();
        float rectBearerWidth = (float)GetRectangleBearerWidth();
        float leftExtension = GetLeftExtension();    // quiet zone or extra space for EAN UPC text
        PointF result = new PointF();
        // Top positions also move the bars down by the barcode text height, while bottom positions
        // leave room below instead. Any other value leaves (0, 0).
        switch (Options.BarcodeTextPosition) {
            case BarcodeTextPosition.TopLeft:
            case BarcodeTextPosition.TopCenter:
            case BarcodeTextPosition.TopRight: {
                    // Example: border 2, margin 5, padding 3, top quiet zone 10, top text 20,
                    // barcode text 15 and bearer 4 give Y = 59. The matching bottom case gives 44.
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + topTextSize.Height
                        + barcodeTextSize.Height
                        + bearerWidth;
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + rectBearerWidth;
                    break;
                }
            case BarcodeTextPosition.BottomLeft:
            case BarcodeTextPosition.BottomCenter:
            case BarcodeTextPosition.BottomRight: {
                    result.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + topTextSize.Height
                        + bearerWidth;
                    result.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + leftExtension
                        + rectBearerWidth;
                    break;
                }
            default: {
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Draws the border around the image.
    /// pixel
    /// </summary>
    private void DrawBorder(Graphics graphics, SizeF size, float borderWidth) {
        // A pen is centred on its path, so the corners are pulled in by half the pen width to keep
        // the stroke inside the margins. Example: border 4 and top margin 5 put the top edge at y
        // = 7, with its stroke covering 5 to 9.
        float half = borderWidth / 2.0f;

        PointF topLeft,
            topRight,
            bottomRight,
            bottomLeft,
            closing;

        PointF[] points;

        topLeft = new PointF(
            (float)Options.ImageMargin.Left.ToPixels(),
            (float)Options.ImageMargin.Top.ToPixels() + half);

        topRight = new PointF(
            size.Width - (float)Options.ImageMargin.Right.ToPixels() - half,
            (float)Options.ImageMargin.Top.ToPixels() + half);

        bottomRight = new PointF(
            size.Width - (float)Options.ImageMargin.Right.ToPixels() - half,
            size.Height - (float)Options.ImageMargin.Bottom.ToPixels() - half);

        bottomLeft = new PointF(
            half + (float)Options.ImageMargin.Left.ToPixels(),
            size.Height - (float)Options.ImageMargin.Bottom.ToPixels() - half);

        closing = new PointF(
            half + (float)Options.ImageMargin.Left.ToPixels(),
            half + (float)Options.ImageMargin.Top.ToPixels());

        // Five points, the last one back at the top-left corner, make DrawLines trace a closed
        // outline.
        points = new PointF[] { topLeft, topRight, bottomRight, bottomLeft, closing };

        // The pen width equals the border thickness and the dash style comes from the settings.
        // The pen is disposed after the single call.
        using (Pen pen = new Pen(Options.BorderColor, borderWidth)) {
            pen.DashStyle = Options.BorderDashStyle;
            graphics.DrawLines(pen, points);
        }
    }

    /// <summary>
    /// Add bearer bars for Interleaved 2 of 5, if required. The bars are
    /// drawn above and below the barcode, and also beside it for rectangular bearers.
    /// pixel
    /// </summary>
    private void DrawBearerBars(Graphics graphics, float borderWidth, SizeF topTextSize, SizeF barcodeTextSize, SizeF barcodeSize) {
        float bearerWidth, rectBearerWidth;
        PointF point;
        // Leaves only when no bearer style is set and the width is not positive. Otherwise the
        // widths below decide the bar sizes, and they are 0 outside Interleaved 2 of 5.
        if (Options.Interleaved2Of5Options.BearerBars == Interleaved2Of5BearerBars.None &&
              Options.Interleaved2Of5Options.BearerBarsWidth.ToPixels() <= 0) {
            return;
        }
        bearerWidth = (float)GetBearerBarWidth();
        rectBearerWidth = (float)GetRectangleBearerWidth();

        point = new PointF();

        // The Y values equal GetBarcodePosition's minus one bearer width, so the top bearer ends
        // where the bars start. X starts before the left quiet zone, so the bearers span it.
        switch (Options.BarcodeTextPosition) {
            case BarcodeTextPosition.TopLeft:
            case BarcodeTextPosition.TopCenter:
            case BarcodeTextPosition.TopRight: {
                    point.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + topTextSize.Height
                        + barcodeTextSize.Height;
                    point.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + rectBearerWidth;
                    break;
                }
            case BarcodeTextPosition.BottomLeft:
            case BarcodeTextPosition.BottomCenter:
            case BarcodeTextPosition.BottomRight: {
                    point.Y = borderWidth
                        + (float)Options.ImageMargin.Top.ToPixels()
                        + (float)Options.ImagePadding.Top.ToPixels()
                        + (float)Options.QuietZone.Top.ToPixels()
                        + topTextSize.Height;
                    point.X = borderWidth
                        + (float)Options.ImageMargin.Left.ToPixels()
                        + (float)Options.ImagePadding.Left.ToPixels()
                        + rectBearerWidth;
                    break;
                }
            default: {
                    break;
                }
        }
        using (Brush brush = new SolidBrush(Options.BarcodeColor)) {
            // The top bar spans the bars plus both quiet zones.
            graphics.FillRectangle(brush,
                point.X,
                point.Y,
                barcodeSize.Width + (float)Options.QuietZone.Left.ToPixels() + (float)Options.QuietZone.Right.ToPixels(),
                bearerWidth);
            // The bottom bar starts one bearer width plus the bar height below the top bar's Y,
            // directly under the bars.
            graphics.FillRectangle(brush,
                point.X,
                point.Y + barcodeSize.Height + bearerWidth,
                barcodeSize.Width + (float)Options.QuietZone.Left.ToPixels() + (float)Options.QuietZone.Right.ToPixels(),
                bearerWidth);


            if (Options.Interleaved2Of5Options.BearerBars == Interleaved2Of5BearerBars.Rectangle) {
                // Side bars stand left of point.X and right of the horizontal span, tall enough to
                // cover both horizontal bars and the bars between them. Example: point.X 14, side
                // bearer 4, bars 200 and quiet zones 10 and 10 put the side bars at x 10 and x
                // 234, each 4 wide.
                graphics.FillRectangle(brush, point.X - rectBearerWidth,
                    point.Y, rectBearerWidth, barcodeSize.Height + bearerWidth * 2);
                graphics.FillRectangle(brush, point.X + barcodeSize.Width + (float)Options.QuietZone.Left.ToPixels() + (float)Options.QuietZone.Right.ToPixels(),
                                  point.Y, rectBearerWidth, barcodeSize.Height + bearerWidth * 2);
            }
        }
    }

    /// <summary>
    /// Actually write out the top text in the default Graphics handler.
    /// </summary>
    private void DrawTopText(Graphics graphics, PointF position) {
        using (Brush brush = new SolidBrush(Options.TopTextColor)) {
            graphics.DrawString(Options.TopText, Options.TopTextFont, brush, position);
        }
    }


    /// <summary>
    /// Return how large an extension from the left and right respectfully the
    /// barcode has: pixels
    /// </summary>
    private float GetLeftExtension() {
        // Takes the larger of the left quiet zone and the text extension, so digits printed beside
        // the bars get at least the room they need. Example: quiet zone 10 and extension 24 give
        // 24.
        float s = GetTextExtension();
        return Math.Max((float)Options.QuietZone.Left.ToPixels(), s);
    }

    private float GetRightExtension() {
        // Same rule on the right, using the one text extension value shared by both sides.
        float s = GetTextExtension();
        return Math.Max((float)Options.QuietZone.Right.ToPixels(), s);
    }

    /// <summary>
    /// Sends LinearBarcode encoders to per-digit UPC/EAN drawing; for other encoders it draws the
    /// whole encoded text at textPos.
    /// </summary>
    private void DrawBarcodeText(Graphics graphics, PointF textPos, PointF barcodePos) {
        graphics.TextRenderingHint = Options.TextAntiAlias;
        float offsetX;
        if (encoder is LinearBarcode) {
            // if the left quiet zone is wider than the space needed for the
            // barcode text, shift the text by the difference.
            offsetX = 0.0f;
            // The offset is the part of the left quiet zone beyond the text extension. Example:
            // quiet zone 20 and text extension 12 leave 8, and adding border 2, margin 5 and
            // padding 3 gives x = 18.
            float textExtension = GetTextExtension();
            float quietLeft = (float)Options.QuietZone.Left.ToPixels();
            if (quietLeft > textExtension) {
                offsetX = quietLeft - textExtension;
            }
            offsetX += (float)Options.BorderThickness.ToPixels()
                + (float)Options.ImageMargin.Left.ToPixels()
                + (float)Options.ImagePadding.Left.ToPixels();
            // Only textPos.Y is used; DrawUpcEanText places each character from x plus its unit
            // positions.
            DrawUpcEanText(graphics, offsetX, textPos.Y, barcodePos);
        } else {
            using (Brush brush = new SolidBrush(Options.BarcodeTextColor)) {
                graphics.DrawString(Data.EncodedText, Options.BarcodeTextFont, brush, textPos.X, textPos.Y);
            }
        }
    }

    /// <summary>
    /// (pixel)
    /// upca, upce, ean13 only
    /// </summary>
    private void DrawAscentAlignedString(string text, Graphics graphics, Font font, Brush brush, PointF position) {
        // Moves the drawing point up by the font's ascent, rounded to a whole pixel, so the given
        // Y is where the baseline falls. GenericTypographic drops GDI+'s default padding around
        // the glyph.
        float ascent = GetAscentPixels(graphics, font);
        graphics.DrawString(text, font, brush, new PointF(position.X, position.Y - (int)(ascent + 0.5f)), StringFormat.GenericTypographic);
    }

    /// <summary>
    /// (pixel)
    /// </summary>
    private float GetAscentPixels(Graphics graphics, Font font) {
        // Ascent in points is the font size scaled by cell ascent over em height, and DpiY / 72
        // turns points into pixels. Example: a 12 point font with em height 2048 and cell ascent
        // 1854 has about 10.86 points, which is about 14.48 pixels at 96 dpi.
        float ascent = font.SizeInPoints / font.FontFamily.GetEmHeight(font.Style) * font.FontFamily.GetCellAscent(font.Style);
        return graphics.DpiY / 72f * ascent;
    }

    /// <summary>
    /// Draws the text under the barcode for UPC and EAN barcodes, one character
    /// at a time. Characters of elements marked 'S' are printed in a smaller font.
    /// The digits of a 2 or 5 digit add-on, if any, follow.
    /// </summary>
    private void DrawUpcEanText(Graphics graphics, float x, float y, PointF barcodePos) {
        // The encoder must also implement IBarElementSet; its Elements give each text group's
        // Start and End in units and its character count.
        IBarElementSet barcodeUpcEan = encoder as IBarElementSet;
        Font font = Options.BarcodeTextFont;

        using (Brush barcodeTextBrush = new SolidBrush(Options.BarcodeTextColor)) {
            /* Smaller font for the characters of 'S' elements. */
            using (Font smallerFont = new Font(font.FontFamily, font.Size * 0.8f, font.Style)) {
                // Adding the regular ascent here and subtracting each font's own ascent in
                // DrawAscentAlignedString puts regular and smaller characters on one baseline,
                // with the top of the regular glyph cell at y.
                float vertPxOffset = GetAscentPixels(graphics, font);
                // Both single-character boxes are measured once and reused for every character.
                SizeF regFontSizeOfString = MeasureSingleChar(font);
                SizeF smallFontSizeOfString = MeasureSingleChar(smallerFont);
                // Shared cursor into Data.EncodedText. Elements consume characters in order, and
                // the add-on digits continue from where the elements stop.
                int charIndexInEntireSequence = 0;
                double xDimension = Options.XDimension.ToPixels();

                foreach (BarElement ea in barcodeUpcEan.Elements) {
                    SizeF widthOfOneString;
                    Font curFont;
                    // 'S' elements use the 80 percent font and its narrower box for centring;
                    // other elements use the text font.
                    if (ea.FontSize == 'S') {
                        widthOfOneString = smallFontSizeOfString;
                        curFont = smallerFont;
                    } else {
                        widthOfOneString = regFontSizeOfString;
                        curFont = font;
                    }

                    double xSpacing = 0;
                    if (ea.CharCount > 1) {
                        // Spreads regular-width characters so the first starts at Start and the
                        // last ends at End. Example: Start 3, End 45, XDimension 2, 6 characters
                        // and char width 10 give (84 - 10) / 5 = 14.8 pixels between characters.
                        xSpacing = ((ea.End - ea.Start) * xDimension - regFontSizeOfString.Width) / (ea.CharCount - 1);
                    }

                    // render one character at a time. Centering each character needs to be
                    // specially manipulated.
                    for (int c = 0; c < ea.CharCount && charIndexInEntireSequence < Data.EncodedText.Length; c++) {
                        // The loop stops early when the encoded text runs out, so an element may
                        // print fewer than CharCount characters.
                        char currCharValue = Data.EncodedText[charIndexInEntireSequence++];
                        string currChar = currCharValue.ToString();

                        double span = ea.End - ea.Start;
                        // Fallback for one character or non-positive spacing: the span is cut into
                        // CharCount + 1 equal parts and character c sits at mark c + 1. Example:
                        // Start 0, End 7, one character and XDimension 2 give (0 + 3.5) * 2 = 7
                        // pixels.
                        double hCentered = (ea.Start + span / (ea.CharCount + 1) * (c + 1)) * xDimension;
                        if (xSpacing > 0) {
                            // Continuing the spacing example, the centres are 6 + 5 + 14.8 * c, so
                            // 11 for the first character and 85 for the sixth.
                            hCentered = ea.Start * xDimension
                                + widthOfOneString.Width / 2
                                + xSpacing * c;
                        }

                        // With leading digits, the element's alignment letter shifts the position
                        // by a whole, a half or no character width. Without them, the centre is
                        // turned into a left edge.
                        if (barcodeUpcEan.LeadingDigits > 0) {
                            switch (ea.Alignment) {
                                case 'R': {
                                        break;
                                    }
                                case 'L': {
                                        hCentered += widthOfOneString.Width;
                                        break;
                                    }
                                case 'C': {
                                        hCentered += widthOfOneString.Width / 2.0;
                                        break;
                                    }
                                default: {
                                        // Any alignment letter other than R, L or C throws, but
                                        // only when LeadingDigits is positive.
                                        throw new InvalidEnumArgumentException();
                                    }
                            }
                        } else {
                            hCentered -= widthOfOneString.Width / 2;
                        }

                        // Adds the caller's x offset and half a pixel; the vertical point is the
                        // shared baseline reference.
                        PointF em = new PointF((float)hCentered + x + 0.5f, vertPxOffset + y);
                        DrawAscentAlignedString(currChar, graphics, curFont, barcodeTextBrush, em);
                    }
                }
                // SevenDigitBarcode encoders stop here and skip the add-on digits.
                if (encoder is SevenDigitBarcode) {
                    // no add-on digits to draw
                    return;
                }

                // Add-on digits start where the main element set ends, at TotalWidth units. The
                // span is 14 units for two digits and 41 for five; any other AddOnMode leaves zero
                // digits and the loop below does nothing.
                int charsToRender = 0;
                double leftExact = barcodeUpcEan.TotalWidth;
                double rightExact = 0;

                switch ((encoder as LinearBarcode).AddOnMode) {
                    case AddOnOptions.Add2: {
                            rightExact = leftExact + 14;
                            charsToRender = 2;
                            break;
                        }
                    case AddOnOptions.Add5: {
                            rightExact = leftExact + 41;
                            charsToRender = 5;
                            break;
                        }
                }

                // Three pixels narrower than the measured box, which already carries
                // MeasureSingleChar's extra 2.
                float charWidth = regFontSizeOfString.Width - 3f;

                // Spreads the digits across the add-on span as for the main elements. Example: two
                // digits, XDimension 2 and char width 7 give (28 - 7) / 1 = 21 pixels apart.
                double addOnSpacing = ((rightExact - leftExact) * xDimension - charWidth) / (charsToRender - 1);

                for (int j = 0; j < charsToRender && charIndexInEntireSequence < Data.EncodedText.Length; j++) {
                    double dist = rightExact - leftExact;
                    // divide by columns + 1, to get column width
                    double hCentered = (leftExact + dist / (charsToRender + 1) * (j + 1)) * xDimension;
                    // Continuing the example with TotalWidth 95, the first digit centre is 190 +
                    // 3.5 = 193.5 and the second 214.5, before the shift below.
                    if (addOnSpacing > 0) {
                        hCentered = leftExact * xDimension
                            + charWidth / 2
                            + addOnSpacing * j;
                    }
                    // Shifts each digit by charWidth / 1.7, about 4.1 pixels for a width of 7.
                    hCentered += charWidth / 1.7;
                    // Y comes from the top of the bars, not from the text line, so the cell top of
                    // each add-on digit lines up with the top of the bars.
                    PointF p6 = new PointF((float)hCentered + x, barcodePos.Y + vertPxOffset);
                    String currChar = Data.EncodedText[charIndexInEntireSequence++].ToString();
                    DrawAscentAlignedString(currChar, graphics, Options.BarcodeTextFont, barcodeTextBrush, p6);
                }
            }
        }
    }


    /// <summary>
    /// Actually write out the bottom text in the default Graphics handler.
    /// </summary>
    private void DrawBottomText(Graphics graphics, PointF position) {
        using (Brush brush = new SolidBrush(Options.BottomTextColor)) {
            graphics.DrawString(Options.BottomText, Options.BottomTextFont, brush, position);
        }
    }


    /// <summary>
    /// Measure the resulting string from GDI+ based on its pixel width and height.
    /// </summary>
    /// <returns></returns>
    private SizeF MeasureText(Graphics graphics, string text, Font font) {
        // Null or empty text measures 0 by 0, so optional texts take no space in the layout.
        if (string.IsNullOrEmpty(text)) {
            return new SizeF(0, 0);
        }
        StringFormat format = new StringFormat();
        RectangleF bounds = new RectangleF(0, 0, 1000, 1000);
        CharacterRange[] ranges;
        Region[] regions;

        // One range over the whole string yields a single region for all of it.
        ranges = new CharacterRange[] { new CharacterRange(0, text.Length) };

        format.SetMeasurableCharacterRanges(ranges);

        // The result of MeasureCharacterRanges holds one Region
        // per character range

        regions = graphics.MeasureCharacterRanges(text, font, bounds, format);

        bounds = regions[0].GetBounds(graphics);
        regions[0].Dispose();
        format.Dispose();

        // Uses Right and Bottom rather than Width and Height, so any offset of the glyphs from the
        // origin is counted, plus one pixel. Example: bounds at X 2 with width 50 give a width of
        // 53.
        return new SizeF(bounds.Right + 1, bounds.Bottom + 1);
    }
}
