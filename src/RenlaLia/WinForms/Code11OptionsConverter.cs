/*
 * Converts Code11Options to and from a two-part string, CheckDigit then ShowCheckDigit, and to an
 * InstanceDescriptor for designer code generation. ConvertTo joins the parts with a resource
 * separator while ConvertFrom splits on a comma, so a round trip relies on that separator putting
 * commas between the parts.
 */
using RenlaLia.WinForms.Properties;
using System;
using System.ComponentModel;

namespace RenlaLia.WinForms
{
	public class Code11OptionsConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string) ||
				destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value)
		{
			// A null or empty input yields default options, which also matches the empty string
			// ConvertTo writes for a null value.
			if (value == null)
				return new Code11Options();

			if (value is string)
			{
				if (((string)value).Length == 0)
					return new Code11Options();
				var array = ((string)value).Split(',');
				var boolConverter = new BooleanConverter();
				var enumConverter = new EnumConverter(typeof(Code11CheckDigitOptions));

				// Exactly two parts are accepted: a Code11CheckDigitOptions name followed by a
				// Boolean. Any other count throws ArgumentException.
				if (array.Length == 2)
				{
					var result = new Code11Options();
					result.CheckDigit = (Code11CheckDigitOptions)enumConverter.ConvertFromString(context, culture, array[0]);
					result.ShowCheckDigit = (bool)boolConverter.ConvertFromString(context, culture, array[1]);
					return result;
				}
				throw new ArgumentException(Resources.Code11OptionsConverter_invalid_arg, Resources.Code11OptionsConverter_invalid_arg_name);
			}
			else
				return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// This check runs before the destination type is examined, so a value of another type
			// throws even where the base converter could handle the target.
			if (value != null && !(value is Code11Options))
			{
				throw new ArgumentException(Resources.Code11OptionsConverter_invalid_arg);
			}
			if (destinationType == typeof(string))
			{
				if (value == null)
					return String.Empty;

				var options = (Code11Options)value;
				var boolConverter = TypeDescriptor.GetConverter(typeof(Boolean));
				var enumConverter = TypeDescriptor.GetConverter(typeof(Code11CheckDigitOptions));
				return String.Join(Resources.Code11OptionsConverter_separator,
					new string[] {
						enumConverter.ConvertToString(context, culture, options.CheckDigit),
						boolConverter.ConvertToString(context, culture, options.ShowCheckDigit)
					});
			}
			else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				if (value == null)
					return null;

				var options = (Code11Options)value;
				System.Reflection.ConstructorInfo ctor;
				object[] values;
				var boolType = typeof(Boolean);
				var enumType = typeof(Code11CheckDigitOptions);

				// Looks up a public constructor taking (Code11CheckDigitOptions, bool) in the same
				// order as the values array. If GetConstructor finds none, the method returns null
				// instead of a descriptor.
				ctor = typeof(Code11Options).GetConstructor(
					new Type[] {enumType, boolType});

				values = new object[] { options.CheckDigit, options.ShowCheckDigit};
				if (ctor != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, values);
				}
				return null;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}
