/*
 * Syncs decoration ownership records with business objects, keyed by DecorationId rather than by a
 * separate row id. GetAll caches the loaded rows in a static dictionary, and writes map onto the
 * cached row for that decoration or onto a new DB object.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserDecorationDao
  {
    private static Dictionary<int, DB.UserDecoration> _dbObjectDictionary =
      new Dictionary<int, DB.UserDecoration>();

    private static DB.UserDecoration Map(Business.UserDecoration userDecoration)
    {
      // Example: if GetAll loaded decoration 4, saving decoration 4 with Owned changed edits that
      // cached row in place, while decoration 5, not yet cached, gets a new DB object.
      var obj = !_dbObjectDictionary.ContainsKey(userDecoration.DecorationId) ? new DB.UserDecoration() : _dbObjectDictionary[userDecoration.DecorationId];
      obj.DecorationId = userDecoration.DecorationId;
      obj.Owned = userDecoration.Owned;

      return obj;
    }

    private static Business.UserDecoration Map(DB.UserDecoration userDecoration)
    {
      var newObject = new Business.UserDecoration
      {
        DecorationId = userDecoration.DecorationId,
        Owned = userDecoration.Owned
      };
      return newObject;
    }

    public static IEnumerable<Business.UserDecoration> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.UserDecoration>().ToList();
      _dbObjectDictionary = list.ToDictionary(x => x.DecorationId);

      return list.Select(Map);
    }

    public static void Create(this Business.UserDecoration userDecoration)
    {
      var obj = Map(userDecoration);
      obj.Create();
      // Add throws if this DecorationId is already cached, for instance when Create is called for
      // a decoration that GetAll has loaded.
      _dbObjectDictionary.Add(obj.DecorationId, obj);

      userDecoration.DecorationId = obj.DecorationId;
    }

    public static void Save(this Business.UserDecoration userDecoration)
    {
      Map(userDecoration).Save();
    }

    public static void Remove(this Business.UserDecoration userDecoration)
    {
      Map(userDecoration).Remove();
    }
  }
}
