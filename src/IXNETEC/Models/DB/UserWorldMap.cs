/*
 * Maps the user_world_map table through SQLite4Unity3d, naming the interface by its full namespace
 * instead of through a using directive.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_world_map")]
    public class UserWorldMap : Melsatra.Data.IDataAccessObject
    {
        /// <summary>
        /// The caller sets this key, not the database, so there is at most one row per
        /// world_map_id.
        /// </summary>
        [PrimaryKey]
        [Column("world_map_id")]
        public int WorldMapId { get; set; }
        
        /// <summary>
        /// The currency columns use long, so counts beyond the int range fit.
        /// </summary>
        [Column("user_coin")]
        public long UserCoin { get; set; }
        
        [Column("user_learning")]
        public long UserLearning { get; set; }
        
        [Column("is_owned")]
        public bool IsOwned { get; set; }
        
        [Column("is_new")]
        public bool IsNew { get; set; }
        
        [Column("is_key_earned")]
        public bool IsKeyEarned { get; set; }
        
        [Column("tap_seq_id")]
        public int TapSeqId { get; set; }
        
        [Column("offline_coin")]
        public long OfflineCoin { get; set; }
        
        [Column("player_max_coin")]
        public long PlayerMaxCoin { get; set; }
    }
}
