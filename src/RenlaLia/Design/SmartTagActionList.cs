using System.ComponentModel.Design;
using System.ComponentModel;
using RenlaLia.WinForms;
using System.Windows.Forms;
using System.Drawing.Design;


namespace RenlaLia.Design
{
	/// <summary>
	/// All smart tasks in the partner control should be derived from this class. It will provide the base smart tag
	/// with the functionality for buy now, and visit RenlaLia.
	/// </summary>
	abstract class SmartTagActionList : DesignerActionList
	{
		private readonly IBarcodeSettings _barcodeOptions;
		private readonly IComponent _control;

		public override bool AutoShow
		{
			get { return _autoShow; }
			set { this._autoShow = value; }
		}
		private bool _autoShow = true;

		protected SmartTagActionList(IComponent control)
			: base(control)
		{
			_control = control;
			_barcodeOptions = (IBarcodeSettings)control;
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();

			items.Add(new DesignerActionHeaderItem("Barcode", "Codes"));
			items.Add(new DesignerActionPropertyItem("Symbology", "Symbology", "Codes", "This chooses the symbology for your barcode. The default is Code 128.")); items.Add(new DesignerActionPropertyItem("Barcode", "Barcode", "Codes", "The barcode that will be printed"));
			items.Add(new DesignerActionPropertyItem("TopText", "TopText", "Codes", "Text that will appear over the barcode"));
			items.Add(new DesignerActionPropertyItem("BottomText", "BottomText", "Codes", "Text that will appear beneath the barcode"));
			items.Add(new DesignerActionPropertyItem("BarcodeHeight", "BarcodeHeight", "Formatting", "The height that your barcode will be"));
			items.Add(new DesignerActionPropertyItem("XDimension", "XDimension", "Formatting", "The X dimension used to determine the size of your barcode."));
			items.Add(new DesignerActionHeaderItem("ActiveX", "ActiveX"));
			items.Add(new DesignerActionMethodItem(this, "VisitRenlaLia", "Visit RenlaLia web site", "ActiveX", true));
			items.Add(new DesignerActionMethodItem(this, "BuyNow", "Buy at RenlaLia web site", "ActiveX", true));

			return items;
		}

		/// <summary>
		/// Your barcode will be printed with the specified symbology. Code 128 is the default.
		/// </summary>
		public Symbology Symbology
		{
			get { return _barcodeOptions.Symbology; }
			set { SetProperty("Symbology", value); }
		}

		public string Barcode
		{
			get { return _barcodeOptions.Barcode; }
			set { SetProperty("Barcode", value); }
		}

		public string TopText
		{
			get { return _barcodeOptions.TopText; }
			set { SetProperty("TopText", value); }
		}

		public string BottomText
		{
			get { return _barcodeOptions.BottomText; }
			set { SetProperty("BottomText", value); }
		}

		[Editor(typeof(UnitOfMeasureEditor), typeof(UITypeEditor))]
		public UnitOfMeasure BarcodeHeight
		{
			get { return _barcodeOptions.BarcodeHeight; }
			set { SetProperty("BarcodeHeight", value); }
		}

		[Editor(typeof(UnitOfMeasureEditor), typeof(UITypeEditor))]
		public UnitOfMeasure XDimension
		{
			get { return _barcodeOptions.XDimension; }
			set { SetProperty("XDimension", value); }
		}

		/// <summary>
		/// This method visits the RenlaLia web site.
		/// </summary>
		public abstract void VisitRenlaLia();

		/// <summary>
		/// This method redirects the UI to the RenlaLia buy now page.
		/// </summary>
		public abstract void BuyNow();

		/// <summary>
		/// This sets the property on the Control so that when you go back to the control, the property has been set
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="value"></param>
		private void SetProperty(string propertyName, object value)
		{
			var itemProperty = TypeDescriptor.GetProperties(_control)[propertyName];
			itemProperty.SetValue(_control, value);
		}


	
	}
}
