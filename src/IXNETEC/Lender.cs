/*
 * Maps lender rows, each holding a name, an int class type, a lend period stored as text, and a
 * float display chance.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("lender")]
            public class Lender : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("lender_id")]
                public int LenderId { get; set; }
				
				[Column("lender_name")]
				public string LenderName { get; set; }
				
				[Column("lender_class_type")]
				public int LenderClassType { get; set; }
				
				[Column("lend_period")]
				public string LendPeriod { get; set; }
				
				[Column("display_chance")]
				public float DisplayChance { get; set; }

            }
        }
    }
}
