/*
 * String names for the four mail types: coin drop, gem drop, major trade and automated trading.
 */
namespace IXNETEC.Business
{
    public class MailType
    {
        public const string CoinDrop = "CoinDrop";
        public const string GemDrop = "GemDrop";
        public const string MajorTrade = "MajorTrade";
        public const string AutomatedTrading = "AutomatedTrading";
    }
}
