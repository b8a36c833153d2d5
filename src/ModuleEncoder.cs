using System.Collections.Generic;
using System.Drawing;

internal abstract class ModuleEncoder : BarcodeEncoderBase
{
	protected ModuleEncoder(BarcodeRenderer bcx)
		: base(bcx)
	{
	}

	protected override List<RectangleF> BuildBars()
	{
		List<RectangleF> result = new List<RectangleF>();
		float x = (float)context.Options.XDimension.ToPixels();
		var height = (int)context.Options.BarcodeHeight.ToPixels();
		float x_pos = 0;
		bool bar = true;

		foreach (char c in EncodedText)
		{
			int ord = BarcodeUtilities.DigitValue(c);
			float bar_adj = ord * x;
			if (bar)
			{
				result.Add(new RectangleF(x_pos, 0, bar_adj, height));
			}
			bar = !bar;
			x_pos += bar_adj;
		}
		return result;
	}

	protected override double ComputeUnits()
	{
		double total = 0;
		foreach (char c in EncodedText)
		{
			int ord = BarcodeUtilities.DigitValue(c);
			total += ord;
		}
		return total;
	}
}
