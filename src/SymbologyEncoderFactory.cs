using System.Text;

using RenlaLia.WinForms;

/// <summary>
/// Factory class for barcode encoders
/// </summary>
internal static class SymbologyEncoderFactory {
	/// <summary>
	/// Creates a barcode encoder based on the symbology and renderer.
	/// Throws InvalidEnumArgumentException if symbology is not a valid symbology
	/// </summary>
	/// <param name="symbology">Symbology of encoder</param>
	/// <param name="renderer">Renderer the encoder works with</param>
	/// <returns>Encoder of type specified by symbology</returns>
	public static BarcodeEncoderBase CreateEncoder( Symbology symbology, BarcodeRenderer renderer ) {
			
			switch (symbology) {
				case Symbology.Code39:
					return new Code39Barcode( renderer );
				case Symbology.Code39Extended:
					return new ExtendedCode39Barcode( renderer );
				case Symbology.Codabar:
						return new CodabarEncoder( renderer );
				case Symbology.Code11:
						return new Code11Encoder( renderer );
				case Symbology.MsiPlessey:
						return new MsiPlesseySymbol( renderer );
				case Symbology.Interleaved2Of5:
						return new Interleaved2Of5Symbol( renderer );
				case Symbology.Standard2Of5:
						return new Standard2Of5Symbol( renderer );
				case Symbology.Code93:
						return new Code93Barcode( renderer );
				case Symbology.Code128:
						return new Code128Encoder( renderer );
				case Symbology.Gs1128:
						return new Gs1128Barcode( renderer );
				case Symbology.UpcA:
						return new Ean13Symbology( renderer );
				case Symbology.UpcE:
						return new UpcEEncoder( renderer );
				case Symbology.Ean13:
						return new TwelveDigitAddOnBarcode( renderer );
				case Symbology.Ean8:
						return new SevenDigitBarcode( renderer );
				default:
					throw new System.ComponentModel.InvalidEnumArgumentException("Invalid document type");
			}
		}
}
