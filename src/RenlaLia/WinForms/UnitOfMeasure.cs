using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

using WebUnit = System.Web.UI.WebControls.Unit;

namespace RenlaLia.WinForms
{
		#region UnitOfMeasure struct
		/// <summary>
		/// Represents a Unit of measurement in the type and vales that it represents
		/// </summary>
		[TypeConverter(typeof(UnitOfMeasureConverter))]
		public struct UnitOfMeasure {
				#region constants
				// default constants
				/// <summary>
				///  Minimum value for unit of measure
				/// </summary>
				private const int MinValue = unchecked((int)0x80000000);

				/// <summary>
				/// Max value for unit of measure
				/// </summary>
				private const int MaxValue = 0x7fffffff;
				#endregion

				#region fields
				/// <summary>
				/// The empty UnitOfMeasure, equal to UnitOfMeasure( string.Empty )
				/// </summary>
				public static readonly UnitOfMeasure Empty = new UnitOfMeasure();

				/// <summary>
				/// Type of UnitOfMeasure (pixel, inch, etc)
				/// </summary>
				private readonly UnitOfMeasureType type;

				/// <summary>
				/// Value count of UnitOfMeasure
				/// </summary>
				private readonly double value;
				#endregion

				#region public accessors

				/// <summary>
				/// Gets the Type of our UnitOfMeasure
				/// </summary>
				public UnitOfMeasureType Type
				{
						get {
								return this.type;
						}
				}

				/// <summary>
				/// Gets the Value of the UnitOfMeasure
				/// </summary>
				public double Value
				{
						get {
								return this.value;
						}
				}
				#endregion

				#region constructors
				/// <summary>
				/// Construct a UnitOfMeasure
				/// </summary>
				/// <param name="value">value to create UnitOfMeasure.  Default UnitOfMeasureType is UnitOfMeasureType.Pixel</param>
				public UnitOfMeasure(int value) {
						if ( value < MinValue || value > MaxValue ) {
								throw new ArgumentOutOfRangeException("value");
						}
						this.value = value;
						this.type = UnitOfMeasureType.Pixel;
				}

				/// <summary>
				/// Construct a UnitOfMeasure
				/// </summary>
				/// <param name="value">value to create UnitOfMeasure.  Default UnitOfMeasureType is UnitOfMeasureType.Pixel</param>
				public UnitOfMeasure(double value) {
						if ( value < MinValue || value > MaxValue ) {
								throw new ArgumentOutOfRangeException( "value" );
						}
						this.value = (int)value;
						this.type = UnitOfMeasureType.Pixel;
				}

		
				/// <summary>
				/// Construct A UnitOfMeausre value based on a double with the specificed UnitOfMeasureType.
				/// </summary>
				/// <param name="value">value to create UnitOfMeasure</param>
				/// <returns>A UnitOfMeasure from value that is of UnitOfMeasureType type</returns>
				public UnitOfMeasure( double value , UnitOfMeasureType type) {
						if ( value < MinValue || value > MaxValue ) {
								throw new ArgumentOutOfRangeException( "value" );
						}
						this.value = value;
						this.type = type;
				}

				/// <summary>
				/// Construct a UnitOfMeasure from the specified string value using the current culture
				/// </summary>
				/// <param name="value">value to create UnitOfMeasure</param>
				/// <returns>A UnitOfMeasure from value</returns>
				public UnitOfMeasure(string value) : this(value, CultureInfo.CurrentCulture, UnitOfMeasureType.Pixel)
				{
				}


				/// <summary>
				/// Construct a UnitOfMeasure from the specified string value with the specified CultureInfo
				/// </summary>
				/// <param name="value">value to create UnitOfMeasure</param>
				/// <param name="culture">culture used to interpret string</param>
				/// <returns>A UnitOfMeasure from value that uses culture for formatting info in conversion</returns>
				public UnitOfMeasure( string value, CultureInfo culture ) : 
						this(value, culture, UnitOfMeasureType.Pixel ) {
				}

