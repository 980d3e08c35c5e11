/*
 * String names for purchase types: IAP, Gem, FacebookShare and TapjoyOfferwall.
 */
namespace IXNETEC.Business {
    public class PurchaseType {
        public const string IAP = "IAP";
        public const string Gem = "Gem";
        public const string FacebookShare = "FacebookShare";
        public const string TapjoyOfferwall = "TapjoyOfferwall";
    }
}
