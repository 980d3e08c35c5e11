/*
 * Converts investment records between business objects and database rows for the data layer's
 * create, save and remove calls. A static dictionary holds rows by UserInvestmentRecordId. GetAll
 * refills it from the table and Create adds to it. Map reuses the held row for a known id, so Save
 * and Remove pass that same instance to the data layer.
 */
namespace IXNETEC.Models {
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserInvestmentRecordDao {
    /// <summary>
    /// Process-wide and empty at start, so Map creates new rows until GetAll or Create has run.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserInvestmentRecord> _dbObjectDictionary = new System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserInvestmentRecord>();

    private static IXNETEC.Models.DB.UserInvestmentRecord Map (IXNETEC.Business.UserInvestmentRecord userInvestmentRecord) {
      IXNETEC.Models.DB.UserInvestmentRecord userInvestmentRecordDB;
      // On a hit the held row has its InvestmentType and SellCount overwritten in place.
      if (_dbObjectDictionary.ContainsKey(userInvestmentRecord.UserInvestmentRecordId)) userInvestmentRecordDB = _dbObjectDictionary[userInvestmentRecord.UserInvestmentRecordId];
      else userInvestmentRecordDB = new IXNETEC.Models.DB.UserInvestmentRecord();
      userInvestmentRecordDB.UserInvestmentRecordId = userInvestmentRecord.UserInvestmentRecordId;
      userInvestmentRecordDB.InvestmentType = userInvestmentRecord.InvestmentType;
      userInvestmentRecordDB.SellCount = userInvestmentRecord.SellCount;
      return userInvestmentRecordDB;
    }

    private static IXNETEC.Business.UserInvestmentRecord Map (IXNETEC.Models.DB.UserInvestmentRecord userInvestmentRecord) {
      IXNETEC.Business.UserInvestmentRecord userInvestmentRecordBusiness = new IXNETEC.Business.UserInvestmentRecord();
      userInvestmentRecordBusiness.UserInvestmentRecordId = userInvestmentRecord.UserInvestmentRecordId;
      userInvestmentRecordBusiness.InvestmentType = userInvestmentRecord.InvestmentType;
      userInvestmentRecordBusiness.SellCount = userInvestmentRecord.SellCount;
      return userInvestmentRecordBusiness;
    }

    public static System.Collections.Generic.IEnumerable<IXNETEC.Business.UserInvestmentRecord> GetAll () {
      // Materialised once, so the dictionary and the returned sequence refer to the same rows.
      IEnumerable<IXNETEC.Models.DB.UserInvestmentRecord> dbList = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.UserInvestmentRecord>().ToList();
      // A duplicate UserInvestmentRecordId makes ToDictionary throw, and the earlier dictionary is
      // kept.
      _dbObjectDictionary = dbList.ToDictionary(x => x.UserInvestmentRecordId, x => x);
      // The projection is deferred, so new business objects are built on each enumeration.
      return dbList.Select(Map);
    }

    public static void Create (this IXNETEC.Business.UserInvestmentRecord userInvestmentRecord) {
      IXNETEC.Models.DB.UserInvestmentRecord userInvestmentRecordDB = Map(userInvestmentRecord);
      userInvestmentRecordDB.Create();
      // Keyed by the id as it is after Create; Add throws if the key is already held.
      _dbObjectDictionary.Add(userInvestmentRecordDB.UserInvestmentRecordId, userInvestmentRecordDB);
      // Writes the row's id back so the business object matches the stored record.
      userInvestmentRecord.UserInvestmentRecordId = userInvestmentRecordDB.UserInvestmentRecordId;
    }

    public static void Save (this IXNETEC.Business.UserInvestmentRecord userInvestmentRecord) {
      Map(userInvestmentRecord).Save();
    }
    
    public static void Remove (this IXNETEC.Business.UserInvestmentRecord userInvestmentRecord) {
      Map(userInvestmentRecord).Remove();
    }
  }
}
