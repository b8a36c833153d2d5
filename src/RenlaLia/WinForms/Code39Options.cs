using System;
using System.ComponentModel;

namespace RenlaLia.WinForms
{
	/// <summary>
	/// Code 39 and Code 39 Extended barcode settings.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Code39OptionsConverter))]
	public class Code39Options
	{
//-----------------------BEGIN Public Properties--------------------------------------
		[DefaultValue(BarcodeDefaults.Code39ModCheckDigitDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.Code39ModCheckDigitDescription)]
		public bool
		AddCheckDigit
		{
			get;
			set;
		}

		[DefaultValue(BarcodeDefaults.Code39ShowCheckDigitTextDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.Code39ShowCheckDigitTextDescription)]
		public bool
		ShowCheckDigit
		{
			get;
			set;
		}

		[DefaultValue(BarcodeDefaults.Code39WideToNarrowRatioDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.Code39WideToNarrowRatioDescription)]
		public double
		WideToNarrowRatio
		{
			get { return _wideToNarrowRatio; }
			set
			{
				double v = value;
				if (v < 2.0)
					v = 2.0;
				if (v > 3.0)
					v = 3.0;
				_wideToNarrowRatio = v;
			}
		}
//-----------------------END Public Properties--------------------------------------

//------------------------BEGIN Constructors--------------------------------------
		public Code39Options()
			:this(BarcodeDefaults.DefaultCode39Options)
		{
		}

		public Code39Options(bool addCheckDigit, bool showCheckDigit, double wideToNarrowRatio)
		{
			AddCheckDigit = addCheckDigit;
			ShowCheckDigit = showCheckDigit;
			WideToNarrowRatio = wideToNarrowRatio;
		}

		public Code39Options(Code39Options copyFrom)
		{
			AddCheckDigit = copyFrom.AddCheckDigit;
			ShowCheckDigit = copyFrom.ShowCheckDigit;
			WideToNarrowRatio = copyFrom.WideToNarrowRatio;
		}
//-------------------------END Constructors--------------------------------------

		private double _wideToNarrowRatio;
	}
}
