/*
 * Maps a user_facebook_invite row keyed by the invite amount itself, so each amount has at most
 * one row holding an int state.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_facebook_invite")]
    public class UserFacebookInvite : IDataAccessObject
    {
        [PrimaryKey]
        [Column("invite_amount")]
        public int InviteAmount { get; set; }

        [Column("state")]
        public int State { get; set; }
    }
}