				/// <summary>
				/// Construct a UnitOfMeausre with a specified default unit
				/// </summary>
				/// <param name="value">string to convert</param>
				/// <param name="culture">CultureInfo to use</param>
				/// <param name="defaultUnit">Default UnitOfMeasureType (used when value is just a number)</param>
				/// <returns>A UnitOfMeasure from value that uses culture for formatting info in conversion</returns>
				internal UnitOfMeasure(string value, CultureInfo culture, UnitOfMeasureType defaultUnit)
				{
						if ( String.IsNullOrEmpty( value ) )
						{
								type = default(UnitOfMeasureType);
								this.value = 0;
								return;
						}
						if ( culture == null )
						{
								culture = CultureInfo.CurrentCulture;
						}
						string text = value.Trim().ToLower(CultureInfo.InvariantCulture);
						int length = text.Length;
						int index = -1;
						for ( int i = 0; i < length; i++ )
						{
								char ch = text[i];
								if ( ((ch < '0') || (ch > '9')) && ((ch != '-') && (ch != '.') && (ch != ',')) )
							break;
						index = i;
				}
					if ( index == -1 )
					{
							throw new FormatException();
					}
					if ( index < (length - 1) )
					{
							this.type = ParseType( text.Substring( index + 1 ).Trim() );
					}
					else
					{
						 this.type = defaultUnit;
					}
					string number = text.Substring( 0, index + 1 );
					try
					{
							TypeConverter converter = new SingleConverter();
							this.value = (float)converter.ConvertFromString( null, culture, number );
							if ( type == UnitOfMeasureType.Pixel )
							{
									this.value = (int)this.value;
							}
					}
					catch
					{
							throw new FormatException();
					}
					if ( (this.value < MinValue) || (this.value > MaxValue) )
					{
							throw new ArgumentOutOfRangeException();
					}
				}
				#endregion

				#region Copy constructor
				/// <summary>
				/// Construct a copy of a UnitOfMeasure
				/// </summary>
				/// <param name="unitOfMeasure"></param>
				/// <returns></returns>
				public UnitOfMeasure( UnitOfMeasure unitOfMeasure )
				{
						this.type = unitOfMeasure.Type;
						this.value = unitOfMeasure.Value;
				}
				#endregion


				#region overloaded inteface with web types
				/// <summary>
				/// Add interface to WebForms Unit types
				/// </summary>
				/// <param name="unit"></param>
				/// <returns></returns>
				public UnitOfMeasure(WebUnit unit) {
						switch ( unit.Type ) {
								case System.Web.UI.WebControls.UnitType.Pixel:
										type = UnitOfMeasureType.Pixel;
										value = unit.Value;
										break;
								case System.Web.UI.WebControls.UnitType.Cm:
										type = UnitOfMeasureType.Cm;
										value = unit.Value;
										break;
								case System.Web.UI.WebControls.UnitType.Mm:
										type = UnitOfMeasureType.Mm;
										value = unit.Value;
										break;
								case System.Web.UI.WebControls.UnitType.Inch:
										type = UnitOfMeasureType.Inch;
										value = unit.Value;
										break;
								case System.Web.UI.WebControls.UnitType.Point:
										type = UnitOfMeasureType.Point;
										value = unit.Value;
										break;
								case System.Web.UI.WebControls.UnitType.Pica:
										type = UnitOfMeasureType.Point;
										value = unit.Value * 12d;
										break;
								default:
										throw new InvalidEnumArgumentException();
						}
				}

				/// <summary>
				/// Determines if UnitOfMeasure is empty, meaning equal to UnitOfMeasure( string.empty )
				/// </summary>
				public bool IsEmpty
				{
						get
						{
								return this.type == default(UnitOfMeasureType);
						}
				}

				/// <summary>
				/// Create a UnitOfMeasure from specified string.  
				/// Assumes pixel when UnitOfMeasureType is not specificed in string
				/// </summary>
				/// <param name="s">String to parse</param>
				/// <returns></returns>
				public static UnitOfMeasure Parse( string s) {
						return UnitOfMeasure.Parse( s, CultureInfo.CurrentCulture );
				}

				/// <summary>
				/// Create a UnitOfMeasure from specified string and CultureInfo.  
				/// Assumes pixel when UnitOfMeasureType is not specificed in string 
				/// </summary>
				/// <param name="s">String to parse</param>
				/// <param name="culture">CultureInfo to use</param>
				/// <returns></returns>
				public static UnitOfMeasure Parse( string s, CultureInfo culture ) {
						return new UnitOfMeasure(  s  , culture );	
				}
				#endregion

