/*
 * Encodes text as a Code39-style barcode in two stages: each source code is first looked up in
 * ExtendedMap to get a string, and each character of that string is then turned into a wide/narrow
 * pattern by the inherited EncodeCharacter. Validate accepts the input according to
 * BarcodeUtilities.AllAscii. Prepare expands the source codes, computes a check character over the
 * expanded text and hands it to Data.ExtendWithChar. EncodeText reads Data.ExtendedCodes when
 * AddCheckDigit is set, so Prepare must run before it. The check-digit flags and the wide ratio
 * are set by the base constructor from the renderer's Code39 options.
 */
using System;
using System.Text;

internal class ExtendedCode39Barcode : Code39Barcode
{
    public ExtendedCode39Barcode(BarcodeRenderer renderer) : base(renderer)
    {
    }

    /// <summary>
    /// Replaces the base check against a resolved character set, so any code accepted by
    /// BarcodeUtilities.AllAscii passes here even if it is not in that set.
    /// </summary>
    protected override bool Validate()
    {
        return BarcodeUtilities.AllAscii(base.Data.SourceCodes);
    }

    protected override void Prepare()
    {
        // The check character is computed over the expanded text rather than over the raw source
        // codes as in the base class, so the checksum covers the characters that are actually
        // drawn.
        StringBuilder sb = new StringBuilder();
        foreach(int c in base.Data.SourceCodes)
        {
            sb.Append(ExpandCharacter(c));
        }
        char checkCharacter = ComputeCheckCharacter(sb.ToString());
        // The check character is computed even when AddCheckDigit is false, and both flags are
        // passed to ExtendWithChar unchanged.
        base.Data.ExtendWithChar(AddCheckDigit, checkCharacter, ShowCheckDigit);
    }

    protected override string EncodeText()
    {
        StringBuilder result = new StringBuilder();
        result.Append(EncodeCharacter('*'));
        result.Append(StringResolver.Resolve("", 59495));
        // With AddCheckDigit set, the extended list, which holds the check character added in
        // Prepare, is encoded; otherwise only the source codes are encoded.
        System.Collections.Generic.List<int> codes = AddCheckDigit ? base.Data.ExtendedCodes : base.Data.SourceCodes;
        // Each code maps to a whole string, so expansion comes first, and every character of that
        // string gets its own pattern followed by the resolved string appended after each one.
        StringBuilder expanded = new StringBuilder();
        foreach (int c in codes)
        {
            expanded.Append(ExpandCharacter(c));
        }
        // Each expanded character must be '*' or appear in the string that EncodeCharacter
        // searches; otherwise IndexOf returns -1 and indexing Patterns throws
        // IndexOutOfRangeException.
        for (int i = 0; i < expanded.Length; i++)
        {
            result.Append(EncodeCharacter(expanded[i]));
            result.Append(StringResolver.Resolve("", 59495));
        }
        result.Append(EncodeCharacter('*'));
        return result.ToString();
    }

    /// <summary>
    /// The code is used directly as an index, so it must lie in 0..127 for the 128-entry table; any
    /// other value throws IndexOutOfRangeException.
    /// </summary>
    private string ExpandCharacter(int ch)
    {
        return ExtendedMap[ch];
    }

    /// <summary>
    /// Adds up the position of each character in the resolved string, reduces the sum modulo 43 and
    /// returns the character at that position. For example, positions 10, 20 and 30 sum to 60, and
    /// 60 % 43 = 17, so the character at index 17 is returned.
    /// </summary>
    private char ComputeCheckCharacter(string s)
    {
        int checksum = 0;
        foreach (char c in s)
        {
            checksum += StringResolver.Resolve("", 62915).IndexOf(c);
        }
        checksum %= 43;
        return StringResolver.Resolve("", 62915)[checksum];
    }
    #region Encode

