// Stands in for Stan's Assets Android Native billing records: GoogleProductTemplate (a product's store details) and
// GooglePurchaseTemplate (a purchase's receipt), holding the fields the game reads.
public class GoogleProductTemplate
{
	public string SKU { get; set; }
	public string Title { get; set; }
	public string Description { get; set; }
	public long PriceAmountMicros { get; set; }
	public string PriceCurrencyCode { get; set; }
	public string LocalizedPrice { get; set; }
	public string OriginalJson { get; set; }

	public float Price
	{
		get { return PriceAmountMicros / 1000000f; }
	}
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string OriginalJson;
	public string Signature;
}
