/*
 * Maps a trader_getcha row that gives a float chance for a pair of currency type and trader rank.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("trader_getcha")]
    public class TraderGetcha : IDataAccessObject
    {
        [AutoIncrement, Column("trader_getcha_id"), PrimaryKey]
        public int TraderGetchaId { get; set; }

        [Column("currency_type")]
        public string CurrencyType { get; set; }

        [Column("trader_rank")]
        public int TraderRank { get; set; }

        /// <summary>
        /// Chance is a plain float, and nothing here requires the chances for one currency to add
        /// up to any total.
        /// </summary>
        [Column("chance")]
        public float Chance { get; set; }
    }
}
