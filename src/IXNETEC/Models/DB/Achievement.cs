/*
 * Describes one row of the SQLite table achievement: SQLite4Unity3d's Table and Column attributes
 * bind each property to a snake_case column, and the class is marked as an IDataAccessObject from
 * Melsatra.Data. It only holds data, and no member has logic.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("achievement")]
    public class Achievement : IDataAccessObject
    {
        /// <summary>
        /// SQLite assigns this key when a row is inserted, so a new object needs no value here.
        /// </summary>
        [Column("achievement_id"), PrimaryKey, AutoIncrement]
        public int AchievementId { get; set; }

        [Column("social_achievement_id")]
        public string SocialAchievementId { get; set; }

        [Column("title")]
        public string Title { get; set; }

        [Column("rating")]
        public int Rating { get; set; }

        [Column("achievement_type")]
        public string AchievementType { get; set; }

        [Column("icon")]
        public string Icon { get; set; }

        [Column("background_icon")]
        public string BackgroundIcon { get; set; }

        [Column("amount")]
        public long Amount { get; set; }

        [Column("reward_type")]
        public string RewardType { get; set; }

        [Column("reward_amount")]
        public int RewardAmount { get; set; }

        [Column("new_player_only")]
        public bool NewPlayerOnly { get; set; }

        [Column("achievement_title_id")]
        public string AchievementTitleId { get; set; }
    }
}
