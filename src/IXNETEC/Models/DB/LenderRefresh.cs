/*
 * Maps rows of lender_refresh to objects: an id that SQLite assigns on insert, plus two int
 * columns, Popularity and RefreshTime.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("lender_refresh")]
    public class LenderRefresh : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("lender_refresh_id")]
        public int LenderRefreshId { set; get; }
        [Column("popularity")]
        public int Popularity { set; get; }
        [Column("refresh_time")]
        public int RefreshTime { set; get; }
    }
}
