/*
 * String names for store product kinds: coin, gem, learning and key, coin hold, skill refresh,
 * several bundle kinds, a Facebook share, an Overpowered product and a Tapjoy offerwall. Each
 * value matches its constant's name.
 */
namespace IXNETEC.Business {
    public class ProductType {
        public const string Coin = "Coin";
        public const string Gem = "Gem";
        public const string Learning = "Learning";
        public const string CoinHold = "CoinHold";
        public const string RefreshSkill = "RefreshSkill";
        public const string Bundle = "Bundle";
        public const string FacebookShare = "FacebookShare";
        public const string Overpowered = "Overpowered";
        public const string TapjoyOfferwall = "TapjoyOfferwall";
        public const string ConsumableBundle = "ConsumableBundle";
        public const string Key = "Key";
        public const string PackageBundle = "PackageBundle";
        public const string StarterBundle = "StarterBundle";
        public const string EventBundle = "EventBundle";
    }
}
