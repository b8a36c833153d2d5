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
		get { return new int[] { 0, 2, 20, 22, 40, 42 }; }
	}

	public override BarElement[] GuardRanges
	{
		get { return pixelsModuleInfosEAN13; }
	}

	readonly BarElement[] pixelsModuleInfosEAN13 = new BarElement[] 
	{
		new BarElement() { Width=4, BarHeight=31, Repeat=4, BarChar='C', SpaceChar='N' },
		new BarElement() { Width=36, BarHeight=63, Repeat=4, BarChar='C', SpaceChar='N' }
	};

	public SevenDigitBarcode(BarcodeRenderer renderer) : base(renderer)
	{

	}
	
	protected override void Prepare()
	{
		int len = Data.EncodedText.Length;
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
		string ModuleData = Data.EncodedText;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		sb.Append(StartGuard);

		for (int i = 0; i < 4; i++)
			sb.Append(LeftOddPatterns[BarcodeUtilities.DigitValue(ModuleData[i])]);

		sb.Append(CenterGuard);

		for (int j = 4; j < 8; j++)
			sb.Append(RightPatterns[BarcodeUtilities.DigitValue(ModuleData[j])]);

		sb.Append(EndGuard);

		return sb.ToString();
	}
}
