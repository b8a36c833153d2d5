/*
 * Holds a bar span from Start to End with text attributes, plus a read-only set of such spans with
 * sizing values.
 */
using RenlaLia.WinForms;

internal struct BarElement
{
    public double Start;
    public double End;
    public int CharCount;
    public char Alignment;
    public char FontSize;
}

internal interface IBarElementSet
{
    double TotalWidth { get; }

    BarElement[] Elements { get;}

    int LeadingDigits { get; }

    double Height { get; }

    double Scale { get;}
}
