/*
 * A lending row for one currency, lender class and lend period. It gives a pick chance, a minimum
 * amount, an investment cap, a lend-portion range, a period-count range and the interest return
 * period.
 */
namespace IXNETEC.Business
{
    public class LenderConfig
    {
        public int LenderConfigId
        {
            get;set;
        }
        public string Currency { get; set; }
        public int LenderClassType { get; set; }
        public float Chance { get; set; }
        public string LendPeriod { get; set; }
        public long MinLendAmount { get; set; }
        public long InvestmentCap { get; set; }
        public float MinLendPortion { get; set; }
        public float MaxLendPortion { get; set; }
        public int MinPeriodCount { get; set; }
        public int MaxPeriodCount { get; set; }
        public int InterestReturnPeriod { get; set; }
    }
}
