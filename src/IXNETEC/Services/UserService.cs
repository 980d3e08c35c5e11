/*
 * A partial UserService that holds the game's cached player and config state as lazily filled
 * fields and properties. Each cached property reads its table through a DAO on first access, keeps
 * the result in a backing field, and returns that cached object on every later read. Properties
 * marked [Preload] are found by reflection in PreloadPropertyList, sorted by name. Several getters
 * also link rows to other data (achievements, decorations) or create and persist a default row.
 * The buff getters combine the stored add-amounts with decoration and player-custom skill amounts
 * into multipliers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Melsatra;
using Melsatra.Data;
using SQLite4Unity3d;
using System.Reflection;
using IXNETEC.Business;
using IXNETEC.Models;
using Melsatra.AdsService;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.ObjectModel;
using IXNETEC.Managers;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        #region Fields
        /// <summary>
        /// Backing fields for the lazily loaded collections below. Null means "not loaded yet"; the
        /// matching property fills the field on its first read and returns the same instance after
        /// that, so changes made to the returned list also change the cache.
        /// </summary>
        private List<Business.Achievement> _AchievementList;
        private List<Business.UserAchievement> _UserAchievementList;
        private List<Business.BubbleText> _BubbleTextList;
        /// <summary>
        /// _giftBoxAddAmount is returned whole as a multiplier by GiftBoxBuff when it is positive,
        /// while _coinTapAddAmount is added onto a base of 1 in CoinTapBuff.
        /// </summary>
        private float _giftBoxAddAmount;
        private float _coinTapAddAmount;
        private float _groupTraderUpgradeCoinReduce;
        private Dictionary<int, float> _earningAddAmount;
        private Dictionary<int, float> _groupEarningAddAmount;
        private Dictionary<int, float> _accuracyAddAmount;
        private Dictionary<int, float> _groupAccuracyAddAmount;
        private Dictionary<int, float> _learningAddAmount;
        private Dictionary<int, float> _tradingLearningAddAmount;
        private Dictionary<int, float> _groupTradingLearningAddAmount;
        /// <summary>
        /// These underscore-prefixed amounts are what the public getters below return, some as-is
        /// and one with a decoration bonus added.
        /// </summary>
        private int _tapEventCooldownReduceAmount;
        private int _tapEventDurationAddAmount;
        private float _grpPoliceBribeChanceAmount;
        private float _traderChanceAddAmount;
        private float _grpFrenzyChanceAddAmount;
        private float _grpTraderJailTimeReduce;
        private float _playerSkillTimeReduceAmount;
        private float _grpMarginalBorrowAddAmount;
        private float _grpMarginalTradeCooldownReduceAmount;
        private float _gemTradingChanceIncrease;
        private float giftBoxAddAmount;
        private float coinTapAddAmount;
        private int tapEventCooldownReduceAmount;
        private int tapEventDurationAddAmount;
        private float grpPoliceBribeChanceAmount;
        private float traderChanceAddAmount;
        private float grpFrenzyChanceAddAmount;
        private float grpTraderJailTimeReduce;
        private float playerSkillTimeReduceAmount;
        private float grpMarginalBorrowAddAmount;
        private float grpMarginalTradeCooldownReduceAmount;
        private float gemTradingChanceIncrease;
        private float groupTraderUpgradeCoinReduce;
        private List<Business.UserBuff> _UserBuffList;
        /// <summary>
        /// Service and connection handles, each resolved through SC on first use by its protected
        /// property and then reused.
        /// </summary>
        private IUnitOfWork _UnitOfWork;
        private SQLiteConnection _Connection;
        private SocialService _SocialService;
        private StatisticsService _StatisticsService;
        private SoundManager _SoundManager;
        /// <summary>
        /// Caches the reflection scan done by PreloadPropertyList, so the property walk happens
        /// only once per instance.
        /// </summary>
        private List<PropertyInfo> _PreloadPropertyList;
        private UserStats _UserStats;
        private UserData _UserData;
        private long _achievementCollectCoin;
        private long _massiveEarnCoinDivision;
        private long _massiveEarnCoinStack;
        private UserPlayer _UserPlayer;
        private bool _fingerDown;
        private GeneralConfig _GeneralConfig;
        private InitialConfig _InitialConfig;
        /// <summary>
        /// Decoration rows keyed by DecorationId, filled by DecorationDictionary;
        /// UserDecorationList resolves each user decoration through GetDecoration.
        /// </summary>
        private Dictionary<int, Decoration> _decorationDictionary;
        private Dictionary<int, int> _decorationThemeItemCountDictionary;
        private List<UserDecoration> _UserDecorationList;
        /// <summary>
        /// User decoration type rows grouped into one list per WorldMapId.
        /// </summary>
        private Dictionary<int, List<UserDecorationType>> _userDecorationTypeDictionary;
        private Dictionary<int, SkillData> _decorateSkillIdDictionary;
        /// <summary>
        /// These two are filled together: building the event dictionary also collects every event
        /// item id by item type into _allEventItemId.
        /// </summary>
        private Dictionary<int, EventData> _eventDataDictionary;
        private Dictionary<string, HashSet<int>> _allEventItemId;
        #endregion

        #region IndexChart
        private Dictionary<int, List<IndexChartPattern>> _indexChartPatternDict;
        private Dictionary<int, string> _indexChartPatternToTypeDict;
        private Dictionary<int, UserIndexChart> _UserIndexChartDict;
        private List<IndexCompany> _indexCompanyList;
        private Dictionary<int, IndexRecommendationConfig> _indexRecommendationConfigDict;
        private Dictionary<string, List<IndexRecommendationConfig>> _indexPriceToRecommendationDict;
        private Dictionary<int, UserIndexCompany> _userIndexCompanyDict;
        private List<UserIndexCompany> _userIndexCompanyList;
        /// <summary>
        /// An ObservableCollection raises CollectionChanged on add, remove and clear, so anything
        /// bound to it sees changes to the invested set.
        /// </summary>
        private ObservableCollection<UserIndexCompany> _investedIndexCompanyList;
        #endregion

        #region Investment
        private List<PlayerInvestment> _PlayerInvestmentList;
        private List<UserPlayerInvestment> _UserPlayerInvestmentList;
        /// <summary>
        /// ObservableCollection, so subscribers are notified when owned investments are added or
        /// removed.
        /// </summary>
        private ObservableCollection<UserPlayerInvestment> _OwnedPlayerInvestmentList;

        private List<PlayerInvestmentPattern> _PlayerInvestmentPatternList;
        private List<UserInvestmentRecord> _UserInvestmentRecordList;
        private List<TraderInvestmentConfig> _TraderInvestmentConfigList;
        private Dictionary<int, List<TraderInvestment>> _worldTraderInvestmentDictionary;
        private Dictionary<int, TraderInvestment> _traderInvestmentDictionary;
        private List<TraderInvestment> _TraderInvestmentList;
        private Dictionary<int, List<UserTraderInvestment>> _worldToUserTraderInvestmentDictionary;

        private int _initTime;
        private Dictionary<int, TapEventNew> _tapEventNewDictionary;
        private Dictionary<int, Investor> _investorDictionary;
        private Dictionary<int, UserInvestor> _userInvestorDictionary;
        private List<int> _availUserInvestorIdList;
        private CurrentUserInvestor _currentUserInvestor;
        
        private Dictionary<int, FacebookInvite> _FacebookInviteDictionary;
        private Dictionary<int, UserFacebookInvite> _userFacebookInviteDictionary;
        private bool _finishInvite;
        private Dictionary<int, Lender> _lenderDictionary;
        private Dictionary<int, LenderClassTypeUnlock> _lenderClassDictionary;
        private Dictionary<int, DefaultPeriodContainer> _defaultPeriodDictionary;
        private List<HistoricalDefaultConfig> _historicalDefaultConfigList;
        private Dictionary<int, InterestDefaultConfigContainer> _interestDefaultDictionary;
        private Dictionary<int, LenderConfigContainer> _lenderConfigDictionary;
        private Dictionary<int, LenderRefresh> _lenderRefreshDictionary;
        
        private Dictionary<int, UserLender> _userLenderDictionary;
        private Dictionary<int, UserLendRecord> _userLendRecordDictionary;
        private const string FirstDefaultRate = "first_default_rate";
        private List<int> _allLenderClass;
        private const int FirstLendAmount = 1000;
        private List<int> _randomLenderIdList;

        private LendChartPattern _firstPattern;
        private Dictionary<int, LendChartPatternContainer> _lendChartPatternDictionary;
        private Dictionary<int, UserLendChart> _userLendChartDictionary;

        private IAdsService _adsService;
        private List<Mail> _MailList;
        private Dictionary<int, UserMail> _userMailDictionary;
        private Mail _adsGemMail;
        private List<News> _NewsList;
        private List<NewsConfig> _NewsConfigList;
        public const int NEWS_RECORD_COUNT = 10;
        private List<UserNewsRecord> _UserNewsRecordList;

        private Dictionary<int, UserDecorationTrader> _userDecorationTraderDictionary;
        private Dictionary<int, UserRecommendTrader> _userRecommendTraderDictionary;
        private List<PoliceConfig> _PoliceConfigList;
        private Dictionary<int, UserPolice> _userPoliceDictionary;

        private Dictionary<int, PlayerCustom> _playerCustomDictionary;
        private Dictionary<string, Dictionary<string, List<int>>> _playerCustomTypeToGenderDictionary;
        private Dictionary<string, Dictionary<string, List<int>>> _defaultPlayerCustom;
        private const int DefaultPlayerCustomIdBelow = 100;
        private Dictionary<int, UserPlayerCustom> _userPlayerCustomDictionary;

        private Dictionary<string, Queue<int>> _unlockMaxCoinPlayerCustom;
        private Dictionary<string, Dictionary<string, int>> _unlockAchievementPlayerCustomDictionary;

        private string _playerGender;
        private Dictionary<string, int> _wearedDictionary;
        private Dictionary<int, SkillData> _wearContainSkillIdSet;

        private Dictionary<QuestType, List<int>> _availQuestDictionary;
        private List<int> _lockedQuestList;
        private Dictionary<int, UserQuest> _userQuestDictionary;
        private UserQuest _currentQuest;
        private Dictionary<int, Skill> _skillDictionary;
        private List<SkillUpgrade> _SkillUpgradeList;

        private Dictionary<int, UserSkill> _userSkillDictionary;
        private Dictionary<int, Dictionary<int, UserSkill>> _worldUserSkillDictionary;

        /// <summary>
        /// Plain public fields with no getter logic, so they stay null until something assigns
        /// them.
        /// </summary>
        public UserSkill CoinTap;
        public UserSkill StockTradingLicense;
        public UserSkill ArtifactTradingLicense;
        public UserSkill BondTradingLicense;
        
        private Dictionary<string, List<Skill>> _mapSkillListDicitonary;
        private Dictionary<string, List<Skill>> _mapSkillToDisplayLocationDictionary;
        
        private List<TraderSkill> _TraderSkillList;

        private int _currentCoinTap;
        private int _currentCoinHold;
        
        private List<StoreProduct> _StoreProductList;
        private List<StoreProductBundle> _StoreProductBundleList;
        private List<UserStoreProductBundle> _UserStoreProductBundleList;
        private Dictionary<int, UserStoreProduct> _UserStoreProductDict;

        private Dictionary<int, IXNETEC.Business.StartBundleSeq> _startBundleSeqDictionary;
        private Dictionary<int, EventStoreProductContainer> _eventStoreProductDictionary;
        private Dictionary<int, IXNETEC.Business.TapSequence> _tapSequenceDictionary;

        private List<TraderConfig> _TraderConfigList;
        private List<TraderGetchaConfig> _TraderGetchaConfigList;
        private Dictionary<int, Trader> _traderDictionary;
        private List<int> _premiumTraderIdList;
        private Dictionary<int, List<int>> _traderGachaRankDictionary;
        private Dictionary<int, Dictionary<int, Dictionary<int, TraderUpgrade>>> _traderUpgradeDictionary;
        private Dictionary<int, UserTraderLevel> _userTraderLevelDictionary;
        private Dictionary<int, int> _traderIdToUserTraderIdDictionary;
        private Dictionary<int, UserTrader> _userTraderDictionary;
        /// <summary>
        /// ObservableCollection, so subscribers get CollectionChanged events as user traders are
        /// added or removed.
        /// </summary>
        private ObservableCollection<UserTrader> _UserTraderList;
        private List<UserTrader> _allActiveUserTraderList;
        private Dictionary<int, List<UserTrader>> _activeUserTraderByWorldMapDictionary;
        private bool _TraderNeverSleep;
        private List<TraderGetcha> _TraderGetchaList;
        private List<TraderDialog> _TraderDialogList;
        private Dictionary<int, List<UserTraderSpot>> _worldUserTraderSpotDictionary;
        private List<UserTrader> _ownedList;
        private Dictionary<string, TranslationData> _translationNewDictionary;

        private bool _enableNews;
        private bool _enableMail;
        private bool _enableNpc;
        private bool _enableTapEvent;
        private bool _enableTraderRecommend;
        private Dictionary<string, UserTutorial> _UserTutorialDictionary;
        #endregion

        #region WorldMap
        private int _lastBuyRecommendTraderId;
        private Dictionary<int, WorldMap> _worldMapDictionary;
        private List<int> _orderedWorldIdList;
        private Dictionary<int, UserWorldMap> _userWorldMapDictionary;
        private List<int> _ownedWorldMapIdList;
        private bool _playerMaxCoinUpdated;
        #endregion

        #region Preload
        #region Private Setter Getter
        /// <summary>
        /// Reads every achievement row once and turns it into a List, so later reads reuse the
        /// cached list instead of querying again.
        /// </summary>
        [Preload]
        public List<Business.Achievement> AchievementList
        {
            get
            {
                if (_AchievementList == null)
                {
                    _AchievementList = AchievementDao.GetAll().ToList();
                }
                return _AchievementList;
            }
        }

        /// <summary>
        /// Loads the user's achievement rows and attaches each one's Achievement by looking up its
        /// AchievementType and Rating. Rows with no matching achievement are dropped from the
        /// cached list. They are only left out of memory here; no delete is issued through the DAO.
        /// </summary>
        [Preload]
        public List<Business.UserAchievement> UserAchievementList
        {
            get
            {
                if (_UserAchievementList == null)
                {
                    _UserAchievementList = UserAchievementDao.GetAll().ToList();
                    // Rows to drop are gathered first and removed after the loop, because removing
                    // from a List while enumerating it with foreach throws
                    // InvalidOperationException.
                    var removeList = new List<UserAchievement>();
                    foreach (var item in _UserAchievementList)
                    {
                        item.Achievement = GetAchievement(item.AchievementType, item.Rating);
                        if (item.Achievement == null)
                        {
                            removeList.Add(item);
                        }
                    }
                    // Remove takes out the first equal element each time. With three unmatched
                    // rows, three Remove calls leave only the matched rows in the list.
                    if (removeList.Count > 0)
                    {
                        for (var q = 0; q < removeList.Count; q++)
                        {
                            _UserAchievementList.Remove(removeList[q]);
                        }
                        removeList.Clear();
                    }
                }
                return _UserAchievementList;
            }
        }

        /// <summary>
        /// Bubble text rows, read once from BubbleTextDao and cached as a List.
        /// </summary>
        [Preload]
        public List<Business.BubbleText> BubbleTextList
        {
            get
            {
                if (_BubbleTextList == null)
                {
                    _BubbleTextList = BubbleTextDao.GetAll().ToList();
                }
                return _BubbleTextList;
            }
        }

        /// <summary>
        /// Multiplier for coin taps, built additively from a base of 1. Example: a trade buff of
        /// 0.2, _coinTapAddAmount of 0.5, decoration skill 402 giving 0.1 and no custom skill 308
        /// make 1 + 0.2 + 0.5 + 0.1 = 1.8. With no bonuses the result is exactly 1.
        /// </summary>
        public float CoinTapBuff
        {
            get
            {
                float returnBugg = 1;
                returnBugg += GetMajotTradeBuffAmount();

                returnBugg += _coinTapAddAmount;

                // The decoration and player-custom amounts are added only when the matching skill
                // is present; otherwise they contribute nothing.
                if (HasDecorationSkill(402))
                {
                    returnBugg += GetDecorationSkillAmount(402);
                }
                if (HasPlayerCustomSkill(308))
                {
                    returnBugg += GetPlayerCustomSkillAmount(308);
                }
                
                return returnBugg;
            }
        }

        /// <summary>
        /// Same additive base of 1 as CoinTapBuff, but only the trade buff amount is added; no tap,
        /// decoration or custom skill bonus applies.
        /// </summary>
        public float KatchingMomentBuff
        {
            get
            {
                float returnBuff = 1;
                returnBuff += GetMajotTradeBuffAmount();
                return returnBuff;
            }
        }

        /// <summary>
        /// Unlike CoinTapBuff, the stored amount is not added to 1; it replaces the multiplier. A
        /// value of 1.5 yields 1.5, while zero or any negative value falls back to 1, so the buff
        /// never drops below the neutral value.
        /// </summary>
        public float GiftBoxBuff
        {
            get
            {
                if (_giftBoxAddAmount > 0)
                    return _giftBoxAddAmount;
                else
                    return 1;
            }
        }

        /// <summary>
        /// Adds the absolute value of decoration skill 406 to the stored reduction, so a negative
        /// skill amount still lengthens the reduction. The int cast truncates toward zero: 10 +
        /// |-3.7| = 13.7 becomes 13.
        /// </summary>
        public int TapEventCooldownReduceAmount
        {
            get
            {
                return (int)(_tapEventCooldownReduceAmount + Math.Abs(GetDecorationSkillAmount(406)));
            }
        }

        /// <summary>
        /// These getters return their backing fields unchanged, with no base value and no
        /// decoration or custom skill bonus added.
        /// </summary>
        public int TapEventDurationAddAmount
        {
            get
            {
                return _tapEventDurationAddAmount;
            }
        }

        public float GrpPoliceBribeChanceAmount
        {
            get
            {
                return _grpPoliceBribeChanceAmount;
            }
        }

        public float TraderChanceAddAmount
        {
            get
            {
                return _traderChanceAddAmount;
            }
        }

        public float GrpFrenzyChanceAddAmount
        {
            get
            {
                return _grpFrenzyChanceAddAmount;
            }
        }

        public float GrpTraderJailTimeReduce
        {
            get
            {
                return _grpTraderJailTimeReduce;
            }
        }

        public float PlayerSkillTimeReduceAmount
        {
            get
            {
                return _playerSkillTimeReduceAmount;
            }
        }

        /// <summary>
        /// User buff rows, read once from UserBuffDao and cached as a List.
        /// </summary>
        [Preload]
        public List<Business.UserBuff> UserBuffList
        {
            get
            {
                if (_UserBuffList == null)
                {
                    _UserBuffList = UserBuffDao.GetAll().ToList();
                }
                return _UserBuffList;
            }
        }

        /// <summary>
        /// Resolved from SC on first access and cached, so every later use shares the same
        /// unit-of-work instance.
        /// </summary>
        protected IUnitOfWork UnitOfWork
        {
            get
            {
                if (_UnitOfWork == null)
                {
                    _UnitOfWork = SC.Resolve<IUnitOfWork>();
                }
                return _UnitOfWork;
            }
        }

        /// <summary>
        /// Takes the Connection exposed by the resolved TTBSQLiteDatabaseService and keeps it.
        /// Later reads return the cached connection without resolving the service again.
        /// </summary>
        protected SQLiteConnection Connection
        {
            get
            {
                if (_Connection == null)
                {
                    _Connection = SC.Resolve<TTBSQLiteDatabaseService>().Connection;
                }
                return _Connection;
            }
        }

        /// <summary>
        /// The same resolve-once pattern is used for the social, statistics and sound services that
        /// follow.
        /// </summary>
        protected SocialService SocialService
        {
            get
            {
                if (_SocialService == null)
                {
                    _SocialService = SC.Resolve<SocialService>();
                }
                return _SocialService;
            }
        }

        protected StatisticsService StatisticsService
        {
            get
            {
                if (_StatisticsService == null)
                {
                    _StatisticsService = SC.Resolve<StatisticsService>();
                }
                return _StatisticsService;
            }
        }

        protected SoundManager SoundManager
        {
            get
            {
                if (_SoundManager == null)
                {
                    _SoundManager = SC.Resolve<SoundManager>();
                }
                return _SoundManager;
            }
        }

        /// <summary>
        /// Lists the public instance properties that carry PreloadAttribute, ordered alphabetically
        /// by name, so a caller walking the list touches AchievementList before UserAchievementList
        /// and UserStats before UserData. Private properties such as EventDataDictionary are not
        /// returned by this scan, even when marked [Preload]. Properties without the attribute,
        /// such as DailyBonusList and CoinTapBuff, are also left out.
        /// </summary>
        public List<PropertyInfo> PreloadPropertyList
        {
            get
            {
                if (_PreloadPropertyList == null)
                {
                    // Sorting before filtering gives the same order as filtering first; the result
                    // is materialized with ToList so the reflection runs once.
                    _PreloadPropertyList = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(x => x.Name).Where(x => x.GetCustomAttributes(true).Any(attribute => attribute is PreloadAttribute)).ToList();
                }
                return _PreloadPropertyList;
            }
        }

        public float LastCommitUnitOfWorkTime;
        public float LastCommitDatabaseTime;
        public float LastGCCollectTime;
        public float LastSendStatsTime;
        public float LastCommitToLeaderboard;
        public long LastLeaderboardCoin;

        private bool _ShouldCommitUnitOfWork;
        private bool _ShouldCommitDatabase;
        private bool _ShouldGCCollect;
        private bool _ShouldSendStats;
        private bool _ShouldTopoSort;
        #endregion

        #region Massive earn
        /// <summary>
        /// Nine quintillion, which is about 2.23e17 below long.MaxValue
        /// (9,223,372,036,854,775,807), so values at this cap still have room before a long
        /// overflows.
        /// </summary>
        public const long MaxLongValueInGameCoin = 9000000000000000000;
        private int _massiveCount;
        private int _tapCountPerSecond;
        #endregion

        #region Properties
        /// <summary>
        /// Returns the single stats row. If the table is empty, it builds a row with every counter
        /// at zero, every flag false and an empty Tutorial string, then persists it so the next
        /// load finds it.
        /// </summary>
        [Preload]
        public UserStats UserStats
        {
            get
            {
                if (_UserStats == null)
                {
                    // Only the first row is used; any further rows in the table are ignored.
                    _UserStats = UserStatsDao.GetAll().ToList().FirstOrDefault();
                    if (_UserStats == null)
                    {
                        _UserStats = new UserStats()
                        {
                            Tutorial = string.Empty,
                            Retained = false,
                            Paid = false,
                            GemsBought = 0,
                            MailWithoutVideoGems = 0,
                            MailWithVideoGems = 0,
                            InvestorGems = 0,
                            AchievementGems = 0,
                            DecorationCoinSpent = 0,
                            DecorationGemSpent = 0,
                            TraderCoinProfit = 0,
                            TraderCoinLoss = 0,
                            TraderUpgradeCoinsSpent = 0,
                            InvestorSuccessCount = 0,
                            InvestorFailCount = 0,
                            BondSellCount = 0,
                            ArtifactSellCount = 0,
                            StockSellCount = 0,
                            TraderCoinGetchaCount = 0,
                            TraderGemGetchaCount = 0,
                            TraderCoinDuplicateCount = 0,
                            TraderGemDuplicateCount = 0,
                            VideoViews = 0,
                            NoPayLeaveCount = 0,
                            RecoverGemCount = 0,
                            RecommendTraderGemCount = 0,
                            JapanTraderCoinProfit = 0,
                            JapanTraderCoinLoss = 0,
                            JapanTraderGemProfit = 0,
                            JapanTraderGemLoss = 0,
                            JapanTraderUpgradeCoinsSpent = 0,
                            JapanInvestorSuccessCount = 0,
                            JapanInvestorFailCount = 0,
                            JapanBondSellCount = 0,
                            JapanArtifactSellCount = 0,
                            JapanStockSellCount = 0,
                            JapanDecorationCoinSpent = 0,
                            JapanDecorationGemSpent = 0,
                            JapanInvestorGems = 0,
                            JapanMarginalTradeProfit = 0,
                            JapanMarginalTradeLoss = 0,
                            TokenCount = 0,
                            TokenBought = 0,
                            StarterPack = false,
                            ShowRateUsPopup = false,
                            FBFollowGem = false,
                        };
                        // Creating the row right away means later updates have an existing record
                        // to work on.
                        UserStatsDao.Create(_UserStats);
                    }
                }
                return _UserStats;
            }
        }

        /// <summary>
        /// Returns the single user data row, creating and persisting a default one when the table
        /// is empty. Building the default reads InitialConfig, GeneralConfig and the current trader
        /// config, so those must have data before a fresh save can be created.
        /// </summary>
        [Preload]
        public UserData UserData
        {
            get
            {
                if (_UserData == null)
                {
                    _UserData = UserDataDao.GetAll().ToList().FirstOrDefault();
                    if (_UserData == null)
                    {
                        _UserData = new UserData()
                        {
                            UserCoin = 0,
                            UserGem = InitialConfig.InitialGem,
                            UserLearning = 0,
                            Inited = false,
                            GameTime = 0,
                            BuyRecommendRemainTime = 0,
                            SellRecommendRemainTime = 5,
                            NewsRemainTime = GeneralConfig.NewsCooldownTime,
                            TraderSleepRemainTime = GetCurrentTraderConfig(true).TraderSleepCooldownTime,
                            AdsGemRemainTime = 240,
                            BecomeTrillionaire = false,
                            WorldMapId = InitialConfig.WorldMapId,
                            DynamicQuestCooldown = 0,
                        };
                        UserDataDao.Create(_UserData);
                    }
                    // Set after the create call on both paths (existing row or new default), so
                    // every session begins with LoadUIFinish false, whatever was stored.
                    _UserData.LoadUIFinish = false;
                }
                return _UserData;
            }
        }

        /// <summary>
        /// Unlike UserStats and UserData, no default row is created here: with an empty table this
        /// returns null, and every later read retries the query because the field stays null.
        /// </summary>
        [Preload]
        public UserPlayer UserPlayer
        {
            get
            {
                if (_UserPlayer == null)
                {
                    _UserPlayer = UserPlayerDao.GetAll().FirstOrDefault();
                }
                return _UserPlayer;
            }
        }

        /// <summary>
        /// Uses First, so an empty general config table throws InvalidOperationException. At least
        /// one row must exist, and only the first is used.
        /// </summary>
        [Preload]
        public GeneralConfig GeneralConfig
        {
            get
            {
                if (_GeneralConfig == null)
                {
                    _GeneralConfig = GeneralConfigDao.GetAll().ToList().First();
                }
                return _GeneralConfig;
            }
        }

        /// <summary>
        /// Same rule as GeneralConfig: the table must hold at least one row, or First throws. The
        /// first row supplies the starting gem count and world map for a new UserData.
        /// </summary>
        [Preload]
        public InitialConfig InitialConfig
        {
            get
            {
                if (_InitialConfig == null)
                {
                    _InitialConfig = InitialConfigDao.GetAll().ToList().First();
                }
                return _InitialConfig;
            }
        }

        /// <summary>
        /// Publicly readable but settable only inside UserService.
        /// </summary>
        public bool GotDailyBonusTimestamp { get; private set; }

        private long _dailyBonustimestamp;

        private IEnumerable<DailyBonus> _dailyBonusList;
        /// <summary>
        /// Not marked [Preload], so it is left out of PreloadPropertyList and loads on first
        /// access. The DAO result is stored as returned, without ToList.
        /// </summary>
        public IEnumerable<DailyBonus> DailyBonusList
        {
            get
            {
                if (_dailyBonusList == null)
                {
                    _dailyBonusList = DailyBonusDao.GetAll();
                }
                return _dailyBonusList;
            }
        }

        /// <summary>
        /// Seconds in one day: 24 × 60 × 60 = 86400.
        /// </summary>
        private const int OneDayInSecond = 86400;
        /// <summary>
        /// Builds a DecorationId lookup from all decoration rows.
        /// </summary>
        [Preload]
        public Dictionary<int, Decoration> DecorationDictionary
        {
            get
            {
                if (_decorationDictionary == null)
                {
                    _decorationDictionary = new Dictionary<int, Decoration>();
                    foreach (var item in DecorationDao.GetAll())
                    {
                        // Assigning through the indexer means a repeated DecorationId overwrites
                        // the earlier entry, so the last row read for an id wins, and no
                        // duplicate-key exception is thrown.
                        _decorationDictionary[item.DecorationId] = item;
                    }
                }
                return _decorationDictionary;
            }
        }
        /// <summary>
        /// Created empty on first access; this getter never fills it, it only guarantees a non-null
        /// dictionary.
        /// </summary>
        private Dictionary<int, int> DecorationThemeItemCountDictionary
        {
            get
            {
                if (_decorationThemeItemCountDictionary == null)
                {
                    _decorationThemeItemCountDictionary = new Dictionary<int, int>();
                }
                return _decorationThemeItemCountDictionary;
            }
        }

        /// <summary>
        /// Loads the user's decorations and attaches each one's Decoration through GetDecoration.
        /// Rows whose DecorationId has no match are removed from the cached list only, using the
        /// same collect-then-remove pass as UserAchievementList.
        /// </summary>
        [Preload]
        public List<UserDecoration> UserDecorationList
        {
            get
            {
                if (_UserDecorationList == null)
                {
                    _UserDecorationList = UserDecorationDao.GetAll().ToList();
                    var removeList = new List<UserDecoration>();
                    foreach (var item in _UserDecorationList)
                    {
                        // The lookup goes through GetDecoration, whose result decides whether the
                        // row is kept.
                        item.Decoration = GetDecoration(item.DecorationId);
                        if (item.Decoration == null)
                        {
                            removeList.Add(item);
                        }
                    }
                    if (removeList.Count > 0)
                    {
                        for (var q = 0; q < removeList.Count; q++)
                        {
                            _UserDecorationList.Remove(removeList[q]);
                        }
                        removeList.Clear();
                    }
                }
                return _UserDecorationList;
            }
        }

		/// <summary>
		/// Groups all user decoration type rows by WorldMapId, keeping DAO order within each list.
		/// A world map with no rows has no key, so callers need ContainsKey or TryGetValue before
		/// indexing.
		/// </summary>
		[Preload]
		public Dictionary<int, List<UserDecorationType>> UserDecorationTypeDictionary
		{
			get
			{
				if (_userDecorationTypeDictionary == null)
				{
					_userDecorationTypeDictionary = new Dictionary<int, List<UserDecorationType>>();
					foreach (var item in UserDecorationTypeDao.GetAll())
					{
						// A list is created the first time a WorldMapId is seen; later rows for
						// that map are added to the same list.
						if (!_userDecorationTypeDictionary.ContainsKey(item.WorldMapId))
						{
							_userDecorationTypeDictionary[item.WorldMapId] = new List<UserDecorationType>();
						}
						_userDecorationTypeDictionary[item.WorldMapId].Add(item);
					}
				}
				return _userDecorationTypeDictionary;
			}
		}

        /// <summary>
        /// Created empty on first access; the getter adds nothing, it only ensures the dictionary
        /// exists.
        /// </summary>
        private Dictionary<int, SkillData> DecorateSkillIdDictionary
        {
            get
            {
                if (_decorateSkillIdDictionary == null)
                {
                    _decorateSkillIdDictionary = new Dictionary<int, SkillData>();
                }
                return _decorateSkillIdDictionary;
            }
        }
        private const string EasterEggKingArthur = "king arthur";
        public const int KingArthurRewardTraderId = 107;

        /// <summary>
        /// Groups event gacha rows by EventId into EventData objects and, as it goes, records every
        /// ItemId under its ItemType in AllEventItemId. AllEventItemId is therefore empty until
        /// this getter has run once. Because the property is private, the PreloadPropertyList scan
        /// does not pick it up.
        /// </summary>
        [Preload]
        private Dictionary<int, EventData> EventDataDictionary
        {
            get
            {
                if (_eventDataDictionary == null)
                {
                    _eventDataDictionary = new Dictionary<int, EventData>();
                    foreach (var item in EventGachaDao.GetAll())
                    {
                        if (!_eventDataDictionary.ContainsKey(item.EventId))
                        {
                            // A new EventData is created and given its EventId the first time an
                            // id appears. Later rows with that id are appended to the same
                            // EventGachaList, so it relies on that list already existing.
                            _eventDataDictionary[item.EventId] = new EventData();
                            _eventDataDictionary[item.EventId].EventId = item.EventId;
                        }
                        _eventDataDictionary[item.EventId].EventGachaList.Add(item);
                        // Item ids are stored in a HashSet per item type, so an item that appears
                        // in several events is recorded once. Rows (ItemType "a", 5), (ItemType
                        // "a", 5) and (ItemType "a", 7) leave {5, 7} under "a".
                        if (!AllEventItemId.ContainsKey(item.ItemType))
                        {
                            AllEventItemId[item.ItemType] = new HashSet<int>();
                        }
                        AllEventItemId[item.ItemType].Add(item.ItemId);
                    }
                }
                return _eventDataDictionary;
            }
        }
        /// <summary>
        /// Created empty on first access; entries are added only while EventDataDictionary is being
        /// built.
        /// </summary>
        private Dictionary<string, HashSet<int>> AllEventItemId
        {
            get
            {
                if (_allEventItemId == null)
                {
                    _allEventItemId = new Dictionary<string, HashSet<int>>();
                }
                return _allEventItemId;
            }
        }
        private Dictionary<int, int> _eventGachaItemCount;
        #endregion
        #endregion
    }
}
