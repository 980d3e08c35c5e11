/*
 * One pattern row for an investment id, with a pattern number, an accuracy, a price-change bound
 * and a count.
 */
namespace IXNETEC.Business
{
    public class PlayerInvestmentPattern
    {
        public int PlayerInvestmentPatternId
        {
            get;set;
        }
        public int InvestmentId { get; set; }
        public int Pattern { get; set; }
        public float Accuracy { get; set; }
        public int ChangePriceBound { get; set; }
        public int Count { get; set; }
    }
}
