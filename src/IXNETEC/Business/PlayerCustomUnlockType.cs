/*
 * String names for how a custom item unlocks. MaxCoin's value is "Max Coin" with a space, the only
 * one here that differs from its constant name.
 */
namespace IXNETEC.Business
{
    public class PlayerCustomUnlockType
    {
        public const string Coin = "Coin";
        public const string Gem = "Gem";
        public const string Learning = "Learning";
        public const string MaxCoin = "Max Coin";
        public const string Achievement = "Achievement";
        public const string Event = "Event";
        public const string Daily = "Daily";
    }
}
