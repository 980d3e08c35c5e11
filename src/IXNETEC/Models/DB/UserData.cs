/*
 * Maps a row of the SQLite table user_data to a plain object through SQLite4Unity3d attributes, so
 * each property is read from and written to the column named in its Column attribute. The class
 * holds no logic. Currencies, counters, timers, flags and daily-bonus fields all sit as flat
 * columns of one row. Other code reads and changes them through this same object.
 */
using Melsatra.Data;
using SQLite4Unity3d;
using System;

namespace IXNETEC.Models.DB
{
    /// <summary>
    /// The Table attribute fixes the table name, so renaming the class leaves the stored data where
    /// it is, while changing this string points the class at a different table.
    /// </summary>
    [Table("user_data")]
    public class UserData : IDataAccessObject
    {
        /// <summary>
        /// AutoIncrement with PrimaryKey lets SQLite assign UserId when a row is inserted instead
        /// of taking it from the object; as an int it tops out at 2,147,483,647.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        [Column("user_id")]
        public int UserId { get; set; }

        [Column("player_name")]
        public string PlayerName { get; set; }

        /// <summary>
        /// Currency amounts are long, holding up to 9,223,372,036,854,775,807, far beyond the
        /// 2,147,483,647 limit of the int counters further down.
        /// </summary>
        [Column("user_coin")]
        public long UserCoin { get; set; }

        [Column("user_gem")]
        public long UserGem { get; set; }

        [Column("user_learning")]
        public long UserLearning { get; set; }
        
        [Column("inited")]
        public bool Inited { get; set; }

        [Column("launch_time")]
        public DateTime LaunchTime { get; set; }
        
        [Column("launch_version")]
        public string LaunchVersion {get;set;}
        
        /// <summary>
        /// GameTime, MarginalTraderCoolDownRemainTime and DynamicQuestCooldown are float while the
        /// other remaining-time fields are int, so fractional and whole-number timers sit side by
        /// side and need care when converting between them.
        /// </summary>
        [Column("game_time")]
        public float GameTime { get; set; }
        
        [Column("sign_out_time")]
        public DateTime SignOutTime { get; set; }

        [Column("buy_recommend_remain_time")]
        public int BuyRecommendRemainTime { get; set; }
        
        [Column("sell_recommend_remain_time")]
        public int SellRecommendRemainTime { get; set; }

        [Column("news_remain_time")]
        public int NewsRemainTime { get; set; }

        [Column("trader_sleep_remain_time")]
        public int TraderSleepRemainTime { get; set; }

        [Column("ads_gem_remain_time")]
        public int AdsGemRemainTime { get; set; }

        [Column("offline_vault_coin")]
        public long OfflineVaultCoin { get; set; }

        [Column("max_profit")]
        public long MaxProfit { get; set; }

        [Column("become_trillionaire")]
        public bool BecomeTrillionaire { get; set; }
        
        /// <summary>
        /// This column name starts with a capital letter, unlike the rest; SQLite compares column
        /// names without regard to case, so the mapping still resolves.
        /// </summary>
        [Column("Police_success_count")]
        public int PoliceSuccessCount { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }

        [Column("user_token")]
        public long UserToken { get; set; }

        [Column("world_map_button_active")]
        public bool WorldMapButtonActive { get; set; }

        [Column("marginal_trader_cool_down_remain_time")]
        public float MarginalTraderCoolDownRemainTime { get; set; }
        
        [Column("daily_bonus_current_group_id")]
        public int DailyBonusCurrentGroupId { get; set; }
        
        [Column("daily_bonus_last_collect_day")]
        public int DailyBonusLastCollectDay { get; set; }
        
        [Column("daily_bonus_last_collect_timestamp")]
        public long DailyBonusLastCollectTimestamp { get; set; }

        [Column("index_trading_success_count")]
        public int IndexTradingSuccessCount { get; set; }

        /// <summary>
        /// Tokens and gems each have their own current tap count, reward tap count and sequence
        /// column, so updating one set leaves the other untouched.
        /// </summary>
        [Column("current_token_tap_count")]
        public int CurrentTokenTapCount { get; set; }

        [Column("reward_token_tap_count")]
        public int RewardTokenTapCount { get; set; }

        [Column("reward_token_seq")]
        public int RewardTokenSeq { get; set; }

        [Column("current_gem_tap_count")]
        public int CurrentGemTapCount { get; set; }

        [Column("reward_gem_tap_count")]
        public int RewardGemTapCount { get; set; }
        
        [Column("reward_gem_seq")]
        public int RewardGemSeq { get; set; }

        [Column("user_key")]
        public int UserKey { get; set; }

        [Column("lend_success_count")]
        public int LendSuccessCount { get; set; }
        
        [Column("total_lend_collected")]
        public long TotalLendCollected { get; set; }
        
        [Column("total_lended")]
        public long TotalLended { get; set; }
        
        [Column("lend_popularity")]
        public int LendPopularity { get; set; }
        
        [Column("dynamic_quest_cooldown")]
        public float DynamicQuestCooldown { get; set; }
        
        [Column("last_quest_id")]
        public int LastQuestId { get; set; }
        
        [Column("remove_ads")]
        public bool RemoveAds { get; set; }
        
        [Column("start_bundle_final_type")]
        public int StartBundleFinalType { get; set; }
        
        [Column("current_bundle_id")]
        public int CurrentBundleId { get; set; }
    }
}