				#region UnitOfMeasureType parsing statics
				/// <summary>
				///  Converts a UnitOfMeasureType into its string representation
				/// </summary>
				/// <param name="type">UnitOfMeasureType to convert</param>
				/// <returns></returns>
				private static string FormatType( UnitOfMeasureType type ) {
						switch (type) {
								case UnitOfMeasureType.Pixel:
										return "px";
								case UnitOfMeasureType.Point:
										return "pt";
								case UnitOfMeasureType.Mil:
										return "mils";
								case UnitOfMeasureType.Inch:
										return "in";
								case UnitOfMeasureType.Cm:
										return "cm";
								case UnitOfMeasureType.Mm:
										return "mm";
								case UnitOfMeasureType.Twip:
										return "tw";
								default:
										return string.Empty;
						}
				}


				/// <summary>
				/// Converts a String to a UnitOfMeasureType
				/// </summary>
				/// <param name="s">String to convert</param>
				/// <returns>UnitOfMeasureType corresponding to s</returns>
				private static UnitOfMeasureType ParseType( string s ) {
						if ( !string.IsNullOrEmpty( s ) ) {
								if ( s.Equals( "px" ) ) {
										return UnitOfMeasureType.Pixel;
								}
								else if ( s.Equals( "pt" ) ) {
										return UnitOfMeasureType.Point;
								}
								else if ( s.Equals( "mils" ) ) {
										return UnitOfMeasureType.Mil;
								}
								else if ( s.Equals( "in" ) ) {
										return UnitOfMeasureType.Inch;
								}
								else if ( s.Equals( "mm" ) ) {
										return UnitOfMeasureType.Mm;
								}
								else if ( s.Equals( "cm" ) ) {
										return UnitOfMeasureType.Cm;
								}
								else if ( s.Equals( "tw" ) ) {
										return UnitOfMeasureType.Twip;
								}
								else {
										throw new ArgumentOutOfRangeException( "s" );
								}
						}
						return UnitOfMeasureType.Pixel;
				}
				#endregion

				#region ToString overloads
				/// <summary>
				/// Creates a string representation from this UnitOfMeasure.  Uses CultureInfo.CurrentCulture
				/// </summary>
				/// <returns>String version of UnitOfMeasure</returns>
				public override string ToString() {
						return this.ToString( CultureInfo.CurrentCulture );
				}

				/// <summary>
				/// Creates s tring representation from this UnitOfMeasure using the specified CultureInfo
				/// </summary>
				/// <param name="culture">CultureInfo to load</param>
				/// <returns>String UnitOfMeasure represents</returns>
				public string ToString( CultureInfo culture ) {
						return this.ToString( (IFormatProvider)culture );
				}

				/// <summary>
				/// Creates a string representation from this UnitOfMeasure using the specified IFormatProvider
				/// </summary>
				/// <param name="formatProvider">IFormatProvider to convert with</param>
				/// <returns>String representation of UnitOfMeasure</returns>
				public string ToString(IFormatProvider formatProvider) {
						if ( this.IsEmpty ) {
								return string.Empty;
						}
						string text = ( this.type == UnitOfMeasureType.Pixel ? 
								( ( (int)this.value ).ToString( formatProvider ) ) :
								( ( (float)this.value ).ToString( formatProvider ) ) );

						return text + UnitOfMeasure.FormatType( this.type );
				}
				#endregion

				#region Conversion to Pixels
				/// <summary>
				/// Converts value of UnitOfMeasure to the value it represents in pixels at 96 dpi
				/// </summary>
				/// <returns>Pixels that Unit of Measure represents</returns>
				public double ToPixels() {
						return ConvertTo(this.value, this.type , UnitOfMeasureType.Pixel );
				}

