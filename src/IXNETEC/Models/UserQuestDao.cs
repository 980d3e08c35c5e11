/*
 * Maps quest records between business and database forms and persists them. QuestType and
 * QuestState are stored as ints and turned back into enums on load. A static dictionary keyed by
 * QuestId caches database instances for Map to reuse. Only Create adds to it, because GetAll does
 * not touch it.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;
using Bussiness = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserQuestDao
    {
        private static Dictionary<int, UserQuest> _dbObjectDictionary = new Dictionary<int, UserQuest>();
        static UserQuest Map(Bussiness.UserQuest userQuest)
        {
            // Reuses a cached instance only for quests created through Create. Loaded quests get a
            // new instance each time.
            var dbObject = _dbObjectDictionary.ContainsKey(userQuest.QuestId) ? _dbObjectDictionary[userQuest.QuestId] : new UserQuest();
            dbObject.QuestId = userQuest.QuestId;
            // Stores the enums as their int values.
            dbObject.QuestType = (int)userQuest.QuestType;
            dbObject.QuestState = (int)userQuest.QuestState;
            return dbObject;
        }

        static Bussiness.UserQuest Map(UserQuest userQuest)
        {
            return new Bussiness.UserQuest
            {
                QuestId = userQuest.QuestId,
                QuestType = (Bussiness.QuestType)userQuest.QuestType,
                QuestState = (Bussiness.QuestState)userQuest.QuestState
            };
        }

        public static IEnumerable<Bussiness.UserQuest> GetAll()
        {
            // Reads all rows and leaves the dictionary as it was.
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserQuest>().ToList();
            return list.Select(Map);
        }


        public static void Create(this Bussiness.UserQuest userQuest)
        {
            var dbObject = Map(userQuest);

            dbObject.Create();

            // Add throws if the QuestId is already cached.
            _dbObjectDictionary.Add(dbObject.QuestId, dbObject);
            userQuest.QuestId = dbObject.QuestId;
        }

        public static void Save(this Bussiness.UserQuest userQuest)
        {
            var dbObject = Map(userQuest);
            dbObject.Save();
        }

        public static void Remove(this Bussiness.UserQuest userQuest)
        {
            var dbObject = Map(userQuest);
            dbObject.Remove();
        }
    }
}
