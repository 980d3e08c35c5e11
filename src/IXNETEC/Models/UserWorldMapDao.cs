/*
 * Converts world map rows between the SQLite model and the business model, keeping database
 * objects in a static cache keyed by WorldMapId. Only Create fills that cache, and GetAll reads
 * the table without touching it. The business-to-database Map reuses a cached object when the id
 * is known, otherwise it builds a new one, then copies every field across, so Save and Remove get
 * an object carrying the business object's current values.
 */
using System.Linq;
using System.Collections.Generic;
using Melsatra.Data;
using md = IXNETEC.Models.DB;
using bm = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserWorldMapDao
    {
        private static Dictionary<int, md.UserWorldMap> _dbObjectDictionary = new Dictionary<int, md.UserWorldMap>();

        private static md.UserWorldMap Map(bm.UserWorldMap userWorldMap)
        {
            md.UserWorldMap mod = _dbObjectDictionary.ContainsKey(userWorldMap.WorldMapId) ? _dbObjectDictionary[userWorldMap.WorldMapId] : new md.UserWorldMap();
            mod.WorldMapId = userWorldMap.WorldMapId;
            mod.UserCoin = userWorldMap.UserCoin;
            mod.UserLearning = userWorldMap.UserLearning;
            mod.IsOwned = userWorldMap.IsOwned;
            mod.IsNew = userWorldMap.IsNew;
            mod.TapSeqId = userWorldMap.TapSeqId;
            mod.OfflineCoin = userWorldMap.OfflineCoin;
            mod.PlayerMaxCoin = userWorldMap.PlayerMaxCoin;
            mod.IsKeyEarned = userWorldMap.IsKeyEarned;
            return mod;
        }

        private static bm.UserWorldMap Map(md.UserWorldMap userWorldMap)
        {
            return new bm.UserWorldMap
            {
                WorldMapId = userWorldMap.WorldMapId,
                UserCoin = userWorldMap.UserCoin,
                UserLearning = userWorldMap.UserLearning,
                IsOwned = userWorldMap.IsOwned,
                IsNew = userWorldMap.IsNew,
                TapSeqId = userWorldMap.TapSeqId,
                OfflineCoin = userWorldMap.OfflineCoin,
                PlayerMaxCoin = userWorldMap.PlayerMaxCoin,
                IsKeyEarned = userWorldMap.IsKeyEarned
            };
        }

        public static IEnumerable<bm.UserWorldMap> GetAll()
        {
            List<md.UserWorldMap> userWorldMaps = IDataAccessObjectExtensionMethods.Connection.Table<md.UserWorldMap>().ToList();
            // Select is lazy: every enumeration of the result builds new business objects from the
            // loaded list.
            return userWorldMaps.Select(Map);
        }

        public static void Create(this bm.UserWorldMap userWorldMap)
        {
            md.UserWorldMap mod = Map(userWorldMap);
            mod.Create();
            // Dictionary.Add throws if this WorldMapId is already cached, for example on a second
            // Create for the same id, and by then the row has already been written.
            _dbObjectDictionary.Add(mod.WorldMapId, mod);
            userWorldMap.WorldMapId = mod.WorldMapId;
        }

        public static void Save(this bm.UserWorldMap userPlayerCustom)
        {
            Map(userPlayerCustom).Save();
        }

        public static void Remove(this bm.UserWorldMap userPlayerCustom)
        {
            Map(userPlayerCustom).Remove();
        }
    }
}
