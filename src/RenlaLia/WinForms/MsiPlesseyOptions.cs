using System;
using System.ComponentModel;

namespace RenlaLia.WinForms
{
	/// <summary>
	/// MSI Plessey barcode settings.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(MsiPlesseyOptionsConverter))]
	public class MsiPlesseyOptions
	{
//-----------------------BEGIN Public Properties--------------------------------------
		[DefaultValue(BarcodeDefaults.MsiPlesseyCheckDigitDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.MsiPlesseyCheckDigitDescription)]
		public MsiPlesseyCheckDigit
		CheckDigit
		{
			get;
			set;
		}

		[DefaultValue(BarcodeDefaults.MsiPlesseyShowCheckDigitTextDefault)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Description(BarcodeDefaults.MsiPlesseyShowCheckDigitTextDescription)]
		public bool
		ShowCheckDigit
		{
			get;
			set;
		}
//-----------------------END Public Properties--------------------------------------

//------------------------BEGIN Constructors--------------------------------------
		public MsiPlesseyOptions()
			:this(BarcodeDefaults.DefaultMsiPlesseyOptions)
		{
		}

		public MsiPlesseyOptions(MsiPlesseyCheckDigit checkDigit, bool showCheckDigit)
		{
			CheckDigit = checkDigit;
			ShowCheckDigit = showCheckDigit;
		}

		public MsiPlesseyOptions(MsiPlesseyOptions copyFrom)
		{
			CheckDigit = copyFrom.CheckDigit;
			ShowCheckDigit = copyFrom.ShowCheckDigit;
		}
//-------------------------END Constructors--------------------------------------
	}
}
