namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
public abstract class IfcItemCodeTypes {

	public const string EAN_OR_UPC = "ean or upc"; // item code string is either
		// an EAN/UPC code or a plu code
	public const string ITEM_NUMBER = "item number"; // item code string is
		// a non zero terminal/store-specific item number

	public const string UNSPECIFIED = "unspecified"; // item code type of this item code string
			// is either not yet determined or not being determined yet
}
}
