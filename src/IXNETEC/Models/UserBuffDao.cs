/*
 * Mirrors user buff rows as business objects. GetAll refreshes a static id-keyed cache of DB rows.
 * Mapping from business to DB edits the cached row for that id or builds a new one, so Save and
 * Remove act on the same instance GetAll loaded.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserBuffDao
  {
    /// <summary>
    /// Replaced by GetAll and grown by Create.
    /// </summary>
    private static Dictionary<int, DB.UserBuff> _dbObjectDictionary = new Dictionary<int, DB.UserBuff>();

    private static DB.UserBuff Map(Business.UserBuff userBuff)
    {
      var obj = !_dbObjectDictionary.ContainsKey(userBuff.UserBuffId) ? new DB.UserBuff() : _dbObjectDictionary[userBuff.UserBuffId];
      obj.UserBuffId = userBuff.UserBuffId;
      obj.BuffType = userBuff.BuffType;
      obj.RemainTime = userBuff.RemainTime;
      obj.Amount = userBuff.Amount;
      obj.WorldMapId = userBuff.WorldMapId;

      return obj;
    }

    private static Business.UserBuff Map(DB.UserBuff userBuff)
    {
      var newObject = new Business.UserBuff
      {
        UserBuffId = userBuff.UserBuffId,
        BuffType = userBuff.BuffType,
        RemainTime = userBuff.RemainTime,
        Amount = userBuff.Amount,
        WorldMapId = userBuff.WorldMapId,
      };
      return newObject;
    }

    public static IEnumerable<Business.UserBuff> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.UserBuff>().ToList();
      // Throws on a duplicate UserBuffId; an empty table leaves an empty cache.
      _dbObjectDictionary = list.ToDictionary(x => x.UserBuffId);

      return list.Select(Map);
    }

    public static void Create(this Business.UserBuff userBuff)
    {
      var obj = Map(userBuff);
      obj.Create();
      _dbObjectDictionary.Add(obj.UserBuffId, obj);

      // Copies back the id the row holds after Create, so later Save calls find the same cached
      // row.
      userBuff.UserBuffId = obj.UserBuffId;
    }

    public static void Save(this Business.UserBuff userBuff)
    {
      Map(userBuff).Save();
    }

    public static void Remove(this Business.UserBuff userBuff)
    {
      Map(userBuff).Remove();
    }
  }
}
