/*
 * Describes one row of the SQLite table daily_bonus through SQLite4Unity3d column attributes, and
 * holds data with no logic.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("daily_bonus")]
    public class DailyBonus : IDataAccessObject
    {
        [Column("daily_bonus_id"), PrimaryKey, AutoIncrement]
        public int DailyBonusId { get; set; }

		[Column("group_id")]
		public int GroupId { get; set; }

        [Column("day")]
        public int Day { get; set; }

        [Column("reward_type")]
        public string RewardType { get; set; }

        [Column("reward_id")]
        public int RewardId { get; set; }

        /// <summary>
        /// Holds a second reward id stored beside RewardId; nothing in this class picks between the
        /// two.
        /// </summary>
        [Column("reward_id_female")]
        public int RewardIdFemale { get; set; }

        [Column("reward_amount")]
        public long RewardAmount { get; set; }
    }
}
