/*
 * Converts Code39Options to and from a three-part string, AddCheckDigit, ShowCheckDigit and
 * WideToNarrowRatio, and to an InstanceDescriptor so a designer can generate a call to the
 * matching constructor. Null or empty input gives default options, and a null value converts to an
 * empty string or a null descriptor.
 */
using RenlaLia.WinForms.Properties;
using System;
using System.ComponentModel;

namespace RenlaLia.WinForms
{
	public class Code39OptionsConverter : ExpandableObjectConverter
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
			if (value == null)
				return new Code39Options();

			if (value is string)
			{
				if (((string)value).Length == 0)
					return new Code39Options();
				// Splitting on a comma means a round trip through ConvertTo relies on the
				// separator resource producing commas.
				var array = ((string)value).Split(',');
				var boolConverter = new BooleanConverter();
				var doubleConverter = new DoubleConverter();

				if (array.Length == 3)
				{
					var result = new Code39Options();
					result.AddCheckDigit = (bool)boolConverter.ConvertFromString(context, culture, array[0]);
					result.ShowCheckDigit = (bool)boolConverter.ConvertFromString(context, culture, array[1]);
					// The ratio is read with InvariantCulture, matching ConvertTo, so
					// "True,False,2.5" parses the same whatever culture is passed. A culture that
					// writes 2,5 would otherwise add a fourth part and fail the length check.
					result.WideToNarrowRatio = (double)doubleConverter.ConvertFromString(context, System.Globalization.CultureInfo.InvariantCulture, array[2]);
					return result;
				}
				// Any count other than three parts throws, including strings with extra commas.
				throw new ArgumentException(Resources.Code39OptionsConverter_invalid_arg);
			}
			else
				return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// This runs before the destination type is checked, so a value of another type throws
			// for every target.
			if (value != null && !(value is Code39Options))
			{
				throw new ArgumentException(Resources.Code39OptionsConverter_invalid_arg);
			}
			if (destinationType == typeof(string))
			{
				if (value == null)
					return String.Empty;

				var options = (Code39Options)value;
				var boolConverter = TypeDescriptor.GetConverter(typeof(Boolean));
				var doubleConverter = TypeDescriptor.GetConverter(typeof(Double));
				return String.Join(Resources.Code39OptionsConverter_separator,
					new string[] {
						boolConverter.ConvertToString(context, culture, options.AddCheckDigit),
						boolConverter.ConvertToString(context, culture, options.ShowCheckDigit),
						doubleConverter.ConvertToString(context, System.Globalization.CultureInfo.InvariantCulture, options.WideToNarrowRatio)
					});
			}
			else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				if (value == null)
					return null;

				var options = (Code39Options)value;
				System.Reflection.ConstructorInfo ctor;
				object[] values;
				var boolType = typeof(Boolean);
				var doubleType = typeof(Double);

				// Needs a public constructor taking (bool, bool, double) in that order, matching
				// the values array. If GetConstructor finds none, null is returned.
				ctor = typeof(Code39Options).GetConstructor(
					new Type[] {boolType, boolType, doubleType });

				values = new object[] { options.AddCheckDigit,
						options.ShowCheckDigit,
						options.WideToNarrowRatio };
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
