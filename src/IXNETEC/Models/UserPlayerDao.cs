/*
 * Maps player state between the storage-side UserPlayer and Business.UserPlayer, caching storage
 * objects in a static dictionary keyed by UserPlayerId. Writes made after GetAll or Create
 * therefore reuse the same storage object.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;

namespace IXNETEC.Models
{
    public static class UserPlayerDao
    {
        private static Dictionary<int, UserPlayer> _dbObjectDictionary = new Dictionary<int, UserPlayer>();
        
        private static UserPlayer Map(Business.UserPlayer userPlayer)
        {
            // Copies the id, PlayerCharacterId, ActionType and ActionRemainTime onto the cached
            // object for a known id, or otherwise onto a new one. Save or Remove then act on that
            // new object without it entering the cache.
            var userPlayerDB = !_dbObjectDictionary.ContainsKey(userPlayer.UserPlayerId) ? new UserPlayer() : _dbObjectDictionary[userPlayer.UserPlayerId];
            userPlayerDB.UserPlayerId = userPlayer.UserPlayerId;
            userPlayerDB.PlayerCharacterId = userPlayer.PlayerCharacterId;
            userPlayerDB.ActionType = userPlayer.ActionType;
            userPlayerDB.ActionRemainTime = userPlayer.ActionRemainTime;

            return userPlayerDB;
        }
        private static Business.UserPlayer Map(UserPlayer userPlayer)
        {
            return new Business.UserPlayer
            {
                UserPlayerId = userPlayer.UserPlayerId,
                PlayerCharacterId = userPlayer.PlayerCharacterId,
                ActionType = userPlayer.ActionType,
                ActionRemainTime = userPlayer.ActionRemainTime
            };
        }

        public static System.Collections.Generic.IEnumerable<Business.UserPlayer> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserPlayer>().ToList();

            _dbObjectDictionary = list.ToDictionary(x => x.UserPlayerId);

            return list.Select(Map);
        }

        public static void Create(this Business.UserPlayer userPlayer)
        {
            var userPlayerDB = Map(userPlayer);
            userPlayerDB.Create();
            // Add throws ArgumentException if the id left by Create is already cached; the storage
            // Create has already run by then.
            _dbObjectDictionary.Add(userPlayerDB.UserPlayerId, userPlayerDB);
            userPlayer.UserPlayerId = userPlayerDB.UserPlayerId;
        }
        public static void Save(this Business.UserPlayer userPlayer) => Map(userPlayer).Save();
        /// <summary>
        /// Remove leaves the dictionary entry in place, so a later Map for the same id still
        /// returns that object.
        /// </summary>
        public static void Remove(this Business.UserPlayer userPlayer) => Map(userPlayer).Remove();
    }
}
