/*
 * Converts decoration trader records between the business type and the database row type, and
 * passes them to the data layer's create, save and remove calls. A static dictionary holds the
 * database rows by UserDecorationTraderId. GetAll replaces that dictionary with the rows it has
 * just read, and Create adds each new row to it. When a business object is mapped back, Map reuses
 * the held row for a known id, so Save and Remove act on the same instance that was loaded or
 * created.
 */
namespace IXNETEC.Models {
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserDecorationTraderDao {
    /// <summary>
    /// Every call in the process shares this dictionary. It starts empty, so Map builds a fresh row
    /// every time until GetAll or Create has run.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserDecorationTrader> _dbObjectDictionary = new System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserDecorationTrader>();

    private static IXNETEC.Models.DB.UserDecorationTrader Map (IXNETEC.Business.UserDecorationTrader userDecorationTrader) {
      IXNETEC.Models.DB.UserDecorationTrader userDecorationTraderDB;
      // On a hit the held row is overwritten in place, so its fields change even if Save is never
      // called afterwards.
      if (_dbObjectDictionary.ContainsKey(userDecorationTrader.UserDecorationTraderId)) userDecorationTraderDB = _dbObjectDictionary[userDecorationTrader.UserDecorationTraderId];
      else userDecorationTraderDB = new IXNETEC.Models.DB.UserDecorationTrader();
      userDecorationTraderDB.UserDecorationTraderId = userDecorationTrader.UserDecorationTraderId;
      userDecorationTraderDB.DecorationId = userDecorationTrader.DecorationId;
      userDecorationTraderDB.ActionType = userDecorationTrader.ActionType;
      userDecorationTraderDB.ActionRemainTime = userDecorationTrader.ActionRemainTime;
      userDecorationTraderDB.Discount = userDecorationTrader.Discount;
      return userDecorationTraderDB;
    }

    private static IXNETEC.Business.UserDecorationTrader Map (IXNETEC.Models.DB.UserDecorationTrader userDecorationTrader) {
      IXNETEC.Business.UserDecorationTrader userDecorationTraderBusiness = new IXNETEC.Business.UserDecorationTrader();
      userDecorationTraderBusiness.UserDecorationTraderId = userDecorationTrader.UserDecorationTraderId;
      userDecorationTraderBusiness.DecorationId = userDecorationTrader.DecorationId;
      userDecorationTraderBusiness.ActionType = userDecorationTrader.ActionType;
      userDecorationTraderBusiness.ActionRemainTime = userDecorationTrader.ActionRemainTime;
      userDecorationTraderBusiness.Discount = userDecorationTrader.Discount;
      return userDecorationTraderBusiness;
    }

    public static System.Collections.Generic.IEnumerable<IXNETEC.Business.UserDecorationTrader> GetAll () {
      // ToList reads the table once, and both the dictionary and the returned sequence use that
      // one list.
      IEnumerable<IXNETEC.Models.DB.UserDecorationTrader> dbList = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.UserDecorationTrader>().ToList();
      // ToDictionary throws if two rows share an id; in that case the earlier dictionary stays in
      // place.
      _dbObjectDictionary = dbList.ToDictionary(x => x.UserDecorationTraderId, x => x);
      // Select is lazy, so each enumeration of the result builds new business objects from the
      // same rows.
      return dbList.Select(Map);
    }

    public static void Create (this IXNETEC.Business.UserDecorationTrader userDecorationTrader) {
      IXNETEC.Models.DB.UserDecorationTrader userDecorationTraderDB = Map(userDecorationTrader);
      userDecorationTraderDB.Create();
      // The row is added after Create so that its key is the id as it stands once Create returns.
      // Add throws if that id is already held.
      _dbObjectDictionary.Add(userDecorationTraderDB.UserDecorationTraderId, userDecorationTraderDB);
      // The id is copied back so the business object carries the same id as the stored row.
      userDecorationTrader.UserDecorationTraderId = userDecorationTraderDB.UserDecorationTraderId;
    }

    public static void Save (this IXNETEC.Business.UserDecorationTrader userDecorationTrader) {
      Map(userDecorationTrader).Save();
    }
    
    public static void Remove (this IXNETEC.Business.UserDecorationTrader userDecorationTrader) {
      Map(userDecorationTrader).Remove();
    }
  }
}
