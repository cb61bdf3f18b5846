using UnityEngine;

namespace AlleTro
{	
	public class TransactionResult
	{
		private string productId;
		
		/// <summary>
		/// The result code. Can be any of the following:
		/// Purchased: Inventory item was purchased.
		/// Restored: Inventory item was purchased.
		/// Refunded: Inventory item purchase was refunded.
		/// Failed: Inventory item failed to purchase.
		/// Canceled: Inventory item purchase was cancelled. (Android only)
		/// AlreadyOwned: Inventory item purchase failed because it was already owned. (Android only)
		/// BillingUnavailable: Inventory item purchase failed due to billing not being available. (Android only)
		/// ItemUnavailable: Inventory item purchase failed due to item not being available in store. (Android only)
		/// DeveloperError: There was an error with the app or the parameters. (Android only)
		/// Rejected: Inventory item purchase was rejected by the in-app billing service. (Android only)
		/// </summary>
		private string resultCode;
		
		/// <summary>
        /// The error code. Can be any of the following:
        /// BILLING_RESPONSE_RESULT_OK (0) Success.
        /// BILLING_RESPONSE_RESULT_USER_CANCELED (1) User pressed back or canceled a dialog.
        /// BILLING_RESPONSE_RESULT_SERVICE_UNAVAILABLE (2) The network connection is down.
        /// BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE (3) This billing API version is not supported for the type requested.
        /// BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE (4) The requested product is not available for purchase.
        /// BILLING_RESPONSE_RESULT_DEVELOPER_ERROR (5) Invalid arguments provided to the API.
        /// BILLING_RESPONSE_RESULT_ERROR (6) Fatal error during the API action.
        /// BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED (7) Failure to purchase since item is already owned.
        /// BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED (8) Failure to consume since item is not owned.
        /// </summary>
		private string errorCode;
		
        private string receipt;
        private string signature;

        /// <summary>
        /// Takes the result code as given; no check against the listed values is made. The
        /// signature stays null.
        /// </summary>
        public TransactionResult (string productId, string resultCode, string errorCode, string receipt) {
            this.productId = productId;
			this.resultCode = resultCode;
			this.errorCode = errorCode;
			this.receipt = receipt;
            this.signature = null;
		}

        /// <summary>
        /// succeeded maps to "Purchased" or "Failed". This is the only way to attach a signature.
        /// </summary>
        public TransactionResult (string productId, bool succeeded, string errorCode, string receipt, string signature) 
            : this (productId, succeeded ? "Purchased" : "Failed", errorCode, receipt) {
            this.signature = signature;
        }

        /// <summary>
        /// if true, the item was correctly purchased
        /// </summary>
        public bool Succeeded {
			// Restored purchases count as successes. Comparison is exact and case-sensitive, so
			// null or any other code gives false.
			get { return resultCode == "Purchased" || Restored; }
		}

        /// <summary>
        /// if true, the item was correctly restored
        /// </summary>
		public bool Restored {
			get { return resultCode == "Restored"; }
		}

        /// <summary>
        /// present result Code
        /// </summary>
		public string ResultCode {
			get { return resultCode; }
		}
		
		public string ProductId {
			get { return productId; }
		}

        /// <summary>
        /// present error Code
        /// </summary>
		public string ErrorCode {
			get { return errorCode; }
		}

        /// <summary>
        /// this are transaction stuff stored in the backend
        /// useful in case you need to process the purchase
        /// outside of your game
        /// </summary>
        public string Receipt {
            get { return receipt; }
        }

        /// <summary>
        /// Null unless built with the five-argument constructor.
        /// </summary>
        public string Signature {
            get { return signature; }
        }

        /// <summary>
        /// set this object with a error
        /// useful in case the receipt if wrong processed to avoid
        /// other programer to misscode it
        /// </summary>
        public void SetAsNoValidPurchase() {
            resultCode = "Failed";
            errorCode = "VALIDATION_FAILED";
        }
    }	

}
