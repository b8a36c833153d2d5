/// <summary>
/// Turns the barcode's source codes into one pattern string. Validate admits data only when
/// BarcodeUtilities.AllAscii accepts the source codes. EncodeText expands each code into symbols
/// through FullAsciiTable and appends two check symbols. It then frames the pattern for each symbol
/// between a resolved prefix and suffix. CheckIndex feeds both check symbols and differs only in
/// the weight limit it is given, and the two results are computed in a fixed order.
/// </summary>
internal class Code93Barcode : ModuleEncoder {
	private const string CharacterSet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%óéâü";
	private const string StartPattern = "111141";
	private const string StopPattern = "1111411";
	public Code93Barcode(BarcodeRenderer renderer) : base(renderer) {
	}

	/// <summary>
	/// Runs before encoding; the check matters because EncodeText indexes FullAsciiTable directly
	/// with each source code, so a code outside the table's 128 entries would fail there.
	/// </summary>
	protected override bool Validate() {
		return BarcodeUtilities.AllAscii(Data.SourceCodes);
	}

	/// <summary>
	/// Builds the symbol string first, then maps every symbol, check symbols included, to its bar
	/// pattern. The alphabet lookup is the same resolved string at each step, so a symbol's
	/// position in it is both its check value and its index into Patterns.
	/// </summary>
	protected override string EncodeText() {
		System.Text.StringBuilder symbols = new System.Text.StringBuilder();
		foreach (int value in Data.SourceCodes) {
			// The source code itself is the array index, so code 65 takes entry 65; each entry is
			// a string and may add more than one symbol.
			symbols.Append(FullAsciiTable[value]);
		}
		// The first check symbol is computed while the builder holds only the data symbols, and
		// its value in 0..46 picks a character of the alphabet.
		symbols.Append(StringResolver.Resolve("", 61304)[FirstCheckIndex(symbols)]);
		// This runs after the first check symbol is appended, so the second sum covers the data
		// plus the first check symbol; swapping these two lines would change the second result.
		symbols.Append(StringResolver.Resolve("", 61304)[SecondCheckIndex(symbols)]);
		// The result is seeded with a resolved pattern before any symbol pattern, so the symbol
		// patterns follow it in order.
		System.Text.StringBuilder result = new System.Text.StringBuilder(StringResolver.Resolve("", 61561));
		for (int i = 0; i < symbols.Length; i++) {
			// Each symbol's position in the alphabet selects its pattern, so the order of Patterns
			// must match the order of that alphabet.
			int index = StringResolver.Resolve("", 61304).IndexOf(symbols[i]);
			result.Append(Patterns[index]);
		}
		// The closing pattern goes on only after the patterns for both check symbols.
		result.Append(StringResolver.Resolve("", 57986));
		return result.ToString();
	}

	/// <summary>
	/// With a limit of 21 the weights run 1 to 20 and then restart at 1.
	/// </summary>
	private int FirstCheckIndex(System.Text.StringBuilder symbols) {
		return CheckIndex(symbols, 21);
	}

	/// <summary>
	/// With a limit of 16 the weights run 1 to 15 and then restart at 1.
	/// </summary>
	private int SecondCheckIndex(System.Text.StringBuilder symbols) {
		return CheckIndex(symbols, 16);
	}

	/// <summary>
	/// Sums value times weight over the symbols from right to left, with the weight climbing by one
	/// per symbol and wrapping back to 1 when it reaches weightLimit. For example, if the reversed
	/// values are 3 and 5, the sum is 3*1 + 5*2 = 13, and 13 % 47 returns 13.
	/// </summary>
	private int CheckIndex(System.Text.StringBuilder symbols, int weightLimit) {
		int sum = 0;
		int weight = 1;
		// Reversing the string gives the rightmost symbol weight 1, so weights grow toward the
		// start of the data.
		foreach (char symbol in BarcodeUtilities.Reverse(symbols.ToString())) {
			int value = StringResolver.Resolve("", 61304).IndexOf(symbol);
			sum += value * weight;
			weight++;
			// The reset happens after the increment, so weightLimit itself is never used as a
			// weight.
			if (weight == weightLimit) {
				weight = 1;
			}
		}

		// For non-negative sums this keeps the result in 0..46, which matches the 47 entries of
		// Patterns.
		sum %= 47;
		return sum;
	}

