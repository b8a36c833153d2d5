using System.Collections.Generic;
using System.Text;

/// <summary>
/// Класс для построения штрих-кода с кодированием Code39
/// </summary>
internal class Code39Barcode : WideNarrowEncoder
{
    /// <summary>
    /// Массив символов, которые могут использоваться при кодировании Code39
    /// </summary>
    protected const string Charset = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

    /// <summary>
    /// Класс для построения штрих-кода с кодированием Code39
    /// </summary>
    public Code39Barcode(BarcodeRenderer renderer)
        : base(renderer)
    {
        AddCheckDigit = renderer.Options.Code39Options.AddCheckDigit;
        ShowCheckDigit = renderer.Options.Code39Options.ShowCheckDigit;
        WideRatio = renderer.Options.Code39Options.WideToNarrowRatio;
    }

    private const string StartStopPattern = "nwnnwnwnn";
    private static readonly string[] Patterns =
	    {
	    	  StringResolver.Resolve("", 63658), StringResolver.Resolve("", 60139), StringResolver.Resolve("", 63310), StringResolver.Resolve("", 59412), StringResolver.Resolve("", 63324), StringResolver.Resolve("", 60775), StringResolver.Resolve("", 59111), StringResolver.Resolve("", 60121), StringResolver.Resolve("", 57673), StringResolver.Resolve("", 58314),
	    	  StringResolver.Resolve("", 61827), StringResolver.Resolve("", 57583), StringResolver.Resolve("", 62531), StringResolver.Resolve("", 58553), StringResolver.Resolve("", 58736), StringResolver.Resolve("", 58458), StringResolver.Resolve("", 58195), StringResolver.Resolve("", 61480), StringResolver.Resolve("", 58921), StringResolver.Resolve("", 57830),
	    	  StringResolver.Resolve("", 61853), StringResolver.Resolve("", 59891), StringResolver.Resolve("", 59239), StringResolver.Resolve("", 58427), StringResolver.Resolve("", 57781), StringResolver.Resolve("", 61987), StringResolver.Resolve("", 62051),StringResolver.Resolve("", 59684),StringResolver.Resolve("", 57700), StringResolver.Resolve("", 58803),
	    	  StringResolver.Resolve("", 63025), StringResolver.Resolve("", 59146), StringResolver.Resolve("", 57683), StringResolver.Resolve("", 60496), StringResolver.Resolve("", 60592), StringResolver.Resolve("", 57584), StringResolver.Resolve("", 63427), StringResolver.Resolve("", 63105), StringResolver.Resolve("", 61987), StringResolver.Resolve("", 62133),
	    	  StringResolver.Resolve("", 57577), StringResolver.Resolve("", 57769), StringResolver.Resolve("", 62090)
	    };

    private bool extended;

    public bool Extended
    {
        get { return extended; }
        set { extended = value; }
    }

    private bool addCheckDigit;

    /// <summary>
    /// Признак, указывающий на то, добавляем ли мы контрольный символ (символ проверки)
    /// </summary>
    protected bool AddCheckDigit
    {
        get { return addCheckDigit; }
        set { addCheckDigit = value; }
    }

    private bool showCheckDigit;

    /// <summary>
    /// Признак, указывающий на то, показывать ли дополнительный контрольный (проверочный) разряд
    /// </summary>
    protected bool ShowCheckDigit
    {
        get { return showCheckDigit; }
        set { showCheckDigit = value; }
    }

    /// <summary>
    /// Рассчитывает ширину штрих-кода в упрощённых координатах
    /// </summary>
    protected override double ComputeUnits()
    {
        double result = 0;
        foreach (char c in EncodedText)
        {
            if (c == 'n')
                result += 1;
            else if (c == 'w')
                result += WideRatio;
        }
        return result;
    }

    /// <summary>
    /// Проверяет правильность значения, указанного на входе
    /// </summary>
    protected override bool Validate()
    {
        return BarcodeUtilities.ContainsAllChars(base.Data.SourceCodes, StringResolver.Resolve("", 62915));
    }

    /// <summary>
    /// Кодирует переданный на вход текст
    /// </summary>
    protected override void Prepare()
    {
        base.Data.ExtendWithChar(AddCheckDigit, ComputeCheckCharacter(), ShowCheckDigit);
    }

    /// <summary>
    /// Возвращает упрощённый вид штрих-кода (с наборов символов n и w)
    /// </summary>
    protected override string EncodeText()
    {
        StringBuilder result = new StringBuilder();
        result.Append(EncodeCharacter('*'));
        result.Append(StringResolver.Resolve("", 59495));
        List<int> codes = AddCheckDigit ? base.Data.ExtendedCodes : base.Data.SourceCodes;
        foreach (int c in codes)
        {
            result.Append(EncodeCharacter((char) c));
            result.Append(StringResolver.Resolve("", 59495));
        }
        result.Append(EncodeCharacter('*'));
        return result.ToString();
    }

    /// <summary>
    /// Вспомогательный метод, преобразовывающий символ в его двоичное представление
    /// </summary>
    protected static string EncodeCharacter(char ch)
    {
        if (ch == '*') 
            return StringResolver.Resolve("", 61431); //начальный и конечный символ штрих-кода
        int i = StringResolver.Resolve("", 62915).IndexOf(ch);
        return Patterns[i];
    }

    /// <summary>
    /// Вычисляет контрольный разряда для переданного в метод набора значения
    /// </summary>
    private char ComputeCheckCharacter()
    {
        int checksum = 0;
        foreach (int c in base.Data.SourceCodes)
        {
            checksum += StringResolver.Resolve("", 62915).IndexOf((char) c);
        }
        checksum %= 43;
        return StringResolver.Resolve("", 62915)[checksum];
    }
}
