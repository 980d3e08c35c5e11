/*
 * Runs the player's trader spots, passive trader income, trader unlocking, interface language,
 * tutorial progress and the periodic game-progress tick for the user service. Trader spots are
 * kept per world map. Passive coin and learning go either to the live balance or to the stored
 * balance of whichever owned map holds the trader. Tutorial records live in UserTutorialDictionary
 * and are linked by a prerequisite name. InitUserTutorial creates missing records and repairs
 * half-finished saved states. CheckStartTutorial and CheckFinishTutorial move records forward and
 * chain each step into the next, and every change recomputes the feature flags in
 * UpdateEnableFlags. UpdateGameProgress advances the timers and raises the commit, stats and
 * leaderboard flags on fixed game-time intervals.
 */
using System;
using System.Linq;
using System.Threading;
using IXNETEC.Business;
using DG.Tweening;
using UnityEngine;
using Melsatra;
using static IXNETEC.Business.Translation;
using IXNETEC.Models;
using Random = System.Random;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        #region Operations

        /// <summary>
        /// Called with init true, it first re-links every saved spot on every world map to its
        /// trader by id. It then makes sure spots 1 through MaxTraderSpot exist, looking each one
        /// up with world map argument 0 and creating any missing one on the current world map.
        /// </summary>
        public void InitUserTraderSpot(bool init = false)
        {
            if (init)
            {
                // Clean
                foreach (var kv in WorldUserTraderSpotDictionary)
                {
                    var userTraderSpotList = kv.Value;

                    for (var i = 0; i < userTraderSpotList.Count; ++i)
                    {
                        // An id of 0 marks an empty spot, so only positive ids are resolved.
                        if (userTraderSpotList[i].UserTraderId > 0)
                        {
                            userTraderSpotList[i].UserTrader = GetUserTrader(userTraderSpotList[i].UserTraderId);

                            if (userTraderSpotList[i].UserTrader != null)
                            {
                                // The trader is stamped with the key of the dictionary entry being
                                // walked, which is the map whose spot list holds it.
                                userTraderSpotList[i].UserTrader.CurrentWorldMapId = kv.Key;

                                UpdateTraderInfo(userTraderSpotList[i].UserTrader, userTraderSpotList[i].UserTrader.Level);
                            }
                            else
                            {
                                // The saved id points at no trader, so the spot is zeroed and
                                // saved, and it reads as empty on later loads.
                                userTraderSpotList[i].UserTraderId = 0;
                                UserTraderSpotDao.Save(userTraderSpotList[i]);
                            }
                        }
                    }
                }
            }

            // Spot numbers are 1-based and inclusive. With MaxTraderSpot 5, spots 1 to 5 are
            // checked and only the ones missing are created.
            for (var i = 1; i <= GeneralConfig.MaxTraderSpot; ++i)
                if (GetUserTraderSpot(i, 0) == null)
                    CreateUserTraderSpot(i, GetCurrentWorldMapId());
        }

        public int GetCurrentActiveUserTraderCount()
        {
            return GetActiveUserTraderList().Count;
        }

        /// <summary>
        /// Passing worldMapId 0 (the default) asks GetUserTraderSpotList for the list that the
        /// callers below treat as the current map. A null list gives false, and a match is found by
        /// comparing each spot's trader with == against ut.
        /// </summary>
        public bool IsUserTraderInWorldMap(UserTrader ut, int worldMapId = 0)
        {
            var userTraderSpotList = GetUserTraderSpotList(worldMapId);

            if (userTraderSpotList == null)
                return false;

            return userTraderSpotList.Any(x => x.UserTrader == ut);
        }

        /// <summary>
        /// Returns the key of the first owned map, in dictionary enumeration order, whose spot list
        /// holds the trader. Unowned maps are skipped. A return of 0 means no owned map holds it,
        /// and the callers below treat 0 as "credit nothing".
        /// </summary>
        public int GetWordlMapIdByUserTrader(UserTrader ut)
        {
            foreach (var kv in UserWorldMapDictionary)
            {
                if (kv.Value.IsOwned && IsUserTraderInWorldMap(ut, kv.Key))
                    return kv.Key;
            }

            return 0;
        }

        /// <summary>
        /// A trader standing on the current map pays through EarnCoin and sets TriggerEarnCoin to
        /// the amount. A trader on another owned map adds to that map's stored coin through
        /// UpdateCurrentCoin instead. A trader found on no owned map earns nothing.
        /// </summary>
        public void TraderPassiveEarnCoin(UserTrader userTrader, int amount)
        {
            if (IsUserTraderInWorldMap(userTrader))
            {
                EarnCoin(amount);
                // The trigger is set only in this branch, so income earned on another map leaves
                // it untouched.
                userTrader.TriggerEarnCoin = amount;
            }
            else
            {
                var worldMapId = GetWordlMapIdByUserTrader(userTrader);

                if (worldMapId > 0)
                    UpdateCurrentCoin(amount, worldMapId);
            }
        }

        /// <summary>
        /// Same routing as TraderPassiveEarnCoin, applied to learning points. TriggerEarnLearning
        /// is set only when the trader is on the current map.
        /// </summary>
        public void TraderPassiveEarnLearning(UserTrader userTrader, int amount)
        {
            if (IsUserTraderInWorldMap(userTrader))
            {
                EarnLearning(amount);
                userTrader.TriggerEarnLearning = amount;
            }
            else
            {
                var worldMapId = GetWordlMapIdByUserTrader(userTrader);

                if (worldMapId > 0)
                    UpdateCurrentLearning(amount, worldMapId);
            }
        }

        /// <summary>
        /// Empties the cached owned list and drops the reference. The unlock methods call it after
        /// flipping IsOwned on traders.
        /// </summary>
        void ResetOwnedList()
        {
            if (_ownedList != null) _ownedList.Clear();
            _ownedList = null;
        }

        /// <summary>
        /// Every trader not yet owned is reset to a fresh owned state: idle action, level 1, no
        /// world map and both earn timers at their full period. It is then saved along with its
        /// level record.
        /// </summary>
        public void UnlockAllTrader()
        {
            foreach (var ut in UserTraderList.Where(x => !x.IsOwned))
            {
                ut.ActionType = "Idle";
                // The idle countdown starts at the full length returned for the "Idle" animation.
                ut.ActionRemainTime = GetTraderAnimationTime("Idle");
                // 0 is the same value GetWordlMapIdByUserTrader uses for "on no owned map".
                ut.CurrentWorldMapId = 0;
                ut.Level = 1;
                // Timers start at the full period, so the first income arrives one whole period
                // after unlocking.
                ut.EarnCoinRemainTime = ut.Trader.EarnCoinPeriod;
                ut.EarnLearningRemainTime = ut.Trader.EarnLearningPeriod;
                ut.IsOwned = true;
                UserTraderDao.Save(ut);
                // The level record is saved separately from the trader because it has its own DAO.
                UserTraderLevelDao.Save(ut.UserTraderLevel);
            }

            // Reset only once, after the whole loop, since ownership changed for the batch.
            ResetOwnedList();
        }

        /// <summary>
        /// Same reset as UnlockAllTrader, except that traders for which IsEventItem("Trader",
        /// TraderId) is true stay locked.
        /// </summary>
        public void UnlockAllTraderExceptEvent()
        {
            foreach (var ut in UserTraderList.Where(x => !x.IsOwned && !IsEventItem("Trader", x.Trader.TraderId)))
            {
                ut.ActionType = "Idle";
                ut.ActionRemainTime = GetTraderAnimationTime("Idle");
                ut.CurrentWorldMapId = 0;
                ut.Level = 1;
                ut.EarnCoinRemainTime = ut.Trader.EarnCoinPeriod;
                ut.EarnLearningRemainTime = ut.Trader.EarnLearningPeriod;
                ut.IsOwned = true;
                UserTraderDao.Save(ut);
                UserTraderLevelDao.Save(ut.UserTraderLevel);
            }

            ResetOwnedList();
        }

        /// <summary>
        /// A language already stored under "language_setting" wins and is not written back. Without
        /// a stored value, the system language is mapped to one of the supported languages, any
        /// other system language falls back to English, and the choice is saved.
        /// </summary>
        public void InitLanguage()
        {
            var lang = Language.en;
            bool shouldSave = true;

            if (!PlayerPrefs.HasKey("language_setting"))
            {
                if (Application.systemLanguage == SystemLanguage.ChineseTraditional) lang = Language.zhtw;
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified) lang = Language.zhcn;
                else if (Application.systemLanguage == SystemLanguage.Japanese) lang = Language.jp;
                else if (Application.systemLanguage == SystemLanguage.French) lang = Language.fr;
                else if (Application.systemLanguage == SystemLanguage.Portuguese) lang = Language.ptbr;
                else if (Application.systemLanguage == SystemLanguage.Korean) lang = Language.kr;
            }
            else
            {
                shouldSave = false;
                // The stored int is cast straight to the enum, with no range check.
                lang = (Language) PlayerPrefs.GetInt("language_setting");
            }

            // SetLang writes only when the language differs from _currentLang. So if the derived
            // language already equals the current one, nothing reaches PlayerPrefs even with
            // shouldSave true.
            SetLang(lang, shouldSave);
        }

        /// <summary>
        /// Looks up the key and returns its text for _currentLang. An unknown key gives an empty
        /// string.
        /// </summary>
        public string GetTranslatedNewMessage(string key)
        {
            if (TranslationNewDictionary.ContainsKey(key))
            {
                var message = TranslationNewDictionary[key].GetTranslatedMessage(_currentLang);

                // The terms are tested in the order listed, and only the first one found is
                // replaced. All of its occurrences are replaced, the method returns at once, and
                // later terms in the same message are left as they are.
                if (message.Contains("美元"))
                    return message.Replace("美元", "米元");
                if (message.Contains("日元"))
                    return message.Replace("日元", "樱花币");
                if (message.Contains("英磅"))
                    return message.Replace("英磅", "绅士币");
                if (message.Contains("美国"))
                    return message.Replace("美国", "米国");
                if (message.Contains("加拿大"))
                    return message.Replace("加拿大", "枫叶国");
                if (message.Contains("英国"))
                    return message.Replace("英国", "绅士国");
                if (message.Contains("大英帝国"))
                    return message.Replace("大英帝国", "绅士国");
                if (message.Contains("瑞典"))
                    return message.Replace("瑞典", "水晶之国");
                if (message.Contains("法国"))
                    return message.Replace("法国", "时尚王国");
                if (message.Contains("丹麦"))
                    return message.Replace("丹麦", "童话王国");
                if (message.Contains("德国"))
                    return message.Replace("德国", "汽车之国");
                if (message.Contains("匈牙利"))
                    return message.Replace("匈牙利", "盾牌之国");
                if (message.Contains("日本"))
                    return message.Replace("日本", "樱花之国");
                if (message.Contains("白宫"))
                    return message.Replace("白宫", "白屋子");
                if (message.Contains("香港"))
                    return message.Replace("香港", "东方之珠");
                if (message.Contains("瑞士"))
                    return message.Replace("瑞士", "钟表王国");
                if (message.Contains("新西兰"))
                    return message.Replace("新西兰", "绵羊之国");
                if (message.Contains("澳洲"))
                    return message.Replace("澳洲", "袋鼠之国");
                if (message.Contains("挪威"))
                    return message.Replace("挪威", "千岛之国");
                if (message.Contains("埃及"))
                    return message.Replace("埃及", "法老之国");
                if (message.Contains("意大利"))
                    return message.Replace("意大利", "意大洛斯");
                if (message.Contains("中国"))
                    return message.Replace("中国", "巨龙之国");
                if (message.Contains("雪风"))
                    return message.Replace("雪风", "暴风雪");
                if (message.Contains("孖展"))
                    return message.Replace("孖展", "发展");
                if (message.Contains("取得"))
                    return message.Replace("取得", "领取");
                if (message.Contains("宝石"))
                    return message.Replace("宝石", "钻石");
                if (message.Contains("萤幕"))
                    return message.Replace("萤幕", "屏幕");
                if (message.Contains("你老子我"))
                    return message.Replace("你老子我", "我");

                // When no listed term matched, the message is fetched again from the dictionary
                // for the current language and returned as is.
                return TranslationNewDictionary[key].GetTranslatedMessage(_currentLang);
            }

            return string.Empty;
        }

        /// <summary>
        /// Fixed strings per language that do not touch the translation dictionary. Any language
        /// value not listed falls back to the English text.
        /// </summary>
        public string GetInitLoadingMessage()
        {
            switch (_currentLang)
            {
                case Language.en: return "Loading...";
                case Language.zhcn: return "载入中...";
                case Language.zhtw: return "載入中...";
                case Language.jp: return "ロード中...";
                case Language.fr: return "Chargement...";
                case Language.ptbr: return "Carregando...";
                case Language.kr: return "로드 중...";
                default: return "Loading...";
            }
        }

        /// <summary>
        /// Does nothing when the language is unchanged. With save false, only the in-memory value
        /// changes, which is how InitLanguage avoids rewriting a value it just read from
        /// PlayerPrefs.
        /// </summary>
        public void SetLang(Language lang, bool save = true)
        {
            if (_currentLang != lang)
            {
                _currentLang = lang;

                if (save)
                {
                    PlayerPrefs.SetInt("language_setting", (int) _currentLang);
                    PlayerPrefs.Save();
                }
            }
        }

        public Language GetLang()
        {
            return _currentLang;
        }

        /// <summary>
        /// English keeps the full font size, and every other language is scaled to 0.9.
        /// </summary>
        public float GetTranslationFontSizeRatio()
        {
            if (_currentLang == Language.en) return 1f;

            return 0.9f;
        }

        public bool IsEnglish()
        {
            return _currentLang == Language.en;
        }

        /// <summary>
        /// Returns null for an unknown name. IsTutorialFinished checks for null, while
        /// IsTutorialStarted, CheckStartTutorial and CheckFinishTutorial expect the name to exist.
        /// </summary>
        public UserTutorial GetUserTutorial(string tutorialName)
        {
            if (UserTutorialDictionary.ContainsKey(tutorialName))
                return UserTutorialDictionary[tutorialName];

            return null;
        }

        /// <summary>
        /// Creates a record for each public static field of Tutorial that has none yet. It visits
        /// the fields in the order reflection returns them and makes each new record require the
        /// previous field's name. It then applies the repair blocks below to saved progress, and
        /// finally recomputes the enable flags.
        /// </summary>
        public void InitUserTutorial()
        {
            var fields =
                typeof(Tutorial).GetFields(System.Reflection.BindingFlags.Static |
                                           System.Reflection.BindingFlags.Public);

            // Holds the previous field's name. It is empty for the first field, so the first
            // tutorial has no prerequisite.
            var utName = string.Empty;

            foreach (var f in fields)
            {
                // The instance argument is ignored for static fields, and the field's value, not
                // its declared name, becomes the tutorial name.
                var name = f.GetValue(this).ToString();
                var userTutorial = GetUserTutorial(name);

                // Only missing records are created. Existing ones keep their saved state and
                // prerequisite, and the special cases below apply only to new records.
                if (userTutorial == null)
                {
                    userTutorial = new UserTutorial
                    {
                        TutorialName = name,
                        RequireTutorialName = utName,
                        ActionType = TutorialActionType.None
                    };
                    // Persisted before being cached, so the dictionary and the store start out
                    // with the same record.
                    UserTutorialDao.Create(userTutorial);
                    UserTutorialDictionary.Add(name, userTutorial);

                    // A player whose skill is already unlocked, or who has at least one
                    // KatchingMomentCount achievement, gets this new tutorial marked finished
                    // instead of being shown it.
                    if (name == Tutorial.KatchingMomentButton)
                    {
                        if (!GetUserSkill(PlayerSkillId.KatchingMomentButton).Locked ||
                            GetUserAchievement("KatchingMomentCount").Amount > 0)
                        {
                            userTutorial.ActionType = TutorialActionType.Finished;
                            UserTutorialDao.Save(userTutorial);
                        }
                    }

                    if (name == Tutorial.NinethTraderDialog || name == Tutorial.TraderDetailButton ||
                        name == Tutorial.SwitchTraderButton)
                    {
                        // Owning nine or more traders means the nine-trader steps are already
                        // past, so all three new records start finished.
                        if (OwnedTraderCount >= 9)
                        {
                            userTutorial.ActionType = TutorialActionType.Finished;
                            UserTutorialDao.Save(userTutorial);
                        }
                    }

                    if (name == Tutorial.WorldMapDialog || name == Tutorial.JapanStartDialog ||
                        name == Tutorial.SpookyStartDialog || name == Tutorial.EnglandStartDialog)
                    {
                        // These dialogs open a map's story and must not wait for whatever field
                        // happened to precede them, so their prerequisite is cleared.
                        if (!string.IsNullOrEmpty(userTutorial.RequireTutorialName))
                        {
                            userTutorial.RequireTutorialName = string.Empty;
                            UserTutorialDao.Save(userTutorial);
                        }
                    }

                    if (name == Tutorial.QuestButton)
                    {
                        // The quest button never waits on a prerequisite.
                        userTutorial.RequireTutorialName = string.Empty;
                        UserTutorialDao.Save(userTutorial);
                    }
                }

                // Updated for every field, new or existing, so the prerequisite chain follows the
                // field order even across old records.
                utName = name;
            }

            // From here on, each block fixes a saved state that would leave a step stuck. The
            // blocks rely on the loop above having created a record for every name they fetch.
            var tutorial1 = GetUserTutorial(Tutorial.AskForNameDialog);
            var tutorial2 = GetUserTutorial(Tutorial.IntroDialog);

            // Reset name dialog flow
            if (tutorial1.ActionType == TutorialActionType.Finished &&
                tutorial2.ActionType == TutorialActionType.None)
            {
                // The name dialog was finished but the intro never began, so the name dialog is
                // reopened and the flow can continue into the intro.
                tutorial1.ActionType = TutorialActionType.Started;
                UserTutorialDao.Save(tutorial1);
            }

            var tutorial3 = GetUserTutorial(Tutorial.PlayerSkillMenuButton);
            var tutorial4 = GetUserTutorial(Tutorial.PlayerSkillUpgrade);

            // Disable PlayerSkillUpgrade if PlayerSkillMenuButton started
            if (tutorial3.ActionType == TutorialActionType.Started ||
                tutorial4.ActionType == TutorialActionType.Started)
            {
                // If either skill step was in progress, the flow restarts at the menu button and
                // the upgrade step returns to not started.
                tutorial3.ActionType = TutorialActionType.Started;
                UserTutorialDao.Save(tutorial3);

                tutorial4.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial4);
            }

            var tutorial9 = GetUserTutorial(Tutorial.TapEventDialog);
            var tutorial10 = GetUserTutorial(Tutorial.TapEventHint);
            var tutorial11 = GetUserTutorial(Tutorial.TraderMenuDialog);
            var tutorial12 = GetUserTutorial(Tutorial.TraderMenuButton);
            var tutorial13 = GetUserTutorial(Tutorial.HireTraderButton);
            var tutorial14 = GetUserTutorial(Tutorial.GetchaCoinButton);
            var tutorial15 = GetUserTutorial(Tutorial.CloseTraderCollectionPanel);
            var tutorial16 = GetUserTutorial(Tutorial.BuyRecommendButton);
            var tutorial17 = GetUserTutorial(Tutorial.TraderInvestmentDialog);
            var tutorial18 = GetUserTutorial(Tutorial.TraderInvestmentBuyButton);
            var tutorial19 = GetUserTutorial(Tutorial.PlayerInvestmentMenuButton);
            var tutorial20 = GetUserTutorial(Tutorial.BuyPlayerInvestmentButton);
            var tutorial21 = GetUserTutorial(Tutorial.PlayerInvestmentDetail);

            // TapEventDialog is reset when it was mid-way, or when it was finished but
            // TraderMenuDialog never began.
            if (tutorial9.ActionType == TutorialActionType.Started ||
                (tutorial9.ActionType == TutorialActionType.Finished && tutorial11.ActionType == TutorialActionType.None))
            {
                tutorial9.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial9);

                // Because TapEventHint triggerRectTransform will be missing, if TapEvent displayed first
                tutorial10.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial10);
            }

            // Actually trigger TraderMenuButton after HireTraderButton
            if (tutorial13.ActionType == TutorialActionType.Started ||
                tutorial14.ActionType == TutorialActionType.Started)
            {
                // An interrupted hire or gacha step rewinds to the trader menu button, and both
                // later steps are cleared.
                tutorial12.ActionType = TutorialActionType.Started;
                UserTutorialDao.Save(tutorial12);

                tutorial13.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial13);

                tutorial14.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial14);
            }

            // Check tutorial14 for entering old version, the Started tutorial is CloseTraderCollectionPanel
            if (tutorial15.ActionType == TutorialActionType.Started ||
                (tutorial14.ActionType == TutorialActionType.Finished && tutorial15.ActionType == TutorialActionType.None))
            {
                // A started collection-panel step, or a finished gacha step with the panel step
                // never begun, is completed here. That completion also logs progression.
                CheckFinishTutorial(Tutorial.CloseTraderCollectionPanel);
            }

            if (tutorial17.ActionType == TutorialActionType.Started ||
                tutorial18.ActionType == TutorialActionType.Started)
            {
                // The investment steps rewind to BuyRecommendButton only while some trader is in
                // the BuyRecommend action. Otherwise their saved state is kept.
                if (UserTraderList.Any(x => x.ActionType == TraderActionType.BuyRecommend))
                {
                    tutorial16.ActionType = TutorialActionType.Started;
                    UserTutorialDao.Save(tutorial16);

                    tutorial17.ActionType = TutorialActionType.None;
                    UserTutorialDao.Save(tutorial17);

                    tutorial18.ActionType = TutorialActionType.None;
                    UserTutorialDao.Save(tutorial18);
                }
            }

            if (tutorial20.ActionType == TutorialActionType.Started ||
                tutorial21.ActionType == TutorialActionType.Started)
            {
                // An interrupted buy or detail step of the player investment flow rewinds to its
                // menu button.
                tutorial19.ActionType = TutorialActionType.Started;
                UserTutorialDao.Save(tutorial19);

                tutorial20.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial20);

                tutorial21.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial21);
            }

            var tutorial22 = GetUserTutorial(Tutorial.NinethTraderDialog);
            var tutorial23 = GetUserTutorial(Tutorial.TraderDetailButton);
            var tutorial24 = GetUserTutorial(Tutorial.SwitchTraderButton);
            if (tutorial23.ActionType == TutorialActionType.Started ||
                tutorial24.ActionType == TutorialActionType.Started)
            {
                // The nine-trader flow rewinds to its opening dialog when a later step was in
                // progress.
                tutorial22.ActionType = TutorialActionType.Started;
                UserTutorialDao.Save(tutorial22);

                tutorial23.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial23);

                tutorial24.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial24);
            }

            var tutorial25 = GetUserTutorial(Tutorial.WorldMapButton);
            var tutorial26 = GetUserTutorial(Tutorial.WorldMapDialog);
            if (tutorial25.ActionType == TutorialActionType.Started ||
                tutorial26.ActionType == TutorialActionType.Started)
            {
                // The world map steps are reset only when police 0 is not in Cooldown. The map
                // button is then hidden and user data saved along with both records.
                if (GetUserPolice(0).ActionType != NpcActionType.Cooldown)
                {
                    UserData.WorldMapButtonActive = false;
                    tutorial25.ActionType = TutorialActionType.None;
                    tutorial26.ActionType = TutorialActionType.None;
                    UserTutorialDao.Save(tutorial25);
                    UserTutorialDao.Save(tutorial26);
                    UserDataDao.Save(UserData);
                }
            }

            var tutorial27 = GetUserTutorial(Tutorial.JapanStartDialog);
            var tutorial28 = GetUserTutorial(Tutorial.JapanTraderIntroDialog);
            var tutorial29 = GetUserTutorial(Tutorial.JapanMargineTradeFinishDialog);
            var tutorial30 = GetUserTutorial(Tutorial.JapanMargineTradeDialog);
            var tutorial31 = GetUserTutorial(Tutorial.JapanMargineBuyButton);
            var tutorial32 = GetUserTutorial(Tutorial.JapanMargineTradeAcceptButton);
            var tutorial33 = GetUserTutorial(Tutorial.JapanMargineTradeAreYouSureButton);
            var tutorial34 = GetUserTutorial(Tutorial.JapanTapEvent);
            // Japan will disable later dialog, if the FinishDialog showing after StartTodayDialog
            if (tutorial27.ActionType == TutorialActionType.Finished &&
                tutorial28.ActionType != TutorialActionType.Finished)
            {
                // Allow party to trigger TapEvent
                tutorial28.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial28);

                // TapEvent is marked finished so it will not be started again, and the intro
                // dialog is reset and restarted through the usual prerequisite check.
                tutorial34.ActionType = TutorialActionType.Finished;
                UserTutorialDao.Save(tutorial34);

                CheckStartTutorial(Tutorial.JapanTraderIntroDialog);
            }

            if (tutorial27.ActionType == TutorialActionType.Finished &&
                tutorial29.ActionType != TutorialActionType.Finished)
            {
                // Unless both the accept and the confirm steps finished, the whole margin trade
                // sequence returns to not started.
                if (tutorial32.ActionType != TutorialActionType.Finished ||
                    tutorial33.ActionType != TutorialActionType.Finished)
                {
                    tutorial31.ActionType = TutorialActionType.None;
                    UserTutorialDao.Save(tutorial31);

                    tutorial30.ActionType = TutorialActionType.None;
                    UserTutorialDao.Save(tutorial30);

                    tutorial32.ActionType = TutorialActionType.None;
                    UserTutorialDao.Save(tutorial32);

                    tutorial33.ActionType = TutorialActionType.None;
                    UserTutorialDao.Save(tutorial33);
                }
            }

            var tutorial35 = GetUserTutorial(Tutorial.SpookyStartDialog);
            var tutorial36 = GetUserTutorial(Tutorial.SpookyIndexMenuDialog);
            var tutorial37 = GetUserTutorial(Tutorial.SpookyIndexMenuButton);
            var tutorial38 = GetUserTutorial(Tutorial.SpookyIndexTradeButton);
            var tutorial39 = GetUserTutorial(Tutorial.SpookyIndexBuyHighLowDialog);
            var tutorial40 = GetUserTutorial(Tutorial.SpookyIndexBuyHighLowButton);
            var tutorial41 = GetUserTutorial(Tutorial.SpookyIndexResultDialog);
            var tutorial42 = GetUserTutorial(Tutorial.SpookyIndexResultReadyDialog);
            var tutorial43 = GetUserTutorial(Tutorial.SpookyIndexResultReadyButton);
            if (tutorial35.ActionType == TutorialActionType.Finished &&
                tutorial40.ActionType != TutorialActionType.Finished)
            {
                // A Spooky start that never reached a finished buy-high-low button sends steps 35
                // to 40 back to not started, and then the start dialog is restarted.
                tutorial35.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial35);

                tutorial36.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial36);

                tutorial37.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial37);

                tutorial38.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial38);

                tutorial39.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial39);

                tutorial40.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial40);

                CheckStartTutorial(Tutorial.SpookyStartDialog);
            }

            if (tutorial42.ActionType == TutorialActionType.Finished &&
                tutorial43.ActionType != TutorialActionType.Finished)
            {
                // An unfinished result-ready button sends the result-ready pair back to not
                // started, and the dialog is restarted.
                tutorial42.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial42);

                tutorial43.ActionType = TutorialActionType.None;
                UserTutorialDao.Save(tutorial43);

                CheckStartTutorial(Tutorial.SpookyIndexResultReadyDialog);
            }

            var tutorial44 = GetUserTutorial(Tutorial.EnglandStartDialog);
            var tutorial45 = GetUserTutorial(Tutorial.EnglandMenuButton);
            var tutorial46 = GetUserTutorial(Tutorial.EnglandLendButton);
            var tutorial47 = GetUserTutorial(Tutorial.EnglandLendDialog);
            if (tutorial44.ActionType == TutorialActionType.Finished &&
                tutorial47.ActionType != TutorialActionType.Finished)
            {
                // An England flow left between the start and the lend dialog is marked finished as
                // a whole, all four steps together.
                tutorial44.ActionType = TutorialActionType.Finished;
                tutorial45.ActionType = TutorialActionType.Finished;
                tutorial46.ActionType = TutorialActionType.Finished;
                tutorial47.ActionType = TutorialActionType.Finished;
                UserTutorialDao.Save(tutorial44);
                UserTutorialDao.Save(tutorial45);
                UserTutorialDao.Save(tutorial46);
                UserTutorialDao.Save(tutorial47);

                CheckStartTutorial(Tutorial.EnglandStartDialog);
            }

            var tutorial48 = GetUserTutorial(Tutorial.QuestButton);
            // A quest button step still started while police 0 is active is closed.
            if (tutorial48.ActionType == TutorialActionType.Started && IsUserPoliceActive(0))
            {
                tutorial48.ActionType = TutorialActionType.Finished;
                UserTutorialDao.Save(tutorial48);
            }

            // Recomputed last, so the flags reflect every repair above.
            UpdateEnableFlags();
        }

        /// <summary>
        /// Under _tutorialLock, moves a record from None to Started, but only when its prerequisite
        /// is empty or finished, and returns true when it did. Started or finished records, or an
        /// unmet prerequisite, give false with no change.
        /// </summary>
        public bool CheckStartTutorial(string tutorialName)
        {
            lock (_tutorialLock)
            {
                var ut = GetUserTutorial(tutorialName);

                if (ut.ActionType == TutorialActionType.None)
                {
                    if (string.IsNullOrEmpty(ut.RequireTutorialName) || IsTutorialFinished(ut.RequireTutorialName))
                    {
                        ut.ActionType = TutorialActionType.Started;
                        UserTutorialDao.Save(ut);
                        UpdateEnableFlags();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Under _tutorialLock, marks the record finished, stores its name in UserStats, logs
        /// progression and starts the next step in the chain. Records that are already finished are
        /// skipped.
        /// </summary>
        public void CheckFinishTutorial(string tutorialName)
        {
            lock (_tutorialLock)
            {
                var ut = GetUserTutorial(tutorialName);

                // CoinTapHint stays open while CoinTap is above level 1 or coin is under 100. For
                // example, at level 1 with 80 coin it returns here, and with 150 coin it goes on.
                if (ut.TutorialName == Tutorial.CoinTapHint && (CoinTap.Level > 1 || GetCurrentCoin() < 100))
                    return;

                if (ut.ActionType != TutorialActionType.Finished)
                {
                    ut.ActionType = TutorialActionType.Finished;
                    UserTutorialDao.Save(ut);

                    UserStats.Tutorial = ut.TutorialName;
                    UserStatsDao.Save(UserStats);
                    StatisticsService.LogProgression();

                    // The chained CheckStartTutorial calls take the same lock on the same thread.
                    // C# lock is reentrant, so they do not block.
                    switch (tutorialName)
                    {
                        case Tutorial.IntroDialog:
                            CheckStartTutorial(Tutorial.CoinTapDialog);
                            break;
                        case Tutorial.CoinTapDialog:
                            CheckStartTutorial(Tutorial.CoinTapHint);
                            break;
                        case Tutorial.CoinTapHint:
                            CheckStartTutorial(Tutorial.PlayerSkillMenuDialog);
                            // The optional tracking callback is invoked with this step's event
                            // name and a count of 1.
                            TapjoyTrackEventOnceCB?.Invoke("tutorial_step_011_nowyouhave", 1);
                            break;
                        case Tutorial.PlayerSkillMenuDialog:
                            CheckStartTutorial(Tutorial.PlayerSkillMenuButton);
                            break;
                        case Tutorial.TapEventDialog:
                            CheckStartTutorial(Tutorial.TapEventHint);
                            break;
                        case Tutorial.TraderMenuDialog:
                            CheckStartTutorial(Tutorial.TraderMenuButton);
                            break;
                        case Tutorial.TraderInvestmentDialog:
                            CheckStartTutorial(Tutorial.TraderInvestmentBuyButton);
                            break;
                        case Tutorial.PlayerInvestmentMenuDialog:
                            CheckStartTutorial(Tutorial.PlayerInvestmentMenuButton);
                            break;
                        case Tutorial.BuyPlayerInvestmentButton:
                            var upi = GetUserPlayerInvestment(201);
                            // Investment record 201 is set to its minimum price, and its refresh
                            // timer is restarted at the full refresh time.
                            upi.CurrentPrice = upi.PlayerInvestment.MinPrice;
                            upi.RemainRefreshTime = upi.PlayerInvestment.InvestmentRefreshTime;
                            UserPlayerInvestmentDao.Save(upi);
                            break;
                        case Tutorial.NinethTraderDialog:
                            CheckStartTutorial(Tutorial.TraderDetailButton);
                            break;
                        case Tutorial.WorldMapDialog:
                            CheckStartTutorial(Tutorial.WorldMapButton);
                            break;
                        case Tutorial.JapanStartDialog:
                            CheckStartTutorial(Tutorial.JapanTapEvent);
                            break;
                        case Tutorial.JapanTraderIntroDialog:
                            // The buy recommendation becomes due at once, and the sell
                            // recommendation remaining time is set to 5.
                            UserData.BuyRecommendRemainTime = 0;
                            UserData.SellRecommendRemainTime = 5;
                            break;
                        case Tutorial.SpookyStartDialog:
                            CheckStartTutorial(Tutorial.SpookyIndexMenuDialog);
                            break;
                        case Tutorial.SpookyIndexMenuDialog:
                            CheckStartTutorial(Tutorial.SpookyIndexMenuButton);
                            break;
                        case Tutorial.SpookyIndexBuyHighLowDialog:
                            CheckStartTutorial(Tutorial.SpookyIndexBuyHighLowButton);
                            break;
                        case Tutorial.SpookyIndexResultReadyDialog:
                            CheckStartTutorial(Tutorial.SpookyIndexResultReadyButton);
                            break;
                        case Tutorial.EnglandStartDialog:
                            CheckStartTutorial(Tutorial.EnglandMenuButton);
                            break;
                    }

                    // Runs only when a record actually changed to finished.
                    UpdateEnableFlags();
                }
            }
        }

        public bool IsTutorialStarted(string tutorialName)
        {
            return GetUserTutorial(tutorialName).ActionType == TutorialActionType.Started;
        }

        /// <summary>
        /// Defaults to FinishDialog, which the enable flags use as the end of the main tutorial. A
        /// missing record counts as not finished.
        /// </summary>
        public bool IsTutorialFinished(string tutorialName = Tutorial.FinishDialog)
        {
            var tutorial = GetUserTutorial(tutorialName);

            return tutorial != null && tutorial.ActionType == TutorialActionType.Finished;
        }

        /// <summary>
        /// Sets base values from the main tutorial first. The map blocks after that can only turn
        /// _enableTraderRecommend and _enableTapEvent off, never on.
        /// </summary>
        public void UpdateEnableFlags()
        {
            _enableNews = IsTutorialFinished(Tutorial.CoinTapDialog);

            // Once TraderMenuDialog is finished, tap events wait for FinishDialog. Before that,
            // they are allowed only when neither TraderMenuDialog nor TapEventDialog is started
            // and PlayerSkillUpgrade is finished.
            _enableTapEvent = IsTutorialFinished(Tutorial.TraderMenuDialog)
                ? IsTutorialFinished()
                : (!IsTutorialStarted(Tutorial.TraderMenuDialog) && !IsTutorialStarted(Tutorial.TapEventDialog) &&
                   IsTutorialFinished(Tutorial.PlayerSkillUpgrade));

            // Recommendations need the collection panel step finished and none of the three
            // nine-trader steps in progress.
            _enableTraderRecommend = IsTutorialFinished(Tutorial.CloseTraderCollectionPanel) &&
                                     !IsTutorialStarted(Tutorial.NinethTraderDialog) &&
                                     !IsTutorialStarted(Tutorial.TraderDetailButton) &&
                                     !IsTutorialStarted(Tutorial.SwitchTraderButton);

            _enableMail = IsTutorialFinished();
            _enableNpc = IsTutorialFinished();

            // Japan blocks recommendations from its start until the trader intro is finished, and
            // blocks tap events only while its start dialog is showing.
            if (IsTutorialStarted(Tutorial.JapanStartDialog) ||
                (IsTutorialFinished(Tutorial.JapanStartDialog) && !IsTutorialFinished(Tutorial.JapanTraderIntroDialog)))
            {
                _enableTraderRecommend = false;
            }

            if (IsTutorialStarted(Tutorial.JapanStartDialog))
            {
                _enableTapEvent = false;
            }

            // Spooky and England each block both recommendations and tap events from their start
            // dialog until their final dialog is finished.
            if (IsTutorialStarted(Tutorial.SpookyStartDialog) ||
                (IsTutorialFinished(Tutorial.SpookyStartDialog) && !IsTutorialFinished(Tutorial.SpookyIndexResultDialog)))
            {
                _enableTraderRecommend = false;
                _enableTapEvent = false;
            }

            if (IsTutorialStarted(Tutorial.EnglandStartDialog) ||
                (IsTutorialFinished(Tutorial.EnglandStartDialog) && !IsTutorialFinished(Tutorial.EnglandLendDialog)))
            {
                _enableTraderRecommend = false;
                _enableTapEvent = false;
            }
        }

        /// <summary>
        /// Counts a map story as active from its finished start dialog until its final dialog is
        /// finished, even when no record is Started. Otherwise it reports whether any record is
        /// Started.
        /// </summary>
        public bool IsAnyTutorialActive()
        {
            if (IsTutorialFinished(Tutorial.JapanStartDialog) &&
                !IsTutorialFinished(Tutorial.JapanMargineTradeFinishDialog))
                return true;

            if (IsTutorialFinished(Tutorial.SpookyStartDialog) &&
                !IsTutorialFinished(Tutorial.SpookyIndexResultDialog))
                return true;

            if (IsTutorialFinished(Tutorial.EnglandStartDialog) &&
                !IsTutorialFinished(Tutorial.EnglandLendDialog))
                return true;

            return UserTutorialDictionary.Values.Count(x => x.ActionType == TutorialActionType.Started) > 0;
        }

        public void UpdateShouldSendStats(bool flag)
        {
            _ShouldSendStats = flag;
        }

        /// <summary>
        /// Sets _ShouldTopoSort while the investor, police 0, decoration trader 0, recommend trader
        /// 0 or any active trader is in a coming, leaving or returning transition action. Otherwise
        /// it clears the flag.
        /// </summary>
        public void UpdateShouldTopoSort()
        {
            var userPolice = GetUserPolice(0);
            var userDecorationTrader = GetUserDecorationTrader(0);
            var userRecommendTrader = GetUserRecommendTrader(0);

            // The investor may be null and is checked first. Police, decoration and recommend
            // records for index 0 are read without a null check.
            if ((CurrentUserInvestor.UserInvestor != null &&
                 (CurrentUserInvestor.UserInvestor.ActionType == NpcActionType.ComeTransition ||
                  CurrentUserInvestor.UserInvestor.ActionType == NpcActionType.LeaveTransition)) ||
                userPolice.ActionType == NpcActionType.ComeTransition ||
                userPolice.ActionType == NpcActionType.LeaveTransition ||
                userPolice.ActionType == NpcActionType.StandbyComeTransition ||
                userPolice.ActionType == NpcActionType.StandbyLeaveTransition ||
                userDecorationTrader.ActionType == NpcActionType.ComeTransition ||
                userDecorationTrader.ActionType == NpcActionType.LeaveTransition ||
                userRecommendTrader.ActionType == NpcActionType.ComeTransition ||
                userRecommendTrader.ActionType == NpcActionType.LeaveTransition)
            {
                _ShouldTopoSort = true;
            }
            else if (GetActiveUserTraderList().Any(x =>
                x.ActionType == TraderActionType.SellTransition ||
                x.ActionType == TraderActionType.BuyTransition ||
                x.ActionType == TraderActionType.SellReturn ||
                x.ActionType == TraderActionType.SellReturnFail ||
                x.ActionType == TraderActionType.BuyReturn ||
                x.ActionType == TraderActionType.BuyReturnFail))
            {
                _ShouldTopoSort = true;
            }
            else
            {
                _ShouldTopoSort = false;
            }
        }

        /// <summary>
        /// Returns at once before user data is initialized, or when another call already holds
        /// gameProgressLock. TryEnter does not wait, so overlapping ticks are skipped rather than
        /// queued.
        /// </summary>
        public void UpdateGameProgress()
        {
            if (!UserData.Inited || !Monitor.TryEnter(gameProgressLock))
            {
                return;
            }

            try
            {
                // All the remaining-time updates below use this single time sample, so every timer
                // in one tick sees the same time.
                CurrentGameTime = Melsatra.GameTime.CurrentGameTime;
                UpdatePlayerRemainTime();
                UpdateUserInvestorRemainTime();
                UpdateUserPolice();
                UpdateUserTraderRemainTime();
                UpdatePlayerSkillActionRemainTime();
                UpdateUserData();
                UpdatePlayerInvestmentPrice();
                UpdateTraderInvestmentRemainTime();
                UpdateMailRemainTime();
                UpdateBuffRemainTime();
                UpdateUserDecorationTraderRemainTime();
                UpdateUserRecommendTraderRemainTime();
                UpdateUserDecorationTypeRemainTime();

                UpdateUserStoreProductBundleRemainTime();
                UpdateUserStoreProductCooldownRemainTime();

                // Coin collected since the last tick is added to the achievement in one step and
                // the counter is zeroed.
                if (_achievementCollectCoin > 0)
                {
                    UpdateAchievementAmount(AchievementType.CollectCoin, _achievementCollectCoin);
                    _achievementCollectCoin = 0;
                }

                // Raises the commit flag once more than 113 game-time units have passed. For
                // example, with the last commit at 0, a tick at 113.5 sets the flag and moves the
                // mark to 113.5.
                if (CurrentGameTime - LastCommitDatabaseTime > 113.0f)
                {
                    LastCommitDatabaseTime = CurrentGameTime;
                    _ShouldCommitDatabase = true;
                }

                if (CurrentGameTime - LastCommitUnitOfWorkTime > 30.0f)
                {
                    LastCommitUnitOfWorkTime = CurrentGameTime;
                    _ShouldCommitUnitOfWork = true;
                }

                // Stats go out every 30 units for retained users and every 10 units otherwise.
                if (CurrentGameTime - LastSendStatsTime > (UserStats.Retained ? 30.0f : 10.0f))
                {
                    LastSendStatsTime = CurrentGameTime;
                    _ShouldSendStats = true;
                }

                if (CurrentGameTime - LastCommitToLeaderboard > 30.0f)
                {
                    // Submission happens before the timestamp moves, so the next one comes no
                    // sooner than 30 units after this tick.
                    SubmitToLeaderboard();
                    LastCommitToLeaderboard = CurrentGameTime;
                }

                // The unlock check runs only after the max coin changed, and the flag is cleared
                // once it has run.
                if (_playerMaxCoinUpdated)
                {
                    CheckMaxCoinUnlock();
                    _playerMaxCoinUpdated = false;
                }

                // Each chart runs only when its map key exists and is owned. The ContainsKey guard
                // keeps a missing map from throwing.
                if (UserWorldMapDictionary.ContainsKey(3) && UserWorldMapDictionary[3].IsOwned)
                {
                    UpdateIndexChart();
                }

                if (UserWorldMapDictionary.ContainsKey(5) && UserWorldMapDictionary[5].IsOwned)
                {
                    UpdateLendChart();
                }
            }
            finally
            {
                // The early return comes before the try, so this exit is reached only after
                // TryEnter succeeded.
                Monitor.Exit(gameProgressLock);
            }
        }

        #endregion
    }
}
