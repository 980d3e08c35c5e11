/*
 * Plain data holders for one mail item and the rewards attached to it, with MailRewardType holding
 * string constants that name reward kinds.
 */
using System.Collections.Generic;

namespace Melsatra.MailService
{
    public class MailInfo
    {
        public int MailId { get; set; }
        public int ServerMailId { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string MailType { get; set; }
        public string DisplayIcon { get; set; }
        public string SenderInfo { get; set; }

        /// <summary>
        /// RewardList has no setter. The list is created empty on its first read, so callers never
        /// get null and can Add rewards straight into it; the same instance is returned from then
        /// on.
        /// </summary>
        private List<MailRewardInfo> _rewardList;
        public List<MailRewardInfo> RewardList
        {
            get
            {
                if (_rewardList == null)
                {
                    _rewardList = new List<MailRewardInfo>();
                }

                return _rewardList;
            }
        }
    }

    public class MailRewardInfo
    {
        public string RewardType { get; set; }
        /// <summary>
        /// RewardValue is a long, so amounts beyond the int range fit.
        /// </summary>
        public long RewardValue { get; set; }
        public string RewardIcon { get; set; }
    }

    public class MailRewardType
    {
        public const string RewardCoin = "coin";
        public const string RewardGem = "gem";
        public const string RewardGemNoAds = "gem_no_ads";
        public const string RewardLearning = "learning";
        public const string RewardDecoration = "deco";
        public const string RewardPlayerCustom = "ps";
        public const string RewardToken = "token";
        public const string RewardTrader = "trader";
        public const string RewardJailTrader = "jail_trader";
    }
}
