/*
 * Describes one row of the SQLite table facebook_invite through SQLite4Unity3d attributes.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("facebook_invite")]
    public class FacebookInvite : IDataAccessObject
    {
        /// <summary>
        /// This key has no AutoIncrement, so each row's InviteAmount comes from the data, and at
        /// most one row can exist per amount.
        /// </summary>
        [Column("invite_amount"), PrimaryKey]
        public int InviteAmount { get; set; }

        [Column("reward_type")]
        public string RewardType { get; set; }

        [Column("reward_amount")]
        public long RewardAmount { get; set; }

        [Column("duration")]
        public int Duration { get; set; }
    }
}
