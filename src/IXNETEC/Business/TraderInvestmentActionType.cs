/*
 * Four string states, None, BuyRecommend, Holding and SellRecommend, each equal to its name.
 */
namespace IXNETEC.Business
{
    public class TraderInvestmentActionType
    {
        public const string None = "None";
        public const string BuyRecommend = "BuyRecommend";
        public const string Holding = "Holding";
        public const string SellRecommend = "SellRecommend";
    }
}
