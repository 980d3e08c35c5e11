/*
 * Maps a user_decoration row whose DecorationId key is taken from the object rather than
 * generated, so each id has at most one row.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_decoration")]
    public class UserDecoration : IDataAccessObject
    {
        [PrimaryKey]
        [Column("decoration_id")]
        public int DecorationId { get; set; }

        [Column("owned")]
        public bool Owned { get; set; }
    }
}
