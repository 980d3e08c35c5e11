/*
 * Lazily builds and caches the service's in-memory views of Dao rows: news records, traders,
 * skills, player customizations, store products, translations, tutorials and world maps. Each
 * getter loads its rows on first read, keeps them in a backing field, and returns that same
 * instance afterwards. Many getters also link related objects through lookup methods such as
 * GetSkill, GetTrader, GetStoreProduct or GetWorldMap. Some getters fill companion indexes in the
 * same pass: type and gender lists, per-world skills, premium trader ids and a
 * TraderId-to-UserTraderId map. Those companions stay empty or null until their primary getter has
 * run, so read order matters.
 */
namespace IXNETEC.Services {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Business;
    using Models;
    using UnityEngine;

    public partial class UserService {
        /// <summary>
        /// Unlike the other getters, the linking pass runs on every read, not only on the first
        /// load. Each record's News is resolved again through GetNews. A record whose NewsId is
        /// positive but whose news is no longer found is removed from the cached list for good.
        /// Records with a NewsId of zero or less are kept even though their News is null.
        /// </summary>
        [Preload]
        public List<UserNewsRecord> UserNewsRecordList {
            get {
                if (_UserNewsRecordList == null) {
                    _UserNewsRecordList = UserNewsRecordDao.GetAll().ToList();
                }

                // Removals are collected first and applied after the loop, because removing from a
                // List while a foreach is walking it throws InvalidOperationException.
                var needRemove = new List<UserNewsRecord>();
                foreach (var record in _UserNewsRecordList) {
                    record.News = GetNews(record.NewsId);
                    if (record.News == null && record.NewsId > 0) {
                        needRemove.Add(record);
                    }
                }

                if (needRemove.Count > 0) {
                    for (var i = 0; i < needRemove.Count; i++) {
                        _UserNewsRecordList.Remove(needRemove[i]);
                    }

                    needRemove.Clear();
                }

                return _UserNewsRecordList;
            }
        }

        
        /// <summary>
        /// Keyed by UserDecorationTraderId through indexer assignment, so if two rows share an id,
        /// the later row replaces the earlier one instead of throwing.
        /// </summary>
        [Preload]
        public Dictionary<int, UserDecorationTrader> UserDecorationTraderDictionary {
            get {
                if (_userDecorationTraderDictionary == null) {
                    _userDecorationTraderDictionary = new Dictionary<int, UserDecorationTrader>();
                    foreach (var userDecorationTrader in UserDecorationTraderDao.GetAll()) {
                        _userDecorationTraderDictionary[userDecorationTrader.UserDecorationTraderId] = userDecorationTrader;
                    }
                }

                return _userDecorationTraderDictionary;
            }
        }

        /// <summary>
        /// Built the same way as the decoration map: keyed by UserRecommendTraderId, with a later
        /// duplicate overwriting an earlier one.
        /// </summary>
        [Preload]
        public Dictionary<int, UserRecommendTrader> UserRecommendTraderDictionary {
            get {
                if (_userRecommendTraderDictionary == null) {
                    _userRecommendTraderDictionary = new Dictionary<int, UserRecommendTrader>();
                    foreach (var userRecommendTrader in UserRecommendTraderDao.GetAll()) {
                        _userRecommendTraderDictionary[userRecommendTrader.UserRecommendTraderId] = userRecommendTrader;
                    }
                }

                return _userRecommendTraderDictionary;
            }
        }

        /// <summary>
        /// Plain cache of the config rows, kept in the order the Dao returns them.
        /// </summary>
        [Preload]
        public List<PoliceConfig> PoliceConfigList {
            get {
                if (_PoliceConfigList == null) {
                    _PoliceConfigList = PoliceConfigDao.GetAll().ToList();
                }
                return _PoliceConfigList;
            }
        }

        /// <summary>
        /// Keyed by UserPoliceId; a later duplicate overwrites an earlier one.
        /// </summary>
        [Preload]
        public Dictionary<int, UserPolice> UserPoliceDictionary {
            get {
                if (_userPoliceDictionary == null) {
                    _userPoliceDictionary = new Dictionary<int, UserPolice>();
                    foreach (var userPolice in UserPoliceDao.GetAll()) {
                        _userPoliceDictionary[userPolice.UserPoliceId] = userPolice;
                    }
                }

                return _userPoliceDictionary;
            }
        }

