/*
 * Maps the general_config table for SQLite4Unity3d. The Table attribute names the table, and each
 * Column attribute binds a public property to the column named in its string, so that string and
 * not the property name is what SQL uses. The class holds no logic: it is a flat bag of tuning
 * values that other code loads and saves. The property types mix int, long and float, and each
 * column's declared type follows its property's type, so changing a property type changes how that
 * value is stored.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("general_config")]
            public class GeneralConfig : Melsatra.Data.IDataAccessObject
            {
                /// <summary>
                /// AutoIncrement makes the database assign this key. SQLite4Unity3d leaves the
                /// column out of the insert and then writes the generated id back into the
                /// property, so a value set before insert is not stored.
                /// </summary>
                [AutoIncrement, PrimaryKey, Column("general_config_id")]
                public int GeneralConfigId { get; set; }
				
				[Column("max_trader_spot")]
				public int MaxTraderSpot { get; set; }
				
				[Column("getcha_gem_amount")]
				public int GetchaGemAmount { get; set; }
				
				[Column("coin_getcha_duplicate_learning")]
				public int CoinGetchaDuplicateLearning { get; set; }
				
				[Column("gem_getcha_duplicate_learning")]
				public int GemGetchaDuplicateLearning { get; set; }
				
				[Column("tap_event_duration")]
				public int TapEventDuration { get; set; }
				
				[Column("tap_event_reward_gem_amount")]
				public int TapEventRewardGemAmount { get; set; }
				
				[Column("tap_event_reward_token_amount")]
				public int TapEventRewardTokenAmount { get; set; }
				
				/// <summary>
				/// Stored as float, unlike the int reward amounts around it.
				/// </summary>
				[Column("tap_event_learning_multiplier")]
				public float TapEventLearningMultiplier { get; set; }
				
				/// <summary>
				/// Holds one bound of a pair with learning_tap_count_max. The two are independent
				/// columns, so keeping the minimum at or below the maximum rests on the stored
				/// data.
				/// </summary>
				[Column("learning_tap_count_min")]
				public int LearningTapCountMin { get; set; }
				
				[Column("learning_tap_count_max")]
				public int LearningTapCountMax { get; set; }
				
				[Column("mail_cooldown_time")]
				public int MailCooldownTime { get; set; }
				
				[Column("decoration_trader_period")]
				public int DecorationTraderPeriod { get; set; }
				
				[Column("decoration_trader_cooldown_time")]
				public int DecorationTraderCooldownTime { get; set; }
				
				[Column("recommend_trader_period")]
				public int RecommendTraderPeriod { get; set; }
				
				[Column("recommend_trader_cooldown_time")]
				public int RecommendTraderCooldownTime { get; set; }
				
				/// <summary>
				/// This is a separate column from offline_vault_cap_percentage further down. Both
				/// are floats, and this class derives neither from the other.
				/// </summary>
				[Column("offline_vault_cap_multiplier")]
				public float OfflineVaultCapMultiplier { get; set; }
				
				[Column("news_cooldown_time")]
				public int NewsCooldownTime { get; set; }
				
				[Column("ads_gem_cooldown_time")]
				public int AdsGemCooldownTime { get; set; }
				
				[Column("player_disable_period")]
				public int PlayerDisablePeriod { get; set; }
				
				[Column("distinct_trader_count")]
				public int DistinctTraderCount { get; set; }
				
				[Column("bail_normal_require_gem_multiplier")]
				public float BailNormalRequireGemMultiplier { get; set; }
				
				[Column("bail_premium_require_gem_multiplier")]
				public float BailPremiumRequireGemMultiplier { get; set; }
				
				[Column("police_success_normal_reward_gem")]
				public int PoliceSuccessNormalRewardGem { get; set; }
				
				[Column("police_success_premium_reward_gem")]
				public int PoliceSuccessPremiumRewardGem { get; set; }
				
				[Column("police_success_count")]
				public int PoliceSuccessCount { get; set; }
				
				[Column("mail_coin_min_value")]
				public int MailCoinMinValue { get; set; }
				
				[Column("facebook_gem_gain")]
				public int FacebookGemGain { get; set; }
				
				[Column("event_start_gacha_requirement")]
				public int EventStartGachaRequirement { get; set; }
				
				[Column("five_star_gem_gacha_duplicate_token")]
				public int FiveStarGemGachaDuplicateToken { get; set; }
				
				[Column("four_star_gem_gacha_duplicate_token")]
				public int FourStarGemGachaDuplicateToken { get; set; }
				
				/// <summary>
				/// Together with event_gacha_unique_max it forms another min/max pair kept as two
				/// unrelated columns, like the tap-count pairs below.
				/// </summary>
				[Column("event_gacha_unique_min")]
				public int EventGachaUniqueMin { get; set; }
				
				[Column("event_gacha_unique_max")]
				public int EventGachaUniqueMax { get; set; }
				
				[Column("token_gacha_duplicate_gem")]
				public int TokenGachaDuplicateGem { get; set; }
				
				[Column("offline_vault_cap_percentage")]
				public float OfflineVaultCapPercentage { get; set; }
				
				/// <summary>
				/// This is the only long column in this class, so it can exceed int's 2,147,483,647
				/// limit. By contrast, mail_coin_min_value above stays int.
				/// </summary>
				[Column("mail_coin_cap")]
				public long MailCoinCap { get; set; }
				
				[Column("daily_bonus_player_custom_duplicate_token")]
				public int DailyBonusPlayerCustomDuplicateToken { get; set; }
				
				/// <summary>
				/// The gem_tap_count and token_tap_count bounds follow the same min/max pattern as
				/// learning_tap_count, each as two plain int columns.
				/// </summary>
				[Column("gem_tap_count_min")]
				public int GemTapCountMin { get; set; }
				
				[Column("gem_tap_count_max")]
				public int GemTapCountMax { get; set; }
				
				[Column("token_tap_count_min")]
				public int TokenTapCountMin { get; set; }
				
				[Column("token_tap_count_max")]
				public int TokenTapCountMax { get; set; }
				
				[Column("base_trader_gem_trade_chance")]
				public float BaseTraderGemTradeChance { get; set; }
				
				[Column("index_chart_refresh_interval")]
				public int IndexChartRefreshInterval { get; set; }
				
				[Column("index_trading_success_count")]
				public int IndexTradingSuccessCount { get; set; }
				
				[Column("index_trading_success_token_reward")]
				public int IndexTradingSuccessTokenReward { get; set; }
				
				[Column("index_trading_refresh_learning_cost_per_minute")]
				public int IndexTradingRefreshLearningCostPerMinute { get; set; }
				
				[Column("lend_success_count")]
				public int LendSuccessCount { get; set; }
				
				[Column("lend_success_token_reward")]
				public int LendSuccessTokenReward { get; set; }
				
				/// <summary>
				/// These column names also appear in interest_default_config. The tables are
				/// separate, and nothing here ties the two sets of values together.
				/// </summary>
				[Column("min_default_rate")]
				public float MinDefaultRate { get; set; }
				
				[Column("max_default_rate")]
				public float MaxDefaultRate { get; set; }
				
				[Column("lender_refresh_heart_spend")]
				public int LenderRefreshHeartSpend { get; set; }
				
				[Column("lend_chart_refresh_interval")]
				public int LendChartRefreshInterval { get; set; }
				
				[Column("decoration_trader_max_coin_multiplier")]
				public float DecorationTraderMaxCoinMultiplier { get; set; }
				
				[Column("new_event")]
				public int NewEvent { get; set; }
				
				[Column("actual_buffer")]
				public float ActualBuffer { get; set; }
				
				[Column("max_trade_chance")]
				public float MaxTradeChance { get; set; }
				
				[Column("quest_refresh_time")]
				public int QuestRefreshTime { get; set; }
				
				[Column("first_starter_bundle")]
				public int FirstStarterBundle { get; set; }

            }
        }
    }
}
