/*
 * Keeps user achievement rows in step with business objects. GetAll loads the table and caches
 * each DB row by id in a static dictionary. Create, Save and Remove map a business object back
 * onto the cached row with the same id, or onto a new DB object if none is cached, before handing
 * it to the data layer.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserAchievementDao
  {
    private static Dictionary<int, DB.UserAchievement> _dbObjectDictionary =
      new Dictionary<int, DB.UserAchievement>();

    private static DB.UserAchievement Map(Business.UserAchievement userAchievement)
    {
      // Example: after GetAll loads ids 3 and 7, an achievement with id 7 updates cached row 7 in
      // place, while id 9 gets a fresh DB object.
      var obj = !_dbObjectDictionary.ContainsKey(userAchievement.UserAchievementId) ? new DB.UserAchievement() : _dbObjectDictionary[userAchievement.UserAchievementId];
      obj.UserAchievementId = userAchievement.UserAchievementId;
      obj.AchievementType = userAchievement.AchievementType;
      obj.Rating = userAchievement.Rating;
      obj.Amount = userAchievement.Amount;

      return obj;
    }

    private static Business.UserAchievement Map(DB.UserAchievement userAchievement)
    {
      var newObject = new Business.UserAchievement
      {
        UserAchievementId = userAchievement.UserAchievementId,
        AchievementType = userAchievement.AchievementType,
        Rating = userAchievement.Rating,
        Amount = userAchievement.Amount,
      };
      return newObject;
    }

    public static IEnumerable<Business.UserAchievement> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.UserAchievement>().ToList();
      // Replaces the whole cache; ToDictionary throws if two rows share an id.
      _dbObjectDictionary = list.ToDictionary(x => x.UserAchievementId);

      return list.Select(Map);
    }

    public static void Create(this Business.UserAchievement userAchievement)
    {
      var obj = Map(userAchievement);
      obj.Create();
      // The key is read after obj.Create(), so the entry uses whatever id the data layer left on
      // the row, and that id is copied back below; Add throws if the id is already cached.
      _dbObjectDictionary.Add(obj.UserAchievementId, obj);

      userAchievement.UserAchievementId = obj.UserAchievementId;
    }

    public static void Save(this Business.UserAchievement userAchievement)
    {
      Map(userAchievement).Save();
    }

    public static void Remove(this Business.UserAchievement userAchievement)
    {
      Map(userAchievement).Remove();
    }
  }
}
