/*
 * Converts index company records between business objects and database rows, and passes them to
 * the data layer's create, save and remove calls. A static dictionary holds rows by
 * IndexCompanyId. GetAll replaces it and Create adds to it, and Map reuses a held row so that Save
 * and Remove work on that instance. The business object exposes its recorded prices through
 * indexed get and set methods, while the row stores them as ten separate columns. The two Map
 * overloads convert between these forms.
 */
namespace IXNETEC.Models {
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserIndexCompanyDao {
    /// <summary>
    /// This dictionary is shared for the whole process and is empty until GetAll or Create runs.
    /// Until then, Map builds a new row each time.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserIndexCompany> _dbObjectDictionary = new System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserIndexCompany>();

    private static IXNETEC.Models.DB.UserIndexCompany Map (IXNETEC.Business.UserIndexCompany userIndexCompany) {
      IXNETEC.Models.DB.UserIndexCompany userIndexCompanyDB;
      // A hit overwrites the held row's fields in place, so that row reflects the business object
      // even before Save is called.
      if (_dbObjectDictionary.ContainsKey(userIndexCompany.IndexCompanyId)) userIndexCompanyDB = _dbObjectDictionary[userIndexCompany.IndexCompanyId];
      else userIndexCompanyDB = new IXNETEC.Models.DB.UserIndexCompany();
      userIndexCompanyDB.IndexCompanyId = userIndexCompany.IndexCompanyId;
      userIndexCompanyDB.IsUnlocked = userIndexCompany.IsUnlocked;
      userIndexCompanyDB.CurrentIndexRecommendationId = userIndexCompany.CurrentIndexRecommendationId;
      userIndexCompanyDB.OwnedLots = userIndexCompany.OwnedLots;
      userIndexCompanyDB.RemainRefreshCount = userIndexCompany.RemainRefreshCount;
      userIndexCompanyDB.IsClaimed = userIndexCompany.IsClaimed;
      userIndexCompanyDB.OwnedLotType = userIndexCompany.OwnedLotType;
      userIndexCompanyDB.ResultIndexPrice = userIndexCompany.ResultIndexPrice;
      userIndexCompanyDB.State = userIndexCompany.State;
      userIndexCompanyDB.CooldownRemainTime = userIndexCompany.CooldownRemainTime;
      // The zero-based indexes 0 to 9 map to the one-based columns RecordedIndexPrice1 to
      // RecordedIndexPrice10. For example, index 0 goes to RecordedIndexPrice1 and index 9 to
      // RecordedIndexPrice10.
      userIndexCompanyDB.RecordedIndexPrice1 = userIndexCompany.GetRecordedIndexPrice(0);
      userIndexCompanyDB.RecordedIndexPrice2 = userIndexCompany.GetRecordedIndexPrice(1);
      userIndexCompanyDB.RecordedIndexPrice3 = userIndexCompany.GetRecordedIndexPrice(2);
      userIndexCompanyDB.RecordedIndexPrice4 = userIndexCompany.GetRecordedIndexPrice(3);
      userIndexCompanyDB.RecordedIndexPrice5 = userIndexCompany.GetRecordedIndexPrice(4);
      userIndexCompanyDB.RecordedIndexPrice6 = userIndexCompany.GetRecordedIndexPrice(5);
      userIndexCompanyDB.RecordedIndexPrice7 = userIndexCompany.GetRecordedIndexPrice(6);
      userIndexCompanyDB.RecordedIndexPrice8 = userIndexCompany.GetRecordedIndexPrice(7);
      userIndexCompanyDB.RecordedIndexPrice9 = userIndexCompany.GetRecordedIndexPrice(8);
      userIndexCompanyDB.RecordedIndexPrice10 = userIndexCompany.GetRecordedIndexPrice(9);
      // BuyPrice is copied after the price columns; the order of these assignments has no effect
      // on the result.
      userIndexCompanyDB.BuyPrice = userIndexCompany.BuyPrice;
      return userIndexCompanyDB;
    }

    private static IXNETEC.Business.UserIndexCompany Map (IXNETEC.Models.DB.UserIndexCompany userIndexCompany) {
      IXNETEC.Business.UserIndexCompany userIndexCompanyBusiness = new IXNETEC.Business.UserIndexCompany();
      userIndexCompanyBusiness.IndexCompanyId = userIndexCompany.IndexCompanyId;
      userIndexCompanyBusiness.IsUnlocked = userIndexCompany.IsUnlocked;
      userIndexCompanyBusiness.CurrentIndexRecommendationId = userIndexCompany.CurrentIndexRecommendationId;
      userIndexCompanyBusiness.OwnedLots = userIndexCompany.OwnedLots;
      userIndexCompanyBusiness.RemainRefreshCount = userIndexCompany.RemainRefreshCount;
      userIndexCompanyBusiness.IsClaimed = userIndexCompany.IsClaimed;
      userIndexCompanyBusiness.OwnedLotType = userIndexCompany.OwnedLotType;
      userIndexCompanyBusiness.ResultIndexPrice = userIndexCompany.ResultIndexPrice;
      userIndexCompanyBusiness.State = userIndexCompany.State;
      userIndexCompanyBusiness.CooldownRemainTime = userIndexCompany.CooldownRemainTime;
      // The reverse of the column mapping: RecordedIndexPrice1 is set at index 0 and
      // RecordedIndexPrice10 at index 9, so a round trip keeps each price in its slot.
      userIndexCompanyBusiness.SetRecordedIndexPrice(0, userIndexCompany.RecordedIndexPrice1);
      userIndexCompanyBusiness.SetRecordedIndexPrice(1, userIndexCompany.RecordedIndexPrice2);
      userIndexCompanyBusiness.SetRecordedIndexPrice(2, userIndexCompany.RecordedIndexPrice3);
      userIndexCompanyBusiness.SetRecordedIndexPrice(3, userIndexCompany.RecordedIndexPrice4);
      userIndexCompanyBusiness.SetRecordedIndexPrice(4, userIndexCompany.RecordedIndexPrice5);
      userIndexCompanyBusiness.SetRecordedIndexPrice(5, userIndexCompany.RecordedIndexPrice6);
      userIndexCompanyBusiness.SetRecordedIndexPrice(6, userIndexCompany.RecordedIndexPrice7);
      userIndexCompanyBusiness.SetRecordedIndexPrice(7, userIndexCompany.RecordedIndexPrice8);
      userIndexCompanyBusiness.SetRecordedIndexPrice(8, userIndexCompany.RecordedIndexPrice9);
      userIndexCompanyBusiness.SetRecordedIndexPrice(9, userIndexCompany.RecordedIndexPrice10);
      userIndexCompanyBusiness.BuyPrice = userIndexCompany.BuyPrice;
      return userIndexCompanyBusiness;
    }

    public static System.Collections.Generic.IEnumerable<IXNETEC.Business.UserIndexCompany> GetAll () {
      // The table is read once, and the dictionary and the result share the same row objects.
      IEnumerable<IXNETEC.Models.DB.UserIndexCompany> dbList = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.UserIndexCompany>().ToList();
      // Duplicate IndexCompanyId values make ToDictionary throw, which leaves the old dictionary
      // in place.
      _dbObjectDictionary = dbList.ToDictionary(x => x.IndexCompanyId, x => x);
      // The result is lazy, and new business objects are built on each enumeration.
      return dbList.Select(Map);
    }

    public static void Create (this IXNETEC.Business.UserIndexCompany userIndexCompany) {
      IXNETEC.Models.DB.UserIndexCompany userIndexCompanyDB = Map(userIndexCompany);
      userIndexCompanyDB.Create();
      // Uses the id as it stands after Create, and throws if that id is already held.
      _dbObjectDictionary.Add(userIndexCompanyDB.IndexCompanyId, userIndexCompanyDB);
      // Copies the row's id back into the caller's object.
      userIndexCompany.IndexCompanyId = userIndexCompanyDB.IndexCompanyId;
    }

    public static void Save (this IXNETEC.Business.UserIndexCompany userIndexCompany) {
      Map(userIndexCompany).Save();
    }
    
    public static void Remove (this IXNETEC.Business.UserIndexCompany userIndexCompany) {
      Map(userIndexCompany).Remove();
    }
  }
}
