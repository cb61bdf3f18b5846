/*
 * Plain product record built from a GoogleProductTemplate. Cast copies each store field into a new
 * instance, and the getters expose the float price and the currency code.
 */
using UnityEngine;

namespace AlleTro
{
	/// <summary>
	/// Product template.
	/// </summary>
	public class ProductTemplate {
		public string SKU;
		public float price;
		public string title;
		public string description;
		
		public long priceAmountMicros;
        public string priceCurrencyCode;
		public string LocalizedPrice;
        public string originalJson;
		
        public static ProductTemplate Cast(GoogleProductTemplate androidProduct)
        {
            return new ProductTemplate () {
				SKU = androidProduct.SKU, 
				price = androidProduct.Price,
				title = androidProduct.Title,
				description = androidProduct.Description,
				
				priceAmountMicros = androidProduct.PriceAmountMicros,
				priceCurrencyCode = androidProduct.PriceCurrencyCode,
				LocalizedPrice = androidProduct.LocalizedPrice,
				originalJson = androidProduct.OriginalJson
			
			};
        }
		
        /// <summary>
        /// Returns the float price copied by Cast, not priceAmountMicros or the localized string.
        /// </summary>
        public float GetPrice()
        {
            return this.price;
        }

        public string GetCurrencyCode()
        {
            return this.priceCurrencyCode;
        }
    }
}
