/*
 * Maps rows of player_investment_pattern to objects; each row carries an investment id, a pattern
 * number, a float accuracy and two int columns.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("player_investment_pattern")]
    public class PlayerInvestmentPattern : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("player_investment_pattern_id")]
        public int PlayerInvestmentPatternId { set; get; }
        /// <summary>
        /// InvestmentId has no Indexed attribute, so lookups by investment scan the whole table.
        /// </summary>
        [Column("investment_id")]
        public int InvestmentId { set; get; }
        [Column("pattern")]
        public int Pattern { set; get; }
        [Column("accuracy")]
        public float Accuracy { set; get; }
        [Column("change_price_bound")]
        public int ChangePriceBound { set; get; }
        [Column("count")]
        public int Count { set; get; }

        
    }
}
