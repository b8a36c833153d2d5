/*
 * Encodes a digit string as a 12-digit main symbol with an optional 2- or 5-digit add-on, built on
 * LinearBarcode. The constructor infers the add-on size from the length of the encoded text.
 * Prepare fills in or rewrites the twelfth digit using ComputeCheckDigit, and Validate decides
 * whether the text can be encoded. EncodeText then joins pattern strings from the base class into
 * one element string, with the guard and layout properties describing how to draw it.
 */
using System;
using System.Text;
using RenlaLia.WinForms;

class Ean13Symbology : LinearBarcode {
    /// <summary>
    /// Character counts 1+5+5+1 cover the 12 main digits shown in the text under the bars.
    /// </summary>
    readonly BarElement[] guardRanges = new BarElement[] {
        new BarElement() { Start = 0, End = 0, CharCount = 1, Alignment = 'R', FontSize = 'S'},
        new BarElement() { Start = 15, End = 49, CharCount = 5, Alignment = 'C', FontSize = 'N'},
        new BarElement() { Start = 54, End = 88, CharCount = 5, Alignment = 'C', FontSize = 'N'},
        new BarElement() { Start = 105, End = 105, CharCount = 1, Alignment = 'L', FontSize = 'S'}
    };

    public Ean13Symbology(BarcodeRenderer renderer) : base(renderer) {
        // The length includes the add-on, with or without the twelfth digit: 11+2=13 or 12+2=14
        // gives Add2, and 11+5=16 or 12+5=17 gives Add5. Any other length, including a plain 11 or
        // 12, gives no add-on.
        switch (renderer.Data.EncodedText.Length) {
            case 13:
            case 14:
                AddOnMode = AddOnOptions.Add2;
                break;
            case 16:
            case 17:
                AddOnMode = AddOnOptions.Add5;
                break;
            default:
                AddOnMode = AddOnOptions.None;
                break;
        }
    }

    /// <summary>
    /// The value is rebuilt from its first 11 digits, the first result of ComputeCheckDigit(11,
    /// null), and the add-on tail. With CheckDigitPresent set, an existing twelfth digit is
    /// overwritten rather than kept. SetSource is called with false, so SourceText is preserved.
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
        // For example, with Add5 and CheckDigitMissing, a 16-character value has its last 5
        // characters kept as the add-on.
        if ((iOriginalValueLength == 11 + addOnLength && CheckDigitMissing) || (iOriginalValueLength == 12 + addOnLength && CheckDigitPresent)) {
            this.Data.SetSource
            (
                String.Concat
                (
                    this.Data.EncodedText.Substring(0, 11),
                    ComputeCheckDigit(11, null),
                    this.Data.EncodedText.Substring(iOriginalValueLength - addOnLength)
                ),
                false
            );
        }
    }

    /// <summary>
    /// Accepts only digit strings of the expected length. A twelfth digit is accepted without
    /// checking when CheckDigitPresent is set; otherwise it must equal the first character that
    /// ComputeCheckDigit(11, null) returns.
    /// </summary>
    protected override bool Validate() {
        if (!BarcodeUtilities.IsDigitString(this.Data.EncodedText)) {
            return false;
        }

        int addOnLength = 0;
        switch (AddOnMode) {
            case AddOnOptions.Add2:
                addOnLength = 2;
                break;
            case AddOnOptions.Add5:
                addOnLength = 5;
                break;
        }

        if (this.Data.EncodedText.Length == 11 + addOnLength && CheckDigitMissing) {
            return true;
        }

        if (this.Data.EncodedText.Length == 12 + addOnLength && CheckDigitPresent) {
            return true;
        }

        if (this.Data.EncodedText.Length == 12 + addOnLength && this.Data.EncodedText[11] == ComputeCheckDigit(11, null)[0]) {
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
    /// Reads sVal[0] to sVal[11], so the value must already hold 12 digits, as Prepare ensures. The
    /// first six digits all use LeftOddPatterns and the next six use RightPatterns. The same
    /// resolved string opens and closes the symbol, with a different one between the halves.
    /// </summary>
    protected override string EncodeText() {
        String sVal = this.Data.EncodedText;
        StringBuilder sbOut = new StringBuilder();
        sbOut.Append(StringResolver.Resolve("", 58948));
        for (int i = 0; i < 6; i++) { 
            sbOut.Append(LeftOddPatterns[BarcodeUtilities.DigitValue(sVal[i])]);
        }
        sbOut.Append(StringResolver.Resolve("", 62847));
        for (int i = 6; i < 12; i++) {
            sbOut.Append(RightPatterns[BarcodeUtilities.DigitValue(sVal[i])]);
        }
        sbOut.Append(StringResolver.Resolve("", 58948));
        // A literal '9' is written before the add-on patterns. The add-on digits start at index
        // 12, right after the main digits.
        if (AddOnMode == AddOnOptions.Add2) {
            sbOut.Append('9');
            AppendAddOnTwo(sbOut, sVal.Substring(12, 2));
        }
        else if (AddOnMode == AddOnOptions.Add5) {
            sbOut.Append('9');
            AppendAddOnFive(sbOut, sVal.Substring(12, 5));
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
            return 5d;
        }
    }

    public override double TrailingSpacing {
        get {
            return 5d;
        }
    }

    protected override int[] FullHeightIndices {
        get {
            return new int[] { 0, 2, 4, 6, 28, 30, 52, 54, 56, 58 };
        }
    }

    public override double LabelWidth {
        get {
            return 111;
        }
    }
}
