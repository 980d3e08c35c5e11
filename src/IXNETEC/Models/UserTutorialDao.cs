/*
 * Converts tutorial rows between the SQLite model and the business model, keeping database objects
 * in a static cache keyed by TutorialName. GetAll refills the cache, Create inserts a row and adds
 * it, and the business-to-database Map reuses a cached object when the name is known. Save and
 * Remove after GetAll therefore act on the loaded instance, not on a fresh copy.
 */
using System.Linq;
using System.Collections.Generic;
using Melsatra.Data;
using md = IXNETEC.Models.DB;
using bm = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserTutorialDao
    {
        private static Dictionary<string, md.UserTutorial> _dbObjectDictionary = new Dictionary<string, md.UserTutorial>();

        private static md.UserTutorial Map(bm.UserTutorial userTutorial)
        {
            md.UserTutorial mod = _dbObjectDictionary.ContainsKey(userTutorial.TutorialName) ? _dbObjectDictionary[userTutorial.TutorialName] : new md.UserTutorial();
            mod.UserTutorialId = userTutorial.UserTutorialId;
            mod.TutorialName = userTutorial.TutorialName;
            mod.RequireTutorialName = userTutorial.RequireTutorialName;
            mod.ActionType = userTutorial.ActionType;

            return mod;
        }

        private static bm.UserTutorial Map(md.UserTutorial userTutorial)
        {
            return new bm.UserTutorial
            {
                UserTutorialId = userTutorial.UserTutorialId,
                TutorialName = userTutorial.TutorialName,
                RequireTutorialName = userTutorial.RequireTutorialName,
                ActionType = userTutorial.ActionType
            };
        }

        public static IEnumerable<bm.UserTutorial> GetAll()
        {
            List<md.UserTutorial> tutorials = IDataAccessObjectExtensionMethods.Connection.Table<md.UserTutorial> ().ToList();
            // ToDictionary replaces the whole cache and throws ArgumentException if two rows share
            // a TutorialName; the returned Select is lazy, so business objects are rebuilt on each
            // enumeration.
            _dbObjectDictionary = tutorials.ToDictionary(x => x.TutorialName, x => x);
            return tutorials.Select (Map);
        }

        public static void Create(this bm.UserTutorial userTutorial)
        {
            md.UserTutorial mod = Map(userTutorial);
            mod.Create ();
            // This runs after the write, so if Dictionary.Add throws on a TutorialName already
            // cached, the row is already stored.
            _dbObjectDictionary.Add(mod.TutorialName, mod);
            userTutorial.UserTutorialId = mod.UserTutorialId;
        }

        public static void Save(this bm.UserTutorial userTutorial)
        {
            Map(userTutorial).Save();
        }

        public static void Remove(this bm.UserTutorial userTutorial)
        {
            Map(userTutorial).Remove();
        }
    }
}
