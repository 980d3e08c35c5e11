namespace IXNETEC.Business {
    /// <summary>
    /// A trader's level on each world map: LevelWm1 to LevelWm10 hold the levels for world ids 1 to
    /// 10.
    /// </summary>
    public class UserTraderLevel {
        public int TraderId { get; set; }
        public int LevelWm1 { get; set; }
        public int LevelWm2 { get; set; }
        public int LevelWm3 { get; set; }
        public int LevelWm4 { get; set; }
        public int LevelWm5 { get; set; }
        public int LevelWm6 { get; set; }
        public int LevelWm7 { get; set; }
        public int LevelWm8 { get; set; }
        public int LevelWm9 { get; set; }
        public int LevelWm10 { get; set; }

        /// <summary>
        /// Any other world id gives 1, the level a trader starts at.
        /// </summary>
        public int GetLevel(int worldMapId) {
            switch (worldMapId) {
            case 1: return LevelWm1;
            case 2: return LevelWm2;
            case 3: return LevelWm3;
            case 4: return LevelWm4;
            case 5: return LevelWm5;
            case 6: return LevelWm6;
            case 7: return LevelWm7;
            case 8: return LevelWm8;
            case 9: return LevelWm9;
            case 10: return LevelWm10;
            }
            return 1;
        }
    }
}
