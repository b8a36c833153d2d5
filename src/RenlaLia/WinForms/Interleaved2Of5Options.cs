/*
 * Holds the Interleaved 2 of 5 barcode settings as a serializable value type-converted by
 * Interleaved2Of5OptionsConverter. Instances are built from explicit values, copied from another
 * instance, or copied from the shared defaults object. ToSettingsString and FromSettingsString
 * turn the six settings into one separator-joined string and back, and both depend on the same
 * field order. Equality compares all six settings, with the ratio compared approximately, and
 * IsDefault uses the overloaded == against the defaults.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;

namespace RenlaLia.WinForms
{
	[Serializable()]
	[TypeConverter(typeof(Interleaved2Of5OptionsConverter))]
	public class Interleaved2Of5Options
	{

		#region Constructors
		/// <summary>
		/// Copies each setting out of the defaults instance through the copy constructor, so later
		/// changes to this object do not assign into the defaults object.
		/// </summary>
		public Interleaved2Of5Options() : 
			this(BarcodeDefaults.DefaultInterleaved2Of5Options)
		{

		}

		public Interleaved2Of5Options(bool addCheckDigit, bool showCheckDigit, 
			Interleaved2Of5BearerBars bearerBars, UnitOfMeasure bearerWidth, bool insertZero, double wideToNarrowRatio)
		{
			AddCheckDigit = addCheckDigit;
			ShowCheckDigit = showCheckDigit;
			BearerBars = bearerBars;
			BearerBarsWidth = bearerWidth;
			InsertLeadingZero = insertZero;
			// Assigned through the property setter, so a ratio outside 2.0 to 3.0 is clamped here
			// as well.
			WideToNarrowRatio = wideToNarrowRatio;
		}


		/// <summary>
		/// copyFrom must be non-null. The ratio passes through the setter again but is already in
		/// range.
		/// </summary>
		public Interleaved2Of5Options(Interleaved2Of5Options copyFrom)
		{
			AddCheckDigit = copyFrom.AddCheckDigit;
			ShowCheckDigit = copyFrom.ShowCheckDigit;
			BearerBars = copyFrom.BearerBars;
			BearerBarsWidth = copyFrom.BearerBarsWidth;
			InsertLeadingZero = copyFrom.InsertLeadingZero;
			WideToNarrowRatio = copyFrom.WideToNarrowRatio;
		}

		#endregion



		#region Properties

		[Description("Add check digit to Interleaved 2 of 5 barcodes")]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[DefaultValue(BarcodeDefaults.Interleaved2Of5CheckDigitDefault)]
		public bool AddCheckDigit
		{
			get;set;
		}

		[Description("Show check digit in human readable text")]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[DefaultValue(BarcodeDefaults.Interleaved2Of5ShowCheckDigitTextDefault)]
		public bool ShowCheckDigit
		{
			get;set;
		}

		[Description("Type of bearer bars to use. Use the QuietZone Left and Right properties to control horizontal extent of bearer bars.")]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[DefaultValue(BarcodeDefaults.BearerBarsDefault)]
		public Interleaved2Of5BearerBars BearerBars
		{
			get;set;
		}

		[Description("Thickness of the bearer bars, if present. ")]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[DefaultValue(typeof(UnitOfMeasure), BarcodeDefaults.BearerBarThicknessDefault)]
		public UnitOfMeasure BearerBarsWidth
		{
			get;set;
		}

		[Description("Add the digit 0 to beginning of barcode if the number of digits is not even")]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[DefaultValue(BarcodeDefaults.Interleaved2Of5LeadingZeroDefault)]
		public bool InsertLeadingZero
		{
			get;set;
		}

		private double _wideToNarrowRatio;
		[Description("The ratio of the wide bars to narrow bars in a barcode. Value should be between 2.0 and 3.0. For best readability use 3.0 or 2.5")]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[DefaultValue(BarcodeDefaults.Interleaved2Of5WideToNarrowRatioDefault)]
		public double WideToNarrowRatio
		{
			get { return _wideToNarrowRatio; }
			// Out-of-range values are clamped rather than rejected: 1.5 is stored as 2.0, 3.5 as
			// 3.0, and 2.5 is kept.
			set
			{
				double tempVal = value;
				if(tempVal < 2.0)
					tempVal = 2.0;
				if(tempVal > 3.0)
					tempVal = 3.0;
				_wideToNarrowRatio = tempVal;
			}
		}

		#endregion
		

		#region Methods
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string ToSettingsString()
		{
			// The separator and the ToString formatting come from the current culture, so the
			// string parses back as written only under the same culture.
			string sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			string str = string.Join(sep, 
				AddCheckDigit.ToString(),
				ShowCheckDigit.ToString(),
				BearerBars.ToString(),
				BearerBarsWidth.ToString(),
				InsertLeadingZero.ToString(),
				WideToNarrowRatio.ToString());

			return str;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal void FromSettingsString(string input)
		{
			if(input == null)
				return;

			if(input.Length == 0)
				return;

			// Splits on only the first character of the list separator. If any field's text
			// contains that character, the part count is no longer six.
			string[] args = input.Split(CultureInfo.CurrentCulture.TextInfo.ListSeparator[0]);

			// Any other count leaves every setting unchanged, as do null and empty input.
			if(args.Length != 6)
				return;

			// The fields are assigned in order and each parse can throw, so a failure part way
			// leaves the earlier fields already updated.
			AddCheckDigit = Convert.ToBoolean(args[0]);
			ShowCheckDigit = Convert.ToBoolean(args[1]);
			BearerBars = (Interleaved2Of5BearerBars)Enum.Parse(typeof(Interleaved2Of5BearerBars), args[2]);
			BearerBarsWidth = new UnitOfMeasure(args[3]);
			InsertLeadingZero = Convert.ToBoolean(args[4]);
			// The parsed ratio is clamped by the setter, so "4" is stored as 3.0.
			WideToNarrowRatio = Convert.ToDouble(args[5]);
		}

		/// <summary>
		/// Goes through the overloaded ==, so it compares setting values, not references.
		/// </summary>
		public bool IsDefault()
		{
			return this == BarcodeDefaults.DefaultInterleaved2Of5Options;
		}


		public override bool Equals(Object obj)
		{
			if (obj == null)
				return false;

			Interleaved2Of5Options p = obj as Interleaved2Of5Options;
			if ((object)p == null)
				return false;

			// Only the ratio is compared approximately. The other five fields must match exactly.
			return (AddCheckDigit == p.AddCheckDigit)
				&& (ShowCheckDigit == p.ShowCheckDigit)
				&& (BearerBars == p.BearerBars)
				&& (BearerBarsWidth == p.BearerBarsWidth)
				&& (InsertLeadingZero == p.InsertLeadingZero)
				&& (BarcodeUtilities.ApproximatelyEqual(WideToNarrowRatio, p.WideToNarrowRatio));
		}

		/// <summary>
		/// Uses the same rules as Equals(object) but needs no cast.
		/// </summary>
		public bool Equals(Interleaved2Of5Options p)
		{
			// If parameter is null return false:
			if ((object)p == null)
				return false;

			// Return true if the fields match:
			return (AddCheckDigit == p.AddCheckDigit)
				&& (ShowCheckDigit == p.ShowCheckDigit)
				&& (BearerBars == p.BearerBars)
				&& (BearerBarsWidth == p.BearerBarsWidth)
				&& (InsertLeadingZero == p.InsertLeadingZero)
				&& (BarcodeUtilities.ApproximatelyEqual(WideToNarrowRatio, p.WideToNarrowRatio));
		}

		public override int GetHashCode()
		{
			// The ratio is left out of the hash. Two instances whose ratios differ slightly can
			// still be equal under ApproximatelyEqual, and they must hash alike.
			return AddCheckDigit.GetHashCode() ^ ShowCheckDigit.GetHashCode() ^ BearerBars.GetHashCode() ^ BearerBarsWidth.GetHashCode() ^ InsertLeadingZero.GetHashCode();
		}


		/// <summary>
		/// Gives value equality to == for this type, including the null cases, using the same field
		/// rules as Equals.
		/// </summary>
		public static bool operator ==(Interleaved2Of5Options a, Interleaved2Of5Options b)
		{
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			// Return true if the fields match:
			return (a.AddCheckDigit == b.AddCheckDigit)
				&& (a.ShowCheckDigit == b.ShowCheckDigit)
				&& (a.BearerBars == b.BearerBars)
				&& (a.BearerBarsWidth == b.BearerBarsWidth)
				&& (a.InsertLeadingZero == b.InsertLeadingZero)
				&& (BarcodeUtilities.ApproximatelyEqual(a.WideToNarrowRatio, b.WideToNarrowRatio));
		}

		public static bool operator !=(Interleaved2Of5Options a, Interleaved2Of5Options b)
		{
			// Defined as the negation of == so the two operators cannot disagree.
			return !(a==b);
		}

		#endregion
	}
}
