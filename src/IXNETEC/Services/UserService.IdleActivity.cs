/*
 * Checks one quest task against the player's current state and finishes it once its goal is met.
 * The switch on TaskId picks the check. TypeId1 and TypeId2 name the investment, trader, skill,
 * decoration, custom item or world map involved, and FinalReachAmount is the goal. Some goals are
 * counted as a level or a number of traders; for these, an unmet check copies the current value
 * into TotalAmount and saves the task through UserTaskDao, so progress is kept between calls.
 * CheckCurrentQuestFinish calls this for every task of the current quest.
 */
using System;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using UnityEngine;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        // 檢查單一任務是否已經完成
        private void CheckTaskFinish(UserTask ut)
        {
            // Null tasks and tasks already finished are skipped, so a finished task is never
            // changed back or saved again here.
            if (ut == null || ut.TaskState == TaskState.Finished) return;
            switch (ut.TaskId)
            {
                //招商
                case 7:
                    // Finishes only once the investment named by TypeId1 exists for the player and
                    // is unlocked; task 28 uses the same test.
                    var uInvt = GetUserPlayerInvestment(ut.TypeId1);
                    if (uInvt != null && uInvt.Unlocked)
                    {
                        ut.ChangeToFinishState();
                    }
                    break;

                //升級交易 / 債券 / 文物 / 股票
                case 8:
                case 10:
                case 9:
                    UserSkill uSkill = null;
                    // Task ids 8, 10 and 9 each read a different cached license skill; if that
                    // field is null the task is left unchanged.
                    if (ut.TaskId == 8) uSkill = BondTradingLicense;
                    else if (ut.TaskId == 10) uSkill = ArtifactTradingLicense;
                    else if (ut.TaskId == 9) uSkill = StockTradingLicense;

                    if (uSkill != null)
                    {
                        // The goal is a level. A license at level 3 with FinalReachAmount 5 stores
                        // TotalAmount 3 and stays open, while level 5 finishes it.
                        if (uSkill.Level >= ut.FinalReachAmount)
                        {
                            ut.ChangeToFinishState();
                        }
                        else
                        {
                            ut.TotalAmount = uSkill.Level;
                            UserTaskDao.Save(ut);
                        }
                    }
                    break;

                //取得指定數量交易員
                case 11:
                    // Both counts include only traders that have Trader data and pass
                    // IsEventItem("Trader", ...); the first keeps just the owned ones.
                    var ownTraderCount = UserTraderList.Where(x => x.IsOwned && x.Trader != null && IsEventItem("Trader", x.TraderId)).Count();
                    var totalTraderCount = UserTraderList.Where(x => x.Trader != null && IsEventItem("Trader", x.TraderId)).Count();
                    // The task finishes when owned traders reach the goal and fewer than the goal
                    // remain unowned. With 10 counted traders, 8 owned and a goal of 5, the test
                    // is 10 - 8 = 2 < 5 and 5 <= 8, so it finishes; with 4 owned, 5 <= 4 fails.
                    if (totalTraderCount - ownTraderCount < ut.FinalReachAmount && ut.FinalReachAmount <= ownTraderCount)
                    {
                        ut.ChangeToFinishState();
                    }
                    break;

                //取得指定數量Premium交易員
                case 12:
                    // Same test as task 11, narrowed to traders whose TraderGrade is "Premium".
                    var ownTraderPremiumCount = UserTraderList.Where(x => x.IsOwned && x.Trader != null && IsEventItem("Trader", x.TraderId) && x.Trader.TraderGrade == "Premium").Count();
                    var totalTraderPremiumCount = UserTraderList.Where(x => x.Trader != null && IsEventItem("Trader", x.TraderId) && x.Trader.TraderGrade == "Premium").Count();
                    if (totalTraderPremiumCount - ownTraderPremiumCount < ut.FinalReachAmount && ut.FinalReachAmount <= ownTraderPremiumCount)
                    {
                        ut.ChangeToFinishState();
                    }
                    break;

                //升級指定交易員
                case 13:
                    // Compares GetMaxLevel of the trader named by TypeId1 with the goal and saves
                    // that level as progress while it is lower. No progress is stored if the
                    // player has no such trader entry.
                    var userTrader = GetUserTraderByTraderId(ut.TypeId1);
                    if (userTrader != null)
                    {
                        if (userTrader.GetMaxLevel() >= ut.FinalReachAmount)
                        {
                            ut.ChangeToFinishState();
                        }
                        else
                        {
                            ut.TotalAmount = userTrader.GetMaxLevel();
                            UserTaskDao.Save(ut);
                        }
                    }
                    break;

                //開啟所有交易員
                case 14:
                    // Counts owned traders at or above FinalReachAmount and needs that count to
                    // cover every entry in UserTraderList, owned or not.
                    var unlockCnt = UserTraderList.Where(x => x.IsOwned && x.GetMaxLevel() >= ut.FinalReachAmount).Count();
                    if (unlockCnt >= UserTraderList.Count)
                    {
                        ut.ChangeToFinishState();
                    }
                    break;

                //提升所有交易員到滿級
                case 15:
                    // A trader counts as maxed when its GetMaxLevel is at least the MaxLevel in
                    // its Trader data; the goal is how many such owned traders are needed.
                    var upgradeTraderCount = UserTraderList.Where(x => x.IsOwned && x.Trader != null && x.Trader.MaxLevel <= x.GetMaxLevel()).Count();
                    if (ut.FinalReachAmount <= upgradeTraderCount)
                    {
                        ut.ChangeToFinishState();
                    }
                    else
                    {
                        ut.TotalAmount = upgradeTraderCount;
                        UserTaskDao.Save(ut);
                    }
                    break;

                //開啟副本時裝
                case 16:
                    break;

                //解鎖世界地圖經營技能
                case 17:
                    // The skill TypeId1 unlocked on any one of world maps 1 to 5 is enough. The loop
                    // stops at the first match so ChangeToFinishState runs once.
                    for (var worldMapId = 1; worldMapId <= 5; worldMapId++)
                    {
                        var userSkill = GetUserSkill(ut.TypeId1, worldMapId);
                        if (userSkill != null && !userSkill.Locked)
                        {
                            ut.ChangeToFinishState();
                            break;
                        }
                    }
                    break;

                //升級世界地圖經營技能
                case 18:
                    // Like task 17, but the skill on that map must also reach level
                    // FinalReachAmount; the first map that qualifies ends the loop.
                    for (var worldMapId = 1; worldMapId <= 5; worldMapId++)
                    {
                        var userSkill = GetUserSkill(ut.TypeId1, worldMapId);
                        if (userSkill != null && !userSkill.Locked && userSkill.Level >= ut.FinalReachAmount)
                        {
                            ut.ChangeToFinishState();
                            break;
                        }
                    }
                    break;

                //取得指定裝飾
                case 19:
                    var uDeco = GetUserDecoration(ut.TypeId1);
                    if (uDeco != null && uDeco.Owned)
                    {
                        ut.ChangeToFinishState();
                    }
                    break;

                //取得指定玩家自定義
                case 20:
                    UserPlayerCustom uCustom = null;
                    // Male players are checked against the item in TypeId1, all others against
                    // TypeId2.
                    if (UserPlayer.IsMale())
                    {
                        uCustom = GetUserPlayerCustom(ut.TypeId1);
                    }
                    else
                    {
                        uCustom = GetUserPlayerCustom(ut.TypeId2);
                    }

                    if (uCustom != null && uCustom.IsOwned())
                    {
                        ut.ChangeToFinishState();
                    }
                    break;



                //取得創業有成金牌
                case 21:
                    break;

                //取得董事長金牌
                case 22:
                    break;

                //取得代謀良策獎章
                case 23:
                    break;

                //開啟金色任務
                case 24:
                    break;

                //開啟世界地圖
                case 25:
                    // TypeId1 holds the world map id passed to IsUnlockedWorldMap.
                    var worldId = ut.TypeId1;
                    if (IsUnlockedWorldMap(worldId))
                    {
                        ut.ChangeToFinishState();
                    }
                    break;

                //投資/分紅型投資成熟
                case 26:
                    break;

                //交易員招攬
                case 27:
                    break;

                //投資物件解鎖
                case 28:
                    var uInvest = GetUserPlayerInvestment(ut.TypeId1);
                    if (uInvest != null && uInvest.Unlocked)
                    {
                        ut.ChangeToFinishState();
                    }
                    break;

                //最高現金
                case 29:
                    break;

                //領取交易員
                case 30:
                    break;

                //升級所有交易員到 15 / 20 / 30 / 40 / 50級
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                    // Each task id from 31 to 35 fixes its own level threshold, and
                    // FinalReachAmount is how many owned traders must reach it. For task 33 with a
                    // goal of 6 and 4 owned traders at level 30 or above, TotalAmount becomes 4
                    // and the task stays open.
                    var targetLevel = 0;
                    if (ut.TaskId == 31) targetLevel = 15;
                    else if (ut.TaskId == 32) targetLevel = 20;
                    else if (ut.TaskId == 33) targetLevel = 30;
                    else if (ut.TaskId == 34) targetLevel = 40;
                    else if (ut.TaskId == 35) targetLevel = 50;

                    var totalLevelCount = UserTraderList.Where(x => x.IsOwned && x.GetMaxLevel() >= targetLevel).Count();
                    if (ut.FinalReachAmount <= totalLevelCount)
                    {
                        ut.ChangeToFinishState();
                    }
                    else
                    {
                        ut.TotalAmount = totalLevelCount;
                        UserTaskDao.Save(ut);
                    }
                    break;

            }
        }
    }
}
