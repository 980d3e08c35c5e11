/*
 * Persists the single user data record. One static DB object stands for that record: GetAll sets
 * it to the first loaded row, and every business-to-DB Map writes onto that same instance, so
 * Create, Save and Remove all act on it whatever UserId the business object holds. Calling GetAll
 * before Save lets the write reuse the loaded row; without it Map builds a new DB object. Reading
 * returns one business object per row, but only the first row is cached.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserDataDao
  {
    /// <summary>
    /// Null until GetAll finds a row or Map first runs.
    /// </summary>
    private static DB.UserData _dbObject;

    /// <summary>
    /// Copies every business field over the cached object's values in place, so mapping two
    /// business objects in turn leaves only the second one's values; the returned reference is the
    /// field itself.
    /// </summary>
    private static DB.UserData Map(Business.UserData userData)
    {
      // Creating the object here keeps the rest of Map free of null checks when GetAll found no
      // row or was never called.
      if (_dbObject == null)
        _dbObject = new DB.UserData();

      // UserId is overwritten too, so a business object with a different id retargets the cached
      // row instead of selecting another one.
      _dbObject.UserId = userData.UserId;
      _dbObject.PlayerName = userData.PlayerName;
      _dbObject.UserCoin = userData.UserCoin;
      _dbObject.UserGem = userData.UserGem;
      _dbObject.UserLearning = userData.UserLearning;
      _dbObject.Inited = userData.Inited;
      _dbObject.LaunchTime = userData.LaunchTime;
      _dbObject.LaunchVersion = userData.LaunchVersion;
      _dbObject.GameTime = userData.GameTime;
      _dbObject.SignOutTime = userData.SignOutTime;
      _dbObject.BuyRecommendRemainTime = userData.BuyRecommendRemainTime;
      _dbObject.SellRecommendRemainTime = userData.SellRecommendRemainTime;
      _dbObject.NewsRemainTime = userData.NewsRemainTime;
      _dbObject.TraderSleepRemainTime = userData.TraderSleepRemainTime;
      _dbObject.AdsGemRemainTime = userData.AdsGemRemainTime;
      _dbObject.OfflineVaultCoin = userData.OfflineVaultCoin;
      _dbObject.MaxProfit = userData.MaxProfit;
      _dbObject.BecomeTrillionaire = userData.BecomeTrillionaire;
      _dbObject.WorldMapId = userData.WorldMapId;
      _dbObject.UserToken = userData.UserToken;
      _dbObject.WorldMapButtonActive = userData.WorldMapButtonActive;
      _dbObject.MarginalTraderCoolDownRemainTime = userData.MarginalTraderCoolDownRemainTime;

      _dbObject.DailyBonusCurrentGroupId = userData.DailyBonusCurrentGroupId;
      _dbObject.DailyBonusLastCollectDay = userData.DailyBonusLastCollectDay;
      _dbObject.DailyBonusLastCollectTimestamp = userData.DailyBonusLastCollectTimestamp;

      _dbObject.IndexTradingSuccessCount = userData.IndexTradingSuccessCount;

      _dbObject.CurrentTokenTapCount = userData.CurrentTokenTapCount;
      _dbObject.RewardTokenTapCount = userData.RewardTokenTapCount;
      _dbObject.RewardTokenSeq = userData.RewardTokenSeq;

      _dbObject.CurrentGemTapCount = userData.CurrentGemTapCount;
      _dbObject.RewardGemTapCount = userData.RewardGemTapCount;
      _dbObject.RewardGemSeq = userData.RewardGemSeq;
      _dbObject.UserKey = userData.UserKey;

      _dbObject.LendSuccessCount = userData.LendSuccessCount;
      _dbObject.TotalLendCollected = userData.TotalLendCollected;

      _dbObject.TotalLended = userData.TotalLended;
      _dbObject.LendPopularity = userData.LendPopularity;

      _dbObject.DynamicQuestCooldown = userData.DynamicQuestCooldown;

      _dbObject.LastQuestId = userData.LastQuestId;
      _dbObject.RemoveAds = userData.RemoveAds;
      _dbObject.StartBundleFinalType = userData.StartBundleFinalType;
      _dbObject.CurrentBundleId = userData.CurrentBundleId;

      return _dbObject;
    }

    /// <summary>
    /// Builds a new business object on each call, so assigning its properties does not change the
    /// DB object until it is mapped back through Save or Create.
    /// </summary>
    private static Business.UserData Map(DB.UserData userData)
    {
      var newObject = new Business.UserData
      {
        UserId = userData.UserId,
        PlayerName = userData.PlayerName,
        UserCoin = userData.UserCoin,
        UserGem = userData.UserGem,
        UserLearning = userData.UserLearning,
        Inited = userData.Inited,
        LaunchTime = userData.LaunchTime,
        LaunchVersion = userData.LaunchVersion,
        GameTime = userData.GameTime,
        SignOutTime = userData.SignOutTime,
        BuyRecommendRemainTime = userData.BuyRecommendRemainTime,
        SellRecommendRemainTime = userData.SellRecommendRemainTime,
        NewsRemainTime = userData.NewsRemainTime,
        TraderSleepRemainTime = userData.TraderSleepRemainTime,
        AdsGemRemainTime = userData.AdsGemRemainTime,
        OfflineVaultCoin = userData.OfflineVaultCoin,
        MaxProfit = userData.MaxProfit,
        BecomeTrillionaire = userData.BecomeTrillionaire,
        WorldMapId = userData.WorldMapId,
        UserToken = userData.UserToken,
        WorldMapButtonActive = userData.WorldMapButtonActive,
        MarginalTraderCoolDownRemainTime = userData.MarginalTraderCoolDownRemainTime,
        DailyBonusCurrentGroupId = userData.DailyBonusCurrentGroupId,
        DailyBonusLastCollectDay = userData.DailyBonusLastCollectDay,
        DailyBonusLastCollectTimestamp = userData.DailyBonusLastCollectTimestamp,
        IndexTradingSuccessCount = userData.IndexTradingSuccessCount,
        CurrentTokenTapCount = userData.CurrentTokenTapCount,
        RewardTokenTapCount = userData.RewardTokenTapCount,
        RewardTokenSeq = userData.RewardTokenSeq,
        CurrentGemTapCount = userData.CurrentGemTapCount,
        RewardGemTapCount = userData.RewardGemTapCount,
        RewardGemSeq = userData.RewardGemSeq,
        UserKey = userData.UserKey,
        LendSuccessCount = userData.LendSuccessCount,
        TotalLendCollected = userData.TotalLendCollected,
        TotalLended = userData.TotalLended,
        LendPopularity = userData.LendPopularity,
        DynamicQuestCooldown = userData.DynamicQuestCooldown,
        LastQuestId = userData.LastQuestId,
        RemoveAds = userData.RemoveAds,
        StartBundleFinalType = userData.StartBundleFinalType,
        CurrentBundleId = userData.CurrentBundleId

      };
      return newObject;
    }

    public static IEnumerable<Business.UserData> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.UserData>().ToList();
      // FirstOrDefault gives null on an empty table; example: rows with ids 1 and 2 load as two
      // business objects, but only row 1 becomes the cached object.
      _dbObject = list.FirstOrDefault();

      // Lazy projection: Map runs again on each enumeration and returns new business objects each
      // time.
      return list.Select(Map);
    }

    public static void Create(this Business.UserData userData)
    {
      // Map already returns the cached object, so obj and _dbObject are the same instance here.
      var obj = Map(userData);
      obj.Create();
      _dbObject = obj;

      // The id left on the row after Create is copied back to the caller's object.
      userData.UserId = obj.UserId;
    }

    public static void Save(this Business.UserData userData)
    {
      // Save writes through the shared instance, so it persists whatever fields this business
      // object carries, including its UserId.
      Map(userData).Save();
    }

    public static void Remove(this Business.UserData userData)
    {
      Map(userData).Remove();
    }
  }
}
