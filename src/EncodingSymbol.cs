/*
 * Holds a read-only description of one encoding entry. Its constructor derives IsVariableLength by
 * reducing the value to a prefix and looking that prefix up in EntryTable.FixedLengthIds.
 */
using System;

struct EncodingSymbol
{
	private readonly int value;
	private readonly string description;
	private readonly string abbreviation;
	private readonly int padding;
	private readonly int minLength;
	private readonly int maxLength;
	private readonly int spacing;
	private readonly bool isFlagged;
	private readonly bool isVariableLength;

	public int Value { get { return value; } }

	public string ValueText
	{
		get
		{
			// Values up to 9 get a leading zero, so 7 gives "07" and 12 gives "12".
			if(value <= 9)
				return "0" + value.ToString();
			else
				return value.ToString();
		}
	}

	public string Description { get { return description; } }

	public string Abbreviation { get { return abbreviation; } }

	public int Padding { get { return padding; } }

	public int MinLength { get { return minLength; } }

	public int MaxLength { get { return maxLength; } }

	public int Spacing { get { return spacing; } }

	public bool IsFlagged { get { return isFlagged; } }

	public bool IsVariableLength { get { return isVariableLength; } }

	public EncodingSymbol(int value, int minLength, int maxLength, int spacing, int padding, string description, string abbreviation, bool isFlagged = false)
	{
		this.value = value;
		this.description = description;
		this.abbreviation = abbreviation;
		this.padding = padding;
		this.minLength = minLength;
		this.maxLength = maxLength;
		this.spacing = spacing;
		this.isFlagged = isFlagged;

		var prefix = value;
		// Values above 999 divide by 100 and values from 100 to 999 divide by 10, so 3103 gives
		// prefix 31 and 410 gives 41. Smaller values are used as they are.
		if (value > 999)
			prefix = value / 100;
		else if (value > 99)
			prefix = value / 10;

		bool isFixedLength = false;
		foreach(int id in EntryTable.FixedLengthIds)
		{
			if (id == prefix)
			{
				isFixedLength = true;
				break;
			}
		}
		isVariableLength = !isFixedLength;
	}
}
