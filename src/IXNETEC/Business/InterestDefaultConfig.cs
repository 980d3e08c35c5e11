/*
 * A row keyed by lender class type and lend period that gives an interest rate, a default-rate
 * range from MinDefaultRate to MaxDefaultRate, and the currency and amount used for recovery.
 */
namespace IXNETEC.Business
{
    public class InterestDefaultConfig
    {
        public int InterestDefaultConfigId
        {
            get;set;
        }
        public int LenderClassType { get; set; }
        public int InterestRate { get; set; }
        public string LendPeriod { get; set; }
        public float MaxDefaultRate { get; set; }
        public float MinDefaultRate { get; set; }
        public string RecoverCurrency { get; set; }
        public int RecoverAmount { get; set; }
    }
}
