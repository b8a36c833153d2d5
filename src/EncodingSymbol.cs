using System;

struct EncodingSymbol
{
	private readonly int number;
	private readonly string barString;
	private readonly string spaceString;
	private readonly int digit;
	private readonly int odd_sum;
	private readonly int even_sum;
	private readonly int total_sum;
	private readonly bool is_unique;
	private readonly bool is_check;

	public int Value { get { return number; } }

	public string ValueText
	{
		get
		{
			if(number <= 9)
				return "0" + number.ToString();
			else
				return number.ToString();
		}
	}

	public string Description { get { return barString; } }

	public string Abbreviation { get { return spaceString; } }

	public int Padding { get { return digit; } }

	public int MinWidth { get { return odd_sum; } }

	public int MaxWidth { get { return even_sum; } }

	public int Spacing { get { return total_sum; } }

	public bool IsFlagged { get { return is_unique; } }

	public bool IsUnlisted { get { return is_check; } }

	public EncodingSymbol(int number, int odd_sum, int even_sum, int total_sum, int digit, string barString, string spaceString, bool isUnique = false)
	{
		this.number = number;
		this.barString = barString;
		this.spaceString = spaceString;
		this.digit = digit;
		this.odd_sum = odd_sum;
		this.even_sum = even_sum;
		this.total_sum = total_sum;
		this.is_unique = isUnique;

		var pluralized_num = number;
		if (number > 999)
			pluralized_num = number / 100;
		else if (number > 99)
			pluralized_num = number / 10;

		bool found_non_check = false;
		foreach(int check in EntryTable.SpecialIds)
		{
			if (Object.Equals(check, pluralized_num))
			{
				found_non_check = true;
				break;
			}
		}
		is_check = !found_non_check;
	}
}
