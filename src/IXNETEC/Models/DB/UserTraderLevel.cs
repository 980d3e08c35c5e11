/*
 * Maps the user_trader_level table through SQLite4Unity3d, holding one row per trader with ten
 * numbered level columns.
 */
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;

namespace IXNETEC.Models.DB
{
    [Table("user_trader_level")]
    public class UserTraderLevel : IDataAccessObject
    {
        /// <summary>
        /// The key is not auto-incremented, so the caller must set TraderId before insert, and a
        /// second row with the same TraderId breaks the primary key.
        /// </summary>
        [PrimaryKey]
        [Column("trader_id")]
        public int TraderId { get; set; }

        /// <summary>
        /// Levels sit in ten fixed columns, so code that picks one by number must map 1 to 10 onto
        /// these properties itself.
        /// </summary>
        [Column("level_wm_1")]
        public int LevelWm1 { get; set; }
        
        [Column("level_wm_2")]
        public int LevelWm2 { get; set; }
        
        [Column("level_wm_3")]
        public int LevelWm3 { get; set; }
        
        [Column("level_wm_4")]
        public int LevelWm4 { get; set; }
        
        [Column("level_wm_5")]
        public int LevelWm5 { get; set; }
        
        [Column("level_wm_6")]
        public int LevelWm6 { get; set; }
        
        [Column("level_wm_7")]
        public int LevelWm7 { get; set; }
        
        [Column("level_wm_8")]
        public int LevelWm8 { get; set; }
        
        [Column("level_wm_9")]
        public int LevelWm9 { get; set; }
        
        [Column("level_wm_10")]
        public int LevelWm10 { get; set; }
    }
}
