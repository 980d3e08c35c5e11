/*
 * Tracks game progress events and runs a callback-driven offerwall currency flow on a
 * MonoBehaviour. Init must run first: it stores the UserService that the tracking methods read and
 * points that service's Tapjoy callbacks at TrackTutorialEventOnce, LogPlayerReachCoin and
 * TrackEvent. ShowOfferwall stores a callback and sets the state. The currency response handlers
 * act only when the state matches their stage, then move it forward or report through the
 * callback. Once-only tracking survives restarts through PlayerPrefs keys: a flag string for
 * tutorial events, a stored premium trader count, and one key per reached coin threshold per world
 * map.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Services;
using IXNETEC.Business;

public class TapjoyManager : MonoBehaviour
{
    // Properties
    public IXNETEC.Services.UserService UserService { get; protected set; }
    /// <summary>
    /// Set true by HandleViewDidOpen and false by HandleViewDidClose.
    /// </summary>
    public bool viewIsShowing;
    /// <summary>
    /// Set true only by HandleConnectSuccess; nothing here sets it back to false.
    /// </summary>
    public bool isConnected;
    public bool shouldPreload;
    public bool contentIsReadyForPlacement = false;

    /// <summary>
    /// Stages of the offerwall flow; each currency handler checks _state against one of them before
    /// it does anything.
    /// </summary>
    private enum TapjoyOfferwallState {
        None,
        RequestContent,
        ShowWall,
        GetCurrencyBalance,
        SpendBalance,
        Finished,
    };

    // State
    private TapjoyOfferwallState _state = TapjoyOfferwallState.None;
    /// <summary>
    /// Receives the result and, on Success, the balance that was spent; the failure paths pass 0.
    /// </summary>
    private System.Action<TapjoyOfferwallResult, int> _cb;
    public string output = string.Empty;

    // Tracking
    private Dictionary<string, int> _tutorialCheckDict;

    /// <summary>
    /// Coin thresholds in ascending order; reaching one is saved as a PlayerPrefs int under the key
    /// from GetPlayerReachCoinPrefKey.
    /// </summary>
    private readonly long[] ReachCoinValues = new long[5] {1000000, 1000000000, 1000000000000, 10000000000000, 100000000000000 };
    private Dictionary<int, long> _playerReachCoinDict;
    /// <summary>
    /// Built lazily on first access from UserService.UserWorldMapDictionary, so Init must have run.
    /// It is built only once, so world maps added later get no entry. Each value is the next
    /// threshold to pass, or -1 once all are reached.
    /// </summary>
    public Dictionary<int, long> PlayerNextCoinReachDict
    {
        get {
            if (_playerReachCoinDict == null)
            {
                _playerReachCoinDict = new Dictionary<int, long>();

                foreach (UserWorldMap userWorldMap in UserService.UserWorldMapDictionary.Values)
                {
                    _playerReachCoinDict[userWorldMap.WorldMapId] = ReachCoinValues[0];
                    // Scans from the highest threshold down, so the first saved flag it finds is
                    // the highest one reached. Example: if only reach_1000000000_X is set (j = 1),
                    // the next threshold is ReachCoinValues[2] = 1000000000000. With no flags set,
                    // the value stays at ReachCoinValues[0].
                    for (int j = ReachCoinValues.Length - 1; j >= 0; j--)
                    {
                        if (PlayerPrefs.GetInt(GetPlayerReachCoinPrefKey(ReachCoinValues[j], userWorldMap.WorldMapId)) > 0)
                        {
                            int nextKey = j + 1;
                            if (nextKey >= ReachCoinValues.Length)
                            {
                                // user has reached max value already
                                _playerReachCoinDict[userWorldMap.WorldMapId] = -1;
                                break;
                            }

                            _playerReachCoinDict[userWorldMap.WorldMapId] = ReachCoinValues[nextKey];
                            break;
                        }
                    }
                }
            }

            return _playerReachCoinDict;
        }
    }

    // Methods
    public void Init(UserService userService) {
        this.UserService = userService;
        this.UserService.TapjoyTrackEventOnceCB = new System.Action<string, int>((eventName, val) => TrackTutorialEventOnce(eventName, val));
        this.UserService.TapjoyLogPlayerReachCoinCB = new System.Action<long, int>((val, worldMapId) => LogPlayerReachCoin(val, worldMapId));
        this.UserService.TapjoyTrackEventCB = new System.Action<string, long>((eventName, val) => TrackEvent(eventName, val));
    }

    void Start() {
    }

    public void ShowOfferwall(System.Action<TapjoyOfferwallResult, int> callback) {
        // Replaces any earlier callback and restarts the flow at RequestContent.
        _cb = callback;
        _state = TapjoyOfferwallState.RequestContent;
    }

    private void OnApplicationPause(bool pauseStatus) {
    }

    private void OnDisable() {
    }

    //TapJoyEvent Handling
    public void HandleConnectSuccess() {
        Debug.Log("C#: Handle Connect Success");
        isConnected = true;
    }

    public void HandleConnectFailure() {
        Debug.Log("C#: Handle Connect Failure");
    }

    //View Tracking
    public void HandleViewWillOpen(int viewType) {
        Debug.Log("C#: HandleViewWillOpen, viewType: " + viewType);
    }

    public void HandleViewDidOpen(int viewType) {
        Debug.Log("C#: HandleViewDidOpen, viewType: " + viewType);
        viewIsShowing = true;
    }

    public void HandleViewWillClose(int viewType) {
        Debug.Log("C#: HandleViewWillClose, viewType: " + viewType);
    }

    public void HandleViewDidClose(int viewType) {
        Debug.Log("C#: HandleViewDidClose, viewType: " + viewType);
        viewIsShowing = false;
    }

    public void OnGetCurrencyBalanceResponseFailureHandler(string errorMessage) {
        // Reports GetCurrencyFail but leaves _state at GetCurrencyBalance.
        if (_state == TapjoyOfferwallState.GetCurrencyBalance) {
            // Call closing.
            _cb(TapjoyOfferwallResult.GetCurrencyFail, 0);
        }
    }

    public void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance) {
        if (_state == TapjoyOfferwallState.GetCurrencyBalance) {
            // The balance is saved so the spend response can report it later; it is read back and
            // cleared in OnSpendCurrencyResponseHandler.
            PlayerPrefs.SetInt("TapjoySpendBalance", balance);
            PlayerPrefs.Save();
            _state = TapjoyOfferwallState.SpendBalance;
        }
    }

    public void OnSpendCurrencyResponseFailureHandler(string errorMessage) {
        if (_state == TapjoyOfferwallState.SpendBalance) {
            // Call closing.
            _cb(TapjoyOfferwallResult.SpendCurrencyFail, 0);
            _state = TapjoyOfferwallState.None;
        }
    }

    public void OnSpendCurrencyResponseHandler(string currencyName, int balance) {
        if (_state == TapjoyOfferwallState.SpendBalance) {
            // Reports the balance saved by the balance response; the balance passed to this
            // handler is not used.
            int previousBalance = PlayerPrefs.GetInt("TapjoySpendBalance");
            PlayerPrefs.SetInt("TapjoySpendBalance", 0);
            PlayerPrefs.Save();

            _cb(TapjoyOfferwallResult.Success, previousBalance);
            _state = TapjoyOfferwallState.None;
        }
    }

    public void TrackEvent(string eventName, long value = 1)
    {
        // do nothing
    }

    public void TrackEventDetail(string cat, string eventName, string param1, long value = 1)
    {
        // do nothing
    }

    public void TrackTutorialEventOnce(string eventName, int value = 1)
    {
        // Check World Map before stop tracking tutorial flag
        if (UserService.GetCurrentWorldMapId() != 3)
        {
          if(UserService.IsTutorialFinished("FinishDialog"))
          {
            return;
          }
        }
        else
        {
          if(UserService.IsTutorialFinished("SpookyIndexResultDialog"))
          {
            return;
          }
        }

        // initialize tracking dictionary first
        if (_tutorialCheckDict == null)
        {
            // This session cache lets repeat calls return without reading PlayerPrefs.
            _tutorialCheckDict = new Dictionary<string, int>();
        }

        // if event tracker already triggered, do not track again
        if (_tutorialCheckDict.ContainsKey(eventName))
        {
            return;
        }

        // Position of this event's '1'/'0' flag character inside the saved flag string.
        int prefIndex = TapjoyEvent.GetPrefIndexByTapEvent(eventName);
        // first time track event, set all event key to 0
        if (!PlayerPrefs.HasKey("tapjoy_tutorial_flags"))
        {
            PlayerPrefs.SetString("tapjoy_tutorial_flags", "0");
        }
        string flagPrefKey = PlayerPrefs.GetString("tapjoy_tutorial_flags");

        // for the case that newly added event, set all event key to 0
        if (flagPrefKey.Length < prefIndex + 1)
        {
            var formatStr = new StringBuilder();
            formatStr.Append(flagPrefKey);
            for (int i = flagPrefKey.Length; i < prefIndex + 1; i++)
            {
                formatStr.Append("0");
            }

            flagPrefKey = formatStr.ToString();
        }

        // event tracker trigger = 1, not trigger before = 0
        // if already triggered, do nothing and save result tp tracking dictionary
        if (flagPrefKey[prefIndex] == '1')
        {
            if (!_tutorialCheckDict.ContainsKey(eventName))
            {
                _tutorialCheckDict.Add(eventName, 1);
            }
            return;
        }

        // if not trigger before, set value to char bit to true and track event
        if (value > 0)
        {
            TrackEvent(eventName);
        }

        // update pref, save result tp tracking dictionary
        flagPrefKey = new StringBuilder(flagPrefKey).Remove(prefIndex, 1).Insert(prefIndex, "1").ToString();
        PlayerPrefs.SetString("tapjoy_tutorial_flags", flagPrefKey);
        PlayerPrefs.Save();
        if (!_tutorialCheckDict.ContainsKey(eventName))
        {
            _tutorialCheckDict.Add(eventName, 1);
        }
    }

    public bool TrackMailType(Mail mail)
    {
        // && binds tighter than ||, so this is true for watch-ads mail when the user has not paid,
        // or for any GemDrop mail.
        return (mail.WatchAds && !UserService.UserStats.Paid ||
            mail.MailType == "GemDrop");
    }

    public string GetMailEventPrefix(Mail mail)
    {
        if (mail != null)
        {
            // The else-if below is the exact opposite of this test, so every non-null mail enters
            // one branch. A null mail, or a type other than those listed, returns mail_other_.
            if (mail.WatchAds && !UserService.UserStats.Paid)
            {
                if (mail.MailType == "GemDrop")
                {
                    return "mail_watchvideogem_";
                }
                else if (mail.MailType == "AutomatedTrading" ||
                    mail.MailType == "MajorTrade")
                {
                    return "mail_watchvideobonus_";
                }
            }
            else if (!mail.WatchAds || UserService.UserStats.Paid)
            {
                if (mail.MailType == "GemDrop")
                {
                    return "mail_gem_";
                }
                else if (mail.MailType == "AutomatedTrading" || mail.MailType == "MajorTrade")
                {
                    return "mail_videobonus_";
                }
            }
        }
        return "mail_other_";
    }

    public void TrackPremiumUniqueTraderEvent() {
        int count = UserService.OwnedUserTraderList.Count(x => x.Trader.TraderGrade == "Premium");
        // Example: 5 premium traders gives get_premium_unique_trader_005. Storing the count means
        // an event is sent only when the count rises above the saved maximum. A jump from 3 to 5
        // sends only _005.
        if (count >= 3) // start tracking after '003' event
        {
            int countFromPref = PlayerPrefs.GetInt("tapjoy_unique_premium_trader_count");
            if (count > countFromPref)
            {
                TrackEvent($"get_premium_unique_trader_{count.ToString("000")}");
                PlayerPrefs.SetInt("tapjoy_unique_premium_trader_count", count);
                PlayerPrefs.Save();
            }
        }
    }

    public void LogUnlockWorldMapEvent(string location)
    {
        // The location is lowercased, so differently cased inputs give the same event name.
        TrackEvent($"reach_{location.ToLower()}_unlock");
    }

    public void LogGetDecoration(Decoration decoration)
    {
        if (decoration != null && decoration.CurrencyType == "Gem")
        {
            TrackEvent($"get_decoration_{decoration.DecorationId}");
        }
    }

    public void LogGetPlayerCustom(PlayerCustom playerCustom)
    {
        if (playerCustom.UnlockType == "Gem")
        {
            TrackEvent($"get_customization_{playerCustom.PlayerCustomId}");
        }
    }

    private bool HasReachedNextCoin(long amount, int worldMapId)
    {
        // Returns false for a world map with no entry and for the -1 "all reached" marker. The
        // test is strictly greater, so an amount equal to the threshold does not count.
        if (PlayerNextCoinReachDict.ContainsKey(worldMapId))
        {
            // if has reached max value
            if (PlayerNextCoinReachDict[worldMapId] == -1)
            {
                return false;
            }

            if (amount > PlayerNextCoinReachDict[worldMapId])
            {
                return true;
            }
        }

        return false;
    }

    private string GetPlayerReachCoinPrefKey(long value, int worldMapId)
    {
        // The same format is read by PlayerNextCoinReachDict when it rebuilds, so the two must
        // stay in step.
        return string.Format("reach_{0}_{1}", value, worldMapId);
    }

    public void LogPlayerReachCoin(long amount, int worldMapId)
    {
        if (HasReachedNextCoin(amount, worldMapId)) // if has reached coin
        {
            // If no world map is found, nothing is saved and the threshold does not advance.
            var worldMap = this.UserService.GetWorldMap(worldMapId);
            if (worldMap != null)
            {
                // set pref key
                PlayerPrefs.SetInt(GetPlayerReachCoinPrefKey(PlayerNextCoinReachDict[worldMapId], worldMapId), 1); // new Location = number
                Debug.LogFormat("Set Key: {0}", System.Array.IndexOf(ReachCoinValues, PlayerNextCoinReachDict[worldMapId]));
                PlayerPrefs.Save();

                // track event
                TrackEvent($"reach_{PlayerNextCoinReachDict[worldMapId]}_{worldMap.Location.ToLower()}");

                // next coin
                var nextIndex = System.Array.IndexOf(ReachCoinValues, PlayerNextCoinReachDict[worldMapId]) + 1;
                if (nextIndex >= ReachCoinValues.Length || nextIndex == 0)
                {
                    PlayerNextCoinReachDict[worldMapId] = -1;
                }
                else
                {
                    PlayerNextCoinReachDict[worldMapId] = ReachCoinValues[nextIndex];
                }
            }
        }
    }
}
