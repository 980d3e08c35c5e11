/*
 * Maps a translation row keyed by its English text, with zhtw and zhcn text columns.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("translation")]
    public class Translation : IDataAccessObject
    {
        /// <summary>
        /// The English string is the primary key, so no two rows can share the same English text.
        /// </summary>
        [Column("en"), PrimaryKey] 
        public string En { get; set; }

        [Column("zhtw")]
        public string Zhtw { get; set; }

        [Column("zhcn")]
        public string Zhcn { get; set; }
    }
}
