/*
 * Maps the world_map table through SQLite4Unity3d; each property reads and writes the column named
 * in its Column attribute rather than its own name.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("world_map")]
    public class WorldMap : IDataAccessObject
    {
        /// <summary>
        /// The database assigns this key on insert. UserWorldMap uses the same world_map_id column
        /// name for its caller-set key.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("world_map_id")]
        public int WorldMapId { get; set; }
        
        [Column("sequence")]
        public int Sequence { get; set; }
        
        [Column("location")]
        public string Location { get; set; }
        
        /// <summary>
        /// The column name string is spelled differently from the property. LINQ queries go through
        /// the property, but hand-written SQL must use the exact string in the attribute.
        /// </summary>
        [Column("unlock_By_world_may_id_currency")]
        public int UnlockByWorldMapIdCurrency { get; set; }

        [Column("unlock_currency")]
        public string UnlockCurrency { get; set; }
        
        [Column("unlock_requirement")]
        public string UnlockRequirement { get; set; }

        [Column("unlock_amount")]
        public long UnlockAmount { get; set; }
        
        [Column("gain_key_target")]
        public long GainKeyTarget { get; set; }
        
        [Column("difficulty")]
        public string Difficulty { get; set; }
        
        [Column("icon_name")]
        public string IconName { get; set; }
        
        /// <summary>
        /// Min and max caps are stored as separate long columns, and nothing in this mapping checks
        /// that min does not exceed max.
        /// </summary>
        [Column("min_gem_investment_cap")]
        public long MinGemInvestmentCap { get; set; }
        
        [Column("max_gem_investment_cap")]
        public long MaxGemInvestmentCap { get; set; }
        
        [Column("min_trader_investment_cap")]
        public long MinTraderInvestmentCap { get; set; }
        
        [Column("max_trader_investment_cap")]
        public long MaxTraderInvestmentCap { get; set; }
        
        [Column("initial_trader_id")]
        public int InitialTraderId { get; set; }
        
        /// <summary>
        /// DEFAULT is an SQL keyword, so hand-written SQL must quote this column name.
        /// </summary>
        [Column("default")]
        public bool Default { get; set; }
        
        [Column("display_name")]
        public string DisplayName { get; set; }
        
        [Column("is_hidden")]
        public bool IsHidden { get; set; }
        
        [Column("info_investor_dialog")]
        public string InfoInvestorDialog { get; set; }
        
        [Column("info_feature_title")]
        public string InfoFeatureTitle { get; set; }
        
        [Column("info_feature_description")]
        public string InfoFeatureDescription { get; set; }
    }
}
