/*
 * Type converter that lets a property grid expand Thickness values and lets them be parsed, shown
 * as text and code-serialized. Parsing splits a string on commas and passes each piece to
 * UnitOfMeasureConverter, building a Thickness from one, two or four units. Formatting reverses
 * this and collapses equal sides to the shortest form. For InstanceDescriptor output it picks the
 * parameterless constructor for an empty value and the four-UnitOfMeasure constructor otherwise,
 * so code serialization depends on both constructors existing.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace RenlaLia.WinForms
{
    public class ThicknessConverter : ExpandableObjectConverter 
    {
        /// <summary>
        /// Ignores the value and lists Thickness's properties in Left, Top, Right, Bottom order
        /// instead of alphabetically, the same order as the four-value string.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes) 
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(Thickness), attributes);
            return pdc.Sort(new string[] {"Left", "Top", "Right", "Bottom"});
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {       
            // Strings are the only added source type; any other type is left to the base
            // converter.
            return sourceType == typeof(String) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
        {
            if (destinationType == typeof(System.String) || destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value) 
        {
            // A null value and an empty string both give a default Thickness.
            if (value == null)
            {
                return new Thickness();
            }
            
            string text = value as string;

            if (text != null)
            {
                if (text.Length == 0)
                    return new Thickness();

                // Pieces are not trimmed, so for "a, b" the second piece keeps its leading space
                // and UnitOfMeasureConverter must cope with it.
                string[] pieces = text.Split(',');

                UnitOfMeasureConverter uc = new UnitOfMeasureConverter();

                // The piece count chooses the constructor: one value goes to the single-argument
                // constructor, and two or four go to the two- and four-argument ones. Three or
                // more than four pieces throw, and any parse failure inside UnitOfMeasureConverter
                // propagates unchanged.
                switch (pieces.Length)
                {
                    case 1:
                        return new Thickness((UnitOfMeasure)uc.ConvertFromString(context, culture, pieces[0]));
                    case 2:
                        return new Thickness((UnitOfMeasure)uc.ConvertFromString(context, culture, pieces[0]),
                        (UnitOfMeasure)uc.ConvertFromString(context, culture, pieces[1]));
                    case 4:
                        return new Thickness((UnitOfMeasure)uc.ConvertFromString(context, culture, pieces[0]),
                           (UnitOfMeasure)uc.ConvertFromString(context, culture, pieces[1]),
                           (UnitOfMeasure)uc.ConvertFromString(context, culture, pieces[2]),
                           (UnitOfMeasure)uc.ConvertFromString(context, culture, pieces[3]));
                    default:
                        throw new System.ArgumentException("Thickness must be specified as a comma seperated list of 1,2, or 4 values.", "value");
                }
            }

            // Non-string input goes to the base, which throws NotSupportedException for types it
            // cannot handle.
            return base.ConvertFrom(context, culture, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType) 
        {
            // This type check runs before the destination check, so even the base conversion never
            // receives a non-Thickness value.
            if (value != null && ! (value is Thickness)) 
            {
                throw new System.ArgumentException("Value needs to be a of type Thickness.");
            }
            
            if (destinationType == typeof(System.String))
            {
                if (value == null)
                {
                    return string.Empty;
                }

                Thickness thickness = (Thickness)value;

                // Uses the registered UnitOfMeasure converter, whereas ConvertFrom creates a
                // UnitOfMeasureConverter directly.
                TypeConverter uc = TypeDescriptor.GetConverter(typeof(UnitOfMeasure));

                // Four equal sides give one value. If Left equals Right and Top equals Bottom, it
                // gives two values, Left then Top; for example, sides 1,2,1,2 format as two
                // values. Otherwise it gives four values in Left, Top, Right, Bottom order.
                if (thickness.Left == thickness.Right && thickness.Right == thickness.Top && thickness.Top == thickness.Bottom)
                {
                    return string.Join(", ", new string[] { uc.ConvertToString(context, culture, thickness.Left) });
                }
                else if (thickness.Left == thickness.Right && thickness.Top == thickness.Bottom)
                {
                    return string.Join(", ", new string[] { uc.ConvertToString(context, culture, thickness.Left),
                        uc.ConvertToString(context, culture,thickness.Top) });
                }
                else
                {
                    return string.Join(", ", new string[] {
                       uc.ConvertToString(context, culture, thickness.Left),
                       uc.ConvertToString(context, culture, thickness.Top),
                       uc.ConvertToString(context, culture, thickness.Right),
                       uc.ConvertToString(context, culture, thickness.Bottom)
                       });
                }
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
            {
                if (value == null)
                {
                    return (null);
                }
                
                ConstructorInfo constructor = null;
                object[] args = null;

                Thickness thickness = (Thickness)value;

                // An empty value uses the parameterless constructor with null args, so generated
                // code is just a bare new Thickness().
                if(thickness.IsEmpty) 
                {
                    constructor = typeof(Thickness).GetConstructor(new Type[0]);
                }
                else 
                {
                    Type type = typeof(UnitOfMeasure);
                    constructor = typeof(Thickness).GetConstructor(new Type[] { type, type, type, type });
                    // The sides are passed as Left, Top, Right, Bottom, so this relies on the
                    // four-argument constructor taking them in that order.
                    args = new object[] { thickness.Left, thickness.Top, thickness.Right, thickness.Bottom };
                }

                // GetConstructor returns null when no matching public constructor exists, and then
                // null is returned instead of a descriptor.
                if (constructor != null)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, args);
                }
                return null;
            }

            // Any other destination type is handed to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
