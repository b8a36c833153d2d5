/*
 * Encodes a thirteen-digit symbol with an optional two- or five-digit add-on. The constructor
 * picks the add-on mode from the raw text length. Prepare, Validate and EncodeText all allow for
 * that add-on length when locating the main digits. The first digit has no bars of its own;
 * through LeftPatterns it chooses whether each of the next six digits uses odd or even widths.
 */
using System;
using RenlaLia.WinForms;

internal class TwelveDigitAddOnBarcode : LinearBarcode
{
	public override bool SupportsAddOn { get { return true; } }
	public override int LeadingDigits { get { return 1; } }
	public override double AddOnSpacing { get { return 5; } }
	public override double TrailingSpacing { get { return 0; } }
	public override double LabelWidth { get { return 111; } }

	protected override int[] FullHeightIndices
	{
		get { return new int[] { 0, 2, 28, 30, 56, 58 }; }
	}

	public override BarElement[] GuardRanges
	{
		get { return guardRanges; }
	}

	readonly BarElement[] guardRanges = new BarElement[] 
	{
		new BarElement() { Start=0, End=0, CharCount=1, Alignment='R', FontSize='N' },
		new BarElement() { Start=9, End=50, CharCount=6, Alignment='C', FontSize='N' },
		new BarElement() { Start=55, End=96, CharCount=6, Alignment='C', FontSize='N' }
	};

	readonly string[] LeftPatterns = new string[] { "AAAAAA", "AABABB", "AABBAB", "AABBBA", "ABAABB", "ABBAAB", "ABBBAA", "ABABAB", "ABABBA", "ABBABA" };

	public TwelveDigitAddOnBarcode(BarcodeRenderer renderer) : base(renderer)
	{
		// Lengths 14 and 15 mean 12 or 13 main digits plus two add-on digits, and 17 and 18 the
		// same plus five. Every other length, including a plain 12 or 13, gets no add-on.
		switch (renderer.Data.EncodedText.Length)
		{
			case 14:
			case 15:
				AddOnMode = AddOnOptions.Add2;
				break;

			case 17:
			case 18:
				AddOnMode = AddOnOptions.Add5;
				break;

			default:
				AddOnMode = AddOnOptions.None;
				break;
		}
	}

	protected override void Prepare()
	{
		int addonsTotal = 0;

		if (AddOnMode == AddOnOptions.Add2)
			addonsTotal = 2;
		else if (AddOnMode == AddOnOptions.Add5)
			addonsTotal = 5;

		int len = Data.EncodedText.Length;

		// The check digit goes at index 12, before the add-on, which is copied back unchanged;
		// with no add-on, Substring(len) adds nothing. When CheckDigitPresent is set, a supplied
		// thirteenth digit is overwritten.
		if (len == 12 + addonsTotal && CheckDigitMissing)
			Data.SetSource(Data.EncodedText.Substring(0, 12) + ComputeCheckDigit(12) + Data.EncodedText.Substring(len - addonsTotal), false);
		else if (len == 13 + addonsTotal && CheckDigitPresent)
			Data.SetSource(Data.EncodedText.Substring(0, 12) + ComputeCheckDigit(12) + Data.EncodedText.Substring(len - addonsTotal), false);
	}

	protected override bool Validate()
	{
		if (BarcodeUtilities.IsDigitString(Data.EncodedText) == false)
			return false;

		int addonsTotal = 0;

		if (AddOnMode == AddOnOptions.Add2)
			addonsTotal = 2;
		else if (AddOnMode == AddOnOptions.Add5)
			addonsTotal = 5;

		int len = Data.EncodedText.Length;
		if ((len == 12 + addonsTotal) && CheckDigitMissing)
			return true;
		else if ((len == 13 + addonsTotal) && CheckDigitPresent)
			return true;
		else if ((len == 13 + addonsTotal) && Data.EncodedText[12] == ComputeCheckDigit(12)[0])
			return true;
		else
			return false;
	}

	protected override string EncodeText()
	{
		string moduleData = Data.EncodedText;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		// Left guard
		sb.Append(StartGuard);

		// For example, leading digit 5 gives "ABBAAB", so the characters at indices 2, 3 and 6 use
		// LeftEvenPatterns. A leading 0 uses odd widths throughout.
		string upcPattern = LeftPatterns[BarcodeUtilities.DigitValue(moduleData[0])];

		// Char by char encode left half
		for (int i = 1; i < 7; i++)
			sb.Append((upcPattern[i - 1] == 'A') ? LeftOddPatterns[BarcodeUtilities.DigitValue(moduleData[i])] : LeftEvenPatterns[BarcodeUtilities.DigitValue(moduleData[i])]);

		// Middle guard
		sb.Append(CenterGuard);

		// Char by char encode right half
		for (int j = 7; j < 13; j++)
			sb.Append(RightPatterns[BarcodeUtilities.DigitValue(moduleData[j])]);

		// Right guard
		sb.Append(EndGuard);

		if (AddOnMode == AddOnOptions.Add2)
		{
			// In BuildBars the '9' becomes a nine-module gap and switches the add-on bars that
			// follow to the lowered layout.
			sb.Append('9');
			AppendAddOnTwo(sb, moduleData.Substring(13 /*offset*/, 2));
		}
		else if (AddOnMode == AddOnOptions.Add5)
		{
			sb.Append('9');
			AppendAddOnFive(sb, moduleData.Substring(13 /*offset*/, 5));
		}

		return sb.ToString();
	}
}
