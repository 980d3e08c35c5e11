/*
 * Maps a trader_investment row that describes one investable item: name and icon, type and
 * currency, a price range with a change step, a lot size, a total price cap with a reduce portion,
 * a recommendation time, a world map and a tid string.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("trader_investment")]
    public class TraderInvestment : IDataAccessObject
    {
        [AutoIncrement, Column("trader_investment_id"), PrimaryKey]
        public int TraderInvestmentId { get; set; }

        [Column("investment_name")]
        public string InvestmentName { get; set; }

        [Column("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// The type and currency columns are Indexed, so SQLite can use an index for lookups by
        /// either one.
        /// </summary>
        [Column("investment_type"), Indexed]
        public string InvestmentType { get; set; }

        [Column("currency_type"), Indexed]
        public string CurrencyType { get; set; }

        /// <summary>
        /// The range and step are stored as floats, and this class does not clamp or round prices
        /// to them.
        /// </summary>
        [Column("max_price")]
        public float MaxPrice { get; set; }

        [Column("min_price")]
        public float MinPrice { get; set; }

        [Column("change_price_unit")]
        public float ChangePriceUnit { get; set; }

        [Column("lot")]
        public int Lot { get; set; }

        /// <summary>
        /// This value is a long, so totals above the int range fit.
        /// </summary>
        [Column("max_total_price")]
        public long MaxTotalPrice { get; set; }

        [Column("max_total_price_reduce_portion")]
        public float MaxTotalPriceReducePortion { get; set; }

        [Column("investment_recommend_time")]
        public int InvestmentRecommendTime { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }

        [Column("tid")]
        public string Tid { get; set; }
    }
}
