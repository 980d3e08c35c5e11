/*
 * Extends MailRewardType with string constants for key and event rewards.
 */
using Melsatra;
using Melsatra.MailService;
using UnityEngine;

namespace IXNETEC.Services
{
    public class IXNETECMailRewardType : MailRewardType
    {
        public const string RewardKey = "key";
        public const string RewardEvent = "event";
    }
}
