using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーの警察状態
    [Table("user_police")]
    public class UserPolice : IDataAccessObject
    {
        // ユーザーの警察状態ID
        [PrimaryKey, Column("user_police_id")]
        public int UserPoliceId { get; set; }
        // 承認回数
        [Column("earn_count")]
        public int EarnCount { get; set; }
        // 棄却回数
        [Column("reject_count")]
        public int RejectCount { get; set; }
        // 要求される活動回数
        [Column("require_active_count")]
        public int RequireActiveCount { get; set; }
        // 要求される退出回数
        [Column("require_leave_count")]
        public int RequireLeaveCount { get; set; }
        // トレーダーID
        [Column("trader_id")]
        public int TraderId { get; set; }
        // 警察紹介文
        [Column("police_intro_text")]
        public string PoliceIntroText { get; set; }
        // トレーダー告訴文
        [Column("trader_accuse_text")]
        public string TraderAccuseText { get; set; }
        // 精度
        [Column("accuracy")]
        public float Accuracy { get; set; }
        // 逮捕状による不在期間
        [Column("accuse_period")]
        public int AccusePeriod { get; set; }
        // 賄賂コイン
        [Column("bribe_coin")]
        public long BribeCoin { get; set; }
        // 行動タイプ
        [Column("action_type")]
        public string ActionType { get; set; }
        // 行動の残り時間
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }
        // 広告視聴の有無
        [Column("ads_watched")]
        public bool AdsWatched { get; set; }
        // トレーダーの投資地ID
        [Column("trader_investment_id")]
        public int TraderInvestmentId { get; set; }
    }
}
