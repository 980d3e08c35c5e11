/*
 * Holds string constants used as event keys, where each value is "Game_" followed by the field's
 * own name. Most events come as a Number and Times pair, while the last two groups each hold two
 * unpaired keys.
 */
using System;
using UnityEngine;


public class MessageID {
    // 开屏的点击
    public const String KaiPingNumber = "Game_KaiPingNumber";
    /// <summary>
    /// Each Times key shares its stem with the Number key above it, and the two differ only in
    /// suffix.
    /// </summary>
    public const String KaiPingTimes = "Game_KaiPingTimes";

    // 打开HealthPage面板
    public const String HealthPageNumber = "Game_HealthPageNumber";
    public const String HealthPageTimes = "Game_HealthPageTimes";

    // 打开MainPage面板
    public const String MainPageNumber = "Game_MainPageNumber";
    public const String MainPageTimes = "Game_MainPageTimes";

    // 打开成就面板
    public const String GetAchievementsNumber = "Game_GetAchievementsNumber";
    public const String GetAchievementsTimes = "Game_GetAchievementsTimes";

    // 打开商店面板
    public const String OpenShopNumber = "Game_OpenShopNumber";
    public const String OpenShopTimes = "Game_OpenShopTimes";

    // 解锁玉环
    public const String UnLockYHCityNumber = "Game_UnLockYHCityNumber";
    public const String UnLockYHCityTimes = "Game_UnLockYHCityTimes";

    // 解锁中原
    public const String UnLockZYCityNumber = "Game_UnLockZYCityNumber";
    public const String UnLockZYCityTimes = "Game_UnLockZYCityTimes";

    // 解锁英国
    public const String UnLockUKCityNumber = "Game_UnLockUKCityNumber";
    public const String UnLockUKCityTimes = "Game_UnLockUKCityTimes";

    // 完成CEO任务
    public const String FinishCEOTaskNumber = "Game_FinishCEOTaskNumber";
    public const String FinishCEOTaskTimes = "Game_FinishCEOTaskTimes";

    // 通过商店解锁地图
    public const String UnLockMap = "Game_UnLockMap";
    /// <summary>
    /// InvestAd has no Number or Times suffix but keeps the same prefix-plus-field-name pattern.
    /// </summary>
    public const String InvestAd = "Game_InvestAd";

    // 抽奖界面
    public const String ChouJiangPage = "Game_ChouJiangPage";
    public const String ChouJiangAd = "Game_ChouJiangAd";

    /// <summary>
    /// All members are const, so they are read through the class name, and an instance carries no
    /// state.
    /// </summary>
    public MessageID() { }
}
