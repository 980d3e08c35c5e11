namespace IXNETEC.Services
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using IXNETEC.Business;
  using IXNETEC.Models;
  using DefaultPeriodCount = Business.DefaultPeriodCount;
  using Random = UnityEngine.Random;
  using Translation = IXNETEC.Business.Translation;

  public partial class UserService
  {
    private readonly object _achievementLock = new object();
    private readonly object _buffLock = new object();
    private readonly Dictionary<int, float> earningAddAmount = new Dictionary<int, float>();
    private readonly Dictionary<int, float> groupEarningAddAmount = new Dictionary<int, float>();
    private readonly Dictionary<int, float> accuracyAddAmount = new Dictionary<int, float>();
    private readonly Dictionary<int, float> groupAccuracyAddAmount = new Dictionary<int, float>();
    private readonly Dictionary<int, float> learningAddAmount = new Dictionary<int, float>();
    private readonly Dictionary<int, float> tradingLearningAddAmount = new Dictionary<int, float>();
    private readonly Dictionary<int, float> groupTradingLearningAddAmount = new Dictionary<int, float>();
    private int BUFF_COUNT = 10;
    private readonly object _dbLock = new object();
    private readonly object _statsLock = new object();
    private readonly object _currencyLock = new object();
    private readonly object _playerLock = new object();
    private readonly string[] EasterEggNameList = new string[] {"king arthur"};

    #region PROPERTY

    #region Investment

    private long _indexChartMax = -1;
    private long _indexChartMin = -1;

    private readonly object _playerInvestmentLock = new object();
    private readonly object _traderInvestmentLock = new object();

    private int _maxLendPopularity = -1;
    private int _startRandomLenderIndex = -1;

    private int _minInterestPrice = int.MaxValue;
    private int _maxInterestPrice = -1;
    #endregion

    /*
     *  World Map 解锁
     */

    public void UnlockWorldMap(UserWorldMap uwm)
    {
      // Only one key is checked and spent; when the player cannot afford it nothing is saved and
      // the map stays locked.
      if (CanSpendKey(1))
      {
        SpendKey(1);
        uwm.IsOwned = true;
        UserWorldMapDao.Save(uwm);

        // Gacha ranks are cached, so they must be rebuilt after the owned-map set changes or the
        // next draw uses the old map list.
        ResetGachaRankDictionary();
        TaskFullfill(TaskId.UnlockWorld, uwm.WorldMapId, 1);

        // World map 5 also resets lending state: popularity goes to its maximum, a fixed coin
        // grant is made, and the first default rate is reset.
        if (uwm.WorldMapId == 5)
        {
          UserData.LendPopularity = MaxLendPopularity;
          UpdateCurrentCoin(1000,5);
          ResetFirstDefaultRate();
        }
        

        // Passes false so the travel joins the caller's open transaction rather than committing on
        // its own; the single Commit below covers both the unlock and the travel.
        TravelToNewMap(uwm, false);
        //Unlock Trader
        var traderStore = GetUserTraderByTraderId(uwm.WorldMap.InitialTraderId);
        // Only the map's initial trader is created, and only if the player does not own it yet, so
        // unlocking the same map again does not duplicate it.
        if (traderStore != null && traderStore.IsOwned == false)
        {
          CreateUserTrader(traderStore.Trader);
        }

        //Unlock Decoration
        ShowAllSpot();
        

        
        // Grants every decoration flagged Default that belongs to the newly unlocked map.
        foreach (var ud in UserDecorationList.Where(x =>
          x.Decoration.WorldMapId == uwm.WorldMap.WorldMapId && x.Decoration.Default))
        {
          GainDecortaion(ud);
        }
        Connection.Commit();
        // Clears the cached owned-map list so it is rebuilt on the next read and includes this
        // map.
        _ownedWorldMapIdList = null;
        
      }
    }

    /// <summary>
    /// Does nothing when uwm is null or is already the current map. With needCommit false the
    /// caller owns the transaction and must commit it.
    /// </summary>
    public void TravelToNewMap(UserWorldMap uwm, bool needCommit = true)
    {
      if (uwm != null && uwm.WorldMapId != GetCurrentWorldMapId())
      {
        // Uses non-short-circuit &, but both sides are plain bools so the result matches &&. A
        // transaction is opened only when none is open and this call will commit it.
        if (!Connection.IsInTransaction & needCommit)
        {
          Connection.BeginTransaction();
        }

        // The world map id must be saved before the Init calls below, because they read the
        // current map to rebuild traders, spots and decorations.
        UserData.WorldMapId = uwm.WorldMapId;
        UserDataDao.Save(UserData);
        InitAddAllUserTrader();

        InitUserTraderSpot(false);
        InitUserDecorationType();
        InitAddAllTraderInvestment();
        // These flags are set before InitUserData so it sees the map change and the learning
        // reset.
        UserData.TriggerChangeWorldMap = true;
        UserData.TriggerCurrentLearning = true;

        InitUserData();

        GetActiveUserTraderList(0, true);

        // Skill totals are recomputed only after the active trader list has been refreshed, so
        // they count the new map's traders.
        UpdateTraderSkillAmount();

        InitDecorationSkill();
        InitUpdatePlayerSkill();

        InitUserDecorationTrader();

        InitUserRecommendTrader();

        InitAddUserInvestor();

        InitAddUserPolice();

        InitUserMail();

        InitAddAllLend();

        UpdateCurrentEarnCoin();

        UpdateUserInvestorOnChangeWorld();

        UpdateTraderNeverSleep();
        // With the never-sleep effect active, traders already asleep on the new map are woken
        // straight away.
        if (_TraderNeverSleep == true)
        {
          foreach (var ut in GetActiveUserTraderList(0, false).Where(x => x.ActionType == "IdleSleep"))
          {
            WakeUpTrader(ut);
          }
        }

        // The leaderboard baseline is taken from the new map's coin total.
        LastLeaderboardCoin = GetPlayerMaxCoin();

        if (needCommit)
        {
          Connection.Commit();
        }
      }
    }

    #region World

    /// <summary>
    /// 0 stands for the current map. An unknown map id returns an empty string rather than null.
    /// </summary>
    public string GetCoinIconName(int worldMapId = 0)
    {
      if (worldMapId == 0)
      {
        worldMapId = GetCurrentWorldMapId();
      }
      var worldMap = GetWorldMap(worldMapId);
      if (worldMap != null)
      {
        return worldMap.CoinIconSpriteName;
      }
      return string.Empty;
    }

    public string GetLearningIconName(int worldMapId = 0)
    {
      if (worldMapId == 0)
      {
        worldMapId = GetCurrentWorldMapId();
      }
      var worldMap = GetWorldMap(worldMapId);
      if (worldMap != null)
      {
        return worldMap.LearningIconSpriteName;
      }
      return string.Empty;
    }

    /// <summary>
    /// The gem icon is shared by every map, so worldMapId is ignored.
    /// </summary>
    public string GetGemIconName(int worldMapId = 0)
    {
      return "icon_gem";
    }

    /// <summary>
    /// Matching ignores case, so "Coin" and "COIN" resolve alike. Unknown currencies give an empty
    /// string; a null currency throws.
    /// </summary>
    public string GetCurrencyIconName(string currency) {
      var curr = currency.ToLower();
      if (curr == "coin")
      {
        return GetCoinIconName();
      }
      else if (curr == "learning")
      {
        return GetLearningIconName();
      }
      else if (curr == "gem")
      {
        return GetGemIconName();
      }
      else if (curr == "token")
      {
        return "icon_token";
      }
      else if (curr == "key")
      {
        return "icon_key";
      }
      return string.Empty;
    }
    

    public bool IsUnlockedWorldMap(int worldMapId = 0)
    {
      if (worldMapId == 0)
      {
        worldMapId = GetCurrentWorldMapId();
      }

      return _userWorldMapDictionary.ContainsKey(worldMapId) &&
             _userWorldMapDictionary[worldMapId].IsOwned;
    }

    public long GetEarnKeyTarget(int worldMapId = 0)
    {
      if (worldMapId == 0)
      {
        worldMapId = GetCurrentWorldMapId();
      }

      if (_userWorldMapDictionary.ContainsKey(worldMapId) == false)
      {
        return 0;
      }

      // The key target comes from the static map definition, not from player progress. An unknown
      // map gives 0.
      return _userWorldMapDictionary[worldMapId].WorldMap.GainKeyTarget;
    }


    public bool IsKeyEarned(int worldMapId = 0)
    {
      if (worldMapId == 0)
      {
        worldMapId = GetCurrentWorldMapId();
      }

      if (_userWorldMapDictionary.ContainsKey(worldMapId) == false)
      {
        return false;
      }

      return _userWorldMapDictionary[worldMapId].IsKeyEarned;
    }

    /// <summary>
    /// Each map awards its key at most once, because the IsKeyEarned flag is saved before the key
    /// is granted.
    /// </summary>
    public void EarnWorldKey(int worldMapId = 0)
    {
      if (worldMapId == 0)
      {
        worldMapId = GetCurrentWorldMapId();
      }
      if (_userWorldMapDictionary.ContainsKey(worldMapId) && _userWorldMapDictionary[worldMapId].IsKeyEarned == false)
      {
        _userWorldMapDictionary[worldMapId].IsKeyEarned = true;
        UserWorldMapDao.Save(_userWorldMapDictionary[worldMapId]);

        EarnKey(1);
      }
    }


    /// <summary>
    /// Returns the first investor whose unlock map matches. When none matches it falls back to
    /// investor id 1.
    /// </summary>
    public int GetWorldInfoInvestorId(int worldMapId = 0)
    {
      if (worldMapId == 0)
      {
        worldMapId = GetCurrentWorldMapId();
      }

      foreach (var inv in InvestorDictionary)
      {
        if (inv.Value.UnlockWorldMapId == worldMapId)
        {
          return inv.Key;
        }
      }

      return 1;
    }

    #endregion

    #endregion
    
    /// <summary>
    /// Zeroes coin and learning on every world map, owned or not, saving each one separately with
    /// no transaction.
    /// </summary>
    public void ResetAllCoinAndLearning()
    {
      foreach (var uwm in UserWorldMapDictionary)
      {
        uwm.Value.UserCoin = 0;
        uwm.Value.UserLearning = 0;
        UserWorldMapDao.Save(uwm.Value);
      }
    }

    #region Player Stats

    /// <summary>
    /// Holds per-rank bonus amounts for a skill. Index 0 is the base that applies at every rank;
    /// indexes 1..MaxRank add rank-specific bonuses.
    /// </summary>
    public class SkillData
    {
      public int SkillId;
      public string SkillType;
      private int _count;

      public int Count
      {
        get { return _count; }
      }

      public const int MaxRank = 5;
      public float[] Amounts;

      public SkillData()
      {
        var length = MaxRank + 1;
        Amounts = new float[length];
        for (var i = 0; i < length; i++)
        {
          Amounts[i] = 0;
        }
      }

      /// <summary>
      /// An out-of-range rank is ignored for the amount but still increments Count, so Count tracks
      /// how many times the skill was added, not the sum.
      /// </summary>
      public void AddAmount(float amount, int rank = 0)
      {
        if (rank < Amounts.Length)
        {
          Amounts[rank] += amount;
        }

        _count += 1;
      }

      public void ReduceAmount(float amount, int rank = 0)
      {
        if (rank < Amounts.Length)
        {
          Amounts[rank] -= amount;
        }

        // Count can go negative if removals outnumber additions.
        _count -= 1;
      }

      /// <summary>
      /// Returns base plus the bonus for the given rank. For example, Amounts[0]=0.1 and
      /// Amounts[3]=0.05 give 0.15 at rank 3 and 0.1 at rank 0 or rank 9. Zero is returned only
      /// when Count is exactly 0.
      /// </summary>
      public float GetAmount(int rank = 0)
      {
        //No Skill
        if (this._count == 0)
        {
          return 0.0f;
        }

        var ret = Amounts[0];
        if (rank > 0 && rank < Amounts.Length)
        {
          ret += Amounts[rank];
        }

        return ret;
      }
    }

    #endregion

    #region Skill

    #endregion

    #region Decoration

    // A repeat of DefaultPeriodContainer in UserService.InvestmentAndLendCollections.cs, which its callers use; one copy is built.
#if false
    /// <summary>
    /// Keyed by PaymentCount. Adding a later row with the same PaymentCount replaces the earlier
    /// one.
    /// </summary>
    public class DefaultPeriodContainer
    {
      private Dictionary<int, DefaultPeriodCount> _defaultPeriodCountDictionary;

      private Dictionary<int, DefaultPeriodCount> DefaultPeriodCountDictionary
      {
        get
        {
          if (_defaultPeriodCountDictionary == null)
          {
            _defaultPeriodCountDictionary = new Dictionary<int, DefaultPeriodCount>();
          }

          return _defaultPeriodCountDictionary;
        }
      }

      public void AddDefaultPeriodCount(DefaultPeriodCount dpc)
      {
        DefaultPeriodCountDictionary[dpc.PaymentCount] = dpc;
      }
    }
#endif

    /// <summary>
    /// Groups configs by lend period. Within a period, the first entry with a matching interest
    /// rate wins.
    /// </summary>
    public class InterestDefaultConfigContainer
    {
      private Dictionary<string, List<InterestDefaultConfig>> _interestDefaultConfigDictionary;

      private Dictionary<string, List<InterestDefaultConfig>> InterestDefaultConfigDictionary
      {
        get
        {
          if (_interestDefaultConfigDictionary == null)
          {
            _interestDefaultConfigDictionary = new Dictionary<string, List<InterestDefaultConfig>>();
          }

          return _interestDefaultConfigDictionary;
        }
      }

      public void AddInterestDefaultConfig(InterestDefaultConfig idc)
      {
        if (!InterestDefaultConfigDictionary.ContainsKey(idc.LendPeriod))
        {
          InterestDefaultConfigDictionary[idc.LendPeriod] = new List<InterestDefaultConfig>();
        }

        InterestDefaultConfigDictionary[idc.LendPeriod].Add(idc);
      }

      public InterestDefaultConfig GetInterestDefaultConfig(string lendPeriod, int interestRate)
      {
        if (InterestDefaultConfigDictionary.ContainsKey(lendPeriod))
        {
          for (int i = 0; i < InterestDefaultConfigDictionary[lendPeriod].Count; i++)
          {
            if (InterestDefaultConfigDictionary[lendPeriod][i].InterestRate == interestRate)
            {
              return InterestDefaultConfigDictionary[lendPeriod][i];
            }
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Keyed by lend period, where the last row added wins. _maxCap keeps the largest InvestmentCap
    /// ever added, even from a row that was later replaced.
    /// </summary>
    public class LenderConfigContainer
    {
      private Dictionary<string, LenderConfig> _lenderConfigDictionary;
      private long _maxCap = 0;

      private Dictionary<string, LenderConfig> LenderConfigDictionary
      {
        get
        {
          if (_lenderConfigDictionary == null)
          {
            _lenderConfigDictionary = new Dictionary<string, LenderConfig>();
          }

          return _lenderConfigDictionary;
        }
      }

      public void AddLenderConfig(LenderConfig lc)
      {
        LenderConfigDictionary[lc.LendPeriod] = lc;
        if (_maxCap < lc.InvestmentCap)
        {
          _maxCap = lc.InvestmentCap;
        }
      }

      public LenderConfig GetLenderConfig(string lendPeriod)
      {
        if (LenderConfigDictionary.ContainsKey(lendPeriod))
        {
          return LenderConfigDictionary[lendPeriod];
        }

        return null;
      }
    }

    public class LendChartPatternContainer
    {
      private int _patternId;
      private string _patternType;

      private Dictionary<int, LendChartPattern> _lendChartPatternList;

      private Dictionary<int, LendChartPattern> LendChartPatternList
      {
        get
        {
          if (_lendChartPatternList == null)
          {
            _lendChartPatternList = new Dictionary<int, LendChartPattern>();
          }

          return _lendChartPatternList;
        }
      }

      public string PatternType
      {
        get { return _patternType; }
      }

      public int PatternId
      {
        get { return _patternId; }
      }
      public LendChartPatternContainer(int patternId, string patternType)
      {
        _patternId = patternId;
        _patternType = patternType;
      }

      /// <summary>
      /// Keyed by IndexPrice; Dictionary.Add throws on a duplicate price.
      /// </summary>
      public void AddLendChartPattern(LendChartPattern lcp)
      {
        LendChartPatternList.Add(lcp.IndexPrice, lcp);
      }

      public LendChartPattern GetLendChartPattern(int price)
      {
        if (LendChartPatternList.ContainsKey(price))
        {
          return LendChartPatternList[price];
        }

        return null;
      }
    }
    #endregion

    #region NPC

    private static readonly object _massiveEarnCoinLock = new object();
    public static int UniqueIdTest = 1000;

    #endregion

    #region Mail System


    private readonly object _mailLock = new object();

    #endregion

    #region News

    public Queue<UserNewsRecord> NewsRecordQueue = new Queue<UserNewsRecord>();

    #endregion

    #region Npc

    private readonly object _npcLock = new object();

    #endregion

    #region PlayerSkill



    #endregion

    #region PlayerSkillState
    private readonly object _playerSkillLock = new object();

    #endregion

    #region TapSequence

    private int _minTapSequence = -1;
    private int _maxTapSequence = -1;

    private int _startRandomIndex = -1;

    #endregion

    #region Translation

    public class TranslationData
    {
      private List<TranslationNew> _translationList;

      private List<TranslationNew> TranslationList
      {
        get
        {
          if (_translationList == null)
          {
            _translationList = new List<TranslationNew>();
          }

          return _translationList;
        }
      }

      public void AddTranslation(TranslationNew tn)
      {
        TranslationList.Add(tn);
      }

      /// <summary>
      /// With several translations it picks one at random each call, so repeated calls may return
      /// different text. A language missing from the switch yields an empty string.
      /// </summary>
      public string GetTranslatedMessage(Translation.Language index)
      {
        if (TranslationList.Count == 0)
        {
          return string.Empty;
        }

        TranslationNew tm = null;
        if (TranslationList.Count == 1)
        {
          tm = TranslationList[0];
        }
        else
          tm = TranslationList[Random.Range(0, TranslationList.Count)];

        {

          if (tm != null)
          {
            var retString = string.Empty;
            switch (index)
            {
              case Translation.Language.en:
                retString = tm.Eng;
                break;
              case Translation.Language.zhcn:
                retString = tm.Cn;
                break;
              case Translation.Language.zhtw:
                retString = tm.Zh;
                break;
              case Translation.Language.jp:
                retString = tm.Jp;
                break;
              case Translation.Language.fr:
                retString = tm.Fr;
                break;
              case Translation.Language.ptbr:
                retString = tm.Ptbr;
                break;
              case Translation.Language.kr:
                retString = tm.Kr;
                break;
            }

            return retString;
          }
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// zhtw is the starting language.
    /// </summary>
    private Translation.Language _currentLang = Translation.Language.zhtw;

    #endregion

    #region Tutorial

    private readonly object _tutorialLock = new object();

    #endregion

    #region GameProgress

    private readonly object gameProgressLock = new object();

    #endregion

    #region TraderSleep

    private readonly object _traderSleepLock = new object();

    #endregion
  }
}
