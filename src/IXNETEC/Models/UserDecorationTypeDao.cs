/*
 * Converts user decoration type records between the business type and the database row type, and
 * hands them to the data layer for create, save and remove. A static dictionary keeps database
 * rows by UserDecorationTypeId. It is filled from the table by GetAll and extended by Create. Map
 * reuses the kept row for a known id and overwrites its fields, so the data layer's Save and
 * Remove receive the instance that was read or created rather than a copy.
 */
namespace IXNETEC.Models {
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserDecorationTypeDao {
    /// <summary>
    /// This dictionary is process-wide and empty at start. Before GetAll or Create runs, every Map
    /// call creates a new row.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserDecorationType> _dbObjectDictionary = new System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserDecorationType>();

    private static IXNETEC.Models.DB.UserDecorationType Map (IXNETEC.Business.UserDecorationType userDecorationType) {
      IXNETEC.Models.DB.UserDecorationType userDecorationTypeDB;
      // A business object with an id of, say, 7 maps onto the held row with id 7, and its
      // DecorationType, Show, EarnCurrencyRemainTime and WorldMapId are overwritten in place.
      if (_dbObjectDictionary.ContainsKey(userDecorationType.UserDecorationTypeId)) userDecorationTypeDB = _dbObjectDictionary[userDecorationType.UserDecorationTypeId];
      else userDecorationTypeDB = new IXNETEC.Models.DB.UserDecorationType();
      userDecorationTypeDB.UserDecorationTypeId = userDecorationType.UserDecorationTypeId;
      userDecorationTypeDB.DecorationId = userDecorationType.DecorationId;
      userDecorationTypeDB.DecorationType = userDecorationType.DecorationType;
      userDecorationTypeDB.Show = userDecorationType.Show;
      userDecorationTypeDB.EarnCurrencyRemainTime = userDecorationType.EarnCurrencyRemainTime;
      userDecorationTypeDB.WorldMapId = userDecorationType.WorldMapId;
      return userDecorationTypeDB;
    }

    private static IXNETEC.Business.UserDecorationType Map (IXNETEC.Models.DB.UserDecorationType userDecorationType) {
      IXNETEC.Business.UserDecorationType userDecorationTypeBusiness = new IXNETEC.Business.UserDecorationType();
      userDecorationTypeBusiness.UserDecorationTypeId = userDecorationType.UserDecorationTypeId;
      userDecorationTypeBusiness.DecorationId = userDecorationType.DecorationId;
      userDecorationTypeBusiness.DecorationType = userDecorationType.DecorationType;
      userDecorationTypeBusiness.Show = userDecorationType.Show;
      userDecorationTypeBusiness.EarnCurrencyRemainTime = userDecorationType.EarnCurrencyRemainTime;
      userDecorationTypeBusiness.WorldMapId = userDecorationType.WorldMapId;
      return userDecorationTypeBusiness;
    }

    public static System.Collections.Generic.IEnumerable<IXNETEC.Business.UserDecorationType> GetAll () {
      // The rows are materialised once with ToList, so the dictionary and the result share the
      // same row objects.
      IEnumerable<IXNETEC.Models.DB.UserDecorationType> dbList = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.UserDecorationType>().ToList();
      // A duplicate UserDecorationTypeId makes ToDictionary throw, and the previous dictionary is
      // kept.
      _dbObjectDictionary = dbList.ToDictionary(x => x.UserDecorationTypeId, x => x);
      // The projection is deferred: every enumeration creates fresh business objects.
      return dbList.Select(Map);
    }

    public static void Create (this IXNETEC.Business.UserDecorationType userDecorationType) {
      IXNETEC.Models.DB.UserDecorationType userDecorationTypeDB = Map(userDecorationType);
      userDecorationTypeDB.Create();
      // Keys on the id read after Create, and throws if a row with that id is already held.
      _dbObjectDictionary.Add(userDecorationTypeDB.UserDecorationTypeId, userDecorationTypeDB);
      // Writes the row's id back into the caller's object so both sides agree.
      userDecorationType.UserDecorationTypeId = userDecorationTypeDB.UserDecorationTypeId;
    }

    public static void Save (this IXNETEC.Business.UserDecorationType userDecorationType) {
      Map(userDecorationType).Save();
    }
    
    public static void Remove (this IXNETEC.Business.UserDecorationType userDecorationType) {
      Map(userDecorationType).Remove();
    }
  }
}
