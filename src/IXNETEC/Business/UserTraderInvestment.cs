namespace IXNETEC.Business {
    /// <summary>
    /// One trader spot's investment: its lots, prices and targets, and the time it has left. On world
    /// map 1 the prices are per share and the totals count LotCount lots of TraderInvestment.Lot
    /// shares; on the other maps the prices are already totals. TraderInvestment, its config,
    /// Paused and LastUpdateTime live only while the game runs.
    /// </summary>
    public class UserTraderInvestment {
        public int UserTraderInvestmentId { get; set; }
        public int TraderInvestmentId { get; set; }
        public int Spot { get; set; }
        public int LotCount { get; set; }
        public int TraderInvestmentConfigId { get; set; }
        public float BuyPrice { get; set; }
        public float TargetPrice { get; set; }
        public float TargetPercentage { get; set; }
        public float SellPrice { get; set; }
        public float SellPercentage { get; set; }
        public string ActionType { get; set; }
        public int RemainTime { get; set; }
        public int WorldMapId { get; set; }
        public int InvestmentType { get; set; }
        public float Debit { get; set; }

        public TraderInvestment TraderInvestment { get; set; }
        public TraderInvestmentConfig TraderInvestmentConfig { get; set; }
        public bool Paused { get; set; }
        public float LastUpdateTime { get; set; }

        public long TotalBuyPrice { get { return Total(BuyPrice); } }
        public long TotalTargetPrice { get { return Total(TargetPrice); } }
        public long TotalSellPrice { get { return Total(SellPrice); } }

        private long Total(float price) {
            if (WorldMapId == 1 && TraderInvestment != null) {
                return (long)(price * LotCount * TraderInvestment.Lot);
            }
            return (long)price;
        }

        /// <summary>
        /// Empties the spot: no investment, no prices, ActionType "None".
        /// </summary>
        public void Reset() {
            TraderInvestmentId = 0;
            TraderInvestment = null;
            TraderInvestmentConfigId = 0;
            TraderInvestmentConfig = null;
            LotCount = 0;
            BuyPrice = 0;
            TargetPrice = 0;
            TargetPercentage = 0;
            SellPrice = 0;
            SellPercentage = 0;
            ActionType = TraderInvestmentActionType.None;
            RemainTime = 0;
            InvestmentType = 0;
            Debit = 0;
        }
    }
}
