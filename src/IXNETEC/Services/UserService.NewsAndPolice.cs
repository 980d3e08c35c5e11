/*
 * Runs several per-player game systems: mail rewards, news records, two trader NPCs, and a police
 * NPC that targets a trader. PushNews picks a news type by weighted random over NewsConfigList,
 * picks a News of that type, writes it into a reusable UserNewsRecord slot and saves it. It then
 * either queues the record or makes it current; AssignCurrentNewsRecord later moves a queued
 * record into UserData.CurrentNewsRecord only when nothing is current. Trader and police records
 * are keyed by world map id, created by the Init methods for owned maps, and changed through
 * Update*Action under _npcLock, with each change saved through its Dao.
 */
namespace IXNETEC.Services
{
    using System;
    using System.Linq;
    using IXNETEC.Business;
    using IXNETEC.Models;
    using UnityEngine;

    public partial class UserService
    {
        #region Mail-Realted Action
        /// <summary>
        /// Applies a mail's reward according to its MailType; any type other than CoinDrop and
        /// GemDrop grants nothing.
        /// </summary>
        public void CollectMailReward(UserMail um)
        {
            switch (um.Mail.MailType)
            {
                case "CoinDrop":
                    // The coin amount comes from GetMailCoinReward, not from Mail.Amount directly.
                    long coinReward = GetMailCoinReward(um.Mail);
                    AddMassiveEarnCoin(coinReward);
                    break;
                case "GemDrop":
                    // Gem mail does not add gems here; it stores the amount, truncated to int, in
                    // UserPlayer.TriggerPopGem and records a stat that is split by whether the
                    // mail required watching an ad.
                    UserPlayer.TriggerPopGem = (int)um.Mail.Amount;
                    if (um.Mail.WatchAds)
                        UpdateStatsAction("MailWithVideoGems", UserPlayer.TriggerPopGem);
                    else
                        UpdateStatsAction("MailWithoutVideoGems", UserPlayer.TriggerPopGem);
                    break;
                default:
                    break;
            }
        }
        #endregion Mail-Realted Action




        #region News-Related Action
        public News GetNews(int newsId)
        {
            // Returns the first news with a matching id, or null when none matches, which is the
            // case for idle records with id 0 unless a News with id 0 exists.
            return NewsList.Where(x => x.NewsId == newsId).FirstOrDefault();
        }

        /// <summary>
        /// Tops up UserNewsRecordList to NEWS_RECORD_COUNT persisted records, each with NewsId 0,
        /// which PushNews treats as idle. For example, a count of 5 with 3 existing records creates
        /// 2; with 5 or more existing records the loop does not run.
        /// </summary>
        public void InitAddAllNewsRecord()
        {

            var recordMissingCount = NEWS_RECORD_COUNT - UserNewsRecordList.Count();
            for (int i = 1; i <= recordMissingCount; i++)
            {
                var newsRecord = new UserNewsRecord { NewsId = 0 };
                UserNewsRecordDao.Create(newsRecord);
                UserNewsRecordList.Add(newsRecord);

                // Mapping for In-Memory Interaction
                newsRecord.News = GetNews(newsRecord.NewsId);
            }
        }

        /// <summary>
        /// An investment can be the subject of OwnedPlayerInvestment news only when the player has
        /// it, it is unlocked, and no news is attached to it (NewsId 0); AssignCurrentNewsRecord
        /// sets that NewsId when such news becomes current.
        /// </summary>
        public bool UserPlayerInvestmentAvailableForNews(int investmentId)
        {
            var upi = GetUserPlayerInvestment(investmentId);
            return upi != null && upi.Unlocked && upi.NewsId == 0;
        }

