/*
 * Builds bars and units from an EncodedText in which each character's digit value is a module
 * count for alternating bar and space elements, starting with a bar.
 */
using System.Collections.Generic;
using System.Drawing;

internal abstract class ModuleEncoder : BarcodeEncoderBase
{
	protected ModuleEncoder(BarcodeRenderer renderer)
		: base(renderer)
	{
	}

	protected override List<RectangleF> BuildBars()
	{
		List<RectangleF> result = new List<RectangleF>();
		float x = (float)context.Options.XDimension.ToPixels();
		var height = (int)context.Options.BarcodeHeight.ToPixels();
		float xPos = 0;
		bool bar = true;

		foreach (char c in EncodedText)
		{
			int modules = BarcodeUtilities.DigitValue(c);
			float barWidth = modules * x;
			// Only bar elements get a rectangle, while spaces just advance xPos, so "2112" gives
			// bars at 0 and 3x and a total of 6 units.
			if (bar)
			{
				result.Add(new RectangleF(xPos, 0, barWidth, height));
			}
			bar = !bar;
			xPos += barWidth;
		}
		return result;
	}

	protected override double ComputeUnits()
	{
		double total = 0;
		foreach (char c in EncodedText)
		{
			int modules = BarcodeUtilities.DigitValue(c);
			total += modules;
		}
		return total;
	}
}
