/*
 * Encodes a short eight-digit symbol with no add-on: seven data digits plus a check digit, split
 * four and four around a center guard. Prepare normalises the digits so that EncodeText works on
 * eight of them. Validate decides which lengths are accepted under the two check-digit flags.
 */
using RenlaLia.WinForms;

internal class SevenDigitBarcode : LinearBarcode
{
	public override bool SupportsAddOn { get { return false; } }
	public override int LeadingDigits { get { return 0; } }
	public override double AddOnSpacing { get { return 0; } }
	public override double TrailingSpacing { get { return 0; } }
	public override double LabelWidth { get { return 0; } }

	protected override int[] FullHeightIndices
	{
		// These are the positions in EncodedText of the guard bars: 0 and 2 in the start guard, 20
		// and 22 in the center guard that begins at 19, and 40 and 42 in the end guard.
		get { return new int[] { 0, 2, 20, 22, 40, 42 }; }
	}

	public override BarElement[] GuardRanges
	{
		get { return guardRanges; }
	}

	readonly BarElement[] guardRanges = new BarElement[] 
	{
		new BarElement() { Start=4, End=31, CharCount=4, Alignment='C', FontSize='N' },
		new BarElement() { Start=36, End=63, CharCount=4, Alignment='C', FontSize='N' }
	};

	public SevenDigitBarcode(BarcodeRenderer renderer) : base(renderer)
	{

	}
	
	protected override void Prepare()
	{
		int len = Data.EncodedText.Length;
		// Seven digits get a computed eighth. With CheckDigitPresent set, an eighth digit supplied
		// by the caller is dropped and recomputed.
		if (len == 7 && CheckDigitMissing)
			Data.SetSource(Data.EncodedText.Substring(0, 7) + ComputeCheckDigit(7), false);
		else if (len == 8 && CheckDigitPresent)
			Data.SetSource(Data.EncodedText.Substring(0, 7) + ComputeCheckDigit(7), false);
	}

	protected override bool Validate()
	{
		if (BarcodeUtilities.IsDigitString(Data.EncodedText) == false)
			return false;

		if (Data.EncodedText.Length == 7 && CheckDigitMissing)
			return true;
		else if (Data.EncodedText.Length == 8)
		{
			if (CheckDigitPresent)
				return true;
			else if (Data.EncodedText[7] == this.ComputeCheckDigit(7)[0])
				return true;
			else
				return false;
		}
		else
			return false;
	}

	protected override string EncodeText()
	{
		string moduleData = Data.EncodedText;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		sb.Append(StartGuard);

		for (int i = 0; i < 4; i++)
			sb.Append(LeftOddPatterns[BarcodeUtilities.DigitValue(moduleData[i])]);

		sb.Append(CenterGuard);

		for (int j = 4; j < 8; j++)
			sb.Append(RightPatterns[BarcodeUtilities.DigitValue(moduleData[j])]);

		sb.Append(EndGuard);

		return sb.ToString();
	}
}
