using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    // ユーザー推薦トレーダー
    [Table("user_recommend_trader")]
    public class UserRecommendTrader : IDataAccessObject
    {
        // ユーザー推薦トレーダーID
        [PrimaryKey, Column("user_recommend_trader_id")]
        public int UserRecommendTraderId { get; set; }
        // トレーダーID
        [Column("trader_id")]
        public int TraderId { get; set; }
        // 行動タイプ
        [Column("action_type")]
        public string ActionType { get; set; }
        // 行動の残り時間
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }
    }
}