	/// <summary>
	/// Holds 47 patterns, one per alphabet position, and is indexed by the position found in
	/// EncodeText.
	/// </summary>
	private static readonly string[] Patterns = new string[] {
		StringResolver.Resolve("", 61222), StringResolver.Resolve("", 60612), StringResolver.Resolve("", 58501), StringResolver.Resolve("", 58769), StringResolver.Resolve("", 60521),
		StringResolver.Resolve("", 62307), StringResolver.Resolve("", 60156), StringResolver.Resolve("", 61917), StringResolver.Resolve("", 63558), StringResolver.Resolve("", 59719),
		StringResolver.Resolve("", 59418), StringResolver.Resolve("", 60877), StringResolver.Resolve("", 59074), StringResolver.Resolve("", 63139), StringResolver.Resolve("", 58759),
		StringResolver.Resolve("", 59050), StringResolver.Resolve("", 58834), StringResolver.Resolve("", 58094), StringResolver.Resolve("", 63037), StringResolver.Resolve("", 59576),
		StringResolver.Resolve("", 60424), StringResolver.Resolve("", 62520), StringResolver.Resolve("", 58556), StringResolver.Resolve("", 57374), StringResolver.Resolve("", 61576),
		StringResolver.Resolve("", 63212), StringResolver.Resolve("", 62415), StringResolver.Resolve("", 63312), StringResolver.Resolve("", 60521), StringResolver.Resolve("", 63437),
		StringResolver.Resolve("", 61114), StringResolver.Resolve("", 61228), StringResolver.Resolve("", 61837), StringResolver.Resolve("", 61051), StringResolver.Resolve("", 58792),
		StringResolver.Resolve("", 59970), StringResolver.Resolve("", 61150), StringResolver.Resolve("", 63169), StringResolver.Resolve("", 60079), StringResolver.Resolve("", 60144),
		StringResolver.Resolve("", 59374), StringResolver.Resolve("", 61899), StringResolver.Resolve("", 61820), StringResolver.Resolve("", 63436), StringResolver.Resolve("", 60982),
		StringResolver.Resolve("", 59197), StringResolver.Resolve("", 57825) };

