/*
 * Maps rows of player_investment to objects through SQLite4Unity3d, one object per investment row
 * with an id assigned by SQLite.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("player_investment")]
    public class PlayerInvestment : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("player_investment_id")]
        public int PlayerInvestmentId { set; get; }
        [Column("investment_name")]
        public string InvestmentName { set; get; }
        [Column("investment_description")]
        public string InvestmentDescription { set; get; }
        [Column("icon")]
        public string Icon { set; get; }
        /// <summary>
        /// Indexed makes table creation build an index on investment_type, so queries that filter
        /// on that column can use it.
        /// </summary>
        [Indexed, Column("investment_type")]
        public string InvestmentType { set; get; }
        [Column("unlock_currency_type")]
        public string UnlockCurrencyType { set; get; }
        /// <summary>
        /// UnlockCurrencyAmount is a long, so amounts beyond the int range are stored without
        /// overflow.
        /// </summary>
        [Column("unlock_currency_amount")]
        public long UnlockCurrencyAmount { set; get; }
        /// <summary>
        /// The price columns are stored by SQLite as REAL but read back into 32-bit floats, so they
        /// keep only about seven significant digits.
        /// </summary>
        [Column("max_price")]
        public float MaxPrice { set; get; }
        [Column("min_price")]
        public float MinPrice { set; get; }
        [Column("accuracy_price")]
        public float AccuracyPrice { set; get; }
        [Column("change_price_unit")]
        public float ChangePriceUnit { set; get; }
        [Column("lot")]
        public int Lot { set; get; }
        [Column("max_lot")]
        public int MaxLot { set; get; }
        [Column("max_coin_portion")]
        public float MaxCoinPortion { set; get; }
        [Column("investment_refresh_time")]
        public int InvestmentRefreshTime { set; get; }
        [Column("world_map_id")]
        public int WorldMapId { set; get; }

    }
}
