// Stand-in for the native ad, billing and analytics SDK bridge (UnityCallSDK) and its call ids (ADsID).
// A rewarded video plays at once and reports that it was watched, so its callback runs. Banners,
// interstitials, page ads and analytics events only log. Purchases through the bridge answer unpaid:
// they log and grant nothing. The platform's switches read as off ("0"), and no company name is reported.
using System;
using UnityEngine;

public static class ADsID
{
    /// <summary>The customer-service hotline switch.</summary>
    public const string kefu = "kefu";
}

public class UnityCallSDK
{
    private static UnityCallSDK _instance;

    public static UnityCallSDK Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UnityCallSDK();
            }
            return _instance;
        }
    }

    /// <summary>Taps counted toward the gold pack offer.</summary>
    public static int m_ClickTimes;

    /// <summary>The publishing company's name as the platform reports it; none is reported here.</summary>
    public string companyName;

    // --- Calls by id ---

    public static void U3dCallSDK(string id)
    {
        Log("call " + id);
    }

    /// <summary>Reads a platform switch: "0" (off) for every id, as no platform feature is present.</summary>
    public static string[] U3dCallSDKReturnString(string id)
    {
        Log("read " + id + " = 0");
        return new[] { "0" };
    }

    public static void U3dCallSDKGameProgress(string eventId, string param1 = null, string param2 = null, string param3 = null, string param4 = null)
    {
        Log("progress event " + eventId + Join(param1, param2, param3, param4));
    }

    // --- Rewarded videos: watched at once ---

    public void Video_WordHard(Action onWatched) { PlayVideo("Video_WordHard", onWatched); }

    public void Video_StartFromScratchGift(Action onWatched) { PlayVideo("Video_StartFromScratchGift", onWatched); }

    public void Video_FamousGift(Action onWatched) { PlayVideo("Video_FamousGift", onWatched); }

    public void Video_EnterpriseEliteGift(Action onWatched) { PlayVideo("Video_EnterpriseEliteGift", onWatched); }

    public void Video_RoyalNoblesGift(Action onWatched) { PlayVideo("Video_RoyalNoblesGift", onWatched); }

    public void Video_UnprecedentedGift(Action onWatched) { PlayVideo("Video_UnprecedentedGift", onWatched); }

    public void Video_Gift(Action onWatched) { PlayVideo("Video_Gift", onWatched); }

    public void Video_Recover(Action onWatched) { PlayVideo("Video_Recover", onWatched); }

    public void Video_Key_1(Action onWatched) { PlayVideo("Video_Key_1", onWatched); }

    public void Video_Star_10(Action onWatched) { PlayVideo("Video_Star_10", onWatched); }

    public void Vd_LuckDraw(Action onWatched) { PlayVideo("Vd_LuckDraw", onWatched); }

    public void Vd_GetGoldPack(Action onWatched) { PlayVideo("Vd_GetGoldPack", onWatched); }

    public void VideoClick(Action onWatched) { PlayVideo("VideoClick", onWatched); }

    public void FreeGems(Action onWatched) { PlayVideo("FreeGems", onWatched); }

    // --- Banners ---

    public void ReOpenBanner() { Log("banner shown"); }

    public void CloseBanner() { Log("banner closed"); }

    // --- Interstitial and page ads ---

    public void Ad_ShareBonus() { ShowAd("Ad_ShareBonus"); }

    public void Ad_LuckDraw() { ShowAd("Ad_LuckDraw"); }

    public void Ad_InvestPersonPage() { ShowAd("Ad_InvestPersonPage"); }

    public void Ad_GoldPack() { ShowAd("Ad_GoldPack"); }

    public void Ad_InvestPage() { ShowAd("Ad_InvestPage"); }

    public void Ad_DailyBonus() { ShowAd("Ad_DailyBonus"); }

    public void Ad_PlayerPage() { ShowAd("Ad_PlayerPage"); }

    public void Ad_StorePage() { ShowAd("Ad_StorePage"); }

    public void Ad_ReplaceBuild() { ShowAd("Ad_ReplaceBuild"); }

    public void Ad_RecruitPage() { ShowAd("Ad_RecruitPage"); }

    public void Ad_SharesPage() { ShowAd("Ad_SharesPage"); }

    // --- Page analytics ---

    public void OpenAchievement() { Log("page event OpenAchievement"); }

    public void OpenWordPannel() { Log("page event OpenWordPannel"); }

    // --- Purchases through the bridge: unpaid ---

    public void BuyGems_30() { Purchase("BuyGems_30"); }

    public void BuyGems_200() { Purchase("BuyGems_200"); }

    public void BuyGems_450() { Purchase("BuyGems_450"); }

    public void BuyGems_1000() { Purchase("BuyGems_1000"); }

    public void BuyGems_4500() { Purchase("BuyGems_4500"); }

    public void BuyKey_3() { Purchase("BuyKey_3"); }

    public void BuyStar_85() { Purchase("BuyStar_85"); }

    public void BuyStar_320() { Purchase("BuyStar_320"); }

    private static void PlayVideo(string placement, Action onWatched)
    {
        Log("rewarded video " + placement + " watched");
        if (onWatched != null)
        {
            onWatched();
        }
    }

    private static void ShowAd(string placement)
    {
        Log("ad " + placement + " shown");
    }

    private static void Purchase(string item)
    {
        Log("purchase " + item + " not paid: no store takes payment");
    }

    private static string Join(params string[] values)
    {
        var text = string.Empty;
        foreach (var value in values)
        {
            if (value != null)
            {
                text += " " + value;
            }
        }
        return text;
    }

    private static void Log(string message)
    {
        Debug.Log("UnityCallSDK: " + message);
    }
}
