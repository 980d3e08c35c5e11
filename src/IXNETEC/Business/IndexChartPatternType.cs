/*
 * String names for the three pattern types a chart row may carry.
 */
namespace IXNETEC.Business
{
    public class IndexChartPatternType
    {
        public const string Bull = "Bull";
        public const string Bear = "Bear";
        public const string Stable = "Stable";
    }
}
