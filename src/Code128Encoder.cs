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

    protected static readonly string[] CodePatterns =
        {
            "11011001100", "11001101100", "11001100110", "10010011000", "10010001100", "10001001100",
            "10011001000", "10011000100", "10001100100", "11001001000", "11001000100", "11000100100",
            "10110011100", "10011011100", "10011001110", "10111001100", "10011101100", "10011100110",
            "11001110010", "11001011100", "11001001110", "11011100100", "11001110100", "11100101100",
            "11100100110", "11101100100", "11100110100", "11100110010", "11011011000", "11011000110",
            "11000110110", "10100011000", "10001011000", "10001000110", "10110001000", "10001101000",
            "10001100010", "11010001000", "11000101000", "11000100010", "10110111000", "10110001110",
            "10001101110", "10111011000", "10111000110", "10001110110", "11101110110", "11010001110",
            "11000101110", "11011101000", "11011100010", "11011101110", "11101011000", "11101000110",
            "11100010110", "11101101000", "11101100010", "11100011010", "11101111010", "11001000010",
            "11110001010", "10100110000", "10100001100", "10010110000", "10010000110", "10000101100",
            "10000100110", "10110010000", "10110000100", "10011010000", "10011000010", "10000110100",
            "10000110010", "11000010010", "11001010000", "11110111010", "11000010100", "10001111010",
            "10100111100", "10010111100", "10010011110", "10111100100", "10011110100", "10011110010",
            "11110100100", "11110010100", "11110010010", "11011011110", "11011110110", "11110110110",
            "10101111000", "10100011110", "10001011110", "10111101000", "10111100010", "11110101000",
            "11110100010", "10111011110", "10111101110", "11101011110", "11110101110", "11010000100",
            "11010010000", "11010011100", "1100011101011"
        };

    private const char SUBSET_A = 'g';
    private const char SUBSET_B = 'h';
    private const char SUBSET_C = 'i';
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
            sb.Append(CodePatterns[c]);
        }
        return sb.ToString();
    }

    #region Encoding

    private static bool CheckForA(IEnumerable<int> inputstring)
    {
        foreach (var in_char in inputstring)
        {
            if (in_char < 0 || in_char > 127)
            {
                if (in_char != 1001 && in_char != 1002 &&
                    in_char != 1003 && in_char != 1004) return false;
            }
        }
        return true;
    }

    private static bool CheckForAandIsA(IEnumerable<int> inputstring)
    {
        foreach (var in_char in inputstring)
        {
            if (in_char < 0 || in_char > 95)
            {
                if (in_char != 1001 && in_char != 1002 &&
                    in_char != 1003 && in_char != 1004) return false;
            }
        }
        return true;
    }

    private static bool CheckForBandIsB(IEnumerable<int> inputstring)
    {
        foreach (var in_char in inputstring)
        {
            if (in_char < 32 || in_char > 127)
            {
                if (in_char != 1001 && in_char != 1002 &&
                    in_char != 1003 && in_char != 1004) return false;
            }
        }
        return true;
    }

    private static bool CheckForCandIsC(IEnumerable<int> inputstring)
    {
        var numCount = 0;
        foreach (var in_char in inputstring)
        {
            if (in_char >= 0X30 && in_char <= 0X39)
            {
                numCount++;
            }
            else if (in_char == 1001)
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
    /// <param name="inputstring"></param>
    /// <returns></returns>
    private static string CreateSubB(IEnumerable<int> inputstring)
    {
        var checksum = 104;
        var sb = new StringBuilder();
        sb.Append(SUBSET_B);
        var weight = 1;
        foreach (var in_char in inputstring)
        {
            var encodedCode = EncodeSubsetB(in_char);
            sb.Append((char) encodedCode);
            checksum = checksum + encodedCode*weight++;
        }
        checksum = checksum%103;
        sb.Append((char) checksum); //add the checksum
        sb.Append(STOP);
        return sb.ToString();
    }

    private static string CreateSubA(IEnumerable<int> inputstring)
    {
        var checksum = 103;
        var sb = new StringBuilder();
        sb.Append(SUBSET_A);
        var weight = 1;
        foreach (var in_char in inputstring)
        {
            var encodedCode = EncodeSubsetA(in_char);
            sb.Append((char) encodedCode);
            checksum = checksum + encodedCode*weight++;
        }
        checksum = checksum%103;
        sb.Append((char) checksum); //add the checksum
        sb.Append(STOP);
        return sb.ToString();
    }


    private static string CreateSubC(List<int> inputstring)
    {
        var checksum = 105;
        var sb = new StringBuilder();
        sb.Append(SUBSET_C);
        var len = inputstring.Count;
        var weight = 1;
        var outChar = 0;
        var isTwoDigit = true;
        var spclnumfound = false;
        for (var iPos = 0; iPos < len; iPos++)
        {
            if (isTwoDigit)
            {
                if (inputstring[iPos] == 1001)
                {
                    outChar = 1001;
                    spclnumfound = true;
                }
                else
                {
                    outChar = BarcodeUtilities.DigitValue((char) inputstring[iPos])*10;
                }
                isTwoDigit = false;
            }
            else
            {
                outChar += BarcodeUtilities.DigitValue((char) inputstring[iPos]);
                spclnumfound = true;

            }
            if (spclnumfound)
            {
                var encoded_char = EncodeSubsetC(outChar);
                sb.Append((char) encoded_char);
                checksum = checksum + encoded_char*weight;
                weight++;

                spclnumfound = false;
                isTwoDigit = true;
            }
        }
        checksum = checksum%103;
        sb.Append((char) checksum); //add the checksum
        sb.Append(STOP);

        return sb.ToString();
    }


    protected static string EncodeAuto(List<int> data)
    {
        var sb = new StringBuilder();
        var curr_input_type = DetectInputType(data);

        switch (curr_input_type)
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
            var subdata = data.GetRange(offset, data.Count - offset);
            switch (curr_input_type)
            {

                case InputType.SubsetC:
                    var possCount = IsEnoughMod(subdata);
                    var consumed_chars = 0;
                    for (var j = 0; j < possCount; j++)
                    {
                        if (subdata[j] == 1001)
                        {
                            sb.Append(EncodeSubsetC(1001));
                            consumed_chars++;
                        }
                        else if (j + 1 < possCount)
                        {
                            sb.Append(EncodeSubsetC((subdata[j] - 48) * 10 + (subdata[j + 1] - 48)));
                            j++;
                            consumed_chars += 2;
                        }
                    }
                    offset += consumed_chars;

                    if (consumed_chars != possCount && offset < data.Count)
                    {
                        curr_input_type = DetectInputType(data.GetRange(offset, data.Count - offset));
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
                    }
                    else if (offset < data.Count && possCount == 0)
                    {
                        curr_input_type = DetectInputType(data.GetRange(offset, data.Count - offset));
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
                    }
                    break;
                case InputType.SubsetA:
                    var numCountA = ScanForNumbers(subdata);
                    var isEvenA = BarcodeUtilities.IsEven(numCountA);
                    if (numCountA >= 4 && isEvenA)
                    {
                        curr_input_type = InputType.SubsetC;
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
                    }
                    else if (numCountA >= 5 && !isEvenA)
                    {
                        sb.Append(EncodeSubsetA(subdata[0]));
                        curr_input_type = InputType.SubsetC;
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
                        offset++;
                    }
                    else if (DetectSubsetB(subdata) == 1)
                    {
                        sb.Append('b'); // shift
                        sb.Append(EncodeSubsetB(subdata[0]));
                        offset++;
                    }
                    else if (DetectSubsetB(subdata) > 1)
                    {
                        curr_input_type = InputType.SubsetB;
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
                    }
                    else
                    {
                        sb.Append(EncodeSubsetA(subdata[0]));
                        offset++;
                    }
                    break;
                case InputType.SubsetB:
                    var numCountB = ScanForNumbers(subdata);
                    var isEvenB = BarcodeUtilities.IsEven(numCountB);
                    if (numCountB >= 4 && isEvenB)
                    {
                        curr_input_type = InputType.SubsetC;
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
                    }
                    else if (numCountB >= 5 && !isEvenB)
                    {
                        sb.Append(EncodeSubsetB(subdata[0]));
                        curr_input_type = InputType.SubsetC;
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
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
                        curr_input_type = InputType.SubsetA;
                        sb.Append(i_put_arranged_A_or_B_subset(curr_input_type));
                    }
                    else
                    {
                        sb.Append(EncodeSubsetB(subdata[0]));
                        offset++;
                    }
                    break;
            }
        }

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
    

    private static char EncodeSubsetA(int valChar)
    {
        if ((valChar >= 32) && (valChar <= 95))
            return (char) (valChar - 32);
        if ((valChar >= 0) && (valChar <= 31))
            return (char) (valChar + 64);

        if (valChar == 1001)
            return 'f';
        if (valChar == 1002)
            return 'a';
        if (valChar == 1003)
            return '`';

        //special characters

        if (valChar == 1004)
            return 'e';
        throw new ArgumentException("Invalid Encoding for code128 subset A");
    }

    private static char EncodeSubsetB(int valChar)
    {
        if ((valChar >= 32) && (valChar <= 127))
            return (char) (valChar - 32);

        if (valChar == 1001)
            return 'f';
        if (valChar == 1002)
            return 'a';
        if (valChar == 1003)
            return '`';

        //special characters

        if (valChar == 1004)
            return 'd';
        throw new ArgumentException("Invalid Encoding for code128 subset B");
    }

    private static char EncodeSubsetC(int valChar)
    {
        if ((valChar >= 0) && (valChar <= 99))
            return (char) valChar;
        if (valChar == 1001)
            return 'f';
        throw new ArgumentException("Invalid Encoding for code128 subset C");
    }

    private static int DetectSubsetB(IEnumerable<int> input_data)
    {
        var numCount = 0;
        foreach (var in_char in input_data)
        {
            if (IsB(in_char))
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

    private static int DetectSubsetA(IEnumerable<int> input_data)
    {
        var numCount = 0;
        foreach (var in_char in input_data)
        {
            if (IsA(in_char))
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
    private static int ScanForNumbers(IEnumerable<int> input_data)
    {
        var numCount = 0;
        foreach (var in_char in input_data)
        {
            if ((in_char >= 0x30) && (in_char <= 0x39))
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

    private static InputType DetectInputType(List<int> input_data)
    {
        var numCount = IsEngough(input_data);
        if (numCount == 2)
            return InputType.SubsetC;
        if (numCount >= 4)
            return InputType.SubsetC;

        var bf = false;
        foreach (var in_char in input_data)
        {
            if (IsB(in_char))
                bf = true;

            if (bf == false && IsA(in_char))
                return InputType.SubsetA;
        }

        return InputType.SubsetB;
    }

    private static int IsEngough(List<int> input_data)
    {

        var numCount = 0;
        for (var iPos = 0; iPos < input_data.Count; iPos++)
        {
            if ((input_data[iPos] >= 48) && (input_data[iPos] <= 57))
            {
                numCount++;
            }
            else if (input_data[iPos] == 1001)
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

    private static int IsEnoughMod(List<int> input_data)
    {
        var numCount = 0;
        var goodCount = 0;
        for (var iPos = 0; iPos < input_data.Count; iPos++)
        {
            if ((input_data[iPos] >= 48) && (input_data[iPos] <= 57))
            {
                numCount++;
                goodCount++;
            }
            else if (input_data[iPos] == 1001)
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

    private static bool IsA(int x)
    {
        return (x >= 0 && x <= 0X1F);
    }
    private static bool IsB(int x)
    {
        return (x >= 0X60 && x <= 0X7F);
    }
    #region Helpers

    private static char i_put_arranged_A_or_B_subset(InputType curr_input_type)
    {
        switch (curr_input_type)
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
