/*
 * Translates tap event data between the business object and the database row: sequence, amounts,
 * action type and remaining time, a reset flag and a world map id. GetAll loads every row and keys
 * a static cache by UserTapEventId. Create adds the new row to that cache, and Save and Remove map
 * through it, so a business object edited after loading writes back through the same row instance.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserTapEventDao
    {
        private static UserTapEvent Map(IXNETEC.Business.UserTapEvent userTapEvent)
        {
            // Overwrites all eight mapped fields on whichever row it picks. Any row field not
            // listed here keeps its cached value, or its default on a new row.
            UserTapEvent dbUserTapEvent = _dbObjectDictionary.ContainsKey(userTapEvent.UserTapEventId) ? _dbObjectDictionary[userTapEvent.UserTapEventId] : new UserTapEvent();
            dbUserTapEvent.UserTapEventId = userTapEvent.UserTapEventId;
            dbUserTapEvent.Sequence = userTapEvent.Sequence;
            dbUserTapEvent.Amount = userTapEvent.Amount;
            dbUserTapEvent.RequireAmount = userTapEvent.RequireAmount;
            dbUserTapEvent.ActionType = userTapEvent.ActionType;
            dbUserTapEvent.ActionRemainTime = userTapEvent.ActionRemainTime;
            dbUserTapEvent.NeedReset = userTapEvent.NeedReset;
            dbUserTapEvent.WorldMapId = userTapEvent.WorldMapId;
            return dbUserTapEvent;
        }
        private static IXNETEC.Business.UserTapEvent Map(UserTapEvent userTapEvent)
        {
            return new IXNETEC.Business.UserTapEvent
            {
                UserTapEventId = userTapEvent.UserTapEventId,
                Sequence = userTapEvent.Sequence,
                Amount = userTapEvent.Amount,
                RequireAmount = userTapEvent.RequireAmount,
                ActionType = userTapEvent.ActionType,
                ActionRemainTime = userTapEvent.ActionRemainTime,
                NeedReset = userTapEvent.NeedReset,
                WorldMapId = userTapEvent.WorldMapId,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserTapEvent> GetAll ()
        {
            List<UserTapEvent> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserTapEvent>().ToList();
            // Throws on a duplicate UserTapEventId and leaves the old cache in place, because the
            // assignment never runs.
            _dbObjectDictionary = dbList.ToDictionary(x => x.UserTapEventId);
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserTapEvent userTapEvent) {
            var dbUserTapEvent = Map(userTapEvent);
            dbUserTapEvent.Create();
            // Keyed by the id read after Create, which is the value the business object receives
            // on the next line.
            _dbObjectDictionary.Add(dbUserTapEvent.UserTapEventId, dbUserTapEvent);
            userTapEvent.UserTapEventId = dbUserTapEvent.UserTapEventId;
        }
        public static void Save(this IXNETEC.Business.UserTapEvent userTapEvent) {
            var dbUserTapEvent = Map(userTapEvent);
            dbUserTapEvent.Save();
        }
        public static void Remove (this IXNETEC.Business.UserTapEvent userTapEvent) {
            var dbUserTapEvent = Map(userTapEvent);
            // The removed row stays cached under its id.
            dbUserTapEvent.Remove();
        }

        private static Dictionary<int, UserTapEvent> _dbObjectDictionary = new Dictionary<int, UserTapEvent>();
    }
}
