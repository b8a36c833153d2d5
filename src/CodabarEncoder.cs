/*
 * Produces Codabar element patterns for WideNarrowEncoder. The constructor copies the ratio and
 * start/stop settings from CodabarOptions. Validate checks the first, last and middle codes.
 * Prepare then fills Data.AltCodes and the display text, and EncodeText reads AltCodes, so Prepare
 * must run first, as TryEncode arranges.
 */
using RenlaLia.WinForms;
using RenlaLia.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

class CodabarEncoder : WideNarrowEncoder
{
	const string validChars = "0123456789-$:/.+ABCDabcd";

	bool showStartStopInText;
	CodabarStartStopChar start;
	CodabarStartStopChar stop;

	public CodabarEncoder(BarcodeRenderer renderer)
		: base(renderer)
	{
		WideRatio = renderer.Options.CodabarOptions.WideToNarrowRatio;
		this.showStartStopInText = renderer.Options.CodabarOptions.ShowStartStopInText;
		this.start = renderer.Options.CodabarOptions.StartChar;
		this.stop = renderer.Options.CodabarOptions.StopChar;
	}

	private bool ShowStartStopInText
	{
		get { return showStartStopInText; }
		set { showStartStopInText = value; }
	}

	private CodabarStartStopChar Start
	{
		get { return start; }
		set { start = value; }
	}

	private CodabarStartStopChar Stop
	{
		get { return stop; }
		set { stop = value; }
	}

	private char GetStartStopChar(CodabarStartStopChar startStop)
	{
		switch(startStop)
		{
			case CodabarStartStopChar.A: return 'A';
			case CodabarStartStopChar.B: return 'B';
			case CodabarStartStopChar.C: return 'C';
			case CodabarStartStopChar.D: return 'D';
			default: throw new System.ComponentModel.InvalidEnumArgumentException(Resources.Codabar_start_stop_char_specified_not_in_range_of_defined_values);
		}
	}

	protected override bool Validate()
	{
		var first = Data.SourceCodes[0];
		var last = Data.SourceCodes[Data.SourceCodes.Count - 1];
		var startStopOk = BarcodeUtilities.ContainsChar(first, "ABCD");
		startStopOk &= BarcodeUtilities.ContainsChar(last, "ABCD");

		var canDivide = true;
		if (Data.SourceCodes.Count > 1)
		{
			// GetRange(1, Count - 2) covers only the codes between the first and the last. With
			// exactly two codes it is empty, and with one code no middle check runs because first
			// and last are the same code.
			canDivide = BarcodeUtilities.ContainsAllChars(Data.SourceCodes.GetRange(1, Data.SourceCodes.Count - 2), "-$:/.+0123456789");
		}
		if (!canDivide)
			return false;

		if (startStopOk)
			return true;
		return false;
	}

	protected override void Prepare()
	{
		var codes = new List<int>(Data.SourceCodes);
		var textCodes = new List<int>(codes);

		// A code that passes the start/stop check stays in AltCodes but is dropped from textCodes,
		// so ShowStartStopInText decides whether it appears in the printed text. A code that fails
		// gets the configured start character inserted in AltCodes only.
		if (!BarcodeUtilities.ContainsChar(codes[0], "ABCD"))
		{
			codes.Insert(0, GetStartStopChar(Start));
		}
		else
		{
			textCodes.RemoveAt(0);
		}

		if (!BarcodeUtilities.ContainsChar(Data.SourceCodes[Data.SourceCodes.Count - 1], "ABCD"))
		{
			codes.Add(GetStartStopChar(Stop));
		}
		else
		{
			textCodes.RemoveAt(textCodes.Count - 1);
		}

		Data.AltCodes = codes;
		Data.EncodedText = Data.BuildText(ShowStartStopInText ? codes : textCodes);
	}

	protected override string EncodeText()
	{
		StringBuilder sb = new StringBuilder();

		for (int i = 0; i < Data.AltCodes.Count; i++)
		{
			var code = Data.AltCodes[i];
			// Each pattern is seven letters and the appended 'n' is the gap between characters, so
			// three codes give 7 + 1 + 7 + 1 + 7 = 23 letters. Because seven is odd, the gap makes
			// every character start on a bar again in BuildBars.
			sb.Append(GetDefinitionChars((char)code));
			if (i < Data.AltCodes.Count - 1)
				sb.Append('n');
		}

		return sb.ToString();
	}

	private static readonly string[] CharDefinitions = {
				"nnnnnww",
				"nnnnwwn",
				"nnnwnnw",
				"wwnnnnn",
				"nnwnnwn",
				"wnnnnwn",
				"nwnnnnw",
				"nwnnwnn",
				"nwwnnnn",
				"wnnwnnn",
				"nnnwwnn",
				"nnwwnnn",
				"wnnnwnw",
				"wnwnnnw",
				"wnwnwnn",
				"nnwnwnw",
				"nnwwnwn",
				"nwnwnnw",
				"nnnwnww",
				"nnnwwwn",
				"nnwwnwn",
				"nwnwnnw",
				"nnnwnww",
				"nnnwwwn"
	};

	private static string GetDefinitionChars(char c)
	{
		// A character not in validChars gives index -1, and the array access then throws.
		var index = validChars.IndexOf(c);
		return CharDefinitions[index];
	}
}