        /// <summary>
        /// Builds one news record and passes it on. An empty newsType means the type is drawn at
        /// random. Forced news becomes current at once instead of waiting in the queue. The ids and
        /// amount passed in are stored on the record, except that InactiveTrader replaces the
        /// trader id and OwnedPlayerInvestment replaces the investment id.
        /// </summary>
        public void PushNews(string newsType = "", bool forced = false, int traderId = 0, int investmentId = 0, long investmentAmount = 0L, int decorationId = 0)
        {
            // An explicit NoEffect request is dropped at once when the game is not in English; a
            // NoEffect type drawn at random is dropped later, in the default case.
            if (!IsEnglish() && newsType == "NoEffect") return;

            var newTraderId = traderId;
            var newInvestmentId = investmentId;
            var currentIndexPrice = 0L;
            var predictPoint = 0;
            var currentPoint = 0L;

            // Weighted pick: a single roll in [0,1] walks the configs and subtracts each Chance
            // until the roll falls within one. With chances 0.2, 0.5 and 0.3 and a roll of 0.6,
            // the first fails and leaves 0.4, and 0.4 <= 0.5 picks the second. If no config is
            // reached, newsType stays empty and the default case searches for news with an empty
            // type.
            if (string.IsNullOrEmpty(newsType))
            {
                // Determine news type
                var chance = UnityEngine.Random.value;

                foreach (NewsConfig nc in NewsConfigList)
                {
                    // IndexTrading news is used only on world map 3, and OwnedPlayerInvestment
                    // news is never used there. A skipped config does not subtract its Chance, so
                    // the roll reaches later configs undiminished.
                    if (nc.NewsType == "IndexTrading" && GetCurrentWorldMapId() != 3)
                        continue;

                    if (nc.NewsType == "OwnedPlayerInvestment" && GetCurrentWorldMapId() == 3)
                        continue;

                    // A config with zero Chance is never picked and subtracts nothing.
                    if (nc.Chance > 0 && chance <= nc.Chance)
                    {
                        newsType = nc.NewsType;
                        break;
                    }
                    chance -= nc.Chance;
                }
            }

            // Determine news
            News news = null;
            switch (newsType)
            {
                case "InactiveTrader":
                    // Picks a random owned trader that sits on no spot; ordering by a fresh random
                    // value per element shuffles the list. If there is no such trader, no news is
                    // pushed.
                    var userTrader = UserTraderList.Where(x => GetUserTraderSpot(x) == null && x.IsOwned).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                    if (userTrader == null)
                    {
                        return;
                    }
                    newTraderId = userTrader.TraderId;
                    news = NewsList.Where(x => x.NewsType == newsType).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                    break;
                case "IndexTrading":
                    news = NewsList.Where(x => x.NewsType == newsType).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                    // Index chart 0 supplies the prediction: a random position in
                    // NextChartIndexPoints, the price at that position, and the chart's current
                    // value. Without a chart all three stay 0, but the news is still recorded.
                    var uic = GetUserIndexChart(0);
                    if (uic != null)
                    {
                        // Range(int,int) excludes its maximum, so predictPoint runs from 0 to
                        // NEWS_RECORD_COUNT-1, and NextChartIndexPoints needs at least that many
                        // entries.
                        predictPoint = UnityEngine.Random.Range(0, NEWS_RECORD_COUNT);
                        currentIndexPrice = uic.NextChartIndexPoints[predictPoint];
                        currentPoint = uic.ChartIndexCurrent;
                    }
                    break;
                case "OwnedPlayerInvestment":
                    // Only news whose investment passes UserPlayerInvestmentAvailableForNews
                    // qualifies, and the record's investment id is then taken from the chosen news
                    // rather than from the argument.
                    news = NewsList.Where(x => x.NewsType == newsType && UserPlayerInvestmentAvailableForNews(x.InvestmentId)).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                    if (news == null)
                    {
                        return;
                    }
                    newInvestmentId = news.InvestmentId;
                    break;
                default:
                    // Covers every other type, including an empty one; non-English NoEffect leaves
                    // news null, so nothing is recorded.
                    if (IsEnglish() || newsType != "NoEffect")
                        news = NewsList.Where(x => x.NewsType == newsType).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                    break;
            }

            if (news != null)
            {
                // Skips news identical to the most recently queued one, so the same news is not
                // queued twice in a row; only the tail of the queue is compared, not the current
                // record.
                if (NewsRecordQueue.Count == 0 || NewsRecordQueue.Last().News.NewsId != news.NewsId)
                {
                    // Find first idle record or first that finished longest publish time
                    var userNewsRecord = UserNewsRecordList.Where(x => x.NewsId == 0).FirstOrDefault();
                    // When no record is idle, the one with the smallest PublishGameTime is
                    // overwritten, so the number of records never grows beyond the list's size.
                    if (userNewsRecord == null)
                    {
                        userNewsRecord = UserNewsRecordList.OrderBy(x => x.PublishGameTime).First();
                    }
                    userNewsRecord.NewsId = news.NewsId;
                    userNewsRecord.News = news;
                    userNewsRecord.TraderId = newTraderId;
                    userNewsRecord.InvestmentId = newInvestmentId;
                    userNewsRecord.InvestmentAmount = investmentAmount;
                    userNewsRecord.DecorationId = decorationId;
                    userNewsRecord.PublishGameTime = CurrentGameTime;
                    userNewsRecord.IndexPredictPoint = predictPoint;
                    userNewsRecord.IndexPrice = currentIndexPrice;
                    userNewsRecord.CurrentIndexPrice = currentPoint;
                    UserNewsRecordDao.Save(userNewsRecord);

                    // Forced news replaces whatever is current and restarts the cooldown; queued
                    // news waits for AssignCurrentNewsRecord.
                    if (!forced)
                        EnqueueNews(userNewsRecord);
                    else
                        ForceAssignCurrentNewsRecord(userNewsRecord);
                }
            }
        }

