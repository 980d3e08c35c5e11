/*
 * Describes one row of the SQLite table default_period_count: two integer counts and a float
 * chance, bound to columns through SQLite4Unity3d attributes, under a key SQLite generates on
 * insert.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("default_period_count")]
    public class DefaultPeriodCount : IDataAccessObject
    {
        [Column("default_period_count_id"), PrimaryKey, AutoIncrement]
        public int DefaultPeriodCountId { get; set; }

        [Column("total_payment_count")]
        public int TotalPaymentCount { get; set; }

        [Column("payment_count")]
        public int PaymentCount { get; set; }

        [Column("chance")]
        public float Chance { get; set; }
    }
}
