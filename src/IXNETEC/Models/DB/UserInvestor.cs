/*
 * Maps a user_investor row keyed by an investor id taken from the object, holding unlock and reset
 * flags, an amount and a required amount, an action type with a remaining time, a target map, a
 * cooldown and a location path.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_investor")]
    public class UserInvestor : IDataAccessObject
    {
        [PrimaryKey]
        [Column("investor_id")]
        public int InvestorId { get; set; }

        [Column("unlocked")]
        public bool Unlocked { get; set; }

        [Column("tap_seq_id")]
        public int TapSeqId { get; set; }

        [Column("amount")]
        public long Amount { get; set; }

        [Column("require_amount")]
        public long RequireAmount { get; set; }

        [Column("action_type")]
        public string ActionType { get; set; }

        /// <summary>
        /// ActionRemainTime is float while OrgCoolDownTime is int, so one can hold fractional
        /// values and the other only whole numbers.
        /// </summary>
        [Column("action_remain_time")]
        public float ActionRemainTime { get; set; }

        [Column("need_reset")]
        public bool NeedReset { get; set; }

        [Column("target_world_map_id")]
        public int TargetWorldMapId { get; set; }

        [Column("org_cool_down_time")]
        public int OrgCoolDownTime { get; set; }

        [Column("location_path")]
        public string LocationPath { get; set; }
    }
}
