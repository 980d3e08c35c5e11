/*
 * Holds one row of index-chart pattern settings: a pattern id and type, a base price, flat and
 * rise chances, a price step with a cap on steps, a repeat count and a chart type, with prices
 * held as long.
 */
namespace IXNETEC.Business
{
    public class IndexChartPattern
    {
        public int IndexChartPatternId
        {
            get;set;
        }
        public int PatternId { get; set; }
        public string PatternType { get; set; }
        public long IndexPrice { get; set; }
        public float PriceFlatChance { get; set; }
        public long ChangePriceUnit { get; set; }
        public int MaxUnitChange { get; set; }
        public float PriceRiseChance { get; set; }
        public int PatternCount { get; set; }
        public string ChartType { get; set; }
    }
}
