/*
 * Maps a trader_upgrade row that gives, for a trader rank, a level and a world map id, the coin
 * earning, the accuracy and the upgrade cost at that level.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("trader_upgrade")]
    public class TraderUpgrade : IDataAccessObject
    {
        [AutoIncrement, Column("trader_upgrade_id"), PrimaryKey]
        public int TraderUpgradeId { get; set; }

        /// <summary>
        /// Rank, level and world map id together describe an upgrade step, but only the
        /// auto-assigned id is a key, so duplicate triples are not rejected.
        /// </summary>
        [Column("trader_rank")]
        public int TraderRank { get; set; }

        [Column("level")]
        public int Level { get; set; }

        [Column("earn_coin")]
        public int EarnCoin { get; set; }

        [Column("accuracy")]
        public float Accuracy { get; set; }

        /// <summary>
        /// The cost is split into a currency type string and a long amount, so large costs fit.
        /// </summary>
        [Column("upgrade_currency_type")]
        public string UpgradeCurrencyType { get; set; }

        /// <summary>
        /// Trader UpgradeCurrencyCost Payment
        /// </summary>
        [Column("upgrade_currency_cost")]
        public long UpgradeCurrencyCost { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
