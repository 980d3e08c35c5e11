/*
 * Maps rows of the news table to objects through SQLite4Unity3d's column attributes.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("news")]
    public class News : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("news_id")]
        public int NewsId { set; get; }
        [Column("description")]
        public string Description { set; get; }
        [Column("news_type")]
        public string NewsType { set; get; }
        /// <summary>
        /// InvestmentId is a plain int column, and nothing here ties it to another table, so the
        /// queries that read it must do the matching.
        /// </summary>
        [Column("investment_id")]
        public int InvestmentId { set; get; }
        [Column("price_change_factor")]
        public int PriceChangeFactor { set; get; }
    }
}
