using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーのニュース記録
    [Table("user_news_record")]
    public class UserNewsRecord : IDataAccessObject
    {
        // ユーザーのニュースの記録ID
        [AutoIncrement, PrimaryKey, Column("user_news_record_id")]
        public int UserNewsRecordId { get; set; }
        // ニュースID
        [Column("news_id")]
        public int NewsId { get; set; }
        // 公開ゲーム時
        [Column("publish_game_time")]
        public float PublishGameTime { get; set; }
        // トレーダーID
        [Column("trader_id")]
        public int TraderId { get; set; }
        // 投資地ID
        [Column("investment_id")]
        public int InvestmentId { get; set; }
        // 投資金額
        [Column("investment_amount")]
        public long InvestmentAmount { get; set; }
        // 外装ID
        [Column("decoration_id")]
        public int DecorationId { get; set; }
        // 指数価格
        [Column("index_price")]
        public long IndexPrice { get; set; }
        // 指数の予測ポイント
        [Column("index_predict_point")]
        public int IndexPredictPoint { get; set; }
        // 現在の平均株価
        [Column("current_index_price")]
        public long CurrentIndexPrice { get; set; }
    }
}
