/*
 * Holds three settings for Standard 2 of 5 barcodes: whether a check digit is added, whether it
 * appears in the readable text, and the wide-to-narrow bar ratio, which is kept within 2.0 to 3.0.
 * For designer support, ToDelimitedString writes the three values joined by the current culture's
 * list separator, and FromDelimitedString reads that form back. Both Equals overloads and the ==
 * operator compare the two flags exactly and the ratio through
 * BarcodeUtilities.ApproximatelyEqual. IsDefault relies on that == comparison against
 * BarcodeDefaults.DefaultStandard2Of5Options.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace RenlaLia.WinForms
{
	[Serializable]
	[TypeConverter(typeof(Standard2Of5OptionsConverter))]
	public class Standard2Of5Options
	{
//-----------------------BEGIN Public Properties--------------------------------------
		[DefaultValue(BarcodeDefaults.Standard2Of5CheckDigitDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description("Add check digit to Standard 2 of 5 barcodes")]
		public bool
		AddCheckDigit 
		{
			get;
			set;
		}
		
		[DefaultValue(BarcodeDefaults.Standard2Of5ShowCheckDigitTextDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description("Show check digit in human readable text")]
		public bool
		ShowCheckDigit
		{
			get;
			set;
		}
		
		[DefaultValue(BarcodeDefaults.Standard2Of5WideToNarrowRatioDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description("The ratio of the wide bars to narrow bars in a barcode. Value should be between 2.0 and 3.0. For best readability use 3.0 or 2.5")]
		public double
		WideToNarrowRatio
		{
			get { return _wideToNarrowRatio; }
			set 
			{
				// Clamps rather than rejects, so 1.5 is stored as 2.0 and 3.5 as 3.0; NaN fails
				// both comparisons and is stored unchanged.
				double v = value;
				if (v < 2.0)
					v = 2.0;
				if (v > 3.0)
					v = 3.0;
				_wideToNarrowRatio = v;
			}
		}
//-----------------------END Public Properties--------------------------------------

//-----------------------BEGIN Serialization for Designer Support--------------------------------------
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string 
		ToDelimitedString()
		{
			string[] parts = new string[3];
			// The same culture-specific separator is used for splitting in FromDelimitedString, so
			// the two methods pair up; under a "," separator the output looks like
			// "True,False,2.5".
			string divider = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			parts[0] = AddCheckDigit.ToString();
			parts[1] = ShowCheckDigit.ToString();
			parts[2] = WideToNarrowRatio.ToString();
			return String.Join(divider,parts);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal void 
		FromDelimitedString(string value)
		{
			if (value == null)
				return;
			if (value.Length == 0)
				return;
			string[] parts;
			// Splits only on the first character of the separator; null, empty or any count other
			// than three parts leaves every property unchanged.
			parts = value.Split(CultureInfo.CurrentCulture.TextInfo.ListSeparator[0]);
			if (parts.Length != 3)
				return;
			// Conversion failures throw, and properties assigned before the failing part keep
			// their new values; the ratio still passes through the clamping setter.
			AddCheckDigit = Convert.ToBoolean(parts[0]);
			ShowCheckDigit = Convert.ToBoolean(parts[1]);
			WideToNarrowRatio = Convert.ToDouble(parts[2]);
		}
//-----------------------END Serialization for Designer Support--------------------------------------

//------------------------BEGIN Constructors--------------------------------------
		public Standard2Of5Options()
			:this(BarcodeDefaults.DefaultStandard2Of5Options)
		{
		}
		
		/// <summary>
		/// Assigning through the property applies the 2.0 to 3.0 clamp to the constructor argument
		/// too.
		/// </summary>
		public Standard2Of5Options(bool addCheckDigit, bool showCheckDigit, double wideToNarrowRatio)
		{
			AddCheckDigit = addCheckDigit;
			ShowCheckDigit = showCheckDigit;
			WideToNarrowRatio = wideToNarrowRatio;
		}

		/// <summary>
		/// Dereferences copyFrom directly, so a null argument throws NullReferenceException.
		/// </summary>
		public Standard2Of5Options(Standard2Of5Options copyFrom)
		{
			AddCheckDigit = copyFrom.AddCheckDigit;
			ShowCheckDigit = copyFrom.ShowCheckDigit;
			WideToNarrowRatio = copyFrom.WideToNarrowRatio;
		}

//-------------------------END Constructors--------------------------------------

//-------------------------BEGIN Public Helper Methods--------------------------------------
		public bool
		IsDefault()
		{
			// Uses the overloaded operator, so this is a value comparison with approximate ratio
			// matching, not a reference check.
			if (this == BarcodeDefaults.DefaultStandard2Of5Options)
				return true;
			return false;
		}

		public override bool
		Equals(object obj)
		{
			if (obj == null)
				return false;
			Standard2Of5Options objstandard2of5options = obj as Standard2Of5Options;
			// The cast to object makes this a plain reference null check instead of calling the
			// overloaded == operator.
			if ((object)objstandard2of5options == null)
				return false;

			return AddCheckDigit == objstandard2of5options.AddCheckDigit &&
				ShowCheckDigit == objstandard2of5options.ShowCheckDigit &&
				BarcodeUtilities.ApproximatelyEqual(WideToNarrowRatio,objstandard2of5options.WideToNarrowRatio);
		}

		public bool
		Equals(Standard2Of5Options standard2of5options)
		{
			if ((object)standard2of5options == null)
				return false;

			return AddCheckDigit == standard2of5options.AddCheckDigit &&
				ShowCheckDigit == standard2of5options.ShowCheckDigit &&
				BarcodeUtilities.ApproximatelyEqual(WideToNarrowRatio,standard2of5options.WideToNarrowRatio);
		}

		public override int
		GetHashCode()
		{
			// Only the two flags feed the hash, which keeps it consistent with equality that
			// matches ratios only approximately.
			return AddCheckDigit.GetHashCode() ^ ShowCheckDigit.GetHashCode();
		}


		public static bool
		operator ==(Standard2Of5Options a, Standard2Of5Options b)
		{
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			// Return true if the fields match:
			return a.AddCheckDigit == b.AddCheckDigit && a.ShowCheckDigit == b.ShowCheckDigit &&
				BarcodeUtilities.ApproximatelyEqual(a.WideToNarrowRatio,b.WideToNarrowRatio);
		}

		public static bool
		operator !=(Standard2Of5Options a, Standard2Of5Options b)
		{
			// Defined as the negation of ==, so both operators treat null and the ratio tolerance
			// the same way.
			return !(a == b);
		}

//-------------------------END Public Helper Methods--------------------------------------


//-------------------------BEGIN Internal-Private Properties and methods for overall operation--------------------------------------

		private double _wideToNarrowRatio;

//-------------------------END Internal-Private Properties and methods for overall operation--------------------------------------
	}
}
