/*
 * Maps investor rows: a name and an image name, a world map id for unlocking, a currency type
 * string, and a tap_event_jump value stored alongside separate min and max jump columns.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("investor")]
            public class Investor : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("investor_id")]
                public int InvestorId { get; set; }
				
				[Column("investor_name")]
				public string InvestorName { get; set; }
				
				/// <summary>
				/// The attribute string is the name used in SQL, so its mixed-case spelling is kept
				/// as written and must match the table.
				/// </summary>
				[Column("unlock_world_mapId")]
				public int UnlockWorldMapId { get; set; }
				
				[Column("tap_event_jump")]
				public int TapEventJump { get; set; }
				
				[Column("image_name")]
				public string ImageName { get; set; }
				
				[Column("currency_type")]
				public string CurrencyType { get; set; }
				
				[Column("min_tap_event_jump")]
				public int MinTapEventJump { get; set; }
				
				[Column("max_tap_event_jump")]
				public int MaxTapEventJump { get; set; }

            }
        }
    }
}
