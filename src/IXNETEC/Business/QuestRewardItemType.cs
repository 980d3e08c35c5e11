/*
 * String names for quest reward items, plus a test for which ones are currencies.
 */
namespace IXNETEC.Business
{
    public class QuestRewardItemType
    {
        public const string Coin = "Coin";
        public const string Gem = "Gem";
        public const string Learning = "Learning";
        public const string Token = "Token";
        public const string Key = "Key";
        public const string Decoration = "Decoration";
        public const string Trader = "Trader";
        public const string PlayerCustom = "PlayerCustom";

        /// <summary>
        /// True for Coin, Gem, Token, Learning and Key, and false for Decoration, Trader,
        /// PlayerCustom, null or any other string.
        /// </summary>
        public static bool IsCurrencyReward(string type) {
            return type == Coin || type == Gem || type == Token || type == Learning || type == Key;
        }
    }
}
