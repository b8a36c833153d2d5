/*
 * Encodes a 7-digit value starting with '0', plus an eighth digit and an optional 2- or 5-digit
 * add-on, on top of LinearBarcode. The constructor infers the add-on size from the text length.
 * Prepare computes the eighth digit from an expanded 11-digit form produced by ExpandToUpcA, and
 * Validate checks it the same way. EncodeText uses that eighth digit to choose a parity string,
 * which picks the odd or even left pattern for each of the six middle digits.
 */
using System;
using System.Text;
using RenlaLia.WinForms;

class UpcEEncoder : LinearBarcode {
    /// <summary>
    /// Character counts 1+6+1 cover the 8 digits shown in the text.
    /// </summary>
    readonly BarElement[] guardRanges = new BarElement[] {
        new BarElement() { Start = 0, End = 0, CharCount = 1, Alignment = 'R', FontSize = 'S' },
        new BarElement() { Start = 6, End = 47, CharCount = 6, Alignment = 'C', FontSize = 'N' },
        new BarElement() { Start = 57, End = 57, CharCount = 1, Alignment = 'L', FontSize = 'S' },
    };
    /// <summary>
    /// Indexed by the value of the eighth digit, 0–9. EncodeText reads six characters from each
    /// entry, where 'A' selects LeftOddPatterns and any other character selects LeftEvenPatterns.
    /// </summary>
    readonly String[] parityPatterns = new String[] {
        StringResolver.Resolve("", 61538),
        StringResolver.Resolve("", 63168),
        StringResolver.Resolve("", 59995),
        StringResolver.Resolve("", 62080),
        StringResolver.Resolve("", 61307),
        StringResolver.Resolve("", 59894),
        StringResolver.Resolve("", 62467),
        StringResolver.Resolve("", 62297),
        StringResolver.Resolve("", 59632),
        StringResolver.Resolve("", 63312)
    };

    public UpcEEncoder(BarcodeRenderer renderer) : base(renderer) {
        // The lengths include the add-on: 7+2=9 or 8+2=10 gives Add2, and 7+5=12 or 8+5=13 gives
        // Add5.
        switch (renderer.Data.EncodedText.Length) {
            case 9:
            case 10:
                AddOnMode = AddOnOptions.Add2;
                break;
            case 12:
            case 13:
                AddOnMode = AddOnOptions.Add5;
                break;
            default:
                AddOnMode = AddOnOptions.None;
                break;
        }
    }

    /// <summary>
    /// Only the first 7 characters are kept. The eighth digit is replaced by the first result of
    /// ComputeCheckDigit over the expanded form, and the add-on tail is re-attached. SourceText is
    /// left unchanged because SetSource receives false.
    /// </summary>
    protected override void Prepare() {
        int addOnLength = 0;
        switch (AddOnMode) {
            case AddOnOptions.Add2:
                addOnLength = 2;
                break;
            case AddOnOptions.Add5:
                addOnLength = 5;
                break;
        }

        int iOriginalValueLength = this.Data.EncodedText.Length;
        if ((iOriginalValueLength == 7 + addOnLength && CheckDigitMissing) || (iOriginalValueLength == 8 + addOnLength && CheckDigitPresent)) {
            String tmpVal = this.Data.EncodedText.Substring(0, 7);
            String newVal = ExpandToUpcA(tmpVal);
            this.Data.SetSource
            (
                String.Concat
                (
                    tmpVal,
                    ComputeCheckDigit(11, newVal),
                    this.Data.EncodedText.Substring(iOriginalValueLength - addOnLength)
                ),
                false
            );
        }
    }