        /// <summary>
        /// Maps a custom Type to "Male" or "Female" to a list of PlayerCustomIds. It is created
        /// empty here and filled only while PlayerCustomDictionary is first built, so read that
        /// property first.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<int>>> PlayerCustomTypeToGenderDictionary {
            get {
                if (_playerCustomTypeToGenderDictionary == null) {
                    _playerCustomTypeToGenderDictionary = new Dictionary<string, Dictionary<string, List<int>>>();
                }
                return _playerCustomTypeToGenderDictionary;
            }
        }

        /// <summary>
        /// Same shape as the type-to-gender index, but it keeps only ids below
        /// DefaultPlayerCustomIdBelow. It is also filled only by the PlayerCustomDictionary getter.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<int>>> DefaultPlayerCustom {
            get {
                if (_defaultPlayerCustom == null) {
                    _defaultPlayerCustom = new Dictionary<string, Dictionary<string, List<int>>>();
                }

                return _defaultPlayerCustom;
            }
        }
        
        /// <summary>
        /// One pass over the Dao rows builds the id map and both gender indexes, then links each
        /// custom's skill. A custom valid for both genders lands in both lists. For example, custom
        /// 42 of type T that is for male and female is added to [T]["Male"] and [T]["Female"]. If
        /// 42 is also below DefaultPlayerCustomIdBelow, it is added to the same two lists in
        /// DefaultPlayerCustom as well.
        /// </summary>
        [Preload]
        private Dictionary<int, PlayerCustom> PlayerCustomDictionary {
            get {
                if (_playerCustomDictionary == null) {
                    _playerCustomDictionary = new Dictionary<int, PlayerCustom>();
                    var playerCustomList = PlayerCustomDao.GetAll();
                    foreach (var playerCustom in playerCustomList) {
                        _playerCustomDictionary[playerCustom.PlayerCustomId] = playerCustom;
                        // The type entry is created even when the custom suits neither gender, so
                        // a type can map to an empty inner dictionary.
                        if (!PlayerCustomTypeToGenderDictionary.ContainsKey(playerCustom.Type)) {
                            PlayerCustomTypeToGenderDictionary[playerCustom.Type] = new Dictionary<string, List<int>>();
                        }
                        if (!DefaultPlayerCustom.ContainsKey(playerCustom.Type)) {
                            DefaultPlayerCustom[playerCustom.Type] = new Dictionary<string, List<int>>();
                        }
                        // Index 0 handles the male side and index 1 the female side. The gender
                        // strings match the values PlayerGender returns, so its result can index
                        // these maps directly.
                        for (var i = 0; i < 2; i++) {
                            var gender = i == 0 ? "Male" : "Female";
                            if ((i == 0 && playerCustom.ForMale()) || (i == 1 && playerCustom.ForFemale())) {
                                if (!PlayerCustomTypeToGenderDictionary[playerCustom.Type].ContainsKey(gender)) {
                                    PlayerCustomTypeToGenderDictionary[playerCustom.Type][gender] = new List<int>();
                                }
                                PlayerCustomTypeToGenderDictionary[playerCustom.Type][gender].Add(playerCustom.PlayerCustomId);
                                // The comparison is strict: an id equal to
                                // DefaultPlayerCustomIdBelow is not a default.
                                if (playerCustom.PlayerCustomId < DefaultPlayerCustomIdBelow) {
                                    if (!DefaultPlayerCustom[playerCustom.Type].ContainsKey(gender)) {
                                        DefaultPlayerCustom[playerCustom.Type][gender] = new List<int>();
                                    }
                                    DefaultPlayerCustom[playerCustom.Type][gender].Add(playerCustom.PlayerCustomId);
                                }
                            }
                        }
                        // A SkillId of zero or less leaves PlayerCustomSkill null without calling
                        // GetSkill.
                        playerCustom.PlayerCustomSkill = playerCustom.SkillId > 0 ? GetSkill(playerCustom.SkillId) : null;
                    }
                }
                return _playerCustomDictionary;
            }
        }
        /// <summary>
        /// Keyed by PlayerCustomId rather than by the row's own id, so each custom has at most one
        /// user row and a later duplicate overwrites. Reading this property also records worn items
        /// through SetWearDictionary, so wear state is only set up once it has been read.
        /// </summary>
        [Preload]
        private Dictionary<int, UserPlayerCustom> UserPlayerCustomDictionary {
            get {
                if (_userPlayerCustomDictionary == null) {
                    _userPlayerCustomDictionary = new Dictionary<int, UserPlayerCustom>();
                    var list = UserPlayerCustomDao.GetAll();
                    foreach (var upc in list) {
                        _userPlayerCustomDictionary[upc.PlayerCustomId] = upc;
                        upc.PlayerCustom = GetPlayerCustom(upc.PlayerCustomId);
                        // Every owned, worn row is expected to resolve through GetPlayerCustom,
                        // because its Type is read directly on the next line.
                        if (upc.IsOwned() && upc.Wear) {
                            SetWearDictionary(upc.PlayerCustom.Type, upc.PlayerCustomId);
                        }
                    }
                }
                return _userPlayerCustomDictionary;
            }
        }

        /// <summary>
        /// Created empty on first read and never loaded from a Dao; the getter itself adds no
        /// entries.
        /// </summary>
        private Dictionary<string, Queue<int>> UnlockMaxCoinPlayerCustom {
            get {
                if (_unlockMaxCoinPlayerCustom == null) {
                    _unlockMaxCoinPlayerCustom = new Dictionary<string, Queue<int>>();
                }

                return _unlockMaxCoinPlayerCustom;
            }
        }

        /// <summary>
        /// Created empty on first read, with string keys mapping to inner string-to-int maps; the
        /// getter loads nothing.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> UnlockAchievementPlayerCustomDictionary {
            get {
                if (_unlockAchievementPlayerCustomDictionary == null) {
                    _unlockAchievementPlayerCustomDictionary = new Dictionary<string, Dictionary<string, int>>();
                }

                return _unlockAchievementPlayerCustomDictionary;
            }
        }

        /// <summary>
        /// Computed once from UserPlayer.IsMale() and cached. If the player's gender changes later,
        /// this value is only refreshed after _playerGender is set back to null.
        /// </summary>
        private string PlayerGender {
            get {
                if (_playerGender == null) {
                    _playerGender = UserPlayer.IsMale() ? "Male" : "Female";
                }

                return _playerGender;
            }
        }

        /// <summary>
        /// Created empty on first read; the getter loads nothing, and entries appear only through
        /// writes such as SetWearDictionary.
        /// </summary>
        public Dictionary<string, int> WearedDictionary {
            get {
                if (_wearedDictionary == null) {
                    _wearedDictionary = new Dictionary<string, int>();
                }

                return _wearedDictionary;
            }
        }

        /// <summary>
        /// Despite the name, this is a Dictionary from int to SkillData. It is created empty on
        /// first read.
        /// </summary>
        private Dictionary<int, SkillData> WearContainSkillIdSet {
            get {
                if (_wearContainSkillIdSet == null) {
                    _wearContainSkillIdSet = new Dictionary<int, SkillData>();
                }

                return _wearContainSkillIdSet;
            }
        }

        /// <summary>
        /// Created empty on first read; it maps each QuestType to a list of int ids, and no Dao
        /// rows are loaded here.
        /// </summary>
        private Dictionary<QuestType, List<int>> AvailQuestDictionary {
            get {
                if (_availQuestDictionary == null) {
                    _availQuestDictionary = new Dictionary<QuestType, List<int>>();
                }

                return _availQuestDictionary;
            }
        }

        /// <summary>
        /// Created empty on first read; the getter loads nothing.
        /// </summary>
        private List<int> LockedQuestList {
            get {
                if (_lockedQuestList == null) {
                    _lockedQuestList = new List<int>();
                }

                return _lockedQuestList;
            }
        }

        /// <summary>
        /// Created empty on first read, keyed by int; unlike the other user maps, it is not loaded
        /// from a Dao here.
        /// </summary>
        private Dictionary<int, UserQuest> UserQuestDictionary {
            get {
                if (_userQuestDictionary == null) {
                    _userQuestDictionary = new Dictionary<int, UserQuest>();
                }

                return _userQuestDictionary;
            }
        }

        /// <summary>
        /// Keyed by SkillId; a later duplicate overwrites an earlier one.
        /// </summary>
        [Preload]
        public Dictionary<int, Skill> SkillDictionary {
            get {
                if (_skillDictionary == null) {
                    _skillDictionary = new Dictionary<int, Skill>();
                    var list = SkillDao.GetAll();
                    foreach (var skill in list) {
                        _skillDictionary[skill.SkillId] = skill;
                    }
                }
                return _skillDictionary;
            }
        }

        [Preload]
        public List<SkillUpgrade> SkillUpgradeList {
            get {
                if (_SkillUpgradeList == null) {
                    _SkillUpgradeList = SkillUpgradeDao.GetAll().ToList();
                }
                return _SkillUpgradeList;
            }
        }

        /// <summary>
        /// One pass fills both the user-skill map, keyed by UserSkillId, and the per-world map,
        /// keyed by world and then SkillId. Rows are walked in ascending SkillId order, so the lock
        /// and info updates for lower skill ids run before those for higher ones. Within one world,
        /// a second row with the same SkillId replaces the first in the per-world map but stays in
        /// the flat map.
        /// </summary>
        [Preload]
        public Dictionary<int, UserSkill> UserSkillDictionary {
            get {
                if (_userSkillDictionary == null) {
                    _userSkillDictionary = new Dictionary<int, UserSkill>();
                    // The per-world map is only created here, which is why
                    // WorldUserSkillDictionary is null until this getter has run.
                    _worldUserSkillDictionary = new Dictionary<int, Dictionary<int, UserSkill>>();
                    var list = UserSkillDao.GetAll().OrderBy(x => x.SkillId);
                    foreach (var userSkill in list) {
                        _userSkillDictionary[userSkill.UserSkillId] = userSkill;
                        if (!_worldUserSkillDictionary.ContainsKey(userSkill.WorldMapId)) {
                            _worldUserSkillDictionary[userSkill.WorldMapId] = new Dictionary<int, UserSkill>();
                        }

                        _worldUserSkillDictionary[userSkill.WorldMapId][userSkill.SkillId] = userSkill;
                        // GetSkill must find every skill, because the very next step reads
                        // SkillType from the result.
                        userSkill.Skill = GetSkill(userSkill.SkillId);

                        // Skills whose SkillType is exactly "Player_Unique" take the unique lock
                        // path; every other type uses the general one.
                        if (userSkill.Skill.SkillType == "Player_Unique") {
                            UpdateUniqueUserSkillLocked(userSkill);
                        } else {
                            UpdateUserSkillLocked(userSkill);
                        }

                        // The info update runs after the lock update for each row, so it sees that
                        // row's lock state.
                        UpdateSkillInfo(userSkill, 0);
                    }
                }
                return _userSkillDictionary;
            }
        }

        /// <summary>
        /// Returns the field as it is, with no lazy load: it stays null until UserSkillDictionary
        /// has been read.
        /// </summary>
        public Dictionary<int, Dictionary<int, UserSkill>> WorldUserSkillDictionary {
            get { return _worldUserSkillDictionary; }
        }

        [Preload]
        public List<TraderSkill> TraderSkillList {
            get {
                if (_TraderSkillList == null) {
                    _TraderSkillList = TraderSkillDao.GetAll().ToList();
                }

                return _TraderSkillList;
            }
        }
        
        /// <summary>
        /// Sorted ascending by Sequence. OrderBy is a stable sort, so products with equal Sequence
        /// keep the Dao's order.
        /// </summary>
        [Preload]
        public List<StoreProduct> StoreProductList {
            get {
                if (_StoreProductList == null) {
                    _StoreProductList = StoreProductDao.GetAll().OrderBy(x => x.Sequence).ToList();
                }

                return _StoreProductList;
            }
        }
        
        [Preload]
        public List<StoreProductBundle> StoreProductBundleList {
            get {
                if (_StoreProductBundleList == null) {
                    _StoreProductBundleList = StoreProductBundleDao.GetAll().ToList();
                }

                return _StoreProductBundleList;
            }
        }

        /// <summary>
        /// Each bundle row gets its StoreProduct linked once, at load time.
        /// </summary>
        [Preload]
        public List<UserStoreProductBundle> UserStoreProductBundleList {
            get {
                if (_UserStoreProductBundleList == null) {
                    _UserStoreProductBundleList = UserStoreProductBundleDao.GetAll().ToList();
                    foreach (var userStoreProductBundle in _UserStoreProductBundleList) {
                        userStoreProductBundle.StoreProduct = GetStoreProduct(userStoreProductBundle.StoreProductId);
                    }
                }

                return _UserStoreProductBundleList;
            }
        }
        
        /// <summary>
        /// ToDictionary keys the rows by StoreProductId and throws ArgumentException on a duplicate
        /// id. This differs from the indexer-built maps above, which overwrite duplicates.
        /// </summary>
        [Preload]
        public Dictionary<int, UserStoreProduct> UserStoreProductDict {
            get {
                if (_UserStoreProductDict == null) {
                    _UserStoreProductDict = UserStoreProductDao
                        .GetAll()
                        .ToDictionary(x => x.StoreProductId);
                    foreach (var row in _UserStoreProductDict.Values) {
                        row.StoreProduct = GetStoreProduct(row.StoreProductId);
                    }
                }

                return _UserStoreProductDict;
            }
        }

        /// <summary>
        /// Also built with ToDictionary on StoreProductId, so a duplicate id throws instead of
        /// overwriting.
        /// </summary>
        [Preload]
        public Dictionary<int, StartBundleSeq> StartBundleSeqDictionary {
            get {
                if (_startBundleSeqDictionary == null) {
                    _startBundleSeqDictionary = StartBundleSeqDao.GetAll().ToDictionary(x => x.StoreProductId);
                }

                return _startBundleSeqDictionary;
            }
        }
        
        /// <summary>
        /// Groups event store rows by EventId: one container is created the first time an EventId
        /// appears, and every row for that event is added to it in Dao order.
        /// </summary>
        [Preload]
        public Dictionary<int, EventStoreProductContainer> EventStoreProductDictionary {
            get {
                if (_eventStoreProductDictionary == null) {
                    _eventStoreProductDictionary = new Dictionary<int, EventStoreProductContainer>();
                    foreach (var eventStoreProduct in EventStoreProductDao.GetAll()) {
                        if (!_eventStoreProductDictionary.ContainsKey(eventStoreProduct.EventId)) {
                            _eventStoreProductDictionary[eventStoreProduct.EventId] = new EventStoreProductContainer(eventStoreProduct.EventId);
                        }

                        _eventStoreProductDictionary[eventStoreProduct.EventId].AddEventStoreProduct(eventStoreProduct);
                    }
                }

                return _eventStoreProductDictionary;
            }
        }

        /// <summary>
        /// Keyed by Sequence through ToDictionary, so two rows with the same Sequence throw
        /// ArgumentException.
        /// </summary>
        [Preload]
        public Dictionary<int, TapSequence> TapSequenceDictionary {
            get {
                if (_tapSequenceDictionary == null) {
                    _tapSequenceDictionary = TapSequenceDao.GetAll()
                        .ToDictionary(x => x.Sequence, x => x);
                }
                return _tapSequenceDictionary;
            }
        }

        /// <summary>
        /// A negative backing value means the minimum has not been computed yet. Once computed, it
        /// is cached, unless the smallest key is itself negative, in which case it is recomputed on
        /// every read. An empty TapSequenceDictionary makes Min() throw InvalidOperationException.
        /// </summary>
        private int MinTapSequence {
            get {
                if (_minTapSequence < 0) {
                    _minTapSequence = TapSequenceDictionary.Keys.Min();
                }

                return _minTapSequence;
            }
        }

        /// <summary>
        /// Works like MinTapSequence but with Max(): a negative field means not yet computed, and
        /// an empty dictionary throws InvalidOperationException.
        /// </summary>
        private int MaxTapSequence {
            get {
                if (_maxTapSequence < 0) {
                    _maxTapSequence = TapSequenceDictionary.Keys.Max();
                }

                return _maxTapSequence;
            }
        }
        
        [Preload]
        public List<TraderConfig> TraderConfigList {
            get {
                if (_TraderConfigList == null) {
                    _TraderConfigList = TraderConfigDao.GetAll().ToList();
                }

                return _TraderConfigList;
            }
        }

        /// <summary>
        /// Plain cache of the config rows, in Dao order.
        /// </summary>
        [Preload]
        public List<TraderGetchaConfig> TraderGetchaConfigList {
            get {
                if (_TraderGetchaConfigList == null) {
                    _TraderGetchaConfigList = TraderGetchaConfigDao.GetAll().ToList();
                }

                return _TraderGetchaConfigList;
            }
        }

        /// <summary>
        /// Rows whose Platform is exactly "IOS" are skipped, so those traders are in neither this
        /// map nor the premium list. The same pass records, in Dao order, the TraderId of every
        /// trader whose grade is exactly "Premium".
        /// </summary>
        [Preload]
        public Dictionary<int, Trader> TraderDictionary {
            get {
                if (_traderDictionary == null) {
                    _traderDictionary = new Dictionary<int, Trader>();
                    _premiumTraderIdList = new List<int>();
                    var list = TraderDao.GetAll().Where(x => x.Platform != "IOS");
                    foreach (var trader in list) {
                        if (trader.TraderGrade == "Premium") {
                            _premiumTraderIdList.Add(trader.TraderId);
                        }
                        _traderDictionary[trader.TraderId] = trader;
                    }
                }
                return _traderDictionary;
            }
        }

        /// <summary>
        /// Created empty on first read; the getter loads nothing.
        /// </summary>
        private Dictionary<int, List<int>> TraderGachaRankDictionary {
            get {
                if (_traderGachaRankDictionary == null) {
                    _traderGachaRankDictionary = new Dictionary<int, List<int>>();
                }

                return _traderGachaRankDictionary;
            }
        }

        /// <summary>
        /// Nested by WorldMapId, then TraderRank, then Level. The ContainsKey check means the first
        /// row for a given combination wins and later rows are ignored. For example, with two rows
        /// for world 1, rank 2, level 3, the one returned first by the Dao is kept.
        /// </summary>
        [Preload]
        public Dictionary<int, Dictionary<int, Dictionary<int, TraderUpgrade>>> TraderUpgradeDictionary {
            get {
                if (_traderUpgradeDictionary == null) {
                    _traderUpgradeDictionary = new Dictionary<int, Dictionary<int, Dictionary<int, TraderUpgrade>>>();
                    foreach (var upgrade in TraderUpgradeDao.GetAll()) {
                        if (!_traderUpgradeDictionary.ContainsKey(upgrade.WorldMapId)) {
                            _traderUpgradeDictionary[upgrade.WorldMapId] = new Dictionary<int, Dictionary<int, TraderUpgrade>>();
                        }

                        if (!_traderUpgradeDictionary[upgrade.WorldMapId].ContainsKey(upgrade.TraderRank)) {
                            _traderUpgradeDictionary[upgrade.WorldMapId][upgrade.TraderRank] = new Dictionary<int, TraderUpgrade>();
                        }

                        if (!_traderUpgradeDictionary[upgrade.WorldMapId][upgrade.TraderRank].ContainsKey(upgrade.Level)) {
                            _traderUpgradeDictionary[upgrade.WorldMapId][upgrade.TraderRank][upgrade.Level] = upgrade;
                        }
                    }
                }

                return _traderUpgradeDictionary;
            }
        }
        
        /// <summary>
        /// Keyed by TraderId rather than by a user-level id; a later row for the same trader
        /// overwrites.
        /// </summary>
        [Preload]
        public Dictionary<int, UserTraderLevel> UserTraderLevelDictionary {
            get {
                if (_userTraderLevelDictionary == null) {
                    _userTraderLevelDictionary = new Dictionary<int, UserTraderLevel>();
                    foreach (var userTraderLevel in UserTraderLevelDao.GetAll()) {
                        _userTraderLevelDictionary[userTraderLevel.TraderId] = userTraderLevel;
                    }
                }

                return _userTraderLevelDictionary;
            }
        }

        /// <summary>
        /// Each row is linked to its Trader. Rows for which GetTrader returns null are dropped from
        /// both this map and the TraderId index. Skill and info updates run before a trader is
        /// stored, using its own Level. UpdateTraderNeverSleep is called only after every row has
        /// been handled.
        /// </summary>
        [Preload]
        public Dictionary<int, UserTrader> UserTraderDictionary {
            get {
                if (_userTraderDictionary == null) {
                    _userTraderDictionary = new Dictionary<int, UserTrader>();
                    _traderIdToUserTraderIdDictionary = new Dictionary<int, int>();
                    var list = UserTraderDao.GetAll();
                    foreach (var trader in list) {
                        trader.Trader = GetTrader(trader.TraderId);
                        if (trader.Trader != null) {
                            UpdateTraderSkill(trader);
                            UpdateTraderInfo(trader, trader.Level);
                            _userTraderDictionary[trader.UserTraderId] = trader;
                            _traderIdToUserTraderIdDictionary[trader.TraderId] = trader.UserTraderId;
                        }
                    }
                    UpdateTraderNeverSleep();
                }
                return _userTraderDictionary;
            }
        }

        /// <summary>
        /// Returns the field as it is: it stays null until UserTraderDictionary has been read.
        /// </summary>
        private Dictionary<int, int> TraderIdToUserTraderIdDictionary {
            get { return _traderIdToUserTraderIdDictionary; }
        }

        /// <summary>
        /// The ObservableCollection copies the dictionary's values at first read. Traders added to
        /// the dictionary later show up here only if they are also added to this collection.
        /// </summary>
        [Preload]
        public ObservableCollection<UserTrader> UserTraderList {
            get {
                if (_UserTraderList == null) {
                    _UserTraderList = new ObservableCollection<UserTrader>(UserTraderDictionary.Values);
                }

                return _UserTraderList;
            }
        }

        /// <summary>
        /// Builds one entry per trader spot across all worlds whose UserTraderId resolves through
        /// GetUserTrader. Spots that do not resolve are skipped. A trader that occupies two spots
        /// appears twice. The list is cached after the first build, so later spot changes are not
        /// reflected while _allActiveUserTraderList stays set.
        /// </summary>
        public List<UserTrader> AllActiveUserTraderList {
            get {
                if (_allActiveUserTraderList == null) {
                    _allActiveUserTraderList = new List<UserTrader>();
                    foreach (var kv in WorldUserTraderSpotDictionary) {
                        List<UserTraderSpot> userTraderSpots = kv.Value;
                        for (int i = 0; i < userTraderSpots.Count; i++) {
                            UserTrader userTrader = GetUserTrader(userTraderSpots[i].UserTraderId);
                            if (userTrader!=null)
                                _allActiveUserTraderList.Add(userTrader);


                        }
                    }
                    
                }

                return _allActiveUserTraderList;
            }
        }

        public bool TraderNeverSleep {
            get {
                return this._TraderNeverSleep;
            }
            set {

                this._TraderNeverSleep = value;
            }
        }
        
        [Preload]
        public List<TraderGetcha> TraderGetchaList {
            get {
                if (_TraderGetchaList == null) {
                    _TraderGetchaList = TraderGetchaDao.GetAll().ToList();
                }

                return _TraderGetchaList;
            }
        }

        [Preload]
        public List<TraderDialog> TraderDialogList {
            get {
                if (_TraderDialogList == null) {
                    _TraderDialogList = TraderDialogDao.GetAll().ToList();
                }
                return _TraderDialogList;
            }
        }

        
        /// <summary>
        /// Groups spot rows by WorldMapId, keeping the Dao's order within each world's list.
        /// AllActiveUserTraderList walks this map.
        /// </summary>
        [Preload]
        public Dictionary<int, List<UserTraderSpot>> WorldUserTraderSpotDictionary {
            get {
                if (_worldUserTraderSpotDictionary == null) {
                    _worldUserTraderSpotDictionary = new Dictionary<int, List<UserTraderSpot>>();
                    var list = UserTraderSpotDao.GetAll();
                    foreach (var userTraderSpot in list) {
                        if (!_worldUserTraderSpotDictionary.ContainsKey(userTraderSpot.WorldMapId)) {
                            _worldUserTraderSpotDictionary[userTraderSpot.WorldMapId] = new List<UserTraderSpot>();
                        }
                        _worldUserTraderSpotDictionary[userTraderSpot.WorldMapId].Add(userTraderSpot);
                    }
                }
                return _worldUserTraderSpotDictionary;
            }
        }

        /// <summary>
        /// Counted fresh on every read from the cached owned list. Grades are compared as exact
        /// strings.
        /// </summary>
        public int OwnedNormalTraderCount {
            get { return OwnedUserTraderList.Count(x => x.Trader.TraderGrade == "Normal"); }
        }

        /// <summary>
        /// A trader whose grade is neither "Normal" nor "Premium" is counted in neither of these
        /// two counts, but still in OwnedTraderCount. For example, 3 Normal, 1 Premium and 1 other
        /// gives 3, 1 and 5.
        /// </summary>
        public int OwnedPremiumTraderCount {
            get { return OwnedUserTraderList.Count(x => x.Trader.TraderGrade == "Premium"); }
        }

        /// <summary>
        /// A snapshot of the traders whose IsOwned is true at first read. It is not rebuilt when
        /// ownership changes while _ownedList stays set.
        /// </summary>
        public List<UserTrader> OwnedUserTraderList {
            get {
                if (_ownedList == null) {
                    _ownedList = UserTraderDictionary.Values.Where(x => x.IsOwned).ToList();
                }

                return _ownedList;
            }
        }
        
        public int OwnedTraderCount {
            get { return OwnedUserTraderList.Count; }
        }

        /// <summary>
        /// Groups translation rows by Key. Each key gets one TranslationData, and every row for
        /// that key is passed to AddTranslation in Dao order.
        /// </summary>
        [Preload]
        private Dictionary<string, TranslationData> TranslationNewDictionary {
            get {
                if (_translationNewDictionary == null) {
                    _translationNewDictionary = new Dictionary<string, TranslationData>();
                    var list = TranslationDao.GetAllNew();
                    foreach (var translation in list) {
                        if (!_translationNewDictionary.ContainsKey(translation.Key)) {
                            _translationNewDictionary[translation.Key] = new TranslationData();
                        }
                        _translationNewDictionary[translation.Key].AddTranslation(translation);
                    }
                }
                return _translationNewDictionary;
            }
        }

        /// <summary>
        /// Keyed by TutorialName through ToDictionary, so two rows with the same name throw
        /// ArgumentException.
        /// </summary>
        [Preload]
        public Dictionary<string, UserTutorial> UserTutorialDictionary {
            get {
                if (_UserTutorialDictionary == null) {
                    _UserTutorialDictionary = UserTutorialDao.GetAll().ToDictionary(x => x.TutorialName);
                }

                return _UserTutorialDictionary;
            }
        }

        public float CurrentGameTime { get; private set; }

        public bool ShouldCommitUnitOfWork {
            get { return _ShouldCommitUnitOfWork; }
        }

        public bool ShouldCommitDatabase {
            get { return _ShouldCommitDatabase; }
        }

        public bool ShouldGCCollect {
            get { return _ShouldGCCollect; }
        }

        public bool ShouldSendStats {
            get { return _ShouldSendStats; }
        }

        public bool ShouldTopoSort {
            get { return _ShouldTopoSort; }
        }

        [Preload]
        public Dictionary<int, WorldMap> WorldMapDictionary {
            get {
                if (_worldMapDictionary == null) {
                    _worldMapDictionary = new Dictionary<int, WorldMap>();
                    var worldMapList = WorldMapDao.GetAll();
                    foreach (var worldMap in worldMapList) {
                        _worldMapDictionary[worldMap.WorldMapId] = worldMap;
                    }

                }
                return _worldMapDictionary;
            }
        }

        /// <summary>
        /// Keyed by WorldMapId, so there is at most one user row per world and a later duplicate
        /// overwrites. Each row's WorldMap is linked through GetWorldMap at load time.
        /// </summary>
        [Preload]
        public Dictionary<int, UserWorldMap> UserWorldMapDictionary {
            get {
                if (_userWorldMapDictionary == null) {
                    _userWorldMapDictionary = new Dictionary<int, UserWorldMap>();
                    var userWorldMapList = UserWorldMapDao.GetAll();
                    foreach (var userWorldMap in userWorldMapList) {
                        _userWorldMapDictionary[userWorldMap.WorldMapId] = userWorldMap;
                        userWorldMap.WorldMap = GetWorldMap(userWorldMap.WorldMapId);
                    }
                }

                return _userWorldMapDictionary;
            }
        }
        

        /// <summary>
        /// First looks for the first achievement of the given type, in AchievementList order, whose
        /// Rating is above the given rating. Failing that, it looks for one with exactly that
        /// rating, and otherwise returns null. For example, with ratings 1, 2 and 3 listed in
        /// order: rating 2 returns the 3 entry, rating 3 returns the 3 entry itself, and rating 5
        /// returns null. If the list is not sorted by Rating, the first greater entry may not be
        /// the next tier up.
        /// </summary>
        public Achievement GetAchievement(string achievementType, int rating) {
            var achievement = AchievementList.FirstOrDefault(x => x.AchievementType == achievementType && x.Rating > rating);
            if (achievement != null) {
                return achievement;
            }

            return AchievementList.FirstOrDefault(x => x.AchievementType == achievementType && x.Rating == rating);
        }

    }
}
