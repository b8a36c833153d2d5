/*
 * Turns a source string into a list of integer codes and a printable encoded text that the
 * symbology classes read and rewrite. ParseCodes splits the input with a resolved regular
 * expression, and ParseCode maps each token either to its own character value or, for a '^'
 * escape, to '^', to one of the four function codes, or to a three-digit number. BuildText then
 * keeps only the codes in the printable range 32–126 to form EncodedText. The ExtendWith methods
 * and ApplyMask replace EncodedText afterwards, so the order of calls decides what the final text
 * is.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

class BarcodeData {
    /// <summary>
    /// Function codes are deliberately above 126, so BuildText never puts them into EncodedText,
    /// but they stay visible in SourceCodes and ExtendedCodes.
    /// </summary>
    public const int FunctionCode1 = 1001;
    public const int FunctionCode2 = 1002;
    public const int FunctionCode3 = 1003;
    public const int FunctionCode4 = 1004;
    String sourceText;
    List<int> sourceCodes;
    List<int> altCodes;
    /// <summary>
    /// Stays null until an ExtendWith method runs with isGs1 set.
    /// </summary>
    List<int> extendedCodes;
    String encodedText;
    public String SourceText {
        get {
            return sourceText;
        }
        private set {
            sourceText = value;
        }
    }
    public List<int> SourceCodes {
        get {
            return sourceCodes;
        }
        private set {
            sourceCodes = value;
        }
    }
    public List<int> AltCodes {
        get {
            return altCodes;
        }
        set {
            altCodes = value;
        }
    }
    public List<int> ExtendedCodes {
        get {
            return extendedCodes;
        }
        private set {
            extendedCodes = value;
        }
    }
    public String EncodedText {
        get {
            return encodedText;
        }
        set {
            encodedText = value;
        }
    }

    public BarcodeData(String sVal) {
        Initialize(sVal, true);
    }

    /// <summary>
    /// When isOriginal is false, SourceText keeps its earlier value while SourceCodes and
    /// EncodedText follow the new string, so later ExtendWith calls still append to the old
    /// SourceText.
    /// </summary>
    void Initialize(String sVal, bool isOriginal) {
        if (isOriginal) {
            this.SourceText = sVal;
        }

        this.SourceCodes = ParseCodes(sVal);
        this.EncodedText = BuildText(this.SourceCodes);
    }

    public void SetSource(String sVal, bool isOriginal = true) {
        Initialize(sVal, isOriginal);
    }

    /// <summary>
    /// With isGs1 set, the delimiter is appended to SourceText and the result is re-parsed into
    /// ExtendedCodes. gs1Adjusted chooses whether EncodedText comes from those extended codes or
    /// from the unextended SourceCodes. Without GS1, EncodedText is rebuilt from SourceCodes and
    /// any earlier ApplyMask result is discarded.
    /// </summary>
    public void ExtendWithChar(bool isGs1, char delimiter, bool gs1Adjusted) {
        if (isGs1) {
            this.ExtendedCodes = ParseCodes(this.SourceText + delimiter);
            this.EncodedText = BuildText(gs1Adjusted ? this.ExtendedCodes : this.SourceCodes);
        }
        else {
            this.EncodedText = BuildText(this.SourceCodes);
        }
    }

    /// <summary>
    /// Same flow as ExtendWithChar, for a multi-character delimiter.
    /// </summary>
    public void ExtendWithString(bool isGs1, String delimiter, bool gs1Adjusted) {
        if (isGs1) {
            this.ExtendedCodes = ParseCodes(this.SourceText + delimiter);
            this.EncodedText = BuildText(gs1Adjusted ? this.ExtendedCodes : this.SourceCodes);
        }
        else {
            this.EncodedText = BuildText(this.SourceCodes);
        }
    }

    static List<int> ParseCodes(String sVal) {
        List<int> liRet = new List<int>();

        // Every non-empty match becomes exactly one code, so anything the pattern does not match
        // is silently dropped from the input.
        MatchCollection mc = Regex.Matches(sVal, StringResolver.Resolve("", 58546), RegexOptions.IgnoreCase);
        foreach (Match m in mc) {
            if (!String.IsNullOrEmpty(m.Value)) {
                liRet.Add(ParseCode(m.Value));
            }
        }

        return liRet;
    }

    /// <summary>
    /// Codes outside 32–126 are skipped, which removes the four function codes and the -1 that
    /// ParseCode returns for an unreadable escape. For example, the codes 72, 1001, 105 produce
    /// "Hi".
    /// </summary>
    public String BuildText(IEnumerable<int> li) {
        StringBuilder sbRet = new StringBuilder();
        foreach (int n in li) {
            if (n >= 32 && n <= 126) {
                sbRet.Append((char)n);
            }
        }
        return sbRet.ToString();
    }

    static int ParseCode(String sVal) {
        // A token without a leading '^' stands for itself, so only its first character counts.
        if (sVal[0] != '^') {
            return sVal[0];
        }

        int iRet = -1;
        if (sVal == StringResolver.Resolve("", 60879) || sVal == StringResolver.Resolve("", 61155)) {
            iRet = '^';
        }
        else if (sVal == StringResolver.Resolve("", 57398) || sVal == StringResolver.Resolve("", 62719)) {
            iRet = BarcodeData.FunctionCode1;
        }
        else if (sVal == StringResolver.Resolve("", 59196) || sVal == StringResolver.Resolve("", 63113)) {
            iRet = BarcodeData.FunctionCode2;
        }
        else if (sVal == StringResolver.Resolve("", 60292) || sVal == StringResolver.Resolve("", 60055)) {
            iRet = BarcodeData.FunctionCode3;
        }
        else if (sVal == StringResolver.Resolve("", 59966) || sVal == StringResolver.Resolve("", 62588)) {
            iRet = BarcodeData.FunctionCode4;
        }
        else {
            // Any other escape is read from the three characters after '^'. For example, "^065"
            // gives 65 ('A'), provided it matches none of the resolved escape strings. Text that
            // is not a number gives -1.
            if (!Int32.TryParse(sVal.Substring(1, 3), out iRet)) {
                iRet = -1;
            }
        }

        return iRet;
    }

    /// <summary>
    /// Each '?' in the pattern takes the next character of EncodedText, and every other pattern
    /// character is copied as a literal. For example, the value "12345" with the pattern "??-??"
    /// gives "12-34", and then the leftover "5" is appended, giving "12-345".
    /// </summary>
    public void ApplyMask(String sPattern) {
        int iLength = this.EncodedText.Length;
        int iMatchAttempts = 0;
        String res = "";

        foreach (char c in sPattern) {
            // The loop stops as soon as every character of the value is used, so literals after
            // the last consumed '?' are dropped. For example, "1" with the pattern "?-" gives "1".
            if (iMatchAttempts >= iLength) {
                break;
            }

            if (c == '?') {
                res += this.EncodedText[iMatchAttempts++];
            }
            else {
                res += c;
            }
        }

        if (iMatchAttempts < iLength) {       // If the pattern wasn't as long as the value - append the remainder of the value
            res += this.EncodedText.Substring(iMatchAttempts);
        }

        this.EncodedText = res;
    }
}