				/// <summary>
				/// Worker for converting value in UnitOfMeasureType specified by type to UnitOfMeasureType ToType
				/// </summary>
				/// <param name="value">Value to convert</param>
				/// <param name="type">Type of measurment value fromed from</param>
				/// <param name="toType">Type of UnitOfMeasure to be converted to</param>
				/// <returns>value in new UnitOfMeasure</returns>
				private double ConvertTo( double value, UnitOfMeasureType type, UnitOfMeasureType toType ) {
						if (BarcodeUtilities.IsNearlyZero(value)) {
								return 0.0;
						}
						if ( type == toType ) {
								return value;
						}
						double unitsPerInch;
						switch ( type ) {
								case UnitOfMeasureType.Pixel:
										unitsPerInch = BarcodeUtilities.PixelsPerInch;
										break;
								case UnitOfMeasureType.Mil:
										unitsPerInch = 1000.0;
										break;
								case UnitOfMeasureType.Inch:
										unitsPerInch = 1.0;
										break;
								case UnitOfMeasureType.Mm:
										unitsPerInch = 25.4;
										break;
								case UnitOfMeasureType.Cm:
										unitsPerInch = 2.54;
										break;
								case UnitOfMeasureType.Twip:
										unitsPerInch = 1440.0;
										break;
								case UnitOfMeasureType.Point:
										unitsPerInch = 72.0;
										break;
								default:
										throw new ArgumentOutOfRangeException();
						}
						switch ( toType ) {
								case UnitOfMeasureType.Pixel:
										return ((value / unitsPerInch) * BarcodeUtilities.PixelsPerInch);

								case UnitOfMeasureType.Mil:
										return ((value / unitsPerInch) * 1000.0);

								case UnitOfMeasureType.Inch:
										return ((value / unitsPerInch) * 1.0);

								case UnitOfMeasureType.Mm:
										return ((value / unitsPerInch) * 25.4);

								case UnitOfMeasureType.Cm:
										return ((value / unitsPerInch) * 2.54);

								case UnitOfMeasureType.Twip:
										return ((value / unitsPerInch) * 1440.0);

								case UnitOfMeasureType.Point:
										return ((value / unitsPerInch) * 72.0);
						}
						throw new ArgumentOutOfRangeException();
				}
				#endregion

				#region Implicit overloads
				/// <summary>
				/// Create a UnitOfMeasure from int
				/// </summary>
				/// <param name="value">Value of the UnitOfMeasure.  Units assumed to be pixels</param>
				/// <returns></returns>
				public static implicit operator UnitOfMeasure( int value )
				{
						return new UnitOfMeasure( value );
				}

				/// <summary>
				/// Returns a UnitOfMeasure as an int with unit pixel
				/// </summary>
				/// <param name="unit">Unit to cast as int</param>
				/// <returns></returns>
				public static implicit operator int( UnitOfMeasure unit) {
						return ((int)unit.ToPixels());
				}

				/// <summary>
				/// Cast UnitOfMeasure as a double
				/// </summary>
				/// <param name="unit">UnitOfMeasure to cast as double</param>
				/// <returns></returns>
				public static implicit operator double( UnitOfMeasure unit) {
						return unit.ToPixels();
				}

				/// <summary>
				/// Cast WebUnit type to UnitOfMeasure.
				/// </summary>
				/// <param name="value"></param>
				/// <returns></returns>
				public static implicit operator UnitOfMeasure( WebUnit value ) {
						return new UnitOfMeasure( value );
				}

				/// <summary>
				/// Casts UnitOfMeasure to WebUnit.
				/// </summary>
				/// <param name="value">UnitOfMeasure to convert to WebUnit</param>
				/// <returns>WebUnit</returns>
				public static implicit operator WebUnit(UnitOfMeasure value) {
						return new WebUnit(value.ToPixels(), System.Web.UI.WebControls.UnitType.Pixel);
				}
				#endregion

				#region Equality comparitors
				/// <summary>
				/// Returns hash code for a UnitOfMeasure
				/// </summary>
				/// <returns>UnitOfMeasures hashcode</returns>
				public override int GetHashCode() {
						return this.type.GetHashCode();
				}

				/// <summary>
				///   Returns true or false depending on object equality
				/// </summary>
				/// <param name="obj">Object to compare against</param>
				/// <returns>True if objects equal, false otherwise</returns>
				public override bool Equals( object obj ) {
						if ( ( obj == null ) || !( (obj is UnitOfMeasure) )) {
								return false;
						}

						UnitOfMeasure unit = (UnitOfMeasure)obj;

						if ((unit.type == type) && BarcodeUtilities.ApproximatelyEqual(unit.value, value)) {
								return true;
						}
						return false;
				}

