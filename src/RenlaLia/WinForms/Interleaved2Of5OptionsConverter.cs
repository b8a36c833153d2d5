using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace RenlaLia.WinForms
{
    /// <summary>
    /// Converter class to customize the TypeConvert functions of the Interleaved2Of5Options class,
    /// which controls formatting of the property grid display
    /// </summary>
    public class Interleaved2Of5OptionsConverter : ExpandableObjectConverter
    {
        #region Methods
        #region ExpandableObjectConverter methods
        /// <summary>
        /// Allows override of the display order of the properties
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context</param>
        /// <param name="value">The value to override the property display order on</param>
        /// <param name="attributes">An array of attributes to use as a filter</param>
        /// <returns>Property descriptor collection with correct display order set.</returns>
        public override PropertyDescriptorCollection GetProperties(
          ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(Interleaved2Of5Options), attributes)
                .Sort(new string[] {
                "AddCheckDigit", "ShowCheckDigit", "BearerBars", 
                "BearerBarsWidth", "InsertLeadingZero", "WideToNarrowRatio" });
        }
        #endregion
        /// <summary>
        /// Specifies that this converter can convert an object from a string <see cref="System.Type"/> to the native type of the converter using the context
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context</param>
        /// <param name="sourceType">A <see cref="System.Type"/> that represents the type you want to convert from</param>
        /// <returns>True if this converter can perform the conversion</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }
        /// <summary>
        /// Specifies that this converter can convert an object to the given destination type using the context
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to</param>
        /// <returns>True if this converter can perform the conversion</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// Converts the given object to the converter's native type
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context</param>
        /// <param name="culture">A <see cref="System.Globalization.CultureInfo"/> for the flags; the bearer bars width and the ratio are always read in the invariant culture</param>
        /// <param name="value">The value to convert from a string</param>
        /// <returns>A Interleaved2Of5Options object built from the given string</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
                return new Interleaved2Of5Options();
            string stringValue = value as string;
            if (stringValue != null)
            {
                if (stringValue.Length == 0)
                    return new Interleaved2Of5Options();
                string[] parts = stringValue.Split(',');
                // Use the type converters to deserialize the object back from string format
                BooleanConverter boolConverter = new BooleanConverter();
                EnumConverter bearerBarsConverter = new EnumConverter(typeof(Interleaved2Of5BearerBars));
                UnitOfMeasureConverter uomConverter = new UnitOfMeasureConverter();
                DoubleConverter doubleConverter = new DoubleConverter();
                if (parts.Length == 6)
                {
                    Interleaved2Of5Options result = new Interleaved2Of5Options();
                    result.AddCheckDigit = (bool)boolConverter.ConvertFromString(context, culture, parts[0]);
                    result.ShowCheckDigit = (bool)boolConverter.ConvertFromString(context, culture, parts[1]);
                    result.BearerBars = (Interleaved2Of5BearerBars)bearerBarsConverter.ConvertFromString(context, culture, parts[2]);
                    result.BearerBarsWidth = (UnitOfMeasure)uomConverter.ConvertFromString(context, CultureInfo.InvariantCulture, parts[3]);
                    result.InsertLeadingZero = (bool)boolConverter.ConvertFromString(context, culture, parts[4]);
                    result.WideToNarrowRatio = (double)doubleConverter.ConvertFromString(context, CultureInfo.InvariantCulture, parts[5]);
                    return result;
                }
                throw new ArgumentException("Interleaved2Of5Converter.ConvertFrom expected 6 constructor parameters",
                    "value");
            }
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// Converts the given object to the specified type, using the specified context and culture information
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context</param>
        /// <param name="culture">A <see cref="System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed</param>
        /// <param name="value">The object to convert</param>
        /// <param name="destinationType">The <see cref="System.Type"/> to convert the value parameter to</param>
        /// <returns>An <see cref="System.Object"/> that represents the converted value</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
          object value, Type destinationType)
        {
            if (value != null && !(value is Interleaved2Of5Options))
                throw new ArgumentException(
                    "Expected value of type Interleaved2Of5Options, was type " + value.GetType().ToString());
            if (destinationType == typeof(string))
            {
                if (value == null)
                    return string.Empty;
                Interleaved2Of5Options settings = (Interleaved2Of5Options)value;
                TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));
                TypeConverter bearerBarsConverter = TypeDescriptor.GetConverter(typeof(Interleaved2Of5BearerBars));
                TypeConverter uomConverter = TypeDescriptor.GetConverter(typeof(UnitOfMeasure));
                TypeConverter doubleConverter = TypeDescriptor.GetConverter(typeof(double));
                string sep = ",";
                string[] strs = new string[] {
                    boolConverter.ConvertToString(context, culture, settings.AddCheckDigit),
                    boolConverter.ConvertToString(context, culture, settings.ShowCheckDigit),
                    bearerBarsConverter.ConvertToString(context, culture, settings.BearerBars),
                    uomConverter.ConvertToString(context, CultureInfo.InvariantCulture, settings.BearerBarsWidth),
                    boolConverter.ConvertToString(context, culture, settings.InsertLeadingZero),
                    doubleConverter.ConvertToString(context, CultureInfo.InvariantCulture, settings.WideToNarrowRatio)
                    };
                return string.Join(sep, strs);
            }
            if (destinationType == typeof(InstanceDescriptor))
            {
                // Create an instance descriptor to serialize the object in generated code
                if (value == null)
                    return null;
                Interleaved2Of5Options settingsInstance = (Interleaved2Of5Options)value;
                ConstructorInfo ctor = typeof(Interleaved2Of5Options).GetConstructor(
                    new Type[] {
                        typeof(bool), typeof(bool), typeof(Interleaved2Of5BearerBars), typeof(UnitOfMeasure), 
                        typeof(bool), typeof(double)});
                object[] args = new object[] {
                    settingsInstance.AddCheckDigit, settingsInstance.ShowCheckDigit, 
                    settingsInstance.BearerBars, settingsInstance.BearerBarsWidth, 
                    settingsInstance.InsertLeadingZero, settingsInstance.WideToNarrowRatio };
                if (ctor != null)
                    return new InstanceDescriptor(ctor, args);
                return null;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
