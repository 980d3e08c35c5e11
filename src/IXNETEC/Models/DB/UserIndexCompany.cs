/*
 * Maps a user_index_company row keyed by a company id taken from the object rather than generated.
 * The row carries unlock and claim flags, a state string, owned lots with a lot type, a refresh
 * count, a cooldown, a result price, a buy price and ten recorded prices held in fixed columns.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_index_company")]
    public class UserIndexCompany : IDataAccessObject
    {
        [PrimaryKey]
        [Column("index_company_id")]
        public int IndexCompanyId { get; set; }

        [Column("is_unlocked")]
        public bool IsUnlocked { get; set; }

        [Column("current_index_recommendation_id")]
        public int CurrentIndexRecommendationId { get; set; }

        [Column("owned_lots")]
        public int OwnedLots { get; set; }

        /// <summary>
        /// OwnedLotType and State are free strings with no constraint on their values here, so
        /// readers must cope with any text, including null.
        /// </summary>
        [Column("owned_lot_type")]
        public string OwnedLotType { get; set; }

        [Column("remain_refresh_count")]
        public int RemainRefreshCount { get; set; }

        [Column("result_index_price")]
        public long ResultIndexPrice { get; set; }

        [Column("is_claimed")]
        public bool IsClaimed { get; set; }

        [Column("state")]
        public string State { get; set; }

        [Column("cooldown_remain_time")]
        public int CooldownRemainTime { get; set; }

        /// <summary>
        /// The ten recorded prices are separate long columns, so the history holds exactly ten
        /// slots; a longer history needs new property-column pairs.
        /// </summary>
        [Column("recorded_index_price_1")]
        public long RecordedIndexPrice1 { get; set; }

        [Column("recorded_index_price_2")]
        public long RecordedIndexPrice2 { get; set; }

        [Column("recorded_index_price_3")]
        public long RecordedIndexPrice3 { get; set; }

        [Column("recorded_index_price_4")]
        public long RecordedIndexPrice4 { get; set; }

        [Column("recorded_index_price_5")]
        public long RecordedIndexPrice5 { get; set; }

        [Column("recorded_index_price_6")]
        public long RecordedIndexPrice6 { get; set; }

        [Column("recorded_index_price_7")]
        public long RecordedIndexPrice7 { get; set; }

        [Column("recorded_index_price_8")]
        public long RecordedIndexPrice8 { get; set; }

        [Column("recorded_index_price_9")]
        public long RecordedIndexPrice9 { get; set; }
        
        [Column("recorded_index_price_10")]
        public long RecordedIndexPrice10 { get; set; }

        /// <summary>
        /// BuyPrice is long like ResultIndexPrice and the recorded prices, so the three can be
        /// compared or subtracted without narrowing.
        /// </summary>
        [Column("buy_price")]
        public long BuyPrice { get; set; }
    }
}