				/// <summary>
				/// Overload '=='
				/// </summary>
				/// <param name="left">Left unit to compare</param>
				/// <param name="right">Right unit to compare</param>
				/// <returns>true if left == right</returns>
				public static bool operator ==( UnitOfMeasure left, UnitOfMeasure right )
				{
						if ( left.Type == right.Type && BarcodeUtilities.ApproximatelyEqual( left.Value, right.Value ) ) {
								return true;
						}
						return false;
				}

				/// <summary>
				/// Overload '!='
				/// </summary>
				/// <param name="left">Left unit to compare</param>
				/// <param name="right">Right unit to compare</param>
				/// <returns>true if left != right</returns>
				public static bool operator !=( UnitOfMeasure left, UnitOfMeasure right )
				{
						if ( left.type != right.type || !BarcodeUtilities.ApproximatelyEqual( left.value , right.value)) {
								return true;
						}
						return false;
				}
				#endregion
		}
		#endregion

		#region UnitOfMeasureType Converter


		/// <summary>
		/// Implements a type converter for the UnitOfMeasure struct.
		/// </summary>

		public class UnitOfMeasureConverter : TypeConverter
		{
				#region Util overrides
				/// <summary>
				/// Can convert from string
				/// </summary>
				public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType)
				{
						return sourceType == typeof( string ) || base.CanConvertFrom( context, sourceType );
				}

				/// <summary>
				///  Converts to UnitOfMeasure
				/// </summary>
				public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
				{
						if ( destinationType == typeof( string ) 
							|| destinationType == typeof( InstanceDescriptor ) ) {
								return true;
						}
						return base.CanConvertTo( context, destinationType );
				}
				#endregion

				#region Converting
				/// <summary>
				/// Converts from type to UnitOfMeasure
				/// </summary>
				/// <param name="context">TypeDescriptorContext</param>
				/// <param name="culture">CultureInfo to use</param>
				/// <param name="value">Object for value to convert</param>
				/// <returns>Returns object converted to UnitOfMeasure</returns>
				public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
				{
						if ( value == null ) {
								return null;
						}

						string text = value as string;
						if ( text != null )
						{
								string trimmed = text.Trim();
								if ( trimmed.Length == 0 )
								{
									return new UnitOfMeasure( 0 );
								}
								else	
								{
									if ( culture != null )
									{
										return UnitOfMeasure.Parse(trimmed, culture );
									}
									else
									{
										return UnitOfMeasure.Parse(trimmed, CultureInfo.CurrentCulture );
									}
								}
						}
						return base.ConvertFrom( context, culture, value );
				}


				/// <summary>
				/// Converts UnitOfMeasure to a destinationType type
				/// </summary>
				/// <param name="context">TypeDescriptorContext</param>
				/// <param name="culture">CultureInfo</param>
				/// <param name="value">Value to convert</param>
				/// <param name="destinationType">Type to convert to</param>
				/// <returns>Object that is value with type destinationType</returns>
				public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
				{
						if ( destinationType == typeof( string ) ) {
								if ( ( value == null ) || ((UnitOfMeasure)value).IsEmpty ) {
										return string.Empty;
								}
								UnitOfMeasure unit = (UnitOfMeasure)value;
								return unit.ToString( culture );
						}
						
						if ( ( destinationType == typeof( InstanceDescriptor ) ) && ( value != null ) ) {
								UnitOfMeasure unit = (UnitOfMeasure)value;
								MemberInfo member = null;
								object[] args = null;
								if ( unit.IsEmpty ) {
										member = typeof( UnitOfMeasure ).GetField("Empty");
								}
								else {
										member = typeof( UnitOfMeasure ).GetConstructor( new Type[] { typeof( double ), typeof( UnitOfMeasureType ) } );
										args = new object[] {  unit.Value , unit.Type  };
								}
								if ( member != null ) {
										return new InstanceDescriptor( member, args );
								}
								return null;

						}
						return base.ConvertTo( context, culture, value, destinationType );
				}
				#endregion
		}
		#endregion
} // End namespace
