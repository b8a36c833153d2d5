using RenlaLia.WinForms;

internal struct BarElement
{
    public double Width;
    public double BarHeight;
    public int Repeat;
    public char BarChar;
    public char SpaceChar;
}

internal interface IBarElementSet
{
    double TotalWidth { get; }

    BarElement[] Elements { get;}

    int ElementCount { get; }

    double Height { get; }

    double Scale { get;}
}