        /// <summary>
        /// Makes a random StartGame news current directly, without persisting a record or touching
        /// the queue or NewsRemainTime. It expects at least one StartGame entry in NewsList.
        /// </summary>
        public void AssignGameStartNews()
        {
            News news = NewsList.Where(x => x.NewsType == "StartGame").OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
            UserNewsRecord userNewsRecord = new UserNewsRecord
            {
                News = news,
                NewsId = news.NewsId
            };

            UserData.CurrentNewsRecord = userNewsRecord;
        }

        /// <summary>
        /// Clearing the current record lets the next AssignCurrentNewsRecord call take a queued
        /// one.
        /// </summary>
        public void ClearCurrentNewsRecord()
        {
            UserData.CurrentNewsRecord = null;
        }

        public void ForceAssignCurrentNewsRecord(UserNewsRecord userNewsRecord)
        {
            UserData.CurrentNewsRecord = userNewsRecord;
            UserData.NewsRemainTime = GeneralConfig.NewsCooldownTime;
        }

        /// <summary>
        /// Moves the next queued record into the current slot only when nothing is current; with an
        /// empty queue the current record stays null and the cooldown is left unchanged.
        /// </summary>
        public void AssignCurrentNewsRecord()
        {
            if (UserData.CurrentNewsRecord != null) return;

            UserData.CurrentNewsRecord = DequeueNews();

            if (UserData.CurrentNewsRecord != null)
            {
                // Investment news marks that investment as featured: setting its NewsId makes
                // UserPlayerInvestmentAvailableForNews false for it, and its RemainRefreshTime is
                // reset to the configured refresh time, or to a reduced time when the
                // GrpPlayerInvestRefreshReduce buff is active. The lock is held while the record
                // is changed and saved.
                if (UserData.CurrentNewsRecord.News.NewsType == "OwnedPlayerInvestment")
                {
                    lock (_playerInvestmentLock)
                    {
                        var userPlayerInvestment = GetUserPlayerInvestment(UserData.CurrentNewsRecord.News.InvestmentId);
                        var refreshTime = userPlayerInvestment.PlayerInvestment.InvestmentRefreshTime;
                        if (IsUserBuffExist("GrpPlayerInvestRefreshReduce"))
                        {
                            refreshTime = GetBuffReducedRefreshAmount(refreshTime);
                        }
                        userPlayerInvestment.RemainRefreshTime = refreshTime;
                        userPlayerInvestment.News = UserData.CurrentNewsRecord.News;
                        userPlayerInvestment.NewsId = UserData.CurrentNewsRecord.News.NewsId;
                        UserPlayerInvestmentDao.Save(userPlayerInvestment);
                    }
                }
                UserData.NewsRemainTime = GeneralConfig.NewsCooldownTime;
            }
        }

        /// <summary>
        /// Queue order is first in, first out; the tail is what PushNews compares against for
        /// duplicates.
        /// </summary>
        public void EnqueueNews(UserNewsRecord userNewsRecord)
        {
            NewsRecordQueue.Enqueue(userNewsRecord);
        }

        /// <summary>
        /// Returns null instead of throwing when the queue is empty, which AssignCurrentNewsRecord
        /// relies on.
        /// </summary>
        public UserNewsRecord DequeueNews()
        {
            if (NewsRecordQueue.Count > 0)
            {
                return NewsRecordQueue.Dequeue();
            }
            return null;
        }

        /// <summary>
        /// News counts as belonging to the current map unless it names an investment whose
        /// PlayerInvestment is on another map. News without an investment, or with an investment id
        /// that cannot be found, counts as correct, and null counts as wrong.
        /// </summary>
        public bool IsCorrectWorldMapNew(News n)
        {
            if (n == null)
                return false;

            if (n.InvestmentId > 0)
            {
                var pi = GetPlayerInvestment(n.InvestmentId);
                if (pi != null && pi.WorldMapId != GetCurrentWorldMapId())
                {
                    return false;
                }
            }

            return true;
        }
        #endregion News-Related Action




        #region Decoration Trader Action
        /// <summary>
        /// A worldMapId of 0 means the current map. Returns null when that map has no trader
        /// record, such as an unowned map.
        /// </summary>
        public UserDecorationTrader GetUserDecorationTrader(int worldMapId = 0)
        {
            if (worldMapId == 0)
                worldMapId = GetCurrentWorldMapId();
            if (UserDecorationTraderDictionary.ContainsKey(worldMapId))
            {
                return UserDecorationTraderDictionary[worldMapId];
            }
            return null;
        }

