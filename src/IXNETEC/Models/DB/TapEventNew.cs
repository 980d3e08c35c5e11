/*
 * Maps one row of the SQLite table tap_event_new to an object through SQLite4Unity3d attributes: a
 * coin tap requirement, a jump bound and a random cooldown range.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("tap_event_new")]
    public class TapEventNew : IDataAccessObject
    {
        /// <summary>
        /// SQLite assigns this key on insert because it is marked AutoIncrement.
        /// </summary>
        [AutoIncrement, Column("tap_event_new_id"), PrimaryKey]
        public int TapEventNewId { get; set; }

        [Column("coin_tap_requirement")]
        public int CoinTapRequirement { get; set; }

        [Column("max_jump_bound")]
        public int MaxJumpBound { get; set; }

        [Column("min_rand_cool_down_time")]
        public int MinRandCooldownTime { get; set; }

        [Column("max_rand_cool_down_time")]
        public float MaxRandCoolDownTime { get; set; }
    }
}
