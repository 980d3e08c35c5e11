using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// メール
    [Table("user_mail")]
    public class UserMail : IDataAccessObject
    {
        // ユーザーのメールID
        [PrimaryKey, Column("user_mail_id")]
        public int UserMailId { get; set; }
        // メールID
        [Column("mail_id")]
        public int MailId { get; set; }
        // 行動タイプ
        [Column("action_type")]
        public string ActionType { get; set; }
        // 行動の残り時間
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }
        // 広告視聴の有無
        [Column("ads_watched")]
        public bool AdsWatched { get; set; }
    }
}
