/*
 * One recommendation row linking an index company, by id and by reference, to a trading price, a
 * target price and its refresh count, high, low and win bonuses paid in a named currency, and the
 * chance the row appears.
 */
namespace IXNETEC.Business
{
    public class IndexRecommendationConfig
    {
        public int IndexRecommendationConfigId
        {
            get;set;
        }
        public int IndexCompanyId { get; set; }
        public long IndexTradingPrice { get; set; }
        public int TargetPriceRefreshCount { get; set; }
        public long TargetIndexPrice { get; set; }
        public float HighBonus { get; set; }
        public float LowBonus { get; set; }
        public float WinBonus { get; set; }
        public string BonusCurrencyType { get; set; }
        public float AppearChance { get; set; }
        public IndexCompany IndexCompany { get; set; }
    }
}
