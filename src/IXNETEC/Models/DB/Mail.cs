/*
 * Maps rows of the mail table to objects through SQLite4Unity3d, with the id assigned by SQLite on
 * insert.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("mail")]
    public class Mail : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("mail_id")]
        public int MailId { set; get; }
        [Column("description")]
        public string Description { set; get; }
        [Column("mail_type")]
        public string MailType { set; get; }
        /// <summary>
        /// SQLite has no boolean type, so the library stores bool columns such as watch_ads and
        /// unique as integers 0 and 1.
        /// </summary>
        [Column("watch_ads")]
        public bool WatchAds { set; get; }
        [Column("amount")]
        public float Amount { set; get; }
        [Column("duration")]
        public int Duration { set; get; }
        [Column("chance")]
        public float Chance { set; get; }
        [Column("unique")]
        public bool Unique { set; get; }
    }
}
