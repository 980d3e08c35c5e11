/*
 * Placeholder tokens for news text. The square brackets are part of each value.
 */
namespace IXNETEC.Business
{
    public class NewsParameter
    {
        public const string PlayerName = "[PLAYER_NAME]";
        public const string TraderName = "[TRADER_NAME]";
        public const string InvestmentName = "[INVESTMENT_NAME]";
        public const string InvestmentAmount = "[INVESTMENT_AMOUNT]";
    }
}
