namespace RenlaLia.WinForms.Properties
{
	/// <summary>
	/// Messages of the type converters and encoders.
	/// </summary>
	internal static class Resources
	{
		internal const string CantConvertFrom = "The text is not in the correct format.";

		internal const string CantConvertValue = "Cannot convert a value of type ";

		internal const string Code39OptionsConverter_invalid_arg = "Expected Code 39 options as 'AddCheckDigit,ShowCheckDigit,WideToNarrowRatio'.";

		internal const string Code39OptionsConverter_separator = ",";

		internal const string Code11OptionsConverter_invalid_arg = "Expected Code 11 options as 'CheckDigit,ShowCheckDigit'.";

		internal const string Code11OptionsConverter_invalid_arg_name = "value";

		internal const string Code11OptionsConverter_separator = ",";

		internal const string Codabar_start_stop_char_specified_not_in_range_of_defined_values = "The Codabar start or stop character specified is not in the range of defined values.";
	}
}
