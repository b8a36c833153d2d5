using System;
using System.Collections.Generic;
using System.Text;
using RenlaLia.WinForms;

/// <summary>
/// Class that encodes input strings as Interleaved 2 of 5 bar codes
/// </summary>
class Interleaved2Of5Symbol : WideNarrowEncoder
{
    #region Constants
    private static readonly string[] Interleaved2Of5Codewords =
    {
        "nnwwn", // 0
        "wnnnw", // 1
        "nwnnw", // 2
        "wwnnn", // 3
        "nnwnw", // 4
        "wnwnn", // 5
        "nwwnn", // 6
        "nnnww", // 7
        "wnnwn", // 8
        "nwnwn"  // 9
    };
    private const string I2O5StartCode = "nnnn"; // start code
    private const string I2O5EndCode = "wnn"; // end code
    #endregion
    #region Member Variables
    private bool _insertLeadingZero;
    private bool _addCheckDigit;
    private bool _showCheckDigit;
    #endregion
    #region Properties
    /// <summary>
    /// Gets or sets the option whether to insert a leading zero in the data
    /// so the effective message length will be even
    /// </summary>
    public bool InsertLeadingZero
    {
        get { return _insertLeadingZero; }
        set { _insertLeadingZero = value; }
    }
    /// <summary>
    /// Gets or sets the option to calculate and add a check digit
    /// </summary>
    public bool AddCheckDigit
    {
        get { return _addCheckDigit; }
        set { _addCheckDigit = value; }
    }
    /// <summary>
    /// Gets or sets the option to automatically display the check digit
    /// </summary>
    public bool ShowCheckDigit
    {
        get { return _showCheckDigit; }
        set { _showCheckDigit = value; }
    }
    #endregion
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="encodeEngine">Reference to the renderer whose options are used</param>
    public Interleaved2Of5Symbol(BarcodeRenderer encodeEngine)
        : base(encodeEngine)
    {
        // take option values from the renderer's settings
        WideRatio = encodeEngine.Options.Interleaved2Of5Options.WideToNarrowRatio;

        _insertLeadingZero =
            encodeEngine.Options.Interleaved2Of5Options.InsertLeadingZero;
        _addCheckDigit =
            encodeEngine.Options.Interleaved2Of5Options.AddCheckDigit;
        _showCheckDigit =
            encodeEngine.Options.Interleaved2Of5Options.ShowCheckDigit;
    }
    /// <summary>
    /// Validates that the loaded data are all digits
    /// </summary>
    /// <returns>true if the loaded data validates</returns>
    protected override bool Validate()
    {
        // if inserting leading zero, it must be done 
        // prior to calling this function
        if (_insertLeadingZero == false)
        {
            // enforce even length if leading 0 not allowed
            bool evenLen = BarcodeUtilities.IsEven(Data.SourceCodes.Count);
            if (evenLen && AddCheckDigit) return false;
            if (!evenLen && !AddCheckDigit) return false;
        }
        return BarcodeUtilities.ContainsAllChars(Data.SourceCodes, StringResolver.Resolve("", 63215));
    }
    /// <summary>
    /// Adjusts the encoded data to conform to the options in effect
    /// </summary>
    protected override void Prepare()
    {
        bool evenLen = BarcodeUtilities.IsEven(Data.SourceCodes.Count);
        if (_insertLeadingZero)
        {
            // insert leading zero is enabled, add a zero if the length
            // including any check digit would be odd
            if ((evenLen && AddCheckDigit) || (!evenLen && !AddCheckDigit))
            {
                Data.SetSource("0" + Data.SourceText, true);
            }
        }
        Data.ExtendWithChar(AddCheckDigit, GetCheckDigit(), ShowCheckDigit);
    }
    /// <summary>
    /// Generates the bar code sequence
    /// </summary>
    /// <returns>List of codewords to draw</returns>
    protected override string EncodeText()
    {
        // for i2of5 we need to add the check char first since the 
        // total character count must flow through the encode process
        StringBuilder sb1 = new StringBuilder();
        StringBuilder sb2 = new StringBuilder();
        // check the options flag to decide
        List<int> dataValsToProcess = (AddCheckDigit) ? Data.ExtendedCodes : Data.SourceCodes;
        for (int i = 0; i < dataValsToProcess.Count; i++)
        {
            // make sure each value is translated to a real digit
            int charVal = dataValsToProcess[i] - 0x30;
            if (BarcodeUtilities.IsEven(i)) // even, take odd postition array
                sb1.Append(Interleaved2Of5Codewords[charVal]);
            else 
                sb2.Append(Interleaved2Of5Codewords[charVal]);
        }
        // now merge the two into one
        StringBuilder sbMerged = new StringBuilder(I2O5StartCode);
        for (int i = 0; i < sb1.Length; i++)
        {
            sbMerged.Append(sb1[i]);
            sbMerged.Append(sb2[i]);
        }
        sbMerged.Append(I2O5EndCode);
        return sbMerged.ToString();
    }
    /// <summary>
    /// Returns the check digit value
    /// </summary>
    private char GetCheckDigit()
    {
        // check digit algorithm:
        // take the data
        // from right to left, alternately multiply each character by 3, then 1
        // add results
        // subtract sum from next highest multiple of 10 to get check digit
        int sum = 0;
        bool isEven = true;
        for (int i = Data.SourceCodes.Count - 1; i >= 0; i--)
        {
            int theValue = (Data.SourceCodes[i] - 0x30);
            sum += isEven ? (theValue * 3) : theValue;
            isEven = !isEven;
        }
        int cd = (10 - (sum % 10)) % 10;
        return (char)(cd + 0x30);
    }
}
/// <summary>
/// Class that encodes input strings as Standard 2 of 5 bar codes
/// </summary>
class Standard2Of5Symbol : WideNarrowEncoder
{
    #region Constants
    private static readonly string[] Standard2Of5Codewords =
    {
        "nnnnwnwnnn", // 0
        "wnnnnnnnwn", // 1
        "nnwnnnnnwn", // 2
        "wnwnnnnnnn", // 3
        "nnnnwnnnwn", // 4
        "wnnnwnnnnn", // 5
        "nnwnwnnnnn", // 6
        "nnnnnnwnwn", // 7
        "wnnnnnwnnn", // 8
        "nnwnnnwnnn" // 9
    };
    private const string S2O5StartCode = "wnwnnn"; // start code
    private const string S2O5EndCode = "wnnnw"; // end code
    #endregion
    #region Member Variables
    private bool _addCheckDigit;
    private bool _showCheckDigit;
    #endregion
    #region Properties
    /// <summary>
    /// Gets or sets the option to automatically add check digit
    /// </summary>
    private bool AddCheckDigit
    {
        get { return _addCheckDigit; }
        set { _addCheckDigit = value; }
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
    public Standard2Of5Symbol(BarcodeRenderer encodeEngine)
        : base(encodeEngine)
    {
        // take option values from the renderer's settings
        WideRatio = encodeEngine.Options.Standard2Of5Options.WideToNarrowRatio;

        _addCheckDigit =
            encodeEngine.Options.Standard2Of5Options.AddCheckDigit;
        _showCheckDigit =
            encodeEngine.Options.Standard2Of5Options.ShowCheckDigit;
    }
    /// <summary>
    /// Validates that the loaded data are all digits
    /// </summary>
    /// <returns>true if the loaded data validates</returns>
    protected override bool Validate()
    {
        // enforce all digits for standard 2 of 5
        return BarcodeUtilities.ContainsAllChars(Data.SourceCodes, StringResolver.Resolve("", 63215));
    }
    /// <summary>
    /// Adjusts the encoded data to conform to the options in effect
    /// </summary>
    protected override void Prepare()
    {
        Data.ExtendWithChar(AddCheckDigit, GetCheckDigit(), ShowCheckDigit);
    }
    /// <summary>
    /// Generates the bar code sequence
    /// </summary>
    /// <returns>List of codewords to draw</returns>
    protected override string EncodeText()
    {
        // for s2of5 we need to add the check char first since the 
        // total character count must flow through the encode process
        StringBuilder sb = new StringBuilder(S2O5StartCode);
        // add the check digit option
        List<int> dataValsToProcess = (AddCheckDigit) ? Data.ExtendedCodes : Data.SourceCodes;
        foreach (int code in dataValsToProcess)
        {
            sb.Append(Standard2Of5Codewords[code - 0x30]);
        }
        sb.Append(S2O5EndCode);
        return sb.ToString();
    }
    /// <summary>
    /// Returns the check digit value
    /// </summary>
    private char GetCheckDigit()
    {
        // check digit algorithm:
        // take the data
        // from right to left, alternately multiply each character by 3, then 1
        // add results
        // subtract sum from next highest multiple of 10 to get check digit
        int sum = 0;
        bool isEven = true;
        for (int i = Data.SourceCodes.Count - 1; i >= 0; i--)
        {
            int theValue = (Data.SourceCodes[i] - 0x30);
            sum += isEven ? (theValue * 3) : theValue;
            isEven = !isEven;
        }
        int cd = (10 - (sum % 10)) % 10;
        return (char)(cd + 0x30);
    }
}
