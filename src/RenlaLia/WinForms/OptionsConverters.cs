/*
 * Lets a property grid and the designer show two option objects as expandable entries and store
 * them either as text or as constructor calls. Each converter reads and writes a comma-separated
 * string with a fixed field order. Null or empty text gives default options, and any other field
 * count raises ArgumentException. For designer code generation, each converter emits an
 * InstanceDescriptor that names the options type's constructor and passes the current values in
 * the same order as the string. The second converter can also rebuild its options from edited
 * sub-property values.
 */
using RenlaLia.WinForms.Properties;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace RenlaLia.WinForms
{
	#region MsiPlesseyOptionsConverter

	public class MsiPlesseyOptionsConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string) || destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// The text must be exactly two comma-separated fields, CheckDigit then ShowCheckDigit,
		/// which is the order ConvertTo writes. Both fields are parsed with the given culture.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value == null)
				return new MsiPlesseyOptions();

			if (value is string)
			{
				if (((string)value).Length == 0)
					return new MsiPlesseyOptions();

				string s = (string)value;
				string[] splitted = s.Split(new char[] { ',' });

				BooleanConverter boolConv = new BooleanConverter();
				EnumConverter enumConv = new EnumConverter(typeof(MsiPlesseyCheckDigit));

				if (splitted.Length == 2)
				{
					MsiPlesseyOptions Value = new MsiPlesseyOptions();
					Value.CheckDigit = (MsiPlesseyCheckDigit)enumConv.ConvertFromString(context, culture, splitted[0]);
					Value.ShowCheckDigit = (bool)boolConv.ConvertFromString(context, culture, splitted[1]);
					return Value;
				}

				throw new ArgumentException(Resources.CantConvertFrom, "value");
			}

			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// A non-null value of any other type is refused before the target type is looked at,
			// so every later branch, including the base conversion, sees only these options or
			// null.
			if (value != null && !(value is MsiPlesseyOptions))
				throw new ArgumentException(Resources.CantConvertValue + value.GetType().ToString());

			if (destinationType == typeof(string))
			{
				if (value == null)
					return string.Empty;

				MsiPlesseyOptions options = (MsiPlesseyOptions)value;

				TypeConverter boolConv = TypeDescriptor.GetConverter(typeof(bool));
				TypeConverter enumConv = TypeDescriptor.GetConverter(typeof(MsiPlesseyCheckDigit));

				return string.Join(",",
					new string[]{
						enumConv.ConvertToString(context, culture, options.CheckDigit),
						boolConv.ConvertToString(context, culture, options.ShowCheckDigit)
				});

			}

			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				if (value == null)
					return null;

				MsiPlesseyOptions options = (MsiPlesseyOptions)value;

				// The constructor is looked up by its (MsiPlesseyCheckDigit, bool) signature, and
				// args must stay in that order. If no such constructor is found, null is returned
				// instead of a descriptor.
				System.Reflection.MemberInfo mi = typeof(MsiPlesseyOptions).GetConstructor(new Type[]{typeof(MsiPlesseyCheckDigit), typeof(bool)});
				object[] args = new object[] { options.CheckDigit , options.ShowCheckDigit };

				if (mi == null)
					return null;

				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(mi, args);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	#endregion

	#region Standard2Of5OptionsConverter

	public class Standard2Of5OptionsConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Returning true makes the property grid build a new options object through CreateInstance
		/// whenever one of its sub-properties is edited.
		/// </summary>
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
		{
			// Each key must be present, holding exactly a bool, a bool and a double in turn,
			// because these unboxing casts accept no other type.
			return new Standard2Of5Options(
				(bool)propertyValues["AddCheckDigit"],
				(bool)propertyValues["ShowCheckDigit"],
				(double)propertyValues["WideToNarrowRatio"]
				);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string) ||
				destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value == null)
				return new Standard2Of5Options();

			if (value is string)
			{
				if (((string)value).Length == 0)
					return new Standard2Of5Options();

				string s = (string)value;
				string[] splitted = s.Split(new char[] { ',' });

				BooleanConverter boolConv = new BooleanConverter();
				DoubleConverter doubleConv = new DoubleConverter();

				// The three fields are AddCheckDigit, ShowCheckDigit and WideToNarrowRatio. The
				// ratio is always parsed with the invariant culture, so "True,False,2.5" reads the
				// same everywhere. It also means a culture that writes a decimal comma cannot
				// split the ratio into an extra field.
				if (splitted.Length == 3)
				{
					Standard2Of5Options Value = new Standard2Of5Options();
					Value.AddCheckDigit = (bool)boolConv.ConvertFromString(context, culture, splitted[0]);
					Value.ShowCheckDigit = (bool)boolConv.ConvertFromString(context, culture, splitted[1]);
					Value.WideToNarrowRatio = (double)doubleConv.ConvertFromString(context, System.Globalization.CultureInfo.InvariantCulture, splitted[2]);
					return Value;
				}

				throw new ArgumentException(Resources.CantConvertFrom, "value");
			}

			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				if (value == null)
					return string.Empty;

				// A non-null value must be a Standard2Of5Options for this cast to succeed.
				Standard2Of5Options options = (Standard2Of5Options)value;

				TypeConverter boolConv = TypeDescriptor.GetConverter(typeof(bool));
				TypeConverter dblConv = TypeDescriptor.GetConverter(typeof(double));

				// The ratio uses the same invariant formatting that ConvertFrom expects, so the
				// string converts back to equal values.
				return string.Join(",",
					new string[]{
						boolConv.ConvertToString(context, culture, options.AddCheckDigit),
						boolConv.ConvertToString(context, culture, options.ShowCheckDigit),
						dblConv.ConvertToString(context, System.Globalization.CultureInfo.InvariantCulture, options.WideToNarrowRatio)
				});
			}

			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				if (value == null)
					return null;

				Standard2Of5Options options = (Standard2Of5Options)value;

				object[] args = new object[] {
					options.AddCheckDigit ,
					options.ShowCheckDigit ,
					options.WideToNarrowRatio
					};

				// The args order must match this (bool, bool, double) constructor signature.
				System.Reflection.ConstructorInfo ci =
					typeof(Standard2Of5Options).GetConstructor(new Type[] { typeof(bool), typeof(bool), typeof(double) });

				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, args);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	#endregion

}
