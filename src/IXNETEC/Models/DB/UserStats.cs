/*
 * Holds one user's running statistics as a single row of the SQLite table "user_stats". Each
 * property is stored in the column named by its Column attribute, and those names do not always
 * follow the property names. For example, UserStatsId is stored in a column also called
 * "user_stats", and DecorationGemSpent is stored in "decoration_gem_spend", so raw SQL queries
 * must use the column names. The class only holds values; code elsewhere reads and writes them.
 * The key is marked AutoIncrement, so SQLite assigns it when a row is inserted. The general
 * counters and their Japan season copies are separate columns, so updating one does not change the
 * other. Most general counters are int, while the Japan season copies are long, so the same kind
 * of count has a different range in each group. TokenCount holds an amount currently owned rather
 * than a running total, so unlike the other counters it can go down.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーの統計情報
    [Table("user_stats")]
    public class UserStats : IDataAccessObject
    {
        // ユーザーの統計情報ID
        [AutoIncrement, PrimaryKey, Column("user_stats")]
        public int UserStatsId { get; set; }
        // チュートリアル
        [Column("tutorial")]
        public string Tutorial { get; set; }

        // 継続したかどうか
        [Column("retained")]
        public bool Retained { get; set; }
        // 購入したかどうか
        [Column("paid")]
        public bool Paid { get; set; }


        // 購入したジェム
        [Column("gems_bought")]
        public int GemsBought { get; set; }
        // ビデオ視聴によるジェムの取得（メール）
        [Column("mail_with_video_gems")]
        public int MailWithVideoGems {  get; set; }
        // ビデオ視聴をしないことによるジェムの取得（メール）
        [Column("mail_without_video_gems")]
        public int MailWithoutVideoGems { get; set; }
        // 投資家のジェムの取得（メール）
        [Column("investor_gems")]
        public int InvestorGems { get; set; }
        // アチーブメントによるジェムの取得
        [Column("achievement_gems")]
        public int AchievementGems { get; set; }

        // make it rainを消費したジェム
        [Column("make_it_rain_gem_spent")]
        public int MakeItRainGemSpent { get; set; }
        // power of holdingを消費したジェム
        [Column("power_of_holding_gem_spent")]
        public int PowerOfHoldingGemSpent { get; set; }
        // skill refreshを消費したジェム
        [Column("skill_refresh_gem_spent")]
        public int SkillRefreshGemSpent { get; set; }
        // シーズンのデコレーションに消費したコイン
        [Column("decoration_coin_spent")]
        public long DecorationCoinSpent { get; set; }
        // シーズンのデコレーションに消費したジェム
        [Column("decoration_gem_spend")]
        public int DecorationGemSpent { get; set; }

        // トレーダーゲームを通して獲得したコイン
        [Column("trader_coin_profit")]
        public long TraderCoinProfit { get; set; }
        // トレーダーゲームを通じて損失したコイン
        [Column("trader_coin_loss")]
        public long TraderCoinLoss { get; set; }
        // トレーダーゲームを通して獲得したジェム
        [Column("trader_gem_profit")]
        public int TraderGemProfit { get; set; }
        // トレーダーゲームを通して損失したジェム
        [Column("trader_gem_loss")]
        public int TraderGemLoss { get; set; }
        // トレーダーの測定値を上げるために消費したコイン
        [Column("trader_upgrade_coins_spent")]
        public long TraderUpgradeCoinsSpent {  get; set; }
        // 投資家の成功回数
        [Column("investor_success_count")]
        public int InvestorSuccessCount { get; set; }
        // 投資家の損失回数
        [Column("investor_fail_count")]
        public int InvestorFailCount { get; set; }
        // ボンド売却数
        [Column("bond_sell_count")]
        public int BondSellCount { get; set; }
        // アーティファクトの売却数
        [Column("artifact_sell_count")]
        public int ArtifactSellCount { get; set; }
        // 株の売却数
        [Column("stock_sell_count")]
        public int StockSellCount { get; set; }

        // トレーダーのゲチャを通したコインの取得回数
        [Column("trader_coin_getcha_count")]
        public int TraderCoinGetchaCount {  get; set; }
        // トレーダーのゲチャを通したジェムの取得回数
        [Column("trader_gem_getcha_count")]
        public int TraderGemGetchaCount { get; set; }
        // トレーダーガチャを通した同じトレーダーの取得回数
        [Column("trader_coin_duplicate_count")]
        public int TraderCoinDuplicateCount { get; set; }
        /// <summary>
        /// Gem counterpart of TraderCoinDuplicateCount, in the same way that TraderGemGetchaCount
        /// pairs with TraderCoinGetchaCount. It has its own column, so coin draws and gem draws are
        /// counted separately, and code that needs a combined duplicate count must add the two
        /// values itself.
        /// </summary>
        [Column("trader_gem_duplicate_count")]
        public int TraderGemDuplicateCount { get; set; }

        // すべてのビデオの再生数
        [Column("video_views")]
        public int VideoViews { get; set; }

        // 支払いを停止した警察の回数
        [Column("no_pay_leave_count")]
        public int NoPayLeaveCount { get; set; }
        // Power of holding的にジェムを取得した回数
        [Column("recover_gem_count")]
        public int RecoverGemCount { get; set; }
        // Recommend traderを通して獲得したジェム
        [Column("recommend_trader_gem_count")]
        public int RecommendTraderGemCount { get; set; }

        // Japanシーズンでトレーダーゲームを通して取得したコイン
        [Column("japan_trader_coin_profit")]
        public long JapanTraderCoinProfit { get; set; }
        // Japanシーズンでトレーダーゲームを通して損失したコイン
        [Column("japan_trader_coin_loss")]
        public long JapanTraderCoinLoss { get; set; }
        // Japanシーズンでトレーダーゲームを通して獲得したジェム
        [Column("japan_trader_gem_profit")]
        public long JapanTraderGemProfit { get; set; }
        // Japanシーズンでトレーダーゲームを通して損失したジェム
        [Column("japan_trader_gem_loss")]
        public long JapanTraderGemLoss { get; set; }
        // Japanシーズンでトレーダーの測定値を上げるために消費したコイン
        [Column("japan_trader_upgrade_coins_spent")]
        public long JapanTraderUpgradeCoinsSpent { get; set; }
        // Japanシーズンでの投資家の成功回数
        [Column("japan_investor_success_count")]
        public long JapanInvestorSuccessCount { get; set; }
        // Japanシーズンでの投資家の損失回数
        [Column("japan_investor_fail_count")]
        public long JapanInvestorFailCount { get; set; }
        // Japanシーズンでのボンド売却数
        [Column("japan_bond_sell_count")]
        public long JapanBondSellCount { get; set; }
        // Japanシーズンでのアーティファクトの売却数
        [Column("japan_artifact_sell_count")]
        public long JapanArtifactSellCount { get; set; }
        // Japanシーズンでの株の売却数
        [Column("japan_stock_sell_count")]
        public long JapanStockSellCount { get; set; }
        // Japanシーズンのデコレーションに消費したコイン
        [Column("japan_decoration_coin_spent")]
        public long JapanDecorationCoinSpent { get; set; }
        // Japanシーズンのデコレーションに消費したジェム
        [Column("japan_decoration_gem_spent")]
        public long JapanDecorationGemSpent { get; set; }
        // Japanシーズンで投資を通したジェムの獲得
        [Column("japan_investor_gems")]
        public long JapanInvestorGems { get; set; }
        // Japanシーズンでのマージン取引の獲得
        [Column("japan_marginal_trade_profit")]
        public long JapanMarginalTradeProfit { get; set; }
        // Japanシーズンでのマージン取引の損失
        [Column("japan_marginal_trade_loss")]
        public long JapanMarginalTradeLoss { get; set; }
        // Japanシーズンでの世界統一通貨所持額
        [Column("token_count")]
        public long TokenCount { get; set; }
        // Japanシーズンでの世界統一通貨購入量
        [Column("token_bought")]
        public long TokenBought { get; set; }


        // スターターパックを購入
        [Column("starter_pack")]
        public bool StarterPack { get; set; }
        // レビューのポップアップを表示したかどうか
        [Column("show_rate_us_popup")]
        public bool ShowRateUsPopup { get; set; }
        // FBフォローボタンの実物表示（GIFT BOX + ジェム）
        [Column("fb_follow_gem")]
        public bool FBFollowGem { get; set; }
        // 成功回数
        [Column("success_trade")]
        public int SuccessTrade { get; set; }
    }
}
