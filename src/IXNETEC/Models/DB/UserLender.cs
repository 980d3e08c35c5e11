/*
 * Maps a user_lender row keyed by a lender id taken from the object, with successful and failed
 * returns counted as separate ints.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_lender")]
    public class UserLender : IDataAccessObject
    {
        [PrimaryKey]
        [Column("lender_id")]
        public int LenderId { get; set; }

        [Column("success_return_count")]
        public int SuccessReturnCount { get; set; }

        [Column("fail_return_count")]
        public int FailReturnCount { get; set; }
    }
}
