/*
 * Maps rows of news_config to objects; each row pairs a news type string with a float chance,
 * under an id that SQLite assigns.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("news_config")]
    public class NewsConfig : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("news_config_id")]
        public int NewsConfigId { set; get; }
        [Column("news_type")]
        public string NewsType { set; get; }
        [Column("chance")]
        public float Chance { set; get; }
    }
}
