/*
 * String names for reward kinds: coin, gem, learning, a trader or a major trade.
 */
namespace IXNETEC.Business {
    public class RewardType {
        public const string Coin = "Coin";
        public const string Gem = "Gem";
        public const string Learning = "Learning";
        public const string Trader = "Trader";
        public const string MajorTrade = "MajorTrade";
    }
}
