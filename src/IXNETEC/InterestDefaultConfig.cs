/*
 * Maps interest_default_config rows, each giving a lender class type, an int interest rate, a lend
 * period stored as text, a float range of default rates, and a recover cost given as a currency
 * string plus an int amount.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("interest_default_config")]
            public class InterestDefaultConfig : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("interest_default_config_id")]
                public int InterestDefaultConfigId { get; set; }
				
				/// <summary>
				/// Shares its column name with the key of lender_class_type_unlock and with a
				/// column in lender. Any link between them is kept only through the values.
				/// </summary>
				[Column("lender_class_type")]
				public int LenderClassType { get; set; }
				
				[Column("interest_rate")]
				public int InterestRate { get; set; }
				
				[Column("lend_period")]
				public string LendPeriod { get; set; }
				
				[Column("max_default_rate")]
				public float MaxDefaultRate { get; set; }
				
				[Column("min_default_rate")]
				public float MinDefaultRate { get; set; }
				
				[Column("recover_currency")]
				public string RecoverCurrency { get; set; }
				
				[Column("recover_amount")]
				public int RecoverAmount { get; set; }

            }
        }
    }
}
