using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザートレーダーの投資状態
    [Table("user_player_investment")]
    public class UserPlayerInvestment : IDataAccessObject
    {
        // ユーザートレーダーの投資状態ID
        [AutoIncrement, PrimaryKey, Column("user_player_investment_id")]
        public int UserPlayerInvestmentId { get; set; }
        // 投資地ID
        [Column("investment_id")]
        public int InvestmentId { get; set; }
        // 保有ロット数
        [Column("lot_count")]
        public int LotCount { get; set; }
        // 購入価格
        [Column("buy_price")]
        public float BuyPrice { get; set; }
        // チャートの価格@1
        [Column("chart_price_1")]
        public float ChartPrice1 { get; set; }
        // チャートの価格@2
        [Column("chart_price_2")]
        public float ChartPrice2 { get; set; }
        // チャートの価格@3
        [Column("chart_price_3")]
        public float ChartPrice3 { get; set; }
        // チャートの価格@4
        [Column("chart_price_4")]
        public float ChartPrice4 { get; set; }
        // 現在の価格
        [Column("current_price")]
        public float CurrentPrice { get; set; }
        // 更新までの残り時間
        [Column("remain_refresh_time")]
        public int RemainRefreshTime { get; set; }
        // 現在の傾向
        [Column("current_pattern")]
        public int CurrentPattern { get; set; }
        // 傾向が持続する残り回数
        [Column("remain_pattern_count")]
        public int RemainPatternCount { get; set; }
        // 解錠済み
        [Column("unlocked")]
        public bool Unlocked { get; set; }
        // ニュースID
        [Column("news_id")]
        public int NewsId { get; set; }
    }
}
