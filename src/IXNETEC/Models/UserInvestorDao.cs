/*
 * Converts investor records between business objects and database rows, and passes them to the
 * data layer's create, save and remove calls. A static dictionary holds rows by InvestorId, but
 * here only Create adds to it, because GetAll does not fill it. As a result, Map reuses a held row
 * only for investors created earlier in the same process. For investors that were only read, Map
 * builds a new row each time.
 */
namespace IXNETEC.Models {
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserInvestorDao {
    /// <summary>
    /// Empty at start, and filled only by Create in this class.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserInvestor> _dbObjectDictionary = new System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserInvestor>();

    private static IXNETEC.Models.DB.UserInvestor Map (IXNETEC.Business.UserInvestor userInvestor) {
      IXNETEC.Models.DB.UserInvestor userInvestorDB;
      // For an investor loaded through GetAll and not created in this process, this lookup misses,
      // so a new row is built.
      if (_dbObjectDictionary.ContainsKey(userInvestor.InvestorId)) userInvestorDB = _dbObjectDictionary[userInvestor.InvestorId];
      else userInvestorDB = new IXNETEC.Models.DB.UserInvestor();
      userInvestorDB.InvestorId = userInvestor.InvestorId;
      userInvestorDB.Unlocked = userInvestor.Unlocked;
      userInvestorDB.TapSeqId = userInvestor.TapSeqId;
      userInvestorDB.Amount = userInvestor.Amount;
      userInvestorDB.RequireAmount = userInvestor.RequireAmount;
      userInvestorDB.ActionType = userInvestor.ActionType;
      userInvestorDB.ActionRemainTime = userInvestor.ActionRemainTime;
      userInvestorDB.NeedReset = userInvestor.NeedReset;
      userInvestorDB.TargetWorldMapId = userInvestor.TargetWorldMapId;
      userInvestorDB.OrgCoolDownTime = userInvestor.OrgCoolDownTime;
      // LocationPath is the last field copied; both Map overloads copy the same fields.
      userInvestorDB.LocationPath = userInvestor.LocationPath;
      return userInvestorDB;
    }

    private static IXNETEC.Business.UserInvestor Map (IXNETEC.Models.DB.UserInvestor userInvestor) {
      IXNETEC.Business.UserInvestor userInvestorBusiness = new IXNETEC.Business.UserInvestor();
      userInvestorBusiness.InvestorId = userInvestor.InvestorId;
      userInvestorBusiness.Unlocked = userInvestor.Unlocked;
      userInvestorBusiness.TapSeqId = userInvestor.TapSeqId;
      userInvestorBusiness.Amount = userInvestor.Amount;
      userInvestorBusiness.RequireAmount = userInvestor.RequireAmount;
      userInvestorBusiness.ActionType = userInvestor.ActionType;
      userInvestorBusiness.ActionRemainTime = userInvestor.ActionRemainTime;
      userInvestorBusiness.NeedReset = userInvestor.NeedReset;
      userInvestorBusiness.TargetWorldMapId = userInvestor.TargetWorldMapId;
      userInvestorBusiness.OrgCoolDownTime = userInvestor.OrgCoolDownTime;
      userInvestorBusiness.LocationPath = userInvestor.LocationPath;
      return userInvestorBusiness;
    }

    public static System.Collections.Generic.IEnumerable<IXNETEC.Business.UserInvestor> GetAll () {
      // Reads the table once and maps it lazily. The dictionary is left unchanged.
      return IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.UserInvestor>().ToList().Select(Map);
    }

    public static void Create (this IXNETEC.Business.UserInvestor userInvestor) {
      IXNETEC.Models.DB.UserInvestor userInvestorDB = Map(userInvestor);
      userInvestorDB.Create();
      // Keys on the id as it stands after Create, and throws if that InvestorId is already held.
      _dbObjectDictionary.Add(userInvestorDB.InvestorId, userInvestorDB);
      // Copies the row's id back into the caller's investor object.
      userInvestor.InvestorId = userInvestorDB.InvestorId;
    }

    public static void Save (this IXNETEC.Business.UserInvestor userInvestor) {
      Map(userInvestor).Save();
    }
    
    public static void Remove (this IXNETEC.Business.UserInvestor userInvestor) {
      Map(userInvestor).Remove();
    }
  }
}
