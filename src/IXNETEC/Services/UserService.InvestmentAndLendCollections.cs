/*
 * Builds and caches the game-data and player-state collections that UserService serves for index
 * trading, player and trader investments, investors, Facebook invites, the lending station, mail
 * and news. Each property reads its Dao's GetAll on first access, stores the result in a backing
 * field, and returns that same instance while the field stays set. A field counts as unloaded when
 * it is null, or -1 or another out-of-range value for the numeric ones. Several properties read
 * others, so the first read can load a chain of tables. MaxLendPopularity, FirstPattern and
 * MinInterestPrice/MaxInterestPrice get their values only as side effects of building
 * LenderRefreshDictionary or LendChartPatternDictionary.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melsatra;
using Melsatra.AdsService;
using IXNETEC.Models;
using IXNETEC.Business;

#pragma warning disable 0067

namespace IXNETEC.Services
{
	public partial class UserService
	{
        #region IndexChart

        /// <summary>
        /// Uses -1 as the unloaded marker. Max and Min each enumerate the GetAll result, and both
        /// bounds are stored in one go. Max on an empty sequence of long throws
        /// InvalidOperationException, so the pattern table must have at least one row.
        /// </summary>
        public long IndexChartMax
        {
            get
            {
                if (_indexChartMax == -1)
                {
                    IEnumerable<IndexChartPattern> indexChartPatterns = IndexChartPatternDao.GetAll();
                    _indexChartMax = indexChartPatterns.Max(x => x.IndexPrice);
                    _indexChartMin = indexChartPatterns.Min(x => x.IndexPrice);
                }
                return _indexChartMax;
            }
        }

        /// <summary>
        /// Mirrors IndexChartMax and fills both bounds, so whichever getter runs first also loads
        /// the other.
        /// </summary>
        public long IndexChartMin
        {
            get
            {
                if (_indexChartMin == -1)
                {
                    IEnumerable<IndexChartPattern> indexChartPatterns = IndexChartPatternDao.GetAll();
                    _indexChartMax = indexChartPatterns.Max(x => x.IndexPrice);
                    _indexChartMin = indexChartPatterns.Min(x => x.IndexPrice);
                }
                return _indexChartMin;
            }
        }

        /// <summary>
        /// Groups every pattern row by PatternId, and GroupBy keeps the GetAll order inside each
        /// group. For example, rows with PatternId 1, 2, 1 give {1: [row0, row2], 2: [row1]}.
        /// </summary>
        protected Dictionary<int, List<IndexChartPattern>> IndexChartPatternDict
        {
            get
            {
                if (_indexChartPatternDict == null)
                {
                    _indexChartPatternDict = new Dictionary<int, List<IndexChartPattern>>();
                    IEnumerable<IndexChartPattern> indexChartPatterns = IndexChartPatternDao.GetAll();
                    _indexChartPatternDict = indexChartPatterns.GroupBy (x => x.PatternId)
						.ToDictionary(x => x.Key, x => x.ToList());
                }
                return _indexChartPatternDict;
            }
        }

        /// <summary>
        /// Maps each PatternId to the PatternType of the first row in its group. GroupBy never
        /// produces an empty group, so First() cannot throw here. Reading this property builds
        /// IndexChartPatternDict if it is not loaded yet.
        /// </summary>
        public Dictionary<int, string> IndexChartPatternToTypeDict
        {
            get
            {
                if (_indexChartPatternToTypeDict == null)
                {
                    _indexChartPatternToTypeDict = new Dictionary<int, string>();
                    foreach (int dictKeyPairKey in IndexChartPatternDict.Keys)
                    {
                        _indexChartPatternToTypeDict.Add(dictKeyPairKey, IndexChartPatternDict[dictKeyPairKey].First().PatternType);
                    }
                }
                return _indexChartPatternToTypeDict;
            }
        }

        /// <summary>
        /// Keyed by WorldMapId. ToDictionary throws ArgumentException if two user chart rows share
        /// a world map id.
        /// </summary>
        public Dictionary<int, UserIndexChart> UserIndexChartDict
        {
            get
            {
                if (_UserIndexChartDict == null)
                {
                    _UserIndexChartDict = UserIndexChartDao.GetAll().ToDictionary(x => x.WorldMapId);
                }
                return _UserIndexChartDict;
            }
        }
        #endregion

        #region Index Action/RecommendationConfig

        /// <summary>
        /// Holds the company rows in GetAll order. UserIndexCompanyList follows this order.
        /// </summary>
        [Preload]
        public List<IndexCompany> IndexCompanyList
        {
            get
            {
                if (_indexCompanyList == null)
                {
                    _indexCompanyList = IndexCompanyDao.GetAll().ToList();
                }
                return _indexCompanyList;
            }
        }

        /// <summary>
        /// Keyed by IndexRecommendationConfigId, and a duplicate id makes ToDictionary throw.
        /// </summary>
        [Preload]
        public Dictionary<int, IndexRecommendationConfig> IndexRecommendationConfigDict
        {
            get
            {
                if (_indexRecommendationConfigDict == null)
                {
                    _indexRecommendationConfigDict = IndexRecommendationConfigDao.GetAll().ToDictionary(x => x.IndexRecommendationConfigId);
                }
                return _indexRecommendationConfigDict;
            }
        }

        /// <summary>
        /// Runs its own GetAll and groups configs by the key GetIndexRecommendationDictKey builds
        /// from company id and trading price. Configs that yield the same key end up in one list,
        /// in GetAll order.
        /// </summary>
        [Preload]
        public Dictionary<string, List<IndexRecommendationConfig>> IndexPriceToRecommendationDict
        {
            get
            {
                if (_indexPriceToRecommendationDict == null)
                {
                    _indexPriceToRecommendationDict = IndexRecommendationConfigDao.GetAll()
						.GroupBy(x => GetIndexRecommendationDictKey(x.IndexCompanyId, x.IndexTradingPrice))
						.ToDictionary(x => x.Key, x => x.ToList());
                }
                return _indexPriceToRecommendationDict;
            }
        }

        /// <summary>
        /// The dictionary is built first and then each entry gets its IndexCompany link. A
        /// CurrentIndexRecommendation link is added only when CurrentIndexRecommendationId is above
        /// 0, so an id of 0 or less leaves that reference as it was loaded.
        /// </summary>
        [Preload]
        public Dictionary<int, UserIndexCompany> UserIndexCompanyDict
        {
            get
            {
                if (_userIndexCompanyDict == null)
                {
                    _userIndexCompanyDict = UserIndexCompanyDao.GetAll().ToDictionary(x => x.IndexCompanyId);
                    //add reference
                    foreach (UserIndexCompany userIndexCompany in _userIndexCompanyDict.Values)
                    {
                        // Resolves the company through GetIndexCompany by the entry's
                        // IndexCompanyId.
                        userIndexCompany.IndexCompany = GetIndexCompany(userIndexCompany.IndexCompanyId);
                        if (userIndexCompany.CurrentIndexRecommendationId > 0)
                        {
                            userIndexCompany.CurrentIndexRecommendation = GetIndexRecommendationConfig(userIndexCompany.CurrentIndexRecommendationId);
                        }
                    }
                }
                return _userIndexCompanyDict;
            }
        }

        /// <summary>
        /// Has one element per IndexCompanyList entry, in the same order, each got through
        /// GetUserIndexCompany. Its length follows the company table, not the user table.
        /// </summary>
        [Preload]
        public List<UserIndexCompany> UserIndexCompanyList
        {
            get
            {
                if (_userIndexCompanyList == null)
                {
                    _userIndexCompanyList = new List<UserIndexCompany> (IndexCompanyList.Select(x => GetUserIndexCompany(x.IndexCompanyId)));
                }
                return _userIndexCompanyList;
            }
        }

        /// <summary>
        /// The ObservableCollection constructor copies the companies that have OwnedLots above 0 at
        /// first read. Later lot changes do not change membership unless callers add or remove
        /// items in this collection.
        /// </summary>
        public ObservableCollection<UserIndexCompany> InvestedIndexCompanyList
        {
            get
            {
                if (_investedIndexCompanyList == null)
                {
                    _investedIndexCompanyList = new ObservableCollection<UserIndexCompany>(UserIndexCompanyList.Where(x => x.OwnedLots > 0));
                }
                return _investedIndexCompanyList;
            }
        }

        #endregion

        #region PlayerInvestment

        /// <summary>
        /// Holds the static investment definitions that GetPlayerInvestment looks up when the user
        /// list is linked.
        /// </summary>
        [Preload]
        public List<PlayerInvestment> PlayerInvestmentList
        {
            get
            {
                if (_PlayerInvestmentList == null)
                {
                    _PlayerInvestmentList = PlayerInvestmentDao.GetAll().ToList();
                }
                return _PlayerInvestmentList;
            }
        }

        /// <summary>
        /// Links each user investment to its PlayerInvestment. Entries whose definition cannot be
        /// found are dropped from the cached list. Entries that resolve also get their pattern,
        /// looked up by InvestmentId and CurrentPattern, and their News, looked up by NewsId.
        /// </summary>
        [Preload]
        public List<UserPlayerInvestment> UserPlayerInvestmentList
        {
            get
            {
                if (_UserPlayerInvestmentList == null)
                {
                    _UserPlayerInvestmentList = UserPlayerInvestmentDao.GetAll().ToList();
                    // Collects stale entries here because removing from a List while a foreach
                    // runs over it throws InvalidOperationException.
                    List<UserPlayerInvestment> removeList = new List<UserPlayerInvestment>();
                    foreach (UserPlayerInvestment userPlayerInvestment in _UserPlayerInvestmentList)
                    {
                        userPlayerInvestment.PlayerInvestment = GetPlayerInvestment(userPlayerInvestment.InvestmentId);
                        if (userPlayerInvestment.PlayerInvestment != null)
                        {
                            userPlayerInvestment.PlayerInvestmentPattern = GetPlayerInvestmentPattern(userPlayerInvestment.InvestmentId, userPlayerInvestment.CurrentPattern);
							userPlayerInvestment.News = GetNews(userPlayerInvestment.NewsId);
                        }
                        else
                        {
                            // Pattern and news are not looked up for an entry that has no
                            // definition, since it is about to be removed.
                            removeList.Add(userPlayerInvestment);
                        }
                    }

                    // Removal runs only after the enumeration has finished, which keeps the
                    // foreach valid.
                    if (removeList.Count > 0)
                    {
                        for (int i = 0; i < removeList.Count; i++)
                        {
                            _UserPlayerInvestmentList.Remove(removeList[i]);
                        }

                        removeList.Clear();
                    }

                }
                return _UserPlayerInvestmentList;
            }
        }

        /// <summary>
        /// Snapshots the linked user investments with LotCount above 0. Because it is built from
        /// UserPlayerInvestmentList, entries without a definition never appear here.
        /// </summary>
        public ObservableCollection<UserPlayerInvestment> OwnedPlayerInvestmentList
        {

            get
            {
                if (_OwnedPlayerInvestmentList == null)
                {
                    _OwnedPlayerInvestmentList = new ObservableCollection<UserPlayerInvestment>(UserPlayerInvestmentList.Where(x => x.LotCount > 0).ToList());
                }
                return _OwnedPlayerInvestmentList;
            }
        }

        /// <summary>
        /// Holds the raw pattern rows in GetAll order.
        /// </summary>
        [Preload]
        public List<PlayerInvestmentPattern> PlayerInvestmentPatternList
        {
            get
            {
                if (_PlayerInvestmentPatternList == null)
                {
                    _PlayerInvestmentPatternList = PlayerInvestmentPatternDao.GetAll().ToList();
                }
                return _PlayerInvestmentPatternList;
            }
        }

        /// <summary>
        /// Holds the user's investment records as loaded, with no linking or filtering.
        /// </summary>
        [Preload]
        public List<UserInvestmentRecord> UserInvestmentRecordList
        {
            get
            {
                if (_UserInvestmentRecordList == null)
                {
                    _UserInvestmentRecordList = UserInvestmentRecordDao.GetAll().ToList();
                }
                return _UserInvestmentRecordList;
            }
        }

        #endregion

        #region NPC Trader Investment

        /// <summary>
        /// Holds the trader investment config rows in GetAll order.
        /// </summary>
        [Preload]
        public List<TraderInvestmentConfig> TraderInvestmentConfigList
        {
            get
            {
                if (_TraderInvestmentConfigList == null)
                {
                    _TraderInvestmentConfigList = TraderInvestmentConfigDao.GetAll().ToList();
                }
                return _TraderInvestmentConfigList;
            }
        }

        /// <summary>
        /// Starts empty when first read. The properties here fill it only while
        /// WorldTraderInvestmentDictionary is being built, so a read before that returns an empty
        /// dictionary.
        /// </summary>
        Dictionary<int, TraderInvestment> TraderInvestmentDictionary
        {
            get
            {
                if (_traderInvestmentDictionary == null)
                {
                    _traderInvestmentDictionary = new Dictionary<int, TraderInvestment>();
                }
                return _traderInvestmentDictionary;
            }
        }

        /// <summary>
        /// Groups trader investments by WorldMapId in GetAll order. It also records each one by
        /// TraderInvestmentId, and the indexer assignment lets a later row with the same id replace
        /// an earlier one.
        /// </summary>
        [Preload]
		public Dictionary<int, List<TraderInvestment>> WorldTraderInvestmentDictionary
        {
            get
            {
                if (_worldTraderInvestmentDictionary == null)
                {
                    _worldTraderInvestmentDictionary = new Dictionary<int, List<TraderInvestment>>();
                    foreach (TraderInvestment traderInvestment in TraderInvestmentDao.GetAll())
                    {
                        if (!_worldTraderInvestmentDictionary.ContainsKey(traderInvestment.WorldMapId))
                        {
                            _worldTraderInvestmentDictionary[traderInvestment.WorldMapId] = new List<TraderInvestment>();
                        }
                        _worldTraderInvestmentDictionary[traderInvestment.WorldMapId].Add(traderInvestment);
                        TraderInvestmentDictionary[traderInvestment.TraderInvestmentId] = traderInvestment;
                    }
                }
                return _worldTraderInvestmentDictionary;
            }
        }

        /// <summary>
        /// Runs a separate GetAll, so it can hold different instances from those in
        /// WorldTraderInvestmentDictionary.
        /// </summary>
        [Preload]
        public List<TraderInvestment> TraderInvestmentList
        {
            get
            {
                if (_TraderInvestmentList == null)
                {
                    _TraderInvestmentList = TraderInvestmentDao.GetAll().ToList();
                }
                return _TraderInvestmentList;
            }
        }

        /// <summary>
        /// Groups the user's trader investments by WorldMapId, creating a list the first time each
        /// world id is seen.
        /// </summary>
        [Preload]
        public Dictionary<int, List<UserTraderInvestment>> WorldToUserTraderInvestmentDictionary
        {
            get
            {
                if (_worldToUserTraderInvestmentDictionary == null)
                {
                    _worldToUserTraderInvestmentDictionary = new Dictionary<int, List<UserTraderInvestment>>();
                    foreach (UserTraderInvestment userTraderInvestment in UserTraderInvestmentDao.GetAll())
                    {
                        if (!_worldToUserTraderInvestmentDictionary.ContainsKey(userTraderInvestment.WorldMapId))
                        {
                            _worldToUserTraderInvestmentDictionary[userTraderInvestment.WorldMapId] = new List<UserTraderInvestment>();
                        }
                        _worldToUserTraderInvestmentDictionary[userTraderInvestment.WorldMapId].Add(userTraderInvestment);
                    }
                }
                return _worldToUserTraderInvestmentDictionary;
            }
        }

        /// <summary>
        /// Keyed by TapEventNewId. Unlike ToDictionary, the indexer lets a duplicate id overwrite
        /// the earlier row instead of throwing.
        /// </summary>
        [Preload]
        public Dictionary<int, TapEventNew> TapEventNewDictionary
        {
            get
            {
                if (_tapEventNewDictionary == null)
                {
                    _tapEventNewDictionary = new Dictionary<int, TapEventNew>();
                    foreach (TapEventNew tapEventNew in TapEventNewDao.GetAll())
                    {
                        _tapEventNewDictionary[tapEventNew.TapEventNewId] = tapEventNew;
                    }
                }
                return _tapEventNewDictionary;
            }
        }

        /// <summary>
        /// Keyed by InvestorId, and the last row wins if an id repeats.
        /// </summary>
        [Preload]
        public Dictionary<int, Investor> InvestorDictionary
        {
            get
            {
                if (_investorDictionary == null)
                {
                    _investorDictionary = new Dictionary<int, Investor>();
                    foreach (Investor investor in InvestorDao.GetAll())
                    {
                        _investorDictionary[investor.InvestorId] = investor;
                    }
                }
                return _investorDictionary;
            }
        }

        /// <summary>
        /// Keyed by InvestorId, with the same last-row-wins behaviour as InvestorDictionary.
        /// </summary>
        [Preload]
        public Dictionary<int, UserInvestor> UserInvestorDictionary
        {
            get
            {
                if (_userInvestorDictionary == null)
                {
                    _userInvestorDictionary = new Dictionary<int, UserInvestor>();
                    foreach (UserInvestor userInvestor in UserInvestorDao.GetAll())
                    {
                        _userInvestorDictionary[userInvestor.InvestorId] = userInvestor;
                    }
                }

                return _userInvestorDictionary;
            }
        }

        /// <summary>
        /// Snapshots the ids of investors that are Unlocked at first read. Investors unlocked later
        /// are not added by this getter.
        /// </summary>
        public List<int> AvailUserInvestorIdList
        {
            get
            {
                if (_availUserInvestorIdList == null)
                {
                    _availUserInvestorIdList = UserInvestorDictionary.Values.Where(x => x.Unlocked).Select(x => x.InvestorId).ToList();
                }
                return _availUserInvestorIdList;
            }
        }

        /// <summary>
        /// Creates a default CurrentUserInvestor on first read and returns that same object
        /// afterwards.
        /// </summary>
        public CurrentUserInvestor CurrentUserInvestor
        {
            get
            {
                if (_currentUserInvestor == null)
                {
                    _currentUserInvestor = new CurrentUserInvestor ();
                }
                return _currentUserInvestor;
            }
        }

        /// <summary>
        /// These delegates are null until a caller assigns them, and none of the properties here
        /// invoke them.
        /// </summary>
        public Action<string, long> TapjoyTrackEventCB { get; set; }
        public Action<string, int> TapjoyTrackEventOnceCB { get; set; }
        public Action<long, int> TapjoyLogPlayerReachCoinCB { get; set; }

        #endregion

        #region Facebook Invite

        /// <summary>
        /// Keyed by InviteAmount, and ToDictionary throws if two invite rows share an amount.
        /// </summary>
        [Preload]
        public Dictionary<int, FacebookInvite> FacebookInviteDictionary
        {
            get
            {
                if (_FacebookInviteDictionary == null)
                {
                    _FacebookInviteDictionary = FacebookInviteDao.GetAll().ToDictionary(x => x.InviteAmount);
                }
                return _FacebookInviteDictionary;
            }
        }

        /// <summary>
        /// Keyed by InviteAmount, so user entries match FacebookInviteDictionary by the same
        /// amount.
        /// </summary>
        [Preload]
        public Dictionary<int, UserFacebookInvite> UserFacebookInviteDictionary
        {
            get
            {
                if (_userFacebookInviteDictionary == null)
                {
                    _userFacebookInviteDictionary = UserFacebookInviteDao.GetAll().ToDictionary(x => x.InviteAmount);
                }
                return _userFacebookInviteDictionary;
            }
        }

        #endregion

        #region LendingStation

        /// <summary>
        /// Keyed by LenderId, and the last row wins on a duplicate id.
        /// </summary>
        [Preload]
        public Dictionary<int, Lender> LenderDictionary
        {
            get
            {
                if (_lenderDictionary == null)
                {
                    _lenderDictionary = new Dictionary<int, Lender>();
                    foreach (Lender lender in LenderDao.GetAll())
                    {
                        _lenderDictionary[lender.LenderId] = lender;
                    }
                }
                
                return _lenderDictionary;
            }
        }

        /// <summary>
        /// Keyed by LenderClassType, one unlock row per class.
        /// </summary>
        [Preload]
        public Dictionary<int, LenderClassTypeUnlock> LenderClassDictionary
        {
            get
            {
                if (_lenderClassDictionary == null)
                {
                    _lenderClassDictionary = new Dictionary<int, LenderClassTypeUnlock>();
                    foreach (LenderClassTypeUnlock lenderClass in LenderClassTypeUnlockDao.GetAll())
                    {
                        _lenderClassDictionary[lenderClass.LenderClassType] = lenderClass;
                    }
                }

                return _lenderClassDictionary;
            }
        }

        /// <summary>
        /// Holds every DefaultPeriodCount row for one TotalPaymentCount, together with the running
        /// sum of their Chance values, so a weighted random pick can be made.
        /// </summary>
        public class DefaultPeriodContainer
        {
            /// <summary>
            /// Sum of Chance over DefaultPeriodCountList. It stays correct only while rows are
            /// added through AddDefaultPeriodCount.
            /// </summary>
            public float TotalPeirodWeight;
            public List<DefaultPeriodCount> DefaultPeriodCountList = new List<DefaultPeriodCount>();

            /// <summary>
            /// Appends the row and adds its Chance to the total in the same step.
            /// </summary>
            public void AddDefaultPeriodCount(DefaultPeriodCount defaultPeriodCount)
            {
                DefaultPeriodCountList.Add(defaultPeriodCount);
                TotalPeirodWeight += defaultPeriodCount.Chance;
            }

            /// <summary>
            /// Makes a weighted pick by comparing UnityEngine.Random.value, which lies in [0, 1],
            /// with cumulative normalised chances. For example, chances 1 and 3 give a total of 4
            /// and cumulative limits 0.25 and 1.0. A value of 0.1 picks the first row and 0.6 picks
            /// the second.
            /// </summary>
            public DefaultPeriodCount GetRandomPeriodDefault()
            {
                //random DefaultPeriod
                float defaultPeriodPickNumber = UnityEngine.Random.value;
                float defaultPeriodCumulateWeight = 0f;
                DefaultPeriodCount pickedDefaultPeriod = null;
                for (int i = 0; i < DefaultPeriodCountList.Count; i++)
                {
                    // Each step adds that row's share of the total. With a total of 0 the division
                    // gives NaN or infinity, so no comparison succeeds or the first row wins.
                    defaultPeriodCumulateWeight += DefaultPeriodCountList[i].Chance / TotalPeirodWeight;
                    if (defaultPeriodPickNumber < defaultPeriodCumulateWeight)
                    {
                        pickedDefaultPeriod = DefaultPeriodCountList[i];
                        break;
                    }
                }

                // This fallback covers a random value of exactly 1.0, or float rounding that
                // leaves the last cumulative limit just under 1. An empty list would make the
                // index -1 and throw, but containers built by DefaultPeriodDictionary always hold
                // at least one row.
                if (pickedDefaultPeriod == null)
                {
                    pickedDefaultPeriod = DefaultPeriodCountList[DefaultPeriodCountList.Count - 1];
                }

                return pickedDefaultPeriod;
            }

        }

        /// <summary>
        /// Groups period rows by TotalPaymentCount. Each container gets at least one row before it
        /// is stored.
        /// </summary>
        [Preload]
        public Dictionary<int, DefaultPeriodContainer> DefaultPeriodDictionary
        {
            get
            {
                if (_defaultPeriodDictionary == null)
                {
                    _defaultPeriodDictionary = new Dictionary<int, DefaultPeriodContainer>();
					foreach (DefaultPeriodCount defaultCountConfig in DefaultPeriodCountDao.GetAll())
                    {
                        if (!_defaultPeriodDictionary.ContainsKey(defaultCountConfig.TotalPaymentCount))
                        {
                            _defaultPeriodDictionary[defaultCountConfig.TotalPaymentCount] = new DefaultPeriodContainer();
                        }
                        _defaultPeriodDictionary[defaultCountConfig.TotalPaymentCount].AddDefaultPeriodCount(defaultCountConfig);
                    }
                }
                return _defaultPeriodDictionary;
            }
        }

        /// <summary>
        /// Sorted ascending by HistoricalDefaultRate. OrderBy is stable, so equal rates keep their
        /// GetAll order.
        /// </summary>
        [Preload]
        public List<HistoricalDefaultConfig> HistoricalDefaultConfigList
        {
            get
            {
                if (_historicalDefaultConfigList == null)
                {
                    _historicalDefaultConfigList = HistoricalDefaultConfigDao.GetAll().OrderBy(x => x.HistoricalDefaultRate).ToList();
                }
                return _historicalDefaultConfigList;
            }
        }

        /// <summary>
        /// Groups interest-default rows by LenderClassType, creating a container the first time
        /// each class appears.
        /// </summary>
        [Preload]
        public Dictionary<int, InterestDefaultConfigContainer> InterestDefaultDictionary
        {
            get
            {
                if (_interestDefaultDictionary == null)
                {
                    _interestDefaultDictionary = new Dictionary<int, InterestDefaultConfigContainer>();
                    foreach (InterestDefaultConfig interestDefaultConfig in InterestDefaultConfigDao.GetAll())
                    {
                        if (!_interestDefaultDictionary.ContainsKey(interestDefaultConfig.LenderClassType))
                        {
                            _interestDefaultDictionary[interestDefaultConfig.LenderClassType] = new InterestDefaultConfigContainer();
                        }
                        _interestDefaultDictionary[interestDefaultConfig.LenderClassType].AddInterestDefaultConfig(interestDefaultConfig);
                    }

                }
                return _interestDefaultDictionary;
            }
        }

        /// <summary>
        /// Groups lender configs by LenderClassType, in the same way as InterestDefaultDictionary.
        /// </summary>
        [Preload]
        public Dictionary<int, LenderConfigContainer> LenderConfigDictionary
        {
            get
            {
                if (_lenderConfigDictionary == null)
                {
                    _lenderConfigDictionary = new Dictionary<int, LenderConfigContainer>();
                    foreach (LenderConfig lenderConfig in LenderConfigDao.GetAll())
                    {
                        if (!_lenderConfigDictionary.ContainsKey(lenderConfig.LenderClassType))
                        {
                            _lenderConfigDictionary[lenderConfig.LenderClassType] = new LenderConfigContainer();
                        }
                        _lenderConfigDictionary[lenderConfig.LenderClassType].AddLenderConfig(lenderConfig);
                    }

                }
                return _lenderConfigDictionary;
            }
        }

        /// <summary>
        /// Treats a negative value as unloaded and reads LenderRefreshDictionary only for its side
        /// effect of setting _maxLendPopularity. If that dictionary is already built, the read just
        /// returns it and the field is left as it is.
        /// </summary>
        int MaxLendPopularity
        {
            get
            {
                if (_maxLendPopularity < 0)
                {
                    var dummy = LenderRefreshDictionary;
                }
                return _maxLendPopularity;
            }
        }


        /// <summary>
        /// Keyed by Popularity, and the last row wins on a duplicate. While building, it also
        /// raises _maxLendPopularity to the largest Popularity seen; for example, values 3, 7, 5
        /// leave it at 7.
        /// </summary>
        [Preload]
        public Dictionary<int, LenderRefresh> LenderRefreshDictionary
        {
            get
            {
                if (_lenderRefreshDictionary == null)
                {
                    _lenderRefreshDictionary = new Dictionary<int, LenderRefresh>();
                    foreach (LenderRefresh lenderRefresh in LenderRefreshDao.GetAll())
                    {
                        _lenderRefreshDictionary[lenderRefresh.Popularity] = lenderRefresh;
                        if (_maxLendPopularity < lenderRefresh.Popularity)
                        {
                            _maxLendPopularity = lenderRefresh.Popularity;
                        }
                    }
                }
                return _lenderRefreshDictionary;
            }
        }

        /// <summary>
        /// Keyed by LenderId, and the last row wins if an id repeats.
        /// </summary>
        [Preload]
        public Dictionary<int, UserLender> UserLenderDictionaty
        {
            get
            {
                if (_userLenderDictionary == null)
                {
                    _userLenderDictionary = new Dictionary<int, UserLender>();
                    foreach (UserLender userLender in UserLenderDao.GetAll())
                    {
                        _userLenderDictionary[userLender.LenderId] = userLender;
                    }
                }
                return _userLenderDictionary;
            }
        }

        /// <summary>
        /// Keyed by LenderClassType, so each class keeps one record, the last one loaded.
        /// </summary>
        [Preload]
        Dictionary<int, UserLendRecord> UserLendRecordDictionary
        {
            get
            {
                if (_userLendRecordDictionary == null)
                {
                    _userLendRecordDictionary = new Dictionary<int, UserLendRecord>();
                    foreach (UserLendRecord userLendRecord in UserLendRecordDao.GetAll())
                    {
                        _userLendRecordDictionary[userLendRecord.LenderClassType] = userLendRecord;
                    }
                }
                return _userLendRecordDictionary;
            }
        }

        /// <summary>
        /// Groups chart rows by PatternId into containers that take their id and type from the
        /// first row seen for that id. In the same pass it updates the lowest and highest
        /// IndexPrice and keeps the first row overall. For example, prices 120, 80, 150 leave the
        /// minimum at 80 and the maximum at 150.
        /// </summary>
        [Preload]
        public Dictionary<int, LendChartPatternContainer> LendChartPatternDictionary
        {
            get
            {
                if (_lendChartPatternDictionary == null)
                {
                    _lendChartPatternDictionary = new Dictionary<int, LendChartPatternContainer>();
                    foreach (LendChartPattern lendChartPattern in LendChartPatternDao.GetAll())
                    {
                        if (!_lendChartPatternDictionary.ContainsKey(lendChartPattern.PatternId))
                        {
                            _lendChartPatternDictionary[lendChartPattern.PatternId] = new LendChartPatternContainer(lendChartPattern.PatternId, lendChartPattern.PatternType);
                        }
                        _lendChartPatternDictionary[lendChartPattern.PatternId].AddLendChartPattern(lendChartPattern);
                        if (_minInterestPrice > lendChartPattern.IndexPrice)
                        {
                            _minInterestPrice = lendChartPattern.IndexPrice;
                        }
                        if (_maxInterestPrice < lendChartPattern.IndexPrice)
                        {
                            _maxInterestPrice = lendChartPattern.IndexPrice;
                        }

                        if (_firstPattern == null)
                        {
                            _firstPattern = lendChartPattern;
                        }
                    }
                }
                return _lendChartPatternDictionary;
            }
        }

        /// <summary>
        /// Returns the first row GetAll produced. Reading Count on LendChartPatternDictionary
        /// triggers the build that sets it.
        /// </summary>
        LendChartPattern FirstPattern
        {
            get
            {
                if (_firstPattern == null)
                {
                    var dummy = LendChartPatternDictionary.Count;
                }
                return _firstPattern;
            }
        }

        /// <summary>
        /// A value at or above int.MaxValue counts as unloaded, and reading the dictionary fills it
        /// as a side effect.
        /// </summary>
        public int MinInterestPrice
        {
            get
            {
                if (_minInterestPrice >= int.MaxValue)
                {
                    var dummy = LendChartPatternDictionary.Count;
                }
                return _minInterestPrice;
            }
        }

        /// <summary>
        /// A negative value counts as unloaded, and it is filled the same way as MinInterestPrice.
        /// </summary>
        public int MaxInterestPrice
        {
            get
            {
                if (_maxInterestPrice < 0)
                {
                    var dummy = LendChartPatternDictionary.Count;
                }
                return _maxInterestPrice;
            }
        }

        /// <summary>
        /// Keyed by WorldMapId, and the last row wins on a duplicate.
        /// </summary>
        public Dictionary<int, UserLendChart> UserLendChartDictionary
        {
            get
            {
                if (_userLendChartDictionary == null)
                {
                    _userLendChartDictionary = new Dictionary<int, UserLendChart>();
                    foreach (UserLendChart userLendChart in UserLendChartDao.GetAll())
                    {
                        _userLendChartDictionary[userLendChart.WorldMapId] = userLendChart;
                    }
                }
                return _userLendChartDictionary;
            }
        }

		#endregion
		#region Mails

		/// <summary>
		/// Resolved through SC.TryResolve on first use. If that leaves the field null, the next
		/// read tries again.
		/// </summary>
		private IAdsService AdsService {
			get {
				if (_adsService == null) {
					SC.TryResolve<IAdsService> (out _adsService);
				}
				return _adsService;
			}
		}

		/// <summary>
		/// The null check short-circuits, so HasAds is called only when a service was resolved. The
		/// result is true only when that service reports ads for the default zone key.
		/// </summary>
		public bool AbsEnabled {
			get {
				return (AdsService != null)
					&& AdsService.HasAds (IXNETECApplicationDetails.CurrentDetails.DefaultAdZoneKey);

			}
		}

		/// <summary>
		/// Holds every mail row in GetAll order. AdsGemMail filters this list.
		/// </summary>
		[Preload]
		public List<Mail> MailList
		{
			get
			{
				if (_MailList == null)
				{
					_MailList = MailDao.GetAll().ToList();
				}

				return _MailList;
			}
		}

		/// <summary>
		/// Keyed by UserMailId, and the last row wins on a duplicate id.
		/// </summary>
		[Preload]
		public Dictionary<int, UserMail> UserMailDictionary
		{
			get
			{
				if (_userMailDictionary == null)
				{
					_userMailDictionary = new Dictionary<int, UserMail>();
					foreach (UserMail userMail in UserMailDao.GetAll())
					{
						_userMailDictionary[userMail.UserMailId] = userMail;
					}
				}

				return _userMailDictionary;
			}
		}

		/// <summary>
		/// Picks the GemDrop mail that requires WatchAds and has the highest Amount; for example,
		/// amounts 5 and 20 give the 20 one. The sort is stable, so on a tie the earliest mail in
		/// MailList wins. When no mail matches, the field stays null and the query runs again on
		/// the next read.
		/// </summary>
		private Mail AdsGemMail {
			get {
				if (_adsGemMail == null) {
					_adsGemMail = MailList
						.Where(x => x.MailType == "GemDrop" && x.WatchAds)
						.OrderByDescending(x => x.Amount)
						.FirstOrDefault();
				}
				return _adsGemMail;
			}
		}

		#endregion
		#region News

		/// <summary>
		/// Holds every news row in GetAll order.
		/// </summary>
		[Preload]
		public List<News> NewsList {

			get {

				if (_NewsList == null) {
					_NewsList = NewsDao.GetAll ().ToList ();
				}

				return _NewsList;

			}

		}

		/// <summary>
		/// Holds every news config row in GetAll order.
		/// </summary>
		[Preload]
		public List<NewsConfig> NewsConfigList {
			get {
				if (_NewsConfigList == null) {
					_NewsConfigList = NewsConfigDao.GetAll ().ToList ();
				}

				return _NewsConfigList;
			}
		}

		#endregion

	}
}
