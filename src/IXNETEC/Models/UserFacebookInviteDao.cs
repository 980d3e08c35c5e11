/*
 * Converts Facebook invite records between business objects and database rows, keyed by
 * InviteAmount instead of a separate id. A static dictionary maps InviteAmount to the database
 * row. It is filled by GetAll and extended by Create, and Map reuses a held row so that Save and
 * Remove receive that instance.
 */
namespace IXNETEC.Models {
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserFacebookInviteDao {
    /// <summary>
    /// Because the key is InviteAmount, at most one row per amount can be held here.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserFacebookInvite> _dbObjectDictionary = new System.Collections.Generic.Dictionary<int, IXNETEC.Models.DB.UserFacebookInvite>();

    private static IXNETEC.Models.DB.UserFacebookInvite Map (IXNETEC.Business.UserFacebookInvite userFacebookInvite) {
      IXNETEC.Models.DB.UserFacebookInvite userFacebookInviteDB;
      // An invite with InviteAmount 5 maps onto the held row whose InviteAmount is 5, and only
      // State is really changed on it.
      if (_dbObjectDictionary.ContainsKey(userFacebookInvite.InviteAmount)) userFacebookInviteDB = _dbObjectDictionary[userFacebookInvite.InviteAmount];
      else userFacebookInviteDB = new IXNETEC.Models.DB.UserFacebookInvite();
      userFacebookInviteDB.InviteAmount = userFacebookInvite.InviteAmount;
      userFacebookInviteDB.State = userFacebookInvite.State;
      return userFacebookInviteDB;
    }

    private static IXNETEC.Business.UserFacebookInvite Map (IXNETEC.Models.DB.UserFacebookInvite userFacebookInvite) {
      IXNETEC.Business.UserFacebookInvite userFacebookInviteBusiness = new IXNETEC.Business.UserFacebookInvite();
      userFacebookInviteBusiness.InviteAmount = userFacebookInvite.InviteAmount;
      userFacebookInviteBusiness.State = userFacebookInvite.State;
      return userFacebookInviteBusiness;
    }

    public static System.Collections.Generic.IEnumerable<IXNETEC.Business.UserFacebookInvite> GetAll () {
      IEnumerable<IXNETEC.Models.DB.UserFacebookInvite> dbList = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.UserFacebookInvite>().ToList();
      // Two rows with the same InviteAmount make ToDictionary throw, and the old dictionary stays.
      _dbObjectDictionary = dbList.ToDictionary(x => x.InviteAmount, x => x);
      // The result is lazy; each enumeration creates new business objects.
      return dbList.Select(Map);
    }

    public static void Create (this IXNETEC.Business.UserFacebookInvite userFacebookInvite) {
      IXNETEC.Models.DB.UserFacebookInvite userFacebookInviteDB = Map(userFacebookInvite);
      userFacebookInviteDB.Create();
      // No key is copied back here, because InviteAmount is a value the caller set. Add throws if
      // that amount is already held.
      _dbObjectDictionary.Add(userFacebookInviteDB.InviteAmount, userFacebookInviteDB);
    }

    public static void Save (this IXNETEC.Business.UserFacebookInvite userFacebookInvite) {
      Map(userFacebookInvite).Save();
    }
    
    public static void Remove (this IXNETEC.Business.UserFacebookInvite userFacebookInvite) {
      Map(userFacebookInvite).Remove();
    }
  }
}
