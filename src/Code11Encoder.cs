/*
 * Turns a string of digits and hyphens into a text pattern of wide ('w') and narrow ('n') elements
 * for a wide/narrow bar renderer. The constructor copies the check-digit mode and its visibility
 * from the renderer options. Validate checks the characters, Prepare computes zero, one or two
 * check characters and hands them to Data, and EncodeText writes the final pattern. EncodeText
 * reads Data.ExtendedCodes whenever check digits are on, so it relies on Prepare having run first.
 */
using System;
using System.Text;
using RenlaLia.WinForms;

/// <summary>
/// Creates a USD-8 Code11 bar code
/// </summary>
internal class Code11Encoder : WideNarrowEncoder
{
    #region [ fields & properties ]

    private bool _showCheckDigit;

    /// <summary>
    /// Indexed by a character's position in STR_ValidChars: entries 0 to 9 are the digits and entry
    /// 10 is the hyphen. Each entry lists five bar and space elements, either wide or narrow.
    /// </summary>
    private static readonly string[] BarCodes = new[]
                                                    {
                                                        "nnnnw", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn",
                                                        "nwwnn", "nnnww", "wnnwn", "wnnnn", "nnwnn"
                                                    };

    /// <summary>
    /// Written at both ends of every symbol as the start and stop pattern.
    /// </summary>
    private const string STR_StartEnd = "nnwwn";
    private const string STR_ValidChars = "0123456789-";
    private Code11CheckDigitOptions _checkDigit;
    #endregion

    private bool ShowCheckDigit
    {
        get { return _showCheckDigit; }
        set { _showCheckDigit = value; }
    }


    private Code11CheckDigitOptions CheckDigit
    {
        get { return _checkDigit; }
        set { _checkDigit = value; }
    }

    public Code11Encoder(BarcodeRenderer renderer) : base(renderer)
    {
        WideRatio = 3;
        CheckDigit = renderer.Options.Code11Options.CheckDigit;
        ShowCheckDigit = renderer.Options.Code11Options.ShowCheckDigit;
    }


    protected override bool Validate()
    {
        return BarcodeUtilities.ContainsAllChars(Data.SourceCodes, STR_ValidChars);

    }

    protected override void Prepare()
    {
        var inputLength = Data.SourceCodes.Count;

        var inputString = "";

        foreach (var value in Data.SourceCodes)
        {
            inputString = inputString + (char) value;
        }
        //create our checkdigit, if there is one
        var checksum = "";
        if (_checkDigit != Code11CheckDigitOptions.None)
        {
            // The first check character weights the input from the right, with weights cycling 1
            // to 10.
            var firstCheckDigit = CreateCheckDigit(inputString, 10);
            checksum = checksum + firstCheckDigit;
            //if we are appending a second digit              
            //if user wants it, or Automatic and over 9 chars... 
            if (
                _checkDigit == Code11CheckDigitOptions.Two
                || (inputLength > 9
                    && CheckDigit == Code11CheckDigitOptions.Automatic)
                )
            {
                // The second check character covers the input plus the first check character, with
                // weights cycling 1 to 9. In Automatic mode it is only added when the source has
                // more than nine characters.
                checksum = checksum + CreateCheckDigit(inputString + firstCheckDigit, 9);
            }
        }

        Data.ExtendWithString(CheckDigit != Code11CheckDigitOptions.None, checksum, ShowCheckDigit);
    }

    protected override string EncodeText()
    {
        var code = new StringBuilder(STR_StartEnd);
        code.Append("n");

        // With check digits on, the extended codes (source plus check characters) are encoded
        // instead of the bare source.
        var encodedData = CheckDigit != Code11CheckDigitOptions.None ? Data.ExtendedCodes : Data.SourceCodes;

        foreach (var bar in encodedData)
        {

            // Each character's pattern is followed by a narrow gap, which separates it from the
            // next pattern or from the stop pattern.
            code.Append(BarCodes[STR_ValidChars.IndexOf((char) bar)]);
            code.Append("n");

        }
        code.Append(STR_StartEnd);

        return code.ToString();
    }

    /// <summary>
    /// Walks from the last character leftwards, giving weights 1, 2, … up to maxWeight and then
    /// starting again at 1, and multiplies each weight by the character's value (the hyphen counts
    /// as 10). The sum modulo 11 is mapped back through STR_ValidChars, so a result of 10 becomes
    /// '-'. Example: "12" gives 2×1 + 1×2 = 4, so the check character is '4'.
    /// </summary>
    private char CreateCheckDigit(string inputString, int maxWeight)
    {
        var inputLength = inputString.Length;

        var sum = 0;
        var weight = 0;
        for (var iPos = inputLength - 1; iPos >= 0; iPos--)
        {
            weight++;
            sum = sum + STR_ValidChars.IndexOf(inputString[iPos])*weight;
            if (weight == maxWeight)
                weight = 0;
        }

        sum = sum%11;
        return STR_ValidChars[sum];
    }
}
