using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace RenlaLia.WinForms
{
    public class ThicknessConverter : ExpandableObjectConverter 
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes) 
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(Thickness), attributes);
            return pdc.Sort(new string[] {"Left", "Top", "Right", "Bottom"});
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {       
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
            if (value == null)
            {
                return new Thickness();
            }
            
            string text = value as string;

            if (text != null)
            {
                if (text.Length == 0)
                    return new Thickness();

                string[] pieces = text.Split(',');

                UnitOfMeasureConverter uc = new UnitOfMeasureConverter();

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

            return base.ConvertFrom(context, culture, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType) 
        {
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

                Thickness is1 = (Thickness)value;

                TypeConverter uc = TypeDescriptor.GetConverter(typeof(UnitOfMeasure));

                if (is1.Left == is1.Right && is1.Right == is1.Top && is1.Top == is1.Bottom)
                {
                    return string.Join(", ", new string[] { uc.ConvertToString(context, culture, is1.Left) });
                }
                else if (is1.Left == is1.Right && is1.Top == is1.Bottom)
                {
                    return string.Join(", ", new string[] { uc.ConvertToString(context, culture, is1.Left),
                        uc.ConvertToString(context, culture,is1.Top) });
                }
                else
                {
                    return string.Join(", ", new string[] {
                       uc.ConvertToString(context, culture, is1.Left),
                       uc.ConvertToString(context, culture, is1.Top),
                       uc.ConvertToString(context, culture, is1.Right),
                       uc.ConvertToString(context, culture, is1.Bottom)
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

                Thickness ct = (Thickness)value;

                if(ct.IsEmpty) 
                {
                    constructor = typeof(Thickness).GetConstructor(new Type[0]);
                }
                else 
                {
                    Type type = typeof(UnitOfMeasure);
                    constructor = typeof(Thickness).GetConstructor(new Type[] { type, type, type, type });
                    args = new object[] { ct.Left, ct.Top, ct.Right, ct.Bottom };
                }

                if (constructor != null)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, args);
                }
                return null;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