        /// <summary>
        /// Ensures that each owned world map has a decoration trader keyed by its map id, with new
        /// ones starting in cooldown. For an existing trader, the Decoration object is re-linked
        /// from the saved DecorationId; if that id no longer resolves to a decoration, the trader
        /// is reset to cooldown and saved. Unowned maps are skipped.
        /// </summary>
        public void InitUserDecorationTrader()
        {
            foreach (var kvp in UserWorldMapDictionary)
            {
                var worldMapId = kvp.Key;
                if (!kvp.Value.IsOwned)
                    continue;
                var udt = GetUserDecorationTrader(worldMapId);
                if (udt == null)
                {
                    udt = new UserDecorationTrader { UserDecorationTraderId = worldMapId };
                    udt.Reset(GeneralConfig.DecorationTraderCooldownTime);
                    UserDecorationTraderDao.Create(udt);
                    UserDecorationTraderDictionary[udt.UserDecorationTraderId] = udt;
                }
                else
                {
                    udt.Decoration = GetDecoration(udt.DecorationId);
                    if (udt.DecorationId > 0 && udt.Decoration == null)
                    {
                        udt.Reset(GeneralConfig.DecorationTraderCooldownTime);
                        UserDecorationTraderDao.Save(udt);
                    }
                }
            }
        }

