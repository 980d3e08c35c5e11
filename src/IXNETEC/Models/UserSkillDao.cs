/*
 * Maps skill records between business and database forms, and stores them through Create, Save and
 * Remove extension methods. A static dictionary keyed by UserSkillId holds the database instances
 * from the last GetAll, plus any Create added since. Map reuses a cached instance for a known id,
 * so updates land on the loaded object.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;
using Bussiness = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserSkillDao
    {
        /// <summary>
        /// Shared static cache that GetAll replaces wholesale.
        /// </summary>
        private static Dictionary<int, UserSkill> _dbObjectDictionary = new Dictionary<int, UserSkill>();
        static UserSkill Map(Bussiness.UserSkill userSkill)
        {
            // A known UserSkillId returns the cached instance with its fields overwritten. An
            // unknown one returns a new, uncached instance.
            var dbObject = _dbObjectDictionary.ContainsKey(userSkill.UserSkillId) ? _dbObjectDictionary[userSkill.UserSkillId] : new UserSkill();
            dbObject.UserSkillId = userSkill.UserSkillId;
            dbObject.SkillId = userSkill.SkillId;
            dbObject.Level = userSkill.Level;
            dbObject.ActionType = userSkill.ActionType;
            dbObject.ActionRemainTime = userSkill.ActionRemainTime;
            dbObject.WorldMapId = userSkill.WorldMapId;

            return dbObject;
        }

        static Bussiness.UserSkill Map(UserSkill userSkill)
        {
            // Always a new business object, detached from the cache.
            return new Bussiness.UserSkill
            {
                UserSkillId = userSkill.UserSkillId,
                SkillId = userSkill.SkillId,
                Level = userSkill.Level,
                ActionType = userSkill.ActionType,
                ActionRemainTime = userSkill.ActionRemainTime,
                WorldMapId = userSkill.WorldMapId
            };
        }

        public static IEnumerable<Bussiness.UserSkill> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserSkill>().ToList();
            // Throws on duplicate ids. Earlier cached entries are discarded.
            _dbObjectDictionary = list.ToDictionary(x => x.UserSkillId);
            // Deferred: new business objects are produced on each enumeration.
            return list.Select(Map);
        }


        public static void Create(this Bussiness.UserSkill userSkill)
        {
            var dbObject = Map(userSkill);

            dbObject.Create();

            // Add throws when the id is already present.
            _dbObjectDictionary.Add(dbObject.UserSkillId, dbObject);
            // Propagates the id the database instance holds after Create back to the caller's
            // object.
            userSkill.UserSkillId = dbObject.UserSkillId;
        }

        public static void Save(this Bussiness.UserSkill userSkill)
        {
            var dbObject = Map(userSkill);
            dbObject.Save();
        }

        public static void Remove(this Bussiness.UserSkill userSkill)
        {
            var dbObject = Map(userSkill);
            dbObject.Remove();
        }
    }
}
