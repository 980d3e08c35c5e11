/*
 * Starting values for a new game: coin, gem and learning balances, the first trader granted, the
 * first tap-event requirement, an investment-profit count and the starting world map.
 */
namespace IXNETEC.Business
{
    public class InitialConfig
    {
        public int InitialCoin { get; set; }
        public int InitialGem { get; set; }
        public int InitialLearning { get; set; }
        public int FirstGetchaTraderId { get; set; }
        public int InitialTapEventRequireAmount { get; set; }
        public int InitialTraderInvestmentProfitCount { get; set; }
        public int WorldMapId { get; set; }
    }
}