        /// <summary>
        /// True when any map's trader is actively offering this decoration; the Active selection
        /// uses it to keep one decoration from being offered by two traders at once.
        /// </summary>
        bool IsDecorationOnDecorationTrader(int decorationId)
        {
            foreach (var kvp in UserDecorationTraderDictionary)
            {
                if (kvp.Value.ActionType == "Active" && kvp.Value.DecorationId == decorationId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// "Cooldown" resets the trader, "Active" tries to pick a decoration to offer, and any
        /// other string only sets ActionType. A map without a trader record is ignored.
        /// </summary>
        public void UpdateDecorationTraderAction(string actionType, int worldMapId = 0)
        {
            if (worldMapId == 0)
                worldMapId = GetCurrentWorldMapId();
            var udt = GetUserDecorationTrader(worldMapId);
            if (udt == null) return;
            lock (_npcLock)
            {
                switch (actionType)
                {
                    case "Cooldown":
                        udt.Reset(GeneralConfig.DecorationTraderCooldownTime);
                        UserDecorationTraderDao.Save(udt);
                        break;
                    case "Active":
                        // Activation is attempted only when the remaining action time is 0 and at
                        // least one unowned, trader-only decoration for this map is not already on
                        // offer; otherwise nothing changes. This check ignores chance and cost, so
                        // the selection below can still come up empty.
                        if (udt.ActionRemainTime == 0 && UserDecorationList.Any(x => !x.Owned && x.Decoration.TraderOnly
                            && IsMatchWorldMap(x.Decoration.WorldMapId) && !IsDecorationOnDecorationTrader(x.DecorationId))
                            )
                        {
                            // A coin-priced decoration qualifies only if its price is at most the
                            // player's max coin times the multiplier; for example, a max of 10000
                            // and a multiplier of 0.5 give 5000. Gem-priced decorations always
                            // qualify.
                            var availCost = (long)(GetPlayerMaxCoin() * GeneralConfig.DecorationTraderMaxCoinMultiplier);

                            var validUD = UserDecorationList.Where(x => !x.Owned && x.Decoration != null && x.Decoration.TraderOnly && x.Decoration.DecorationTraderChance > 0F
                                && IsMatchWorldMap(x.Decoration.WorldMapId) && !IsDecorationOnDecorationTrader(x.DecorationId)
                                && ("Gem" == x.Decoration.CurrencyType || availCost >= x.Decoration.CurrencyAmount));
                            var globalChance = validUD.Sum(x => x.Decoration.DecorationTraderChance);
                            // The roll is scaled to the total weight. With weights 1 and 3 (total
                            // 4) and Random.value 0.5, the roll is 2; it exceeds 1 and leaves 1,
                            // and 1 <= 3 picks the second decoration.
                            var chance = UnityEngine.Random.value * globalChance;
                            UserDecoration selectedUD = null;
                            // validUD is a lazy query, so its filters are evaluated again during
                            // this loop.
                            foreach (UserDecoration ud in validUD)
                            {
                                if (chance <= ud.Decoration.DecorationTraderChance)
                                {
                                    selectedUD = ud;
                                    break;
                                }
                                chance -= ud.Decoration.DecorationTraderChance;
                            }
                            if (selectedUD != null)
                            {
                                udt.Decoration = selectedUD.Decoration;
                                udt.DecorationId = selectedUD.Decoration.DecorationId;

                                // Discounts are drawn in tenths: MinDiscount 0.2 and MaxDiscount
                                // 0.5 give Range(2,6), that is 2 to 5, and so a discount between
                                // 0.2 and 0.5 in steps of 0.1. The +1 is needed because Range
                                // excludes its maximum.
                                var minDiscount = (int)Mathf.Round(udt.Decoration.MinDiscount * 10);
                                var maxDiscount = (int)Mathf.Round(udt.Decoration.MaxDiscount * 10);
                                udt.Discount = UnityEngine.Random.Range(minDiscount, maxDiscount + 1) * 0.1F;
                                udt.ActionRemainTime = GeneralConfig.DecorationTraderPeriod;
                                udt.ActionType = "Active";
                                UserDecorationTraderDao.Save(udt);
                            }
                            else
                            {
                                // When no candidate is picked, the trader goes back to cooldown
                                // instead of staying idle.
                                udt.Reset(GeneralConfig.DecorationTraderCooldownTime);
                                UserDecorationTraderDao.Save(udt);
                            }
                        }
                        break;
                    default:
                        udt.ActionType = actionType;
                        UserDecorationTraderDao.Save(udt);
                        break;
                }
            }

        }
        #endregion Decoration Trader Action




        #region Recommend Trader Action

        /// <summary>
        /// Same per-map lookup as for the decoration trader: 0 means the current map, and null is
        /// returned for a map without a record.
        /// </summary>
        public UserRecommendTrader GetUserRecommendTrader(int worldMapId = 0)
        {
            if (worldMapId == 0)
                worldMapId = GetCurrentWorldMapId();
            if (UserRecommendTraderDictionary.ContainsKey(worldMapId))
            {
                return UserRecommendTraderDictionary[worldMapId];
            }
            return null;
        }

        /// <summary>
        /// Same setup as InitUserDecorationTrader, but new and unresolvable records are reset with
        /// Reset() and no cooldown argument, unlike the cooldown resets in
        /// UpdateRecommendTraderAction.
        /// </summary>
        public void InitUserRecommendTrader()
        {
            foreach (var kvp in UserWorldMapDictionary)
            {
                var worldMapId = kvp.Key;
                if (!kvp.Value.IsOwned)
                    continue;
                var urt = GetUserRecommendTrader(worldMapId);
                if (urt == null)
                {
                    urt = new UserRecommendTrader { UserRecommendTraderId = worldMapId };
                    urt.Reset();
                    UserRecommendTraderDao.Create(urt);
                    UserRecommendTraderDictionary[worldMapId] = urt;
                }
                else
                {
                    urt.Trader = GetTrader(urt.TraderId);
                    if (urt.TraderId > 0 && urt.Trader == null)
                    {
                        urt.Reset();
                        UserRecommendTraderDao.Save(urt);
                    }
                }
            }
        }

        /// <summary>
        /// Handles "Cooldown", "Active", "ComeTransition" and plain state changes. A worldMapId of
        /// 0 is resolved inside GetUserRecommendTrader.
        /// </summary>
        public void UpdateRecommendTraderAction(string actionType, int worldMapId = 0)
        {
            var urt = GetUserRecommendTrader(worldMapId);
            if (urt != null)
            {
                lock (_npcLock)
                {
                    switch (actionType)
                    {
                        case "Cooldown":
                            urt.Reset(GeneralConfig.RecommendTraderCooldownTime);
                            UserRecommendTraderDao.Save(urt);
                            break;
                        case "Active":
                            // Activation needs zero remaining time, a chosen trader, and the
                            // player not owning that trader; otherwise the trader returns to
                            // cooldown. GetUserTraderByTraderId is expected to find the chosen
                            // TraderId.
                            if (urt.ActionRemainTime == 0 && urt.Trader != null && GetUserTraderByTraderId(urt.TraderId).IsOwned == false)
                            {
                                urt.ActionRemainTime = GeneralConfig.RecommendTraderPeriod;
                                urt.ActionType = "Active";
                                UserRecommendTraderDao.Save(urt);
                            }
                            else
                            {
                                urt.Reset(GeneralConfig.RecommendTraderCooldownTime);
                                UserRecommendTraderDao.Save(urt);
                            }
                            break;
                        case "ComeTransition":
                            // Candidates are unowned traders with a positive RecommendGem that
                            // unlock on this record's map, since the record id is the map id.
                            // Without zero remaining time and at least one candidate, nothing
                            // changes and nothing is saved.
                            var ut = UserTraderList.Where(x => !x.IsOwned && x.Trader.RecommendGem > 0 && IsMatchWorldMap(x.Trader.UnlockWorldMapId, urt.UserRecommendTraderId));
                            if (urt.ActionRemainTime == 0 && ut != null && ut.Count() > 0)
                            {
                                var r = ut.OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                                if (r != null)
                                {
                                    urt.Trader = r.Trader;
                                    urt.TraderId = r.Trader.TraderId;
                                    urt.ActionType = actionType;
                                }
                                else
                                {
                                    urt.Reset(GeneralConfig.RecommendTraderCooldownTime);
                                }
                                UserRecommendTraderDao.Save(urt);
                            }
                            break;
                        default:
                            urt.ActionType = actionType;
                            UserRecommendTraderDao.Save(urt);
                            break;
                    }
                }
            }
        }
        #endregion Recommend Trader Action




        #region Police Action

        /// <summary>
        /// Uses the police config whose TraderCount equals the number of owned traders, and
        /// otherwise falls back to the last config, so PoliceConfigList must not be empty.
        /// </summary>
        public PoliceConfig GetCurrentPoliceConfig()
        {
            var upc = PoliceConfigList.Where(x => x.TraderCount == OwnedTraderCount).FirstOrDefault();
            if (upc != null)
            {
                return upc;
            }
            return PoliceConfigList.Last();
        }

        public UserPolice GetUserPolice(int worldMapId = 0)
        {
            if (worldMapId == 0)
                worldMapId = GetCurrentWorldMapId();
            if (UserPoliceDictionary.ContainsKey(worldMapId))
            {
                return UserPoliceDictionary[worldMapId];
            }
            return null;
        }

        /// <summary>
        /// Gives each owned map a police record in Cooldown with no target, then draws its
        /// counters. An existing record whose TraderId no longer resolves gets its target and
        /// counters cleared.
        /// </summary>
        public void InitAddUserPolice()
        {
            foreach (var kvp in UserWorldMapDictionary)
            {
                var worldMapId = kvp.Key;
                if (!kvp.Value.IsOwned)
                    continue;
                var up = GetUserPolice(worldMapId);
                if (up == null)
                {
                    up = new UserPolice
                    {
                        UserPoliceId = worldMapId,
                        TraderId = 0,
                        ActionType = "Cooldown",
                        ActionRemainTime = 0,
                    };
                    UserPoliceDao.Create(up);
                    UserPoliceDictionary[up.UserPoliceId] = up;

                    // Runs after the record is added to the dictionary, because RefreshPoliceCount
                    // looks the record up by map id.
                    RefreshPoliceCount(up.UserPoliceId);
                }
                else
                {
                    up.Trader = GetTrader(up.TraderId);
                    if (up.TraderId > 0 && up.Trader == null)
                    {
                        RefreshPoliceCount(up.UserPoliceId);
                    }
                }
            }
        }

        /// <summary>
        /// Resets counters and the target and returns to Cooldown, drawing the required counts from
        /// the current config with inclusive bounds: ActiveMin 3 and ActiveMax 5 give 3, 4 or 5. A
        /// PoliceStandbyCount of 0 sets both counts to 0, which makes UpdatePoliceEarnCount ignore
        /// the police. ActionRemainTime is left unchanged.
        /// </summary>
        public void RefreshPoliceCount(int worldMapId = 0)
        {
            var up = GetUserPolice(worldMapId);
            var policeConfig = GetCurrentPoliceConfig();
            if (up != null)
            {
                up.EarnCount = 0;
                up.RejectCount = 0;
                up.AdsWatched = false;
                if (policeConfig.PoliceStandbyCount > 0)
                {
                    up.RequireActiveCount = UnityEngine.Random.Range(policeConfig.PoliceActiveMinCount, policeConfig.PoliceActiveMaxCount + 1);
                    up.RequireLeaveCount = UnityEngine.Random.Range(policeConfig.PoliceLeaveMinCount, policeConfig.PoliceLeaveMaxCount + 1);
                }
                else
                {
                    up.RequireActiveCount = 0;
                    up.RequireLeaveCount = 0;
                }
                up.ActionType = "Cooldown";
                up.TraderId = 0;
                up.Trader = null;
                UserPoliceDao.Save(up);
            }
        }

        /// <summary>
        /// Counts trader earnings on the current map. In Cooldown, reaching PoliceStandbyCount
        /// calls the police in. In Standby, reaching RequireActiveCount makes this trader the
        /// target and fixes the bribe terms. Other states ignore the earning.
        /// </summary>
        public void UpdatePoliceEarnCount(UserTrader userTrader, int investmentId)
        {
            var up = GetUserPolice(0);
            if (up.RequireActiveCount <= 0) return;
            else if (up.ActionType == "Cooldown")
            {
                // Count attempt
                up.EarnCount++;

                // The equality test fires once per cycle, since the counter only resets on
                // refresh. EarnCount carries over into Standby: with StandbyCount 3 and
                // RequireActiveCount 5, the third earning calls the police, and once it is in
                // Standby the fifth counted earning picks the target.
                if (up.EarnCount == GetCurrentPoliceConfig().PoliceStandbyCount)
                {
                    UpdatePoliceAction("StandbyComeTransition", up.UserPoliceId);
                }
                UserPoliceDao.Save(up);
            }
            else if (up.ActionType == "Standby")
            {
                // Count attempt
                up.EarnCount++;
                UnityEngine.Debug.Log("police earn count: " + up.EarnCount.ToString() + "/" + up.RequireActiveCount.ToString());
                if (up.EarnCount >= up.RequireActiveCount)
                {
                    // One time target
                    if (up.TraderId == 0)
                    {
                        var policeConfig = GetCurrentPoliceConfig();
                        up.TraderId = userTrader.TraderId;
                        up.Trader = userTrader.Trader;

                        // The bribe share is drawn in whole percent: Min 0.1 and Max 0.3 give
                        // Range(10,31), so 10 to 30 percent. The bribe uses the coins held now,
                        // truncated, not the coins held at bribe time.
                        var briberyCoinPortion = UnityEngine.Random.Range((int)(policeConfig.BriberyMinCoinPortion * 100), (int)(policeConfig.BriberyMaxCoinPortion * 100) + 1) / 100F;
                        up.BribeCoin = (long)(GetCurrentCoin() * briberyCoinPortion);

                        // Accuracy is the base success chance that BribePolice compares its roll
                        // against, drawn the same way.
                        var briberyChance = UnityEngine.Random.Range((int)(policeConfig.BriberyMinSuccessChance * 100), (int)(policeConfig.BriberyMaxSuccessChance * 100) + 1) / 100F;
                        up.Accuracy = briberyChance;

                        // AccusePeriod becomes the jail time, which is doubled at Cooldown unless
                        // AdsWatched is set.
                        up.AccusePeriod = policeConfig.JailTime;

                        up.PoliceIntroText = GetNpcText("PoliceIntro");
                        up.TraderAccuseText = GetNpcText("TraderAccuse");

                        up.TraderInvestmentId = investmentId;
                    }
                }
                UserPoliceDao.Save(up);
            }
        }

        /// <summary>
        /// Counts rejections only while the police is in Standby and has no target; reaching
        /// RequireLeaveCount sends the police away, so a count of 0 leaves on the first rejection.
        /// </summary>
        public void UpdatePoliceRejectCount()
        {
            var up = GetUserPolice(0);
            if (up.ActionType == "Standby" && up.TraderId == 0)
            {
                // Count attempt
                up.RejectCount++;
                UnityEngine.Debug.Log("police reject count: " + up.RejectCount.ToString() + "/" + up.RequireLeaveCount.ToString());
                if (up.RejectCount >= up.RequireLeaveCount)
                {
                    UpdatePoliceAction("StandbyLeaveTransition", up.UserPoliceId);
                }
                UserPoliceDao.Save(up);
            }
        }

        /// <summary>
        /// "Cooldown" ends an encounter: a remaining target is jailed for AccusePeriod, doubled
        /// when ads were not watched, and then RefreshPoliceCount resets and saves the record. Any
        /// other string only sets the state and saves.
        /// </summary>
        public void UpdatePoliceAction(string actionType, int worldMapId = 0)
        {
            var up = GetUserPolice(worldMapId);
            if (up != null)
            {
                lock (_npcLock)
                {
                    switch (actionType)
                    {
                        case "Cooldown":
                            if (up.TraderId > 0)
                            {
                                var ut = GetUserTraderByTraderId(up.TraderId);
                                JailUserTrader(ut, up.AdsWatched == false ? up.AccusePeriod * 2 : up.AccusePeriod);
                            }
                            up.ActionType = "Cooldown";
                            up.ActionRemainTime = 0;
                            RefreshPoliceCount(up.UserPoliceId);
                            break;
                        default:
                            up.ActionType = actionType;
                            UserPoliceDao.Save(up);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The police counts as active from arrival through the bribe outcome to leaving; Cooldown,
        /// Standby and the Standby transitions do not count.
        /// </summary>
        public bool IsUserPoliceActive(int worldMapId = 0)
        {
            var up = GetUserPolice(worldMapId);
            return up != null && (up.ActionType == "Active"
                || up.ActionType == "ComeTransition" || up.ActionType == "LeaveTransition"
                || up.ActionType == "BribeSuccess" || up.ActionType == "BribeFail");
        }

        /// <summary>
        /// Adds up the bonus bribe chance: the amount of custom skill 301, the target trader's
        /// skill 222 (stored in percent, so an amount of 10 adds 0.1), and the group buff amount.
        /// </summary>
        public float GetBuffPoliceBribeChanceRatio(int targetTraderId)
        {
            float bribeRatio = 0F;
            if (HasPlayerCustomSkill(301))
            {
                bribeRatio += GetPlayerCustomSkillAmount(301);
            }
            var ut = GetUserTraderByTraderId(targetTraderId);
            if (ut != null && ut.TraderSkill != null && ut.TraderSkill.SkillId == 222)
            {
                bribeRatio += ut.TraderSkill.Amount / 100F;
            }
            bribeRatio += GrpPoliceBribeChanceAmount;
            return bribeRatio;
        }

        /// <summary>
        /// The bribe coins are spent whatever the outcome. A roll at or below Accuracy plus a
        /// positive bonus succeeds, so Accuracy 0.4 with bonus 0.1 succeeds on rolls up to 0.5. The
        /// result is stored as the police state for ConfirmPolice to act on.
        /// </summary>
        public bool BribePolice()
        {
            var up = GetUserPolice();
            SpendCoin(up.BribeCoin);

            var chance = UnityEngine.Random.value;
            var accuracy = up.Accuracy;
            var extraBribeChanceRatio = GetBuffPoliceBribeChanceRatio(up.TraderId);
            if (extraBribeChanceRatio > 0)
            {
                accuracy += extraBribeChanceRatio;
            }
            if (chance <= accuracy)
            {
                UpdatePoliceAction("BribeSuccess", up.UserPoliceId);
                return true;
            }
            else
            {
                UpdatePoliceAction("BribeFail", up.UserPoliceId);
                return false;
            }
        }

        /// <summary>
        /// Refusing sets AdsWatched, which is saved with the LeaveTransition change, so a later
        /// Cooldown jails for the undoubled period; ConfirmPolice then sends the target toward
        /// jail.
        /// </summary>
        public void RejectBribePolice()
        {
            GetUserPolice().AdsWatched = true;
            ConfirmPolice();
        }

        /// <summary>
        /// Setting AdsWatched keeps the jail time at Cooldown from being doubled, and a video view
        /// is counted.
        /// </summary>
        public void WatchAdsUserPolice()
        {
            var up = GetUserPolice();

            lock (_npcLock)
            {
                // Plan to watch ads
                up.AdsWatched = true;
                UserPoliceDao.Save(up);

                UpdateStatsAction("VideoViews", 1L);
            }
        }

        /// <summary>
        /// After BribeSuccess the trader is freed (PoliceSuccess with remaining time 2) and the
        /// target is cleared, so Cooldown will not jail it. In any other state the trader enters
        /// JailTransition and stays the target for Cooldown. The police leaves either way, and a
        /// target with an existing UserTrader is required.
        /// </summary>
        public void ConfirmPolice()
        {
            var up = GetUserPolice();
            var ut = GetUserTraderByTraderId(up.TraderId);
            if (up.ActionType == "BribeSuccess")
            {
                ut.ActionType = "PoliceSuccess";
                ut.ActionRemainTime = 2;
                up.TraderId = 0;
                up.Trader = null;
            }
            else
            {
                ut.ActionType = "JailTransition";
                ut.ActionRemainTime = 0;
            }
            UserTraderDao.Save(ut);
            UpdatePoliceAction("LeaveTransition", up.UserPoliceId);
        }

        public string GetNpcText(string npcTextType)
        {
            // The translation key is the type with the prefix "NpcText", so "PoliceIntro" becomes
            // "NpcTextPoliceIntro".
            string text = "NpcText" + npcTextType;
            return GetTranslatedNewMessage(text);
        }

        /// <summary>
        /// In Cooldown with a nonzero standby count, redraws the requirements and jumps to
        /// StandbyComeTransition with EarnCount one short of RequireActiveCount, so the next
        /// earning counted in Standby picks a target. In Standby without a target it counts a
        /// rejection, as UpdatePoliceRejectCount does.
        /// </summary>
        public void CheatRefreshPoliceCount(int worldMapId = 0)
        {
            var up = GetUserPolice(worldMapId);
            var policeConfig = GetCurrentPoliceConfig();
            if (up.ActionType == "Cooldown" && policeConfig.PoliceStandbyCount > 0 && up != null)
            {
                up.RejectCount = 0;
                up.AdsWatched = false;
                up.RequireActiveCount = UnityEngine.Random.Range(policeConfig.PoliceActiveMinCount, policeConfig.PoliceActiveMaxCount + 1);
                up.RequireLeaveCount = UnityEngine.Random.Range(policeConfig.PoliceLeaveMinCount, policeConfig.PoliceLeaveMaxCount + 1);
                up.EarnCount = up.RequireActiveCount - 1;
                up.TraderId = 0;
                up.Trader = null;
                up.ActionType = "StandbyComeTransition";
                UserPoliceDao.Save(up);
            }
            else if (up.ActionType == "Standby" && up.TraderId == 0)
            {
                // Count attempt
                up.RejectCount++;
                UnityEngine.Debug.Log("police reject count: " + up.RejectCount.ToString() + "/" + up.RequireLeaveCount.ToString());
                if (up.RejectCount >= up.RequireLeaveCount)
                {
                    UpdatePoliceAction("StandbyLeaveTransition", up.UserPoliceId);
                }
                UserPoliceDao.Save(up);
            }
        }

        #endregion Police Action


        /// <summary>
        /// Returns null when the id is not in PlayerCustomDictionary.
        /// </summary>
        public PlayerCustom GetPlayerCustom(int playerCustomId)
        {
            if (!PlayerCustomDictionary.ContainsKey(playerCustomId))
                return null;
            return PlayerCustomDictionary[playerCustomId];
        }

    }
}
