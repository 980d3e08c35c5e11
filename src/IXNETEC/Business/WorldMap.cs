namespace IXNETEC.Business {
    /// <summary>
    /// A city of the world map and what unlocking it takes. LocationName is the translation key of its
    /// name; its coin and learning icons are named after IconName, its flag after its id. Difficulty
    /// is "Easy", "Medium" or "Hard".
    /// </summary>
    public class WorldMap {
        public int WorldMapId { get; set; }
        public int Sequence { get; set; }
        public string Location { get; set; }
        public int UnlockByWorldMapIdCurrency { get; set; }
        public string UnlockCurrency { get; set; }
        public string UnlockRequirement { get; set; }
        public long UnlockAmount { get; set; }
        public long GainKeyTarget { get; set; }
        public string IconName { get; set; }
        public string Difficulty { get; set; }
        public long MinGemInvestmentCap { get; set; }
        public long MaxGemInvestmentCap { get; set; }
        public long MinTraderInvestmentCap { get; set; }
        public long MaxTraderInvestmentCap { get; set; }
        public int InitialTraderId { get; set; }
        public bool Default { get; set; }
        public bool IsHidden { get; set; }
        public string LocationName { get; set; }
        public string InfoInvestorDialog { get; set; }
        public string InfoFeatureTitle { get; set; }
        public string InfoFeatureDescription { get; set; }

        public string CoinIconSpriteName { get { return "icon_coin_" + IconName; } }
        public string LearningIconSpriteName { get { return "icon_learning_" + IconName; } }
        public string WorldIconSpriteName { get { return GetFlagSpriteName(WorldMapId); } }

        public static string GetFlagSpriteName(int worldMapId) {
            return "icon_flag_" + worldMapId;
        }

        public bool IsEasy() {
            return Difficulty == "Easy";
        }

        public bool IsMedium() {
            return Difficulty == "Medium";
        }

        public bool IsHard() {
            return Difficulty == "Hard";
        }

        /// <summary>
        /// World map 1, the US, is where a new player starts.
        /// </summary>
        public bool IsUS() {
            return WorldMapId == 1;
        }
    }
}
