/*
 * Holds one investor's saved progress (unlock flag, funds toward a target, the running action and
 * its timers) together with a weighted list of world-map locations. The location list is stored as
 * a JSON string in LocationPath. ConvertLocationDataListToJsonStr writes the list into that
 * string, and ConvertJsonStrToLocationDataList rebuilds the list from it. Whichever side was
 * changed last must be converted before the other is read. Ratios are stored as whole percentages
 * in the JSON and as fractions in memory.
 */
using Melsatra.MailService.MiniJSON;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Business
{
    #region UserInvestor
    public class UserInvestor
    {
        /// <summary>
        /// Stored as 0 or 1 behind the bool UsedSkill; any positive value reads as true.
        /// </summary>
        private int _usedSkill;

        public int InvestorId { get; set; }
        public bool Unlocked { get; set; }
        public int TapSeqId { get; set; }
        public long Amount { get; set; }

        // 目標資金
        public long RequireAmount { get; set; }

        // 進行中的行為類型
        public string ActionType { get; set; }

        // 結算時間
        public float ActionRemainTime { get; set; }

        public bool NeedReset { get; set; }
        public int TargetWorldMapId { get; set; }
        public int OrgCoolDownTime { get; set; }
        public string LocationPath { get; set; }

        // 上次更新的遊戲時間
        public float LastUpdateTime { get; set; }
        public float TotalInvestTime { get; set; }
        public float InvestRemainTime { get; set; }

        public bool UsedSkill
        {
            get { return _usedSkill > 0; }
            set { _usedSkill = value ? 1 : 0; }
        }

        private List<InvestorLocationData> _investorLocationDataList;
        /// <summary>
        /// Created empty on first read, so callers never get null and can add to it directly. It
        /// has no setter, so the same list instance is kept for the object's lifetime.
        /// </summary>
        public List<InvestorLocationData> InvestorLocationDataList
        {
            get
            {
                if (_investorLocationDataList == null)
                    _investorLocationDataList = new List<InvestorLocationData>();
                return _investorLocationDataList;
            }
        }

        // 因應UiInvestorAvailable_ListItem要顯示每個角色的專屬資訊(圖像)，因此加入此欄位
        // 以減少resource.load次數
        private string _iconStr;
        /// <summary>
        /// Built once on first read and cached, so a later change to InvestorId does not change it.
        /// With InvestorId 3 it yields investor_03_head_front_2.
        /// </summary>
        public string DisplayIconStr
        {
            get
            {
                if (_iconStr == null)
                {
                    // ex. investor_03_head_front_2
                    _iconStr = string.Format("{0}_{1}_head_front_2", "investor", "0" + InvestorId);
                }

                return _iconStr;
            }
        }

        /// <summary>
        /// Each Ratio is multiplied by 100 and truncated to an int. Ratios 0.01, 0.03 and 0.96 for
        /// maps 605, 606 and 603 give world_map_arr [605,606,603] and ratio_arr [1,3,96]. An empty
        /// list writes two empty arrays, not null.
        /// </summary>
        public void ConvertLocationDataListToJsonStr()
        {
            var worldMapIdArr = new int[InvestorLocationDataList.Count];
            var ratioArr = new int[InvestorLocationDataList.Count];

            for (var i = 0; i < InvestorLocationDataList.Count; i++)
            {
                worldMapIdArr[i] = InvestorLocationDataList[i].WorldMapId;
                ratioArr[i] = (int)(InvestorLocationDataList[i].Ratio * 100);
            }

            Dictionary<string, int[]> innerDic = new Dictionary<string, int[]>();

            innerDic["world_map_arr"] = worldMapIdArr;
            innerDic["ratio_arr"] = ratioArr;

            LocationPath = Json.Serialize(innerDic);
        }

        public void ConvertJsonStrToLocationDataList()
        {
            if (string.IsNullOrEmpty(LocationPath))
                return;

            // ^[{\"world_map_arr\":[605,606,603],\"ratio_arr\":[1,3,96]}]$
            var deserialization = Json.Deserialize(LocationPath) as Dictionary<string, object>;

            // If a key is missing or the two arrays differ in length, the current list is left as
            // it was rather than partly replaced.
            if (!deserialization.ContainsKey("world_map_arr") || !deserialization.ContainsKey("ratio_arr"))
                return;

            List<object> worldMapIdList = deserialization["world_map_arr"] as List<object>;
            List<object> ratioList = deserialization["ratio_arr"] as List<object>;

            if (worldMapIdList.Count != ratioList.Count)
                return;

            // The list is cleared only after every check has passed. Each percentage is scaled
            // back by 0.01, so 96 becomes 0.96, and Convert.ToInt32 accepts whichever numeric type
            // the JSON parser produced.
            InvestorLocationDataList.Clear();
            for (int i = 0; i < worldMapIdList.Count; i++)
            {
                InvestorLocationDataList.Add(new InvestorLocationData
                {
                    WorldMapId = Convert.ToInt32(worldMapIdList[i]),
                    Ratio = Convert.ToInt32(ratioList[i]) * 0.01f
                });
            }
        }

        public Investor Investor { get; set; } // 角色專屬資料
    }
    #endregion
}
