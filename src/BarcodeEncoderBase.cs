using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

internal abstract class BarcodeEncoderBase
{
	private List<RectangleF> rects;
	protected readonly BarcodeRenderer context;
	protected BarcodeData Data { get { return context.Data; } }
	protected virtual int MinLength { get { return 1; } }

	protected BarcodeEncoderBase(BarcodeRenderer renderer)
	{
		context = renderer;
	}

	protected abstract string EncodeText();

	protected abstract List<RectangleF> BuildBars();

	protected abstract double ComputeUnits();

	public bool TryEncode()
	{
		this.IsValid = Data.EncodedText.Length >= MinLength && Validate();
		if (!IsValid)
			return false;
		Prepare();
		this.EncodedText = EncodeText();
		this.Units = ComputeUnits();
		this.PixelWidth = (int)(this.Units * context.Options.XDimension.ToPixels());
		rects = BuildBars();
		return true;
	}

	/// <summary>
	/// Draws this barcode to the graphics, at the specified origin point and with the specified color.
	/// </summary>
	/// <param name="graphics">Graphics to draw with.</param>
	/// <param name="color">Color to flood barcode.</param>
	/// <param name="origin">Point where the barcode should be drawn, from the top-left.</param>
	public void Draw(Graphics graphics, Color color, PointF origin)
	{
		List<RectangleF> adjusted = new List<RectangleF>(rects.Count);

		for (int i = 0; i < rects.Count; i++)
		{
			adjusted.Add(new RectangleF(origin.X + rects[i].X, origin.Y + rects[i].Y, rects[i].Width, rects[i].Height));
		}
		Brush brush = new SolidBrush(color);
		graphics.FillRectangles(brush, adjusted.ToArray());
		brush.Dispose();
	}

	/// <summary>
	/// If this barcode is valid, this is the pixel size which will output.
	/// </summary>
	public double PixelWidth
	{
		get { return pixelWidth; }
		private set { pixelWidth = value; }
	}

	/// <summary>
	/// The length of this barcode in 'X' (unit).
	/// </summary>
	public double Units { get; set; }

	/// <summary>
	/// Analyzes data to evaluate its fit with the symbology.
	/// </summary>
	/// <returns>True if data fits within symbology rules.</returns>
	protected abstract bool Validate();

	/// <summary>
	/// Executes method after evaluation with <see cref="Validate"/>.
	/// </summary>
	protected virtual void Prepare() { }

	protected string EncodedText { get; private set; }

	/// <summary>
	/// True if the ruleset has been found to accept this data. Will never be true without calling <see cref="Validate"/>.
	/// </summary>
	public bool IsValid { get; private set; }

	private double pixelWidth;
}
