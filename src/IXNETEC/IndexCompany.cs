/*
 * Maps index_company rows: a display name and description, unlock terms given as a currency-type
 * string plus a long amount, a float price multiplier, lot and refresh limits, an icon string, and
 * a sequence number stored as an ordinary int.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("index_company")]
            public class IndexCompany : Melsatra.Data.IDataAccessObject
            {
                /// <summary>
                /// The column name index_company_id also appears in index_recommendation_config. No
                /// foreign-key attribute is declared, so any link between the two tables exists
                /// only in the stored values.
                /// </summary>
                [AutoIncrement, PrimaryKey, Column("index_company_id")]
                public int IndexCompanyId { get; set; }
				
				[Column("company_name")]
				public string CompanyName { get; set; }
				
				[Column("company_description")]
				public string CompanyDescription { get; set; }
				
				/// <summary>
				/// The minimum and maximum target refresh counts are independent int columns, and
				/// nothing here keeps them ordered.
				/// </summary>
				[Column("min_target_refresh_count")]
				public int MinTargetRefreshCount { get; set; }
				
				[Column("max_target_refresh_count")]
				public int MaxTargetRefreshCount { get; set; }
				
				[Column("unlock_currency_type")]
				public string UnlockCurrencyType { get; set; }
				
				[Column("unlock_amount")]
				public long UnlockAmount { get; set; }
				
				[Column("price_multiplier")]
				public float PriceMultiplier { get; set; }
				
				[Column("max_lot")]
				public int MaxLot { get; set; }
				
				[Column("icon")]
				public string Icon { get; set; }
				
				[Column("cooldown_time")]
				public int CooldownTime { get; set; }
				
				[Column("upgrade_skill_id")]
				public int UpgradeSkillId { get; set; }
				
				[Column("recover_gem")]
				public int RecoverGem { get; set; }
				
				[Column("sequence")]
				public int Sequence { get; set; }

            }
        }
    }
}
