/*
 * Maps a user_investment_record row with a generated key, an investment type string and an int
 * sell count; nothing here stops two rows sharing one type.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_investment_record")]
    public class UserInvestmentRecord : IDataAccessObject
    {
        [AutoIncrement, PrimaryKey]
        [Column("user_investment_record_id")]
        public int UserInvestmentRecordId { get; set; }

        [Column("investment_type")]
        public string InvestmentType { get; set; }

        [Column("sell_count")]
        public int SellCount { get; set; }
    }
}
