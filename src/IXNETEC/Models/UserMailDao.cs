/*
 * Maps mail entries between the storage-side UserMail and Business.UserMail, caching storage
 * objects in a static dictionary keyed by UserMailId. GetAll rebuilds the cache and Create adds to
 * it. Save or Remove reuse the cached object whose id matches.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;

namespace IXNETEC.Models
{
    public static class UserMailDao
    {
        private static Dictionary<int, UserMail> _dbObjectDictionary = new Dictionary<int, UserMail>();
        
        private static UserMail Map(Business.UserMail userMail)
        {
            var userMailDB = !_dbObjectDictionary.ContainsKey(userMail.UserMailId) ? new UserMail() : _dbObjectDictionary[userMail.UserMailId];
            userMailDB.UserMailId = userMail.UserMailId;
            userMailDB.MailId = userMail.MailId;
            userMailDB.ActionType = userMail.ActionType;
            userMailDB.ActionRemainTime = userMail.ActionRemainTime;
            userMailDB.AdsWatched = userMail.AdsWatched;

            return userMailDB;
        }
        private static Business.UserMail Map(UserMail userMail)
        {
            return new Business.UserMail
            {
                UserMailId = userMail.UserMailId,
                MailId = userMail.MailId,
                ActionType = userMail.ActionType,
                ActionRemainTime = userMail.ActionRemainTime,
                AdsWatched = userMail.AdsWatched
            };
        }

        public static System.Collections.Generic.IEnumerable<Business.UserMail> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserMail>().ToList();

            // Rebuilt from the table on every call; a duplicate UserMailId makes ToDictionary
            // throw ArgumentException.
            _dbObjectDictionary = list.ToDictionary(x => x.UserMailId);

            return list.Select(Map);
        }

        public static void Create(this Business.UserMail userMail)
        {
            var userMailDB = Map(userMail);
            userMailDB.Create();
            // The cache key is read from the storage object after Create has run, and the next
            // line copies that id back. Any id that Create set on the storage object therefore
            // reaches the caller's object, and later Save or Remove calls find the cached entry.
            _dbObjectDictionary.Add(userMailDB.UserMailId, userMailDB);
            userMail.UserMailId = userMailDB.UserMailId;
        }
        public static void Save(this Business.UserMail userMail) => Map(userMail).Save();
        public static void Remove(this Business.UserMail userMail) => Map(userMail).Remove();
    }
}
