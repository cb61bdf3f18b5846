/*
 * Purchase outcome codes, plus the premium currency amount of each of the six bucks packs.
 */
namespace Constants
{
    public static class InAppPurchasesInfo
    {
        /// <summary>
        /// No member is set to a value, so a default PurchaseErrorMsg reads as USER_CANCELED_ERROR,
        /// which is 0.
        /// </summary>
        public enum PurchaseErrorMsg
        {
            USER_CANCELED_ERROR,
            BILLING_SYSTEM_UNAVALIABLE_ERROR,
            SYSTEM_CONNECTION_ERROR,
            PRODUCTS_LIST_REQUEST_ERROR,
            PRODUCT_ALREADY_OWNED_ERROR,
            DEFERRED_PURCHASE_ERROR,
            UNKNOWN_ERROR,
            RESTORE_PRODUCTS_ERROR
        }

        public enum PurchaseSuccessMsg
        {
            PRODUCT_PURCHASE_COMPLETE,
            RESTORE_PRODUCTS_COMPLETE
        }

        /// <summary>
        /// Pack n gives BUCKSPACKn; amounts climb from 50 to 5000.
        /// </summary>
        public const int BUCKSPACK1_PREMIUM_QUANTITY = 50;
        public const int BUCKSPACK2_PREMIUM_QUANTITY = 150;
        public const int BUCKSPACK3_PREMIUM_QUANTITY = 250;
        public const int BUCKSPACK4_PREMIUM_QUANTITY = 500;
        public const int BUCKSPACK5_PREMIUM_QUANTITY = 1000;
        public const int BUCKSPACK6_PREMIUM_QUANTITY = 5000;
    }
}
