// Stand-in for the StoreKit plug-in's product (StoreKitProduct): what the App Store tells of a product.
public class StoreKitProduct
{
	public string productIdentifier;
	public string currencySymbol;
	public string price;
}
