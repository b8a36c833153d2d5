/*
 * Turns an EncodedText of 'n' and 'w' letters into units and bar rectangles, with WideRatio
 * setting how many narrow widths a wide element spans. Derived classes must set WideRatio before
 * TryEncode runs.
 */
using System.Collections.Generic;
using System.Drawing;

internal abstract class WideNarrowEncoder : BarcodeEncoderBase
{
	protected double WideRatio { get; set; }

	protected WideNarrowEncoder(BarcodeRenderer renderer)
		: base(renderer)
	{
	}

	protected override double ComputeUnits()
	{
		double total = 0;
		foreach (char c in EncodedText)
		{
			// With WideRatio 3, "nwn" totals 1 + 3 + 1 = 5 units, and letters other than n and w
			// add nothing.
			if (c == 'n')
				total++;
			else if (c == 'w')
				total += WideRatio;
		}
		return total;
	}

	protected override List<RectangleF> BuildBars()
	{
		List<RectangleF> result = new List<RectangleF>();
		float x = (float)context.Options.XDimension.ToPixels();
		float w = (float)(WideRatio * x);
		var height = (int)context.Options.BarcodeHeight.ToPixels();
		float xPos = 0;
		bool bar = true;

		foreach (char c in EncodedText)
		{
			float barWidth = c == 'n' ? x : w;
			if (bar)
			{
				result.Add(new RectangleF(xPos, 0, barWidth, height));
			}
			bar = !bar;
			xPos += barWidth;
		}
		return result;
	}
}
