/*
 * Maps a user_achievement row that holds an achievement type, an int rating and a long amount.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_achievement")]
    public class UserAchievement : IDataAccessObject
    {
        [AutoIncrement, Column("user_achievement_id"), PrimaryKey]
        public int UserAchievementId { get; set; }

        [Column("achievement_type")]
        public string AchievementType { get; set; }

        [Column("rating")]
        public int Rating { get; set; }


        /// <summary>
        /// Amount is a long, so values beyond the int range fit.
        /// </summary>
        [Column("amount")]
        public long Amount { get; set; }
    }
}
