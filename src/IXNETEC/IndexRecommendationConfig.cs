/*
 * Maps index_recommendation_config rows, each giving a trading price and a target price with a
 * refresh count, float high, low and win bonuses paid in a currency named by a string, and a float
 * appear chance.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("index_recommendation_config")]
            public class IndexRecommendationConfig : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("index_recommendation_config_id")]
                public int IndexRecommendationConfigId { get; set; }
				
				/// <summary>
				/// Holds a value for the column named like IndexCompany's key. No constraint is
				/// declared, so a value with no matching company row can still be stored and read.
				/// </summary>
				[Column("index_company_id")]
				public int IndexCompanyId { get; set; }
				
				[Column("index_trading_price")]
				public long IndexTradingPrice { get; set; }
				
				[Column("target_price_refresh_count")]
				public int TargetPriceRefreshCount { get; set; }
				
				[Column("target_index_price")]
				public long TargetIndexPrice { get; set; }
				
				[Column("high_bonus")]
				public float HighBonus { get; set; }
				
				[Column("low_bonus")]
				public float LowBonus { get; set; }
				
				[Column("bonus_currency_type")]
				public string BonusCurrencyType { get; set; }
				
				[Column("appear_chance")]
				public float AppearChance { get; set; }
				
				[Column("win_bonus")]
				public float WinBonus { get; set; }

            }
        }
    }
}
