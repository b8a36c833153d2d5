/*
 * Builds a Code 128 bar pattern from Data.SourceCodes, either in one fixed subset (A, B or C) or
 * with automatic subset switching. Each encoder first produces a string whose characters are Code
 * 128 symbol values: a start symbol, the data symbols, a modulo-103 checksum and the stop symbol.
 * EncodeText then replaces each symbol value with its module-width string from CodePatterns.
 * Validate accepts the codes only when every code fits the chosen subset. In Auto mode, a
 * detection step picks the starting subset, and switch or shift symbols are inserted as the run of
 * input changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using RenlaLia.WinForms;

/// <summary>
/// Code 128
/// </summary>
internal class Code128Encoder : ModuleEncoder
{
    #region [ fields & properties ]

    /// <summary>
    /// Indexed by Code 128 symbol value from 0 to 106. Each string lists alternating bar and space
    /// widths in modules. The last entry is the stop pattern, which has seven widths because it
    /// ends with a closing bar.
    /// </summary>
    protected static readonly string[] CodePatterns =
        {
            "212222", "222122", "222221", "121223", "121322", "131222",
            "122213", "122312", "132212", "221213", "221312", "231212",
            "112232", "122132", "122231", "113222", "123122", "123221",
            "223211", "221132", "221231", "213212", "223112", "312131",
            "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321",
            "112313", "132113", "132311", "211313", "231113", "231311",
            "112133", "112331", "132131", "113123", "113321", "133121",
            "313121", "211331", "231131", "213113", "213311", "213131",
            "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124",
            "121421", "141122", "141221", "112214", "112412", "122114",
            "122411", "142112", "142211", "241211", "221114", "413111",
            "241112", "134111", "111242", "121142", "121241", "114212",
            "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113",
            "114311", "411113", "411311", "113141", "114131", "311141",
            "411131", "211412", "211214", "211232", "2331112"
        };

    /// <summary>
    /// Symbols are stored as chars whose numeric value is the symbol index: 'g', 'h' and 'i' are
    /// 103, 104 and 105, the start symbols for sets A, B and C.
    /// </summary>
    private const char SUBSET_A = 'g';
    private const char SUBSET_B = 'h';
    private const char SUBSET_C = 'i';
    /// <summary>
    /// 'j' is 106, the stop symbol, the last entry in CodePatterns.
    /// </summary>
    private const char STOP = 'j';

    private Code128Subset _subset;

    protected Code128Subset Subset
    {
        get { return _subset; }
        set { _subset = value; }
    }
    #endregion
    public Code128Encoder(BarcodeRenderer renderer) : base(renderer)
    {
        Subset = renderer.Options.Code128Subset;
    }

    /// <summary>
    /// The allowed codes depend on the subset. Auto accepts 0 to 127, A accepts 0 to 95 and B
    /// accepts 32 to 127, and in each case the four function codes are also allowed. C has its own
    /// digit rule.
    /// </summary>
    protected override bool Validate()
    {

        switch (Subset)
        {
            case Code128Subset.Auto:
                return CheckForA(Data.SourceCodes);
            case Code128Subset.SubsetA:
                return CheckForAandIsA(Data.SourceCodes);
            case Code128Subset.SubsetB:
                return CheckForBandIsB(Data.SourceCodes);
            case Code128Subset.SubsetC:
                return CheckForCandIsC(Data.SourceCodes);
            default:
                throw new InvalidEnumArgumentException("Invalid Code128Subset");

        }

    }

    protected override string EncodeText()
    {
        var sb = new StringBuilder();

        string output;

        switch (Subset)
        {
            case Code128Subset.Auto:
                output = EncodeAuto(Data.SourceCodes);
                break;
            case Code128Subset.SubsetA:
                output = CreateSubA(Data.SourceCodes);
                break;
            case Code128Subset.SubsetB:
                output = CreateSubB(Data.SourceCodes);
                break;
            case Code128Subset.SubsetC:
                output = CreateSubC(Data.SourceCodes);
                break;
            default:
                throw new InvalidEnumArgumentException("Invalid Code128Subset");
        }
        foreach (var c in output)
        {
            // Each char is used as an int index, so its value must be from 0 to 106.
            sb.Append(CodePatterns[c]);
        }
        return sb.ToString();
    }

    #region Encoding

    /// <summary>
    /// Lets a code through if it lies in 0 to 127 or is one of the four function codes. Any other
    /// code rejects the whole input.
    /// </summary>
    private static bool CheckForA(IEnumerable<int> codes)
    {
        foreach (var code in codes)
        {
            if (code < 0 || code > 127)
            {
                if (code != BarcodeData.FunctionCode1 && code != BarcodeData.FunctionCode2 &&
                    code != BarcodeData.FunctionCode3 && code != BarcodeData.FunctionCode4) return false;
            }
        }
        return true;
    }

    private static bool CheckForAandIsA(IEnumerable<int> codes)
    {
        foreach (var code in codes)
        {
            if (code < 0 || code > 95)
            {
                if (code != BarcodeData.FunctionCode1 && code != BarcodeData.FunctionCode2 &&
                    code != BarcodeData.FunctionCode3 && code != BarcodeData.FunctionCode4) return false;
            }
        }
        return true;
    }

    private static bool CheckForBandIsB(IEnumerable<int> codes)
    {
        foreach (var code in codes)
        {
            if (code < 32 || code > 127)
            {
                if (code != BarcodeData.FunctionCode1 && code != BarcodeData.FunctionCode2 &&
                    code != BarcodeData.FunctionCode3 && code != BarcodeData.FunctionCode4) return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only digits and FNC1 may appear. Each FNC1 must fall after an even number of digits since
    /// the previous FNC1 or the start, and the final run must also be even, because set C packs two
    /// digits per symbol. Example: "12" FNC1 "34" passes, while "123" FNC1 fails.
    /// </summary>
    private static bool CheckForCandIsC(IEnumerable<int> codes)
    {
        var numCount = 0;
        foreach (var code in codes)
        {
            if (code >= 0X30 && code <= 0X39)
            {
                numCount++;
            }
            else if (code == BarcodeData.FunctionCode1)
            {
                if (BarcodeUtilities.IsOdd(numCount))
                {
                    return false;
                }
                numCount = 0;
            }
            else
                return false;
        }
        return BarcodeUtilities.IsEven(numCount);
    }



    /// <summary>
    /// SubSet B is a more complete set of characters 
    /// </summary>
    /// <param name="codes"></param>
    /// <returns></returns>
    private static string CreateSubB(IEnumerable<int> codes)
    {
        // The checksum starts at the start symbol's value (104) and adds each data symbol times
        // its position (1, 2, …), then takes the result modulo 103. Example: "A" encodes as 33,
        // giving 104 + 33 = 137, and 137 mod 103 = 34.
        var checksum = 104;
        var sb = new StringBuilder();
        sb.Append(SUBSET_B);
        var weight = 1;
        foreach (var code in codes)
        {
            var encodedCode = EncodeSubsetB(code);
            sb.Append((char) encodedCode);
            checksum = checksum + encodedCode*weight++;
        }
        checksum = checksum%103;
        sb.Append((char) checksum); //add the checksum
        sb.Append(STOP);
        return sb.ToString();
    }

    private static string CreateSubA(IEnumerable<int> codes)
    {
        // Same scheme as CreateSubB, but the checksum starts at 103, the value of the start-A
        // symbol.
        var checksum = 103;
        var sb = new StringBuilder();
        sb.Append(SUBSET_A);
        var weight = 1;
        foreach (var code in codes)
        {
            var encodedCode = EncodeSubsetA(code);
            sb.Append((char) encodedCode);
            checksum = checksum + encodedCode*weight++;
        }
        checksum = checksum%103;
        sb.Append((char) checksum); //add the checksum
        sb.Append(STOP);
        return sb.ToString();
    }


    /// <summary>
    /// Pairs digits into one symbol each: the first digit of a pair is stored as tens and the
    /// second is added as units. Input is expected to have passed CheckForCandIsC, so an FNC1 only
    /// appears where a pair would begin. Example: "1234" gives symbols 12 and 34, and the checksum
    /// is (105 + 12×1 + 34×2) mod 103 = 82.
    /// </summary>
    private static string CreateSubC(List<int> codes)
    {
        var checksum = 105;
        var sb = new StringBuilder();
        sb.Append(SUBSET_C);
        var len = codes.Count;
        var weight = 1;
        var outChar = 0;
        var isTwoDigit = true;
        var codeComplete = false;
        for (var iPos = 0; iPos < len; iPos++)
        {
            if (isTwoDigit)
            {
                // An FNC1 completes a symbol on its own, and the pairing starts over after it.
                if (codes[iPos] == BarcodeData.FunctionCode1)
                {
                    outChar = BarcodeData.FunctionCode1;
                    codeComplete = true;
                }
                else
                {
                    outChar = BarcodeUtilities.DigitValue((char) codes[iPos])*10;
                }
                isTwoDigit = false;
            }
            else
            {
                outChar += BarcodeUtilities.DigitValue((char) codes[iPos]);
                codeComplete = true;

            }
            if (codeComplete)
            {
                var encodedChar = EncodeSubsetC(outChar);
                sb.Append((char) encodedChar);
                checksum = checksum + encodedChar*weight;
                weight++;

                codeComplete = false;
                isTwoDigit = true;
            }
        }
        checksum = checksum%103;
        sb.Append((char) checksum); //add the checksum
        sb.Append(STOP);

        return sb.ToString();
    }


    /// <summary>
    /// Chooses the starting subset with DetectInputType, then consumes the data from offset onward.
    /// Each pass of the loop either encodes symbols in the current subset or emits a switch, and a
    /// switch leaves offset unchanged so the next pass re-reads the same data in the new subset.
    /// The checksum is computed over everything appended, start symbol included.
    /// </summary>
    protected static string EncodeAuto(List<int> data)
    {
        var sb = new StringBuilder();
        var currentType = DetectInputType(data);

        switch (currentType)
        {
            case InputType.SubsetA:
                sb.Append(SUBSET_A);
                break;
            case InputType.SubsetB:
                sb.Append(SUBSET_B);
                break;
            case InputType.SubsetC:
                sb.Append(SUBSET_C);
                break;
        }

        var offset = 0;
        while (offset < data.Count)
        {
            // Holds the data not yet consumed, starting at offset.
            var subdata = data.GetRange(offset, data.Count - offset);
            switch (currentType)
            {

                case InputType.SubsetC:
                    // possCount counts the leading digits plus any FNC1s that fall at even pair
                    // boundaries. Digits are taken two at a time and an FNC1 on its own. An odd
                    // last digit is not consumed because j + 1 < possCount fails for it.
                    var possCount = CountSubsetCDigits(subdata);
                    var consumedChars = 0;
                    for (var j = 0; j < possCount; j++)
                    {
                        if (subdata[j] == BarcodeData.FunctionCode1)
                        {
                            sb.Append(EncodeSubsetC(BarcodeData.FunctionCode1));
                            consumedChars++;
                        }
                        else if (j + 1 < possCount)
                        {
                            sb.Append(EncodeSubsetC((subdata[j] - 48) * 10 + (subdata[j + 1] - 48)));
                            j++;
                            consumedChars += 2;
                        }
                    }
                    offset += consumedChars;

                    // A leftover odd digit, or a pass that consumed nothing, means set C can go no
                    // further, so a new subset is detected from the remaining data. When the whole
                    // run was consumed and data remains, the next pass finds possCount 0 and
                    // switches then.
                    if (consumedChars != possCount && offset < data.Count)
                    {
                        currentType = DetectInputType(data.GetRange(offset, data.Count - offset));
                        sb.Append(GetSubsetSwitch(currentType));
                    }
                    else if (offset < data.Count && possCount == 0)
                    {
                        currentType = DetectInputType(data.GetRange(offset, data.Count - offset));
                        sb.Append(GetSubsetSwitch(currentType));
                    }
                    break;
                case InputType.SubsetA:
                    // Four or more leading digits (an even count) switch straight to C. With five
                    // or more (an odd count), one digit is first encoded in A so that an even run
                    // is left for C. A single B-only character is sent with a shift, a longer
                    // B-only run switches to B, and anything else is encoded in A.
                    var numCountA = ScanForNumbers(subdata);
                    var isEvenA = BarcodeUtilities.IsEven(numCountA);
                    if (numCountA >= 4 && isEvenA)
                    {
                        currentType = InputType.SubsetC;
                        sb.Append(GetSubsetSwitch(currentType));
                    }
                    else if (numCountA >= 5 && !isEvenA)
                    {
                        sb.Append(EncodeSubsetA(subdata[0]));
                        currentType = InputType.SubsetC;
                        sb.Append(GetSubsetSwitch(currentType));
                        offset++;
                    }
                    else if (DetectSubsetB(subdata) == 1)
                    {
                        // 'b' is 98, the shift symbol. It makes only the next symbol be read from
                        // the other set.
                        sb.Append('b'); // shift
                        sb.Append(EncodeSubsetB(subdata[0]));
                        offset++;
                    }
                    else if (DetectSubsetB(subdata) > 1)
                    {
                        currentType = InputType.SubsetB;
                        sb.Append(GetSubsetSwitch(currentType));
                    }
                    else
                    {
                        sb.Append(EncodeSubsetA(subdata[0]));
                        offset++;
                    }
                    break;
                case InputType.SubsetB:
                    // Mirrors the set A branch, with A-only control characters taking the shift or
                    // switch path.
                    var numCountB = ScanForNumbers(subdata);
                    var isEvenB = BarcodeUtilities.IsEven(numCountB);
                    if (numCountB >= 4 && isEvenB)
                    {
                        currentType = InputType.SubsetC;
                        sb.Append(GetSubsetSwitch(currentType));
                    }
                    else if (numCountB >= 5 && !isEvenB)
                    {
                        sb.Append(EncodeSubsetB(subdata[0]));
                        currentType = InputType.SubsetC;
                        sb.Append(GetSubsetSwitch(currentType));
                        offset++;
                    }
                    else if (DetectSubsetA(subdata) == 1)
                    {
                        sb.Append('b'); // shift
                        sb.Append(EncodeSubsetA(subdata[0]));
                        offset++;
                    }
                    else if (DetectSubsetA(subdata) > 1)
                    {
                        currentType = InputType.SubsetA;
                        sb.Append(GetSubsetSwitch(currentType));
                    }
                    else
                    {
                        sb.Append(EncodeSubsetB(subdata[0]));
                        offset++;
                    }
                    break;
            }
        }

        // Position weighting: the start symbol at index 0 gets weight 1 and the symbol at index i
        // gets weight i, as Code 128 requires. Example: start 'h' (104) followed by 33 gives (104
        // + 33) mod 103 = 34.
        var checksum = 0;
        for (var iPos = 0; iPos < sb.Length; iPos++)
        {
            var weight = iPos == 0 ? 1 : iPos;
            checksum += sb[iPos] * weight;
        }
        checksum = checksum%103;
        sb.Append((char) checksum);
        sb.Append(STOP);
        return sb.ToString();
    }
    #endregion
    

    /// <summary>
    /// Printable 32 to 95 maps to 0 to 63 and control codes 0 to 31 map to 64 to 95. The function
    /// codes map to 102 (FNC1), 97 (FNC2), 96 (FNC3) and 101 (FNC4). Any other value throws.
    /// </summary>
    private static char EncodeSubsetA(int valChar)
    {
        if ((valChar >= 32) && (valChar <= 95))
            return (char) (valChar - 32);
        if ((valChar >= 0) && (valChar <= 31))
            return (char) (valChar + 64);

        if (valChar == BarcodeData.FunctionCode1)
            return 'f';
        if (valChar == BarcodeData.FunctionCode2)
            return 'a';
        if (valChar == BarcodeData.FunctionCode3)
            return '`';

        //special characters

        if (valChar == BarcodeData.FunctionCode4)
            return 'e';
        throw new ArgumentException("Invalid Encoding for code128 subset A");
    }

    /// <summary>
    /// 32 to 127 maps to 0 to 95. In set B, FNC4 is 100 ('d') instead of 101.
    /// </summary>
    private static char EncodeSubsetB(int valChar)
    {
        if ((valChar >= 32) && (valChar <= 127))
            return (char) (valChar - 32);

        if (valChar == BarcodeData.FunctionCode1)
            return 'f';
        if (valChar == BarcodeData.FunctionCode2)
            return 'a';
        if (valChar == BarcodeData.FunctionCode3)
            return '`';

        //special characters

        if (valChar == BarcodeData.FunctionCode4)
            return 'd';
        throw new ArgumentException("Invalid Encoding for code128 subset B");
    }

    /// <summary>
    /// Set C symbols are the two-digit values 0 to 99 themselves, plus FNC1 as 102.
    /// </summary>
    private static char EncodeSubsetC(int valChar)
    {
        if ((valChar >= 0) && (valChar <= 99))
            return (char) valChar;
        if (valChar == BarcodeData.FunctionCode1)
            return 'f';
        throw new ArgumentException("Invalid Encoding for code128 subset C");
    }

    /// <summary>
    /// Counts the leading codes that exist only in set B (0x60 to 0x7F) and stops at the first code
    /// that is not.
    /// </summary>
    private static int DetectSubsetB(IEnumerable<int> codes)
    {
        var numCount = 0;
        foreach (var code in codes)
        {
            if (IsB(code))
            {
                numCount++;
            }
            else
            {
                return numCount;
            }
        }
        return numCount;
    }

    private static int DetectSubsetA(IEnumerable<int> codes)
    {
        var numCount = 0;
        foreach (var code in codes)
        {
            if (IsA(code))
            {
                numCount++;
            }
            else
            {
                return numCount;
            }
        }
        return numCount;
    }

    // 4 or more numbers means subsetC
    private static int ScanForNumbers(IEnumerable<int> codes)
    {
        // Counts the leading ASCII digits, stopping at the first non-digit.
        var numCount = 0;
        foreach (var code in codes)
        {
            if ((code >= 0x30) && (code <= 0x39))
            {
                numCount++;
            }
            else
            {
                return numCount;
            }
        }
        return numCount;
    }

    /// <summary>
    /// Two leading digits, or four or more, start in C. Otherwise A is chosen if a control code
    /// (only in A) appears before any B-only code, and B is chosen in every other case, including
    /// empty input. Example: "12AB" gives C, while "ab" followed by a control code gives B.
    /// </summary>
    private static InputType DetectInputType(List<int> codes)
    {
        var numCount = CountLeadingDigits(codes);
        if (numCount == 2)
            return InputType.SubsetC;
        if (numCount >= 4)
            return InputType.SubsetC;

        var foundB = false;
        foreach (var code in codes)
        {
            if (IsB(code))
                foundB = true;

            if (foundB == false && IsA(code))
                return InputType.SubsetA;
        }

        return InputType.SubsetB;
    }

    /// <summary>
    /// Counts digits from the start. An FNC1 at an even index adds 2, and an FNC1 at an odd index
    /// or any other code ends the count.
    /// </summary>
    private static int CountLeadingDigits(List<int> codes)
    {

        var numCount = 0;
        for (var iPos = 0; iPos < codes.Count; iPos++)
        {
            if ((codes[iPos] >= 48) && (codes[iPos] <= 57))
            {
                numCount++;
            }
            else if (codes[iPos] == BarcodeData.FunctionCode1)
            {
                if (BarcodeUtilities.IsEven(iPos))
                {
                    numCount = numCount + 2;

                }
                else
                {
                    break;
                }
            }
            else
                break;
        }

        return numCount;
    }

    /// <summary>
    /// Counts leading digits plus FNC1s, accepting an FNC1 only after an even number of digits
    /// since the last one. Example: "12" FNC1 "3" gives 4, and the caller leaves the final odd '3'
    /// unconsumed.
    /// </summary>
    private static int CountSubsetCDigits(List<int> codes)
    {
        var numCount = 0;
        var goodCount = 0;
        for (var iPos = 0; iPos < codes.Count; iPos++)
        {
            if ((codes[iPos] >= 48) && (codes[iPos] <= 57))
            {
                numCount++;
                goodCount++;
            }
            else if (codes[iPos] == BarcodeData.FunctionCode1)
            {
                if (BarcodeUtilities.IsEven(goodCount))
                {
                    numCount++;
                    goodCount = 0;

                }
                else
                {
                    break;
                }
            }
            else
                break;
        }

        return numCount;
    }

    /// <summary>
    /// Control codes 0 to 31 are encodable only in set A.
    /// </summary>
    private static bool IsA(int x)
    {
        return (x >= 0 && x <= 0X1F);
    }
    /// <summary>
    /// Codes 0x60 to 0x7F are encodable only in set B.
    /// </summary>
    private static bool IsB(int x)
    {
        return (x >= 0X60 && x <= 0X7F);
    }
    #region Helpers

    /// <summary>
    /// Returns the symbol that switches to the target set: 101 for A, 100 for B and 99 for C. These
    /// values share indices with FNC4 in other sets, so they are only meaningful when emitted from
    /// a different set.
    /// </summary>
    private static char GetSubsetSwitch(InputType currentType)
    {
        switch (currentType)
        {
            case InputType.SubsetA:
                return 'e';
            case InputType.SubsetB:
                return 'd';
            case InputType.SubsetC:
                return 'c';
            default:
                throw new ArgumentException("Invalid Code128 subset");
        }
    }
    #endregion

    private enum InputType
    {
        SubsetA = 0,
        SubsetB = 1,
        SubsetC = 2
    }
}
