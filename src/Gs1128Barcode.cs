/// <summary>
/// Encodes GS1-128 data as a Code 128 variant with automatic subset selection. Prepare first parses
/// the source codes as a sequence of application identifiers and their fields. On success it passes
/// the resulting text to Data.ApplyMask. EncodeText then prefixes FunctionCode1 and maps the
/// automatic Code 128 symbols to patterns.
/// </summary>
internal class Gs1128Barcode : Code128Encoder {
	private string gs1Text;
	private RenlaLia.WinForms.Gs1TextFormat gs1TextFormat;
	private string Gs1Text {
		get {
			return gs1Text;
		}

		set {
			gs1Text = value;
		}
	}

	private RenlaLia.WinForms.Gs1TextFormat Gs1TextFormat {
		get {
			return gs1TextFormat;
		}

		set {
			gs1TextFormat = value;
		}
	}

	/// <summary>
	/// The text format is read once here from the renderer options, so later changes to those
	/// options do not reach this instance.
	/// </summary>
	public Gs1128Barcode(BarcodeRenderer renderer) : base(renderer) {
		Subset = RenlaLia.WinForms.Code128Subset.Auto;
		Gs1TextFormat = renderer.Options.Gs1TextFormat;
	}

	protected override bool Validate() {
		return base.Validate();
	}

	/// <summary>
	/// A failed parse leaves Data unmasked rather than aborting encoding.
	/// </summary>
	protected override void Prepare() {
		if (DecodeGs1Text())
			Data.ApplyMask(Gs1Text);
	}

	/// <summary>
	/// Returns false when an identifier is not in EntryTable or too few codes remain. The None
	/// format returns true at once with empty text.
	/// </summary>
	private bool DecodeGs1Text() {
		string separator = "";
		switch (Gs1TextFormat) {
			case RenlaLia.WinForms.Gs1TextFormat.Parentheses:
				separator = "";
				break;

			case RenlaLia.WinForms.Gs1TextFormat.ParenthesesAndSpaces:
				separator = StringResolver.Resolve("", 61428);
				break;

			case RenlaLia.WinForms.Gs1TextFormat.None:
				Gs1Text = "";
				return true;
		}

		string text = "";
		int count = Data.SourceCodes.Count;
		int position = 0;
		while (position < count) {
			// Starting a field needs at least three remaining codes: two identifier digits and one
			// more.
			if (position + 2 >= count) {
				return false;
			}

			// Subtracting 48 turns an ASCII digit into its value, so '1','0' gives (49-48)*10 +
			// (48-48) = 10.
			int identifier = (Data.SourceCodes[position++] - 48) * 10 + (Data.SourceCodes[position++] - 48);
			System.Nullable<EncodingSymbol> entry = EntryTable.FindEntry(identifier);
			// An unknown two-digit identifier is widened to three and then four digits, each time
			// only if a code remains beyond the new digit.
			if (!entry.HasValue && position + 1 < count) {
				identifier = identifier * 10 + (Data.SourceCodes[position++] - 48);
				entry = EntryTable.FindEntry(identifier);
			}

			if (!entry.HasValue && position + 1 < count) {
				identifier = identifier * 10 + (Data.SourceCodes[position++] - 48);
				entry = EntryTable.FindEntry(identifier);
			}

			if (!entry.HasValue) {
				return false;
			}

			int length = 0;
			if (entry.Value.IsVariableLength) {
				// The FunctionCode1 that ends a variable field is consumed but not counted in its
				// length.
				while (position < count && Data.SourceCodes[position++] != BarcodeData.FunctionCode1) {
					length++;
				}
			} else {
				// A fixed field skips its maximum length plus padding without examining those
				// codes.
				length = entry.Value.MaxLength + entry.Value.Padding;
				position += length;
			}

			// Only fields after the first get a leading separator.
			if (string.IsNullOrEmpty(text)) {
				text = string.Concat(text,
					StringResolver.Resolve("", 63068),
					StringResolver.Resolve("", 59674).Substring(0, entry.Value.ValueText.Length),
					StringResolver.Resolve("", 57683),
					separator,
					StringResolver.Resolve("", 59674).Substring(0, length));
			} else {
				text = string.Concat(text,
					separator,
					StringResolver.Resolve("", 63068),
					StringResolver.Resolve("", 59674).Substring(0, entry.Value.ValueText.Length),
					StringResolver.Resolve("", 57683),
					separator,
					StringResolver.Resolve("", 59674).Substring(0, length));
			}
		}

		Gs1Text = text;
		return true;
	}

	protected override string EncodeText() {
		// The list constructor copies the codes, so inserting FunctionCode1 leaves
		// Data.SourceCodes unchanged.
		System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>(Data.SourceCodes);
		values.Insert(0, BarcodeData.FunctionCode1);
		System.Text.StringBuilder result = new System.Text.StringBuilder();
		foreach (char symbol in Code128Encoder.EncodeAuto(values)) {
			// Each symbol character's numeric value indexes CodePatterns.
			result.Append(Code128Encoder.CodePatterns[symbol]);
		}

		return result.ToString();
	}
}
