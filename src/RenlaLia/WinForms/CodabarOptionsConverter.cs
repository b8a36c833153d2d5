/*
 * Converts CodabarOptions to and from a comma-separated string such as "A,B,True,3", and to an
 * InstanceDescriptor. It also exposes the option's properties in a fixed order for property grids.
 * The string form always has four fields, in this order: start char, stop char, show start/stop
 * text, wide-to-narrow ratio. ConvertTo writes the fields in the same order ConvertFrom reads
 * them, so a value round-trips. The ratio always uses the invariant culture, while the other
 * fields use the supplied culture.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace RenlaLia.WinForms
{
    /// <summary>
    ///     CodabarOptions converter class.
    /// </summary>
    public class CodabarOptionsConverter : ExpandableObjectConverter
    {

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof (CodabarOptions), attributes);
            // Sorting by this name list shows the properties in the same order as the string form,
            // rather than alphabetically.
            return properties.Sort(new[] { "StartChar", "StopChar", "ShowStartStopInText", "WideToNarrowRatio" });
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof (string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof (string) || destinationType == typeof (InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// A null or empty input gives a default CodabarOptions. Otherwise the string is split on
        /// commas and must yield exactly four parts. For example, "A,B,True,2.5" gives start A,
        /// stop B, text shown, and ratio 2.5. The ratio is parsed with the invariant culture, so
        /// "2.5" works even under cultures that use a comma as the decimal separator.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
            {
                return new CodabarOptions();
            }

            if (value is string)
            {
                if (((string) value).Length == 0)
                {
                    return new CodabarOptions();
                }

                string s = (string) value;
                string[] arrayValue = s.Split(',');

                EnumConverter startStopConverter = new EnumConverter(typeof (CodabarStartStopChar));
                BooleanConverter showStartStopConverter = new BooleanConverter();
                DoubleConverter wtnConverter = new DoubleConverter();
                if (arrayValue.Length == 4)
                {
                    return new CodabarOptions(
                        (CodabarStartStopChar)startStopConverter.ConvertFromString(context, culture, arrayValue[0]),
                        (CodabarStartStopChar)startStopConverter.ConvertFromString(context, culture, arrayValue[1]),
                        (bool)showStartStopConverter.ConvertFromString(context, culture, arrayValue[2]),
                        (double)wtnConverter.ConvertFromString(context, CultureInfo.InvariantCulture, arrayValue[3]));
                }
                else
                {
                    // A wrong field count, such as "A,B,True" with three parts, throws
                    // ArgumentException with the parameter name "text".
                    throw new ArgumentException("The text value is not in the correct format.", "text");
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Any non-null value that is not a CodabarOptions is rejected before the destination
            // type is checked.
            if (value != null && !(value is CodabarOptions))
            {
                throw new ArgumentException("Value is not a Codabar Options object.");
            }

            if (destinationType == typeof (string))
            {
                if (value == null)
                {
                    return string.Empty;
                }

                CodabarOptions options = (CodabarOptions)value;
                TypeConverter showStartStopConverter = TypeDescriptor.GetConverter(typeof (bool));
                TypeConverter startStopConverter = TypeDescriptor.GetConverter(typeof (CodabarStartStopChar));
                TypeConverter wtnConverter = TypeDescriptor.GetConverter(typeof (double));
                // The converters come from TypeDescriptor, and the ratio is written with the
                // invariant culture. Default options therefore produce "A,B,True,3", matching
                // CodabarOptionsValue in BarcodeDefaults.
                return
                    string.Join(",",
                        new[]
                            {
                                startStopConverter.ConvertToString(context, culture, options.StartChar),
                                startStopConverter.ConvertToString(context, culture, options.StopChar),
                                showStartStopConverter.ConvertToString(context, culture, options.ShowStartStopInText),
                                wtnConverter.ConvertToString(context, CultureInfo.InvariantCulture, options.WideToNarrowRatio)
                            });
            }

            // An InstanceDescriptor lets designer code serialization recreate the object through
            // the four-argument constructor, with the arguments in the same order as the string
            // form. If no such constructor exists, null is returned.
            if (destinationType == typeof (InstanceDescriptor))
            {
                if (value == null)
                {
                    return null;
                }

                CodabarOptions options = (CodabarOptions)value;
                Type startStopType = typeof(CodabarStartStopChar);
                ConstructorInfo ci =
                    typeof(CodabarOptions).GetConstructor(new[]
                    {
                        startStopType, startStopType, typeof(bool), typeof(double)
                    });
                object[] args = new object[] { options.StartChar, options.StopChar, options.ShowStartStopInText, options.WideToNarrowRatio };
                if (ci != null)
                {
                    return new InstanceDescriptor(ci, args);
                }

                return null;
            }

            // Destination types other than string and InstanceDescriptor are handed to the base
            // converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }

}