    /// <summary>
    /// Chooses a resolved format by the seventh character, index 6. For '0'–'2', it places digits
    /// 1–2, that character, a resolved filler and digits 3–5. For '3', it takes digits 1–3, a
    /// filler and digits 4–5; for '4', digits 1–4, a filler and digit 5; for '5'–'9', digits 1–5, a
    /// filler and digit 6. The leading '0' is written as a literal, which matches Validate
    /// requiring it.
    /// </summary>
    private String ExpandToUpcA(String sVal) {
        char cLast = sVal[6];
        if (cLast >= '0' && cLast <= '2') {
            return String.Format(StringResolver.Resolve("", 57419), '0', sVal.Substring(1, 2), cLast, StringResolver.Resolve("", 63285), sVal.Substring(3, 3));
        }
        else if (cLast == '3') {
            return String.Format(StringResolver.Resolve("", 60867), '0', sVal.Substring(1, 3), StringResolver.Resolve("", 61093), sVal.Substring(4, 2));
        }
        else if (cLast == '4') {
            return String.Format(StringResolver.Resolve("", 60867), '0', sVal.Substring(1, 4), StringResolver.Resolve("", 61093), sVal.Substring(5, 1));
        }
        else if (cLast >= '5' && cLast <= '9') {
            return String.Format(StringResolver.Resolve("", 60867), '0', sVal.Substring(1, 5), StringResolver.Resolve("", 63285), sVal.Substring(6, 1));
        }
        // Reached only when the seventh character is not a digit.
        throw new Exception(StringResolver.Resolve("", 57897));
    }

    /// <summary>
    /// Checks run in order: digits only, a leading '0', then length. A 7+addOn length passes only
    /// with CheckDigitMissing, and any other length except 8+addOn fails. The eighth digit is
    /// accepted without checking when CheckDigitPresent is set; otherwise it must equal the
    /// computed value for the expanded form.
    /// </summary>
    protected override bool Validate() {
        if (!BarcodeUtilities.IsDigitString(this.Data.EncodedText)) {
            return false;
        }

        if (this.Data.EncodedText[0] != '0') {
            return false;
        }

        int addOnLength = 0;
        if (AddOnMode == AddOnOptions.Add2) {
            addOnLength = 2;
        }
        else if (AddOnMode == AddOnOptions.Add5) {
            addOnLength = 5;
        }

        if (this.Data.EncodedText.Length == 7 + addOnLength && CheckDigitMissing) {
            return true;
        }

        if (this.Data.EncodedText.Length != 8 + addOnLength) {
            return false;
        }

        if (CheckDigitPresent) {
            return true;
        }

        if (this.Data.EncodedText[7] == ComputeCheckDigit(11, ExpandToUpcA(this.Data.EncodedText.Substring(0, 7)))[0]) {
            return true;
        }

        return false;
    }

    public override BarElement[] GuardRanges {
        get {
            return this.guardRanges;
        }
    }

    /// <summary>
    /// Expects the eighth digit at index 7, so the value must already have passed through Prepare
    /// or Validate. Digits 1–6 are encoded, and the leading '0' and the eighth digit are carried
    /// only by the parity choice.
    /// </summary>
    protected override string EncodeText() {
        String sVal = this.Data.EncodedText;
        char cLast = sVal[7];

        StringBuilder sbOut = new StringBuilder();
        sbOut.Append(StringResolver.Resolve("", 58948));
        string sType = parityPatterns[BarcodeUtilities.DigitValue(cLast)];
        for (int i = 1; i < 7; i++) {
            sbOut.Append(sType[i - 1] == 'A' ? LeftOddPatterns[BarcodeUtilities.DigitValue(sVal[i])] : LeftEvenPatterns[BarcodeUtilities.DigitValue(sVal[i])]);
        }
        sbOut.Append(StringResolver.Resolve("", 61488));
        // The add-on starts at index 8, right after the eight main digits, and is preceded by a
        // literal '9' as in the 13-digit encoder.
        if (AddOnMode == AddOnOptions.Add2) {
            sbOut.Append('9');
            AppendAddOnTwo(sbOut, sVal.Substring(8, 2));
        }
        else if (AddOnMode == AddOnOptions.Add5) {
            sbOut.Append('9');
            AppendAddOnFive(sbOut, sVal.Substring(8, 5));
        }
        return sbOut.ToString();
    }

    public override bool SupportsAddOn {
        get {
            return true;
        }
    }

    public override int LeadingDigits {
        get {
            return 2;
        }
    }

    public override double AddOnSpacing {
        get {
            return 3d;
        }
    }

    public override double TrailingSpacing {
        get {
            return 3d;
        }
    }

    protected override int[] FullHeightIndices {
        get {
            return new int[] { 0, 2, 28, 30, 32 };
        }
    }

    public override double LabelWidth {
        get {
            return 64.5;
        }
    }
}
