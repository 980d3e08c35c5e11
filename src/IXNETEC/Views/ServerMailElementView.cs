/*
 * One row in the server mail list. Init shows a MailInfo's title, message and first reward, and
 * the collect button passes this row to the callback given to SetCallback.
 */
using Melsatra.MailService;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class ServerMailElementView : BaseElementView
    {
		public Text TextTitle;
		public Text TextDecription;
		public Image ImageDisplayIcon;
		public Image ImageRewardCurrency;
		public Image ImageRewardBg;
		public Text TextRewardCurrency;
		private Action<ServerMailElementView> _cb;
		private const string IconStr = "icon_{0}";

		private int _mailId;
		public int MailId
		{
			get
			{
				return _mailId;
			}
		}

		public void Init(MailInfo info)
		{
			_mailId = info.MailId;
			TextTitle.text = info.Title;
			TextDecription.text = info.Message;
			// Only the first reward is shown; with an empty list the reward widgets keep whatever
			// they showed before.
			if (info.RewardList.Count > 0)
			{
				MailRewardInfo reward = info.RewardList[0];
				// The six listed types get an icon and a shortened amount; any other type hides
				// the reward background and clears its text.
				if (reward.RewardType == "coin" || reward.RewardType == "gem" || reward.RewardType == "gem_no_ads" || reward.RewardType == "learning" || reward.RewardType == "token" || reward.RewardType == "key")
				{
					string iconName = GetIconString(reward.RewardType);
					ImageRewardBg.gameObject.SetActive(true);
					ImageRewardCurrency.sprite = ViewManager.UIAtlas.GetSprite(iconName);
					TextRewardCurrency.text = Converters.ShortenNumberText(reward.RewardValue);
				}
				else
				{
					ImageRewardBg.gameObject.SetActive(false);
					TextRewardCurrency.text = string.Empty;
				}
			}
		}

		public void SetCallback(Action<ServerMailElementView> cb)
		{
			_cb = cb;
		}

		public void OnBtnCollectClick()
		{
			// With no callback set, the click is ignored.
			if (_cb != null)
			{
				_cb.Invoke(this);
			}
		}

		private string GetIconString(string rewardType)
		{
			string type = string.Empty;
			switch (rewardType)
			{
				// "gem_no_ads" rewards use the plain gem icon.
				case "gem_no_ads":
					type = "gem";
					break;
				default:
					type = rewardType;
					break;
			}

			return UserService.GetCurrencyIconName(type);
		}
    }    
}
