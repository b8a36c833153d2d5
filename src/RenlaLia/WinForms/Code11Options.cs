using System;
using System.ComponentModel;

namespace RenlaLia.WinForms
{
	/// <summary>
	/// Code 11 barcode settings.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Code11OptionsConverter))]
	public class Code11Options
	{
//-----------------------BEGIN Public Properties--------------------------------------
		[DefaultValue(BarcodeDefaults.Code11CheckDigitDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.Code11CheckDigitDescription)]
		public Code11CheckDigitOptions
		CheckDigit
		{
			get;
			set;
		}

		[DefaultValue(BarcodeDefaults.Code11CheckDigitEnabledDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.Code11ShowCheckDigitTextDescription)]
		public bool
		ShowCheckDigit
		{
			get;
			set;
		}
//-----------------------END Public Properties--------------------------------------

//------------------------BEGIN Constructors--------------------------------------
		public Code11Options()
			:this(BarcodeDefaults.DefaultCode11Options)
		{
		}

		public Code11Options(Code11CheckDigitOptions checkDigit, bool showCheckDigit)
		{
			CheckDigit = checkDigit;
			ShowCheckDigit = showCheckDigit;
		}

		public Code11Options(Code11Options copyFrom)
		{
			CheckDigit = copyFrom.CheckDigit;
			ShowCheckDigit = copyFrom.ShowCheckDigit;
		}
//-------------------------END Constructors--------------------------------------
	}
}
