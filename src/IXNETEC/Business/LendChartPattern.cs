/*
 * Lend-chart counterpart of IndexChartPattern with the same fields, except that IndexPrice and
 * ChangePriceUnit are int rather than long.
 */
namespace IXNETEC.Business
{
    public class LendChartPattern
    {
        public int LendChartPatternId
        {
            get;set;
        }
        public int PatternId { get; set; }
        public string PatternType { get; set; }
        public int IndexPrice { get; set; }
        public float PriceFlatChance { get; set; }
        public int ChangePriceUnit { get; set; }
        public int MaxUnitChange { get; set; }
        public float PriceRiseChance { get; set; }
        public int PatternCount { get; set; }
        public string ChartType { get; set; }
    }
}
