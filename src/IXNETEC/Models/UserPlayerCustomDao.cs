/*
 * Maps player custom items between the storage-side UserPlayerCustom and
 * Business.UserPlayerCustom. A static dictionary keyed by PlayerCustomId holds the storage objects
 * from GetAll and Create so that Save and Remove can reuse them.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;

namespace IXNETEC.Models
{
    public static class UserPlayerCustomDao
    {
        private static Dictionary<int, UserPlayerCustom> _dbObjectDictionary = new Dictionary<int, UserPlayerCustom>();
        
        private static UserPlayerCustom Map(Business.UserPlayerCustom userPlayerCustom)
        {
            // Only PlayerCustomId, Owned and Wear are copied, onto the cached object when the id
            // is known or onto a new one otherwise.
            var userPlayerCustomDB = !_dbObjectDictionary.ContainsKey(userPlayerCustom.PlayerCustomId) ? new UserPlayerCustom() : _dbObjectDictionary[userPlayerCustom.PlayerCustomId];
            userPlayerCustomDB.PlayerCustomId = userPlayerCustom.PlayerCustomId;
            userPlayerCustomDB.Owned = userPlayerCustom.Owned;
            userPlayerCustomDB.Wear = userPlayerCustom.Wear;

            return userPlayerCustomDB;
        }
        private static Business.UserPlayerCustom Map(UserPlayerCustom userPlayerCustom)
        {
            return new Business.UserPlayerCustom
            {
                PlayerCustomId = userPlayerCustom.PlayerCustomId,
                Owned = userPlayerCustom.Owned,
                Wear = userPlayerCustom.Wear
            };
        }

        public static System.Collections.Generic.IEnumerable<Business.UserPlayerCustom> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserPlayerCustom>().ToList();

            // Replacing the dictionary discards objects cached by earlier Create calls, and a
            // duplicate PlayerCustomId makes ToDictionary throw.
            _dbObjectDictionary = list.ToDictionary(x => x.PlayerCustomId);

            return list.Select(Map);
        }

        public static void Create(this Business.UserPlayerCustom userPlayerCustom)
        {
            var userPlayerCustomDB = Map(userPlayerCustom);
            userPlayerCustomDB.Create();
            _dbObjectDictionary.Add(userPlayerCustomDB.PlayerCustomId, userPlayerCustomDB);
            // The cache key and the id handed back both come from the storage object after Create,
            // so they match whatever id that call left on it.
            userPlayerCustom.PlayerCustomId = userPlayerCustomDB.PlayerCustomId;
        }
        public static void Save(this Business.UserPlayerCustom userPlayerCustom) => Map(userPlayerCustom).Save();
        public static void Remove(this Business.UserPlayerCustom userPlayerCustom) => Map(userPlayerCustom).Remove();
    }
}
