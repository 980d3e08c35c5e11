/*
 * Maps rows of the user_trader_spot table through SQLite4Unity3d, with each property bound to the
 * column named in its Column attribute.
 */
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;

namespace IXNETEC.Models.DB
{
    [Table("user_trader_spot")]
    public class UserTraderSpot : IDataAccessObject
    {
        [PrimaryKey, AutoIncrement]
        [Column("user_trader_spot_id")]
        public int UserTraderSpotId { get; set; }        
      
        /// <summary>
        /// Stores a UserTraderId value; no foreign key is declared here.
        /// </summary>
        [Column("user_trader_id")]
        public int UserTraderId { get; set; }
        
        [Column("spot")]
        public int Spot { get; set; }
        
        [Column("show")]
        public bool Show { get; set; }
        
        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
