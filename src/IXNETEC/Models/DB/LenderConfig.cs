/*
 * Maps each row of the lender_config table to one object through SQLite4Unity3d's Table and Column
 * attributes, so the library fills these properties by column name on a query and writes them back
 * on an insert or update.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("lender_config")]
    public class LenderConfig : Melsatra.Data.IDataAccessObject
    {
        /// <summary>
        /// AutoIncrement on an int primary key lets SQLite assign the id when a row is inserted, so
        /// a new object can leave it at zero.
        /// </summary>
        [AutoIncrement, PrimaryKey, Column("lender_config_id")]
        public int LenderConfigId { set; get; }
        [Column("currency")]
        public string Currency { set; get; }
        [Column("lender_class_type")]
        public int LenderClassType { set; get; }
        [Column("chance")]
        public float Chance { set; get; }
        [Column("lend_period")]
        public string LendPeriod { set; get; }
        /// <summary>
        /// The amount columns are long, so values beyond the 32-bit int range survive the round
        /// trip through SQLite.
        /// </summary>
        [Column("min_lend_amount")]
        public long MinLendAmount { set; get; }
        [Column("investment_cap")]
        public long InvestmentCap { set; get; }
        [Column("min_lend_portion")]
        public float MinLendPortion { set; get; }
        [Column("max_lend_portion")]
        public float MaxLendPortion { set; get; }     
        [Column("min_period_count")]
        public int MinPeriodCount { set; get; }
        [Column("max_period_count")]
        public int MaxPeriodCount { set; get; }
        [Column("interest_return_period")]
        public int InterestReturnPeriod { set; get; }       
    }
}
