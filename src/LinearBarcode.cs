/*
 * Turns a digit string into a string of element widths and then into bar rectangles for a family
 * of guard-framed linear symbols. Derived types check and pad the data, then build EncodedText
 * from the guard constants, the digit pattern tables and the add-on helpers. Each character of
 * EncodedText is one element's width in modules. BuildBars walks that string, alternating bar and
 * space from a leading bar, and ComputeUnits sums the same widths, so both depend on the same
 * EncodedText. Check digits and add-on parity choices are worked out here from the digit data.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using RenlaLia.WinForms;

internal abstract class LinearBarcode : BarcodeEncoderBase, IBarElementSet
{
	#region Constructor

	protected LinearBarcode(BarcodeRenderer renderer)
		: base(renderer)
	{
		// Both flags start true. With the derived Prepare methods shown, this means input lacking
		// the check digit gets one appended, and a supplied check digit is replaced by a computed
		// one.
		CheckDigitMissing = true;
		CheckDigitPresent = true;
	}

	#endregion

	#region Member Fields / Properties

	protected const string StartGuard = "111";
	protected const string CenterGuard = "11111";
	protected const string EndGuard = "111";
	private const string EXTENSION_FIRST_SEGMENT = "112";

	public abstract bool SupportsAddOn { get; }

	protected abstract int[] FullHeightIndices { get; }

	public abstract double LabelWidth { get; }

	public abstract BarElement[] GuardRanges { get; }

	public abstract int LeadingDigits { get; }

	public abstract double AddOnSpacing { get; }

	public abstract double TrailingSpacing { get; }

	public bool CheckDigitMissing
	{
		get { return mCheckDigitMissing; }
		set { mCheckDigitMissing = value; }
	}

	public bool CheckDigitPresent
	{
		get { return mCheckDigitPresent; }
		set { mCheckDigitPresent = value; }
	}

	public AddOnOptions AddOnMode
	{
		get { return mAddOnMode; }
		set { mAddOnMode = value; }
	}

	// Final symbol width including add-ons
	public double TotalWidth
	{
		get
		{
			switch (AddOnMode)
			{
				case AddOnOptions.Add2:
				case AddOnOptions.Add5:
					return Units + AddOnSpacing;

				default:
					return Units + AddOnSpacing + TrailingSpacing;
			}
		}
	}

	public BarElement[] Elements
	{
		get { return GuardRanges; }
	}

	public double Height
	{
		get { return context.Options.BarcodeHeight.ToPixels(); }
	}

	public double Scale
	{
		get { return context.Options.XDimension.ToPixels(); }
	}

	public double ShortBarOffset
	{
		// Amount by which BuildBars shortens every bar not listed in FullHeightIndices.
		get { return BarcodeUtilities.ThousandthsInchToPixels(65); }
	}

	private AddOnOptions mAddOnMode;
	private bool mCheckDigitMissing;
	private bool mCheckDigitPresent;

	/// <summary>
	/// Parity choice for each add-on digit: 'A' selects LeftOddPatterns and 'B' selects
	/// LeftEvenPatterns. The two-digit row is indexed by value mod 4, and the five-digit row by a
	/// weighted sum.
	/// </summary>
	private readonly string[] Add2CharsRenderingPatterns = { "AA", "AB", "BA", "BB" };
	private readonly string[] Add5CharsRenderingPatterns = { "BBAAA", "BABAA", "BAABA", "BAAAB", "ABBAA", "AABBA", "AAABB", "ABABA", "ABAAB", "AABAB" };

	#endregion

	#region Methods

	private float GetTextHeightInPixels()
	{
		int dpi = context.Options.Dpi;
		Font font = context.Options.BarcodeTextFont;
		// Cell ascent scaled from design units to points (SizeInPoints times ascent over em
		// height). It is then turned into pixels at dpi/72, with one pixel added.
		float ascent = font.SizeInPoints / font.FontFamily.GetEmHeight(font.Style) * font.FontFamily.GetCellAscent(font.Style);
		return dpi / 72f * ascent + 1f;
	}

	#endregion

	#region Overrides

	protected override List<RectangleF> BuildBars()
	{
		List<RectangleF> rects = new List<RectangleF>();

		float textHeight = GetTextHeightInPixels();

		float barHeight = (float)context.Options.BarcodeHeight.ToPixels();

		float rectWidth = (float)context.Options.XDimension.ToPixels();

		// Elements alternate bar, space, bar, and so on, starting with a bar, so only even
		// positions add rectangles. After the three-element start guard each left digit therefore
		// starts with a space. After the five-element center guard each right digit starts with a
		// bar.
		bool inBar = true;
		bool isGuardBar = false;
		bool addRect = false;

		float height = 0;
		float xtotal = 0;

		for (int i = 0; i < EncodedText.Length; i++)
		{
			isGuardBar = false;
			foreach (int j in FullHeightIndices)
			{
				if (object.Equals(i, j))
				{
					isGuardBar = true;
					break;
				}
			}

			// Guard bars keep the full height. Other bars lose ShortBarOffset, clamped at zero.
			float rectHeight = isGuardBar ? barHeight : Math.Max(barHeight - (float)ShortBarOffset, 0f);

			char cur = EncodedText[i];
			int charWidth = BarcodeUtilities.DigitValue(cur);

			// A width of 9 marks the gap before an add-on; it falls on a space position, so it
			// only moves x. From here on every bar starts at the text height and is that much
			// shorter, overriding the guard or short-bar height, so all add-on bars match.
			if (charWidth == 9)
			{
				height = textHeight;
				addRect = true;
			}

			if (addRect)
				rectHeight = barHeight > height ? barHeight - height : 0;

			// x advances for spaces as well as bars, so xtotal ends at Units times the X
			// dimension.
			float rw = charWidth * rectWidth;
			if (inBar)
				rects.Add(new RectangleF(xtotal, height, rw, rectHeight));

			inBar = !inBar;
			xtotal += rw;
		}

		return rects;
	}

	// Total module width of the barcode
	protected override double ComputeUnits()
	{
		// A three-module guard "111" adds 3, and each digit pattern adds 7.
		double val = 0;
		foreach (char c in EncodedText)
		{
			val += BarcodeUtilities.DigitValue(c);
		}
		return val;
	}

	protected string ComputeCheckDigit(int prevLength, string encodableData = null)
	{
		// When encodableData is given, it replaces the prefix of Data.EncodedText and must hold at
		// least prevLength digits.
		string prevEncodableData = encodableData ?? Data.EncodedText.Substring(0, prevLength);

		int sum = 0;
		for (int i = 0; i < prevLength; i++)
		{
			// Weights count from the right: the last digit (distance 1) gets 3, the one before it
			// gets 1, and so on alternately. For "0123456": 0+1+6+3+12+5+18 = 45, 45 mod 10 = 5,
			// and 10-5 = 5.
			if (BarcodeUtilities.IsEven(prevLength - i))
				sum += BarcodeUtilities.DigitValue(prevEncodableData[i]);
			else
				sum += 3 * BarcodeUtilities.DigitValue(prevEncodableData[i]);
		}

		// A remainder of 0 would give 10, so it is folded back to 0, keeping the result a single
		// digit.
		sum = 10 - (sum % 10);
		if (sum == 10)
			sum = 0;
		return sum.ToString();
	}

	protected void AppendAddOnTwo(System.Text.StringBuilder sb, string addOnStr)
	{
		// For "34": 34 mod 4 = 2 picks "BA", so the 3 uses the even widths and the 4 the odd
		// widths.
		int i = (BarcodeUtilities.DigitValue(addOnStr[0]) * 10) + BarcodeUtilities.DigitValue(addOnStr[1]);
		string rndrPattern = Add2CharsRenderingPatterns[i % 4];

		sb.Append(EXTENSION_FIRST_SEGMENT);

		for (int j = 0; j < 2; j++)
		{
			sb.Append((rndrPattern[j] == 'A') ? LeftOddPatterns[BarcodeUtilities.DigitValue(addOnStr[j])] : LeftEvenPatterns[BarcodeUtilities.DigitValue(addOnStr[j])]);

			if (j == 0)
				sb.Append("11"); // Delineator: a narrow space and a narrow bar
		}
	}

	protected void AppendAddOnFive(System.Text.StringBuilder sb, string addOnStr)
	{
		// For "12345": (1+3+5)*3 = 27 and (2+4)*9 = 54; 81 mod 10 = 1, which picks "BABAA".
		int num = (BarcodeUtilities.DigitValue(addOnStr[0]) + BarcodeUtilities.DigitValue(addOnStr[2])
			+ BarcodeUtilities.DigitValue(addOnStr[4])) * 3
			+ (BarcodeUtilities.DigitValue(addOnStr[1]) + BarcodeUtilities.DigitValue(addOnStr[3])) * 9;
		num %= 10;

		string renderingPattern5Chars = Add5CharsRenderingPatterns[num];

		sb.Append(EXTENSION_FIRST_SEGMENT);

		for (int i = 0; i < 5; i++)
		{
			sb.Append((renderingPattern5Chars[i] == 'A') ? LeftOddPatterns[BarcodeUtilities.DigitValue(addOnStr[i])] : LeftEvenPatterns[BarcodeUtilities.DigitValue(addOnStr[i])]);

			if (i < 4)
				sb.Append("11"); // Delineator: a narrow space and a narrow bar
		}
	}

	#endregion

	/// <summary>
	/// Each entry gives four element widths totalling 7 modules for one of the digits 0 to 9.
	/// RightPatterns holds the same widths as LeftOddPatterns; they come out with bar and space
	/// swapped because of where they fall in the alternation.
	/// </summary>
	protected static readonly string[] LeftOddPatterns = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "1312", "1213", "3112" };
	protected static readonly string[] LeftEvenPatterns = { "1123", "1222", "2212", "1141", "2311", "1321", "4111", "2131", "3121", "2113" };
	protected static readonly string[] RightPatterns = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "1312", "1213", "3112" };
}
