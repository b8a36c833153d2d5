using System;
using System.ComponentModel;

namespace RenlaLia.WinForms
{
	/// <summary>
	/// Codabar barcode settings.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(CodabarOptionsConverter))]
	public class CodabarOptions
	{
//-----------------------BEGIN Public Properties--------------------------------------
		[DefaultValue(BarcodeDefaults.CodabarStartCharDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.CodabarStartCharDescription)]
		public CodabarStartStopChar
		StartChar
		{
			get;
			set;
		}

		[DefaultValue(BarcodeDefaults.CodabarStopCharDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.CodabarStopCharDescription)]
		public CodabarStartStopChar
		StopChar
		{
			get;
			set;
		}

		[DefaultValue(BarcodeDefaults.CodabarShowStartStopTextDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.CodabarShowStartStopTextDescription)]
		public bool
		ShowStartStopInText
		{
			get;
			set;
		}

		[DefaultValue(BarcodeDefaults.CodabarWideToNarrowRatioDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.CodabarWideToNarrowRatioDescription)]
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
		public CodabarOptions()
			:this(BarcodeDefaults.DefaultCodabarOptions)
		{
		}

		public CodabarOptions(CodabarStartStopChar startChar, CodabarStartStopChar stopChar, bool showStartStopInText, double wideToNarrowRatio)
		{
			StartChar = startChar;
			StopChar = stopChar;
			ShowStartStopInText = showStartStopInText;
			WideToNarrowRatio = wideToNarrowRatio;
		}

		public CodabarOptions(CodabarOptions copyFrom)
		{
			StartChar = copyFrom.StartChar;
			StopChar = copyFrom.StopChar;
			ShowStartStopInText = copyFrom.ShowStartStopInText;
			WideToNarrowRatio = copyFrom.WideToNarrowRatio;
		}
//-------------------------END Constructors--------------------------------------

		private double _wideToNarrowRatio;
	}
}