    /// <summary>
    /// Has 128 entries indexed by character code; ExpandCharacter uses it to replace each source
    /// code with the string that is encoded in its place.
    /// </summary>
    private static readonly string[] ExtendedMap =
		{
			StringResolver.Resolve("", 58679), StringResolver.Resolve("", 59090), StringResolver.Resolve("", 62740), StringResolver.Resolve("", 57351), StringResolver.Resolve("", 61548), StringResolver.Resolve("", 58752), StringResolver.Resolve("", 61730), StringResolver.Resolve("", 60482), StringResolver.Resolve("", 61489), StringResolver.Resolve("", 63366),
			StringResolver.Resolve("", 62429), StringResolver.Resolve("", 63321), StringResolver.Resolve("", 61110), StringResolver.Resolve("", 58244), StringResolver.Resolve("", 62226), StringResolver.Resolve("", 58974), StringResolver.Resolve("", 58680), StringResolver.Resolve("", 62466), StringResolver.Resolve("", 63169), StringResolver.Resolve("", 59765),
			StringResolver.Resolve("", 62613), StringResolver.Resolve("", 59031), StringResolver.Resolve("", 60024), StringResolver.Resolve("", 63642), StringResolver.Resolve("", 59378), StringResolver.Resolve("", 61704), StringResolver.Resolve("", 58496), StringResolver.Resolve("", 58773), StringResolver.Resolve("", 58832), StringResolver.Resolve("", 63235),
			StringResolver.Resolve("", 60531), StringResolver.Resolve("", 57596), StringResolver.Resolve("", 61428), StringResolver.Resolve("", 61544), StringResolver.Resolve("", 57903), StringResolver.Resolve("", 63079), StringResolver.Resolve("", 58784), StringResolver.Resolve("", 61979), StringResolver.Resolve("", 57847), StringResolver.Resolve("", 58276),
			StringResolver.Resolve("", 59712), StringResolver.Resolve("", 62063), StringResolver.Resolve("", 58880), StringResolver.Resolve("", 59523), StringResolver.Resolve("", 58997), StringResolver.Resolve("", 60918), StringResolver.Resolve("", 63224), StringResolver.Resolve("", 63083), StringResolver.Resolve("", 58620), StringResolver.Resolve("", 58545),
			StringResolver.Resolve("", 61475), StringResolver.Resolve("", 60651), StringResolver.Resolve("", 63409), StringResolver.Resolve("", 58150), StringResolver.Resolve("", 61746), StringResolver.Resolve("", 63220), StringResolver.Resolve("", 63390), StringResolver.Resolve("", 62809), StringResolver.Resolve("", 62840), StringResolver.Resolve("", 61716),
			StringResolver.Resolve("", 63587), StringResolver.Resolve("", 57599), StringResolver.Resolve("", 60301), StringResolver.Resolve("", 58993), StringResolver.Resolve("", 61997), StringResolver.Resolve("", 60178), StringResolver.Resolve("", 62176), StringResolver.Resolve("", 59237), StringResolver.Resolve("", 63309), StringResolver.Resolve("", 57684),
			StringResolver.Resolve("", 62890), StringResolver.Resolve("", 57534), StringResolver.Resolve("", 60443), StringResolver.Resolve("", 61963), StringResolver.Resolve("", 62237), StringResolver.Resolve("", 57397), StringResolver.Resolve("", 57893), StringResolver.Resolve("", 57495), StringResolver.Resolve("", 57845), StringResolver.Resolve("", 61989),
			StringResolver.Resolve("", 62202), StringResolver.Resolve("", 62222), StringResolver.Resolve("", 59155), StringResolver.Resolve("", 57572), StringResolver.Resolve("", 61100), StringResolver.Resolve("", 59927), StringResolver.Resolve("", 60864), StringResolver.Resolve("", 63189), StringResolver.Resolve("", 63424), StringResolver.Resolve("", 62066),
			StringResolver.Resolve("", 58255), StringResolver.Resolve("", 57614), StringResolver.Resolve("", 59686), StringResolver.Resolve("", 57607), StringResolver.Resolve("", 58003), StringResolver.Resolve("", 58020), StringResolver.Resolve("", 63153), StringResolver.Resolve("", 60413), StringResolver.Resolve("", 60625), StringResolver.Resolve("", 63087),
			StringResolver.Resolve("", 60563), StringResolver.Resolve("", 59025), StringResolver.Resolve("", 63657), StringResolver.Resolve("", 62742), StringResolver.Resolve("", 59398), StringResolver.Resolve("", 61284), StringResolver.Resolve("", 57551), StringResolver.Resolve("", 58790), StringResolver.Resolve("", 59655), StringResolver.Resolve("", 61693),
			StringResolver.Resolve("", 62670), StringResolver.Resolve("", 63239), StringResolver.Resolve("", 62307), StringResolver.Resolve("", 58195), StringResolver.Resolve("", 63256), StringResolver.Resolve("", 58708), StringResolver.Resolve("", 62187), StringResolver.Resolve("", 60073), StringResolver.Resolve("", 61636), StringResolver.Resolve("", 59413),
			StringResolver.Resolve("", 63057), StringResolver.Resolve("", 62730), StringResolver.Resolve("", 59555), StringResolver.Resolve("", 58586), StringResolver.Resolve("", 63172), StringResolver.Resolve("", 62619), StringResolver.Resolve("", 61590), StringResolver.Resolve("", 60180)
		};

	#endregion
}
