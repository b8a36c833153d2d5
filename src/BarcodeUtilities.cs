/*
 * Provides small extension helpers for barcode encoding. They check sequences of character codes
 * against character sets, digit ranges and ASCII, test parity, parse single digits, and compare
 * doubles within a fixed tolerance. They also convert between pixels, inches, thousandths of an
 * inch and points, using a fixed 96 pixels per inch.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace

internal static class BarcodeUtilities
{
    /// <summary>
    /// NearlyEqual, ApproximatelyEqual and IsNearlyZero all use this absolute tolerance, not a
    /// relative one. For example, 1.0 and 1.0 + 1e-10 compare equal.
    /// </summary>
    private const double Epsilon = 1e-9;

    /// <summary>
    ///     Allows consistency across all assemblies for determining resolution of display of a monitor.
    /// </summary>
    public const double PixelsPerInch = 96d;

    public static void AppendIntegers(IEnumerable<int> values)
    {
        string s = "";
        foreach (int value in values)
        {
            s += value + "+";
        }
    }

    public static void AppendDoubles(IEnumerable<double> values)
    {
        string s = "";
        foreach (double value in values)
        {
            s += value.ToString() + "+";
        }
    }

    /// <summary>
    /// Each code is cast to char and looked up in checkChars. An empty sequence returns true.
    /// </summary>
    public static bool ContainsAllChars(IEnumerable<int> values, string checkChars)
    {
        foreach (int val in values)
        {
            if (checkChars.IndexOf((char)val) < 0)
            {
                return false;
            }
        }

        return true;
    }

    public static bool AllAscii(IEnumerable<int> values)
    {
        foreach (int val in values)
        {
            if (!val.IsAsciiCode())
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsEven(this int value)
    {
        return (value%2 == 0);
    }

    public static bool IsOdd(this int value)
    {
        // The test is != 0 rather than == 1, because in C# -3 % 2 is -1, so negative odd numbers
        // still count as odd.
        return (value%2 != 0);
    }

    /// <summary>
    /// Only the characters 0 to 9 pass. An empty string returns false, because the loop runs zero
    /// times and the final check rejects it.
    /// </summary>
    public static bool IsDigitString(this string value)
    {
        foreach (char c in value)
        {
            if (c < '0' || c > '9')
            {
                return false;
            }
        }
        return !string.IsNullOrEmpty(value);
    }

    public static string Reverse(this string value)
    {
        char[] temp = value.ToCharArray();
        Array.Reverse(temp);
        return new string(temp);
    }

    /// <summary>
    /// Unlike IsDigitString, an empty sequence returns true here.
    /// </summary>
    public static bool AreAsciiDigits(this IEnumerable<int> values)
    {
        foreach (int value in values)
        {
            if (value < '0' || value > '9')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The digit is found by subtracting the code of '0', so '7' gives 7. Any other character
    /// throws ArgumentException.
    /// </summary>
    public static int DigitValue(this char value)
    {
        if (value < '0' || value > '9')
            throw new ArgumentException("Value was not numeric 0..9");
        return value - '0';
    }

    /// <summary>
    /// ASCII codes are 0 to 127, so 128 and negative values fail.
    /// </summary>
    public static bool IsAsciiCode(this int value)
    {
        return (value >= 0) && (value < 128);
    }

    public static bool ContainsChar(this int value, string values)
    {
        return values.IndexOf((char)value) >= 0;
    }

    public static bool NearlyEqual(double a, double b)
    {
        return Math.Abs(a - b) < Epsilon;
    }

    public static bool ApproximatelyEqual(double a, double b)
    {
        return Math.Abs(a - b) < Epsilon;
    }

    public static bool IsNearlyZero(this double a)
    {
        return Math.Abs(a) < Epsilon;
    }

    public static double InchesToPixels(this double value)
    {
        return value * PixelsPerInch;
    }

    public static double PixelsToInches(this double value)
    {
        return value / PixelsPerInch;
    }

    /// <summary>
    /// A thousandth of an inch is 0.096px at 96 DPI, so 10 thousandths give 0.96px.
    /// </summary>
    public static double ThousandthsInchToPixels(this double value)
    {
        return value * PixelsPerInch / 1000d;
    }

    public static double PixelsToThousandths(this double value)
    {
        return 1000d * value / PixelsPerInch;
    }

    public static double InchesToThousandths(this double value)
    {
        return value * 1000d;
    }

    public static double ThousandthsToInches(this double value)
    {
        return value / 1000d;
    }

    /// <summary>
    /// A point is 1/72 inch and a pixel is 1/96 inch, so the factor is 96 / 72 = 4/3. For example,
    /// 12pt becomes 16px.
    /// </summary>
    public static double PointsToPixels(this double value)
    {
        return value * 4d / 3d;
    }

    public static double PixelsToPoints(this double value)
    {
        return value * 3 / 4;
    }
}
