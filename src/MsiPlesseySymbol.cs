using System;
using System.Collections.Generic;
using System.Text;
using RenlaLia.WinForms;

/// <summary>
/// Class that encodes input strings as MSI-Plessey bar codes
/// </summary>
class MsiPlesseySymbol : WideNarrowEncoder
{
    #region Constants
    private static readonly string[] MsiPlesseyCodewords =
    {
        "wnwnwnwn", // 0
        "wnwnwnnw", // 1
        "wnwnnwwn", // 2
        "wnwnnwnw", // 3
        "wnnwwnwn", // 4
        "wnnwwnnw", // 5
        "wnnwnwwn", // 6
        "wnnwnwnw", // 7
        "nwwnwnwn", // 8
        "nwwnwnnw" // 9
    };
    private const string MsiPlesseyStartCode = "wn"; // start code
    private const string MsiPlesseyEndCode = "nwn"; // end code
    #endregion
    #region Member Variables
    private MsiPlesseyCheckDigit _checkDigit;
    private bool _showCheckDigit;
    #endregion
    #region Properties
    /// <summary>
    /// Gets or sets the check digit calculation method
    /// </summary>
    private MsiPlesseyCheckDigit CheckDigit
    {
        get { return _checkDigit; }
        set { _checkDigit = value; }
    }
    /// <summary>
    /// Gets or sets the option to automatically display the check digit
    /// </summary>
    private bool ShowCheckDigit
    {
        get { return _showCheckDigit; }
        set { _showCheckDigit = value; }
    }
    #endregion
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="encodeEngine">Reference to the renderer whose options are used</param>
    public MsiPlesseySymbol(BarcodeRenderer encodeEngine)
        : base(encodeEngine)
    {
        WideRatio = 2.0;
        _showCheckDigit =
            encodeEngine.Options.MsiPlesseyOptions.ShowCheckDigit;
        _checkDigit =
            encodeEngine.Options.MsiPlesseyOptions.CheckDigit;
    }
    /// <summary>
    /// Validates that the loaded data are all digits
    /// </summary>
    /// <returns>true if the loaded data validates</returns>
    protected override bool Validate()
    {
        // enforce all digits for msi/plessey
        return BarcodeUtilities.ContainsAllChars(Data.SourceCodes, StringResolver.Resolve("", 63215));
    }
    /// <summary>
    /// Adjusts the encoded data to conform to the options in effect
    /// </summary>
    protected override void Prepare()
    {
        // CheckDigit properties expose the checksum option and algorithm
        // if the algorithm is not none, determine how many check digits are required
        // create the check digit string
        string cString = "";
        foreach (int val in Data.SourceCodes)
        {
            cString = cString + (char)val;
        }
        string checkStr = "";
        if (CheckDigit != MsiPlesseyCheckDigit.None)
        {
            // determine the initial check digit
            char cd1 = (char)((GetCheckSum(cString) + 0x30));
            checkStr = checkStr + cd1;
            // if mod10/10, determine the second check digit
            // which is calculated from the original data plus the first check digit
            if (CheckDigit == MsiPlesseyCheckDigit.Mod1010)
            {
                cString = cString + cd1;
                char cd2 = (char)((GetCheckSum(cString) + 0x30));
                checkStr = checkStr + cd2;
            }
        }
        Data.ExtendWithString(CheckDigit != MsiPlesseyCheckDigit.None,
            checkStr, ShowCheckDigit);
    }
    /// <summary>
    /// Generates the bar codeword sequence
    /// </summary>
    /// <returns>List of codewords to draw</returns>
    protected override string EncodeText()
    {
        // for msi plessey, from left to right, take each numeral and 
        // encode it as 4 binary bits.
        StringBuilder sb = new StringBuilder(MsiPlesseyStartCode); 
        List<int> dataValsToProcess =
            (CheckDigit != MsiPlesseyCheckDigit.None) ? Data.ExtendedCodes : Data.SourceCodes;
        foreach (int val in dataValsToProcess)
        {
            sb.Append(MsiPlesseyCodewords[val - 0x30]);
        }
        sb.Append(MsiPlesseyEndCode);
        return sb.ToString();
    }
    /// <summary>
    /// Reverses the input string, runs the mod10 method on it and returns
    /// the check digit
    /// </summary>
    /// <param name="theString">string to generate check digit from</param>
    /// <returns>the check digit</returns>
    private static int GetCheckSum(string theString)
    {
        // positions at even index of the reversed string are doubled,
        // then the individual values are added
        int count = 0;
        int sum = 0;
        string str = BarcodeUtilities.Reverse(theString);
        foreach (char c in str)
        {
            int val = BarcodeUtilities.DigitValue(c);
            if (BarcodeUtilities.IsEven(count))
            {
                val = val * 2;
                sum = sum + (val / 10) + (val % 10);
            }
            else
                sum = sum + val;
            count = count + 1;
        }
        return (10 - (sum % 10)) % 10;
    }
}