	/// <summary>
	/// Holds 128 entries, one per source code from 0 to 127, and each gives the symbol string that
	/// stands for that code.
	/// </summary>
	private static readonly string[] FullAsciiTable = new string[] {
		StringResolver.Resolve("", 59190), StringResolver.Resolve("", 61757), StringResolver.Resolve("", 60912), StringResolver.Resolve("", 60099), StringResolver.Resolve("", 59430),
		StringResolver.Resolve("", 62009), StringResolver.Resolve("", 59328), StringResolver.Resolve("", 61304), StringResolver.Resolve("", 62444), StringResolver.Resolve("", 59400),
		StringResolver.Resolve("", 58471), StringResolver.Resolve("", 60935), StringResolver.Resolve("", 61051), StringResolver.Resolve("", 63635), StringResolver.Resolve("", 60586),
		StringResolver.Resolve("", 58739), StringResolver.Resolve("", 57465), StringResolver.Resolve("", 62348), StringResolver.Resolve("", 61932), StringResolver.Resolve("", 62782),
		StringResolver.Resolve("", 61766), StringResolver.Resolve("", 61690), StringResolver.Resolve("", 62532), StringResolver.Resolve("", 61643), StringResolver.Resolve("", 59408),
		StringResolver.Resolve("", 61757), StringResolver.Resolve("", 60237), StringResolver.Resolve("", 57545), StringResolver.Resolve("", 62268), StringResolver.Resolve("", 58044),
		StringResolver.Resolve("", 58862), StringResolver.Resolve("", 60134), StringResolver.Resolve("", 61428), StringResolver.Resolve("", 59723), StringResolver.Resolve("", 62731),
		StringResolver.Resolve("", 60568), StringResolver.Resolve("", 58899), StringResolver.Resolve("", 63351), StringResolver.Resolve("", 60681), StringResolver.Resolve("", 59028),
		StringResolver.Resolve("", 62962), StringResolver.Resolve("", 59853), StringResolver.Resolve("", 63489), StringResolver.Resolve("", 60090), StringResolver.Resolve("", 57913),
		StringResolver.Resolve("", 60918), StringResolver.Resolve("", 63224), StringResolver.Resolve("", 60023), StringResolver.Resolve("", 58620), StringResolver.Resolve("", 58545),
		StringResolver.Resolve("", 61475), StringResolver.Resolve("", 60651), StringResolver.Resolve("", 63409), StringResolver.Resolve("", 58150), StringResolver.Resolve("", 61746),
		StringResolver.Resolve("", 63220), StringResolver.Resolve("", 63390), StringResolver.Resolve("", 62809), StringResolver.Resolve("", 59578), StringResolver.Resolve("", 62770),
		StringResolver.Resolve("", 60251), StringResolver.Resolve("", 62531), StringResolver.Resolve("", 60503), StringResolver.Resolve("", 61699), StringResolver.Resolve("", 58432),
		StringResolver.Resolve("", 60178), StringResolver.Resolve("", 62176), StringResolver.Resolve("", 59237), StringResolver.Resolve("", 63309), StringResolver.Resolve("", 57684),
		StringResolver.Resolve("", 62890), StringResolver.Resolve("", 57534), StringResolver.Resolve("", 60443), StringResolver.Resolve("", 61963), StringResolver.Resolve("", 62237),
		StringResolver.Resolve("", 57397), StringResolver.Resolve("", 57893), StringResolver.Resolve("", 57495), StringResolver.Resolve("", 57845), StringResolver.Resolve("", 61989),
		StringResolver.Resolve("", 62202), StringResolver.Resolve("", 62222), StringResolver.Resolve("", 59155), StringResolver.Resolve("", 57572), StringResolver.Resolve("", 61100),
		StringResolver.Resolve("", 59927), StringResolver.Resolve("", 60864), StringResolver.Resolve("", 63189), StringResolver.Resolve("", 63424), StringResolver.Resolve("", 62066),
		StringResolver.Resolve("", 58255), StringResolver.Resolve("", 62793), StringResolver.Resolve("", 60158), StringResolver.Resolve("", 59801), StringResolver.Resolve("", 61242),
		StringResolver.Resolve("", 62968), StringResolver.Resolve("", 63012), StringResolver.Resolve("", 58035), StringResolver.Resolve("", 61415), StringResolver.Resolve("", 59116),
		StringResolver.Resolve("", 59127), StringResolver.Resolve("", 62779), StringResolver.Resolve("", 61744), StringResolver.Resolve("", 57882), StringResolver.Resolve("", 62079),
		StringResolver.Resolve("", 58556), StringResolver.Resolve("", 62062), StringResolver.Resolve("", 60410), StringResolver.Resolve("", 59030), StringResolver.Resolve("", 59130),
		StringResolver.Resolve("", 60526), StringResolver.Resolve("", 60664), StringResolver.Resolve("", 62713), StringResolver.Resolve("", 60273), StringResolver.Resolve("", 62020),
		StringResolver.Resolve("", 58944), StringResolver.Resolve("", 61962), StringResolver.Resolve("", 58964), StringResolver.Resolve("", 63573), StringResolver.Resolve("", 62730),
		StringResolver.Resolve("", 63728), StringResolver.Resolve("", 58756), StringResolver.Resolve("", 59108), StringResolver.Resolve("", 60087), StringResolver.Resolve("", 57773),
		StringResolver.Resolve("", 61083), StringResolver.Resolve("", 63307), StringResolver.Resolve("", 60273) };
}
