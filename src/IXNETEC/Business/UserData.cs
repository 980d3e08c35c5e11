/*
 * Holds the player's runtime state: coin, gem, learning and token balances, remaining times for
 * recommendations, news, trader sleep and ads, lending statistics, tap counters, daily bonus
 * progress and purchase flags. Properties that views watch raise PropertyChanged through
 * PropertyChangedExtensions. Most of them skip the event when the value is unchanged, while the
 * trigger-style ones raise it on every assignment, so setting them acts as a signal. Plain
 * auto-properties change without notice, so code that needs them must read them again. The two
 * quest flags are not kept in fields but in PlayerPrefs, so they are shared by every instance and
 * outlast this object.
 */
using System;
using System.ComponentModel;
using UnityEngine;

namespace IXNETEC.Business
{
	public class UserData : INotifyPropertyChanged
	{
		/// <summary>
		/// Listeners tell properties apart by the name strings passed to RaisePropertyChanged,
		/// which equal the property names, so renaming a property means changing its string as
		/// well.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;


		public int UserId
		{
			get;
			set;
		}

		private string _PlayerName;

		public string PlayerName
		{
			get
			{
				return this._PlayerName;
			}
			set
			{
				if (this._PlayerName == value)
				{
					return;
				}

				this._PlayerName = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "PlayerName", this.PropertyChanged);
			}
		}

		/// <summary>
		/// The balances are longs, so amounts above the int limit of about 2.1 billion fit without
		/// overflow.
		/// </summary>
		private long _UserCoin;

		public long UserCoin
		{
			get
			{
				return this._UserCoin;
			}
			set
			{
				if (this._UserCoin == value)
				{
					return;
				}

				this._UserCoin = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "UserCoin", this.PropertyChanged);
			}
		}

        private long _UserGem;

        public long UserGem
        {
            get
            {
                return this._UserGem;
            }
            set
            {
                if (this._UserGem == value)
                {
                    return;
                }

                this._UserGem = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "UserGem", this.PropertyChanged);
            }
        }

        private long _UserLearning;

        public long UserLearning
        {
            get
            {
                return this._UserLearning;
            }
            set
            {
                if (this._UserLearning == value)
                {
                    return;
                }

                this._UserLearning = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "UserLearning", this.PropertyChanged);
            }
        }

        /// <summary>
        /// This setter has no equality check: every assignment, even of the value already held,
        /// raises the event. The stored bool matters less than the fact that it was set.
        /// </summary>
        private bool _triggerCurrentLearning;

        public bool TriggerCurrentLearning
        {
            get
            {
                return this._triggerCurrentLearning;
            }
            set
            {
                this._triggerCurrentLearning = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerCurrentLearning", this.PropertyChanged);
            }
        }

        /// <summary>
        /// Unlike its neighbours this setter raises no event at all, so changing the map id here
        /// notifies nobody.
        /// </summary>
        private int _worldMapId;

        public int WorldMapId
        {
            get
            {
                return this._worldMapId;
            }
            set
            {
                this._worldMapId = value;
            }
        }

        private long _userToken;

        public long UserToken
        {
            get
            {
                return this._userToken;
            }
            set
            {
                if (this._userToken == value)
                {
                    return;
                }

                this._userToken = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "UserToken", this.PropertyChanged);
            }
        }

        /// <summary>
        /// From here through MaxProfit the properties are plain auto-properties that raise no
        /// event, so views bound to them do not refresh by themselves.
        /// </summary>
        public bool Inited
		{
			get;
			set;
		}

		public System.DateTime LaunchTime
		{
			get;
			set;
		}

		public string LaunchVersion
		{
			get;
			set;
		}

		public float GameTime
		{
			get;
			set;
		}

		public System.DateTime SignOutTime
		{
			get;
			set;
		}

		public int BuyRecommendRemainTime
		{
			get;
			set;
		}

		public int SellRecommendRemainTime
		{
			get;
			set;
		}

		public int NewsRemainTime
		{
			get;
			set;
		}

		public int TraderSleepRemainTime
		{
			get;
			set;
		}

		public int AdsGemRemainTime
		{
			get;
			set;
		}

		/// <summary>
		/// This remain time is a float, while the other remain times above are whole numbers.
		/// </summary>
		public float MarginalTraderCoolDownRemainTime
		{
			get;
			set;
		}

		public long MaxProfit
		{
			get;
			set;
		}

		/// <summary>
		/// Raises the event only when the flag flips, so setting true twice notifies listeners
		/// once.
		/// </summary>
		private bool _BecomeTrillionaire;

		public bool BecomeTrillionaire
		{
			get
			{
				return this._BecomeTrillionaire;
			}
			set
			{
				if (this._BecomeTrillionaire == value)
				{
					return;
				}

				this._BecomeTrillionaire = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "BecomeTrillionaire", this.PropertyChanged);
			}
		}

		/// <summary>
		/// Like TriggerCurrentLearning, this raises the event on every assignment, whether or not
		/// the value changes.
		/// </summary>
		private bool _earnKeyTrigger;

        public bool EarnKeyTrigger
        {
            get
            {
                return this._earnKeyTrigger;
            }
            set
            {
                this._earnKeyTrigger = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "EarnKeyTrigger", this.PropertyChanged);
            }
        }

        /// <summary>
        /// Raises the event only when the flag actually flips.
        /// </summary>
        private bool _worldMapButtonActive;
        public bool WorldMapButtonActive
        {
            get
            {
                return this._worldMapButtonActive;
            }
            set
            {
                if (this._worldMapButtonActive == value)
                {
                    return;
                }

                this._worldMapButtonActive = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "WorldMapButtonActive", this.PropertyChanged);
            }
        }


		// get/set for DynamicQuestCooldown
		public float DynamicQuestCooldown
		{
			get;
			set;
		}

		public int LastQuestId
		{
			get;
			set;
		}

		public float LastUpdateTime
		{
			get;
			set;
		}

        /// <summary>
        /// A new value that compares equal under == to the held one is ignored. Changes made inside
        /// the held object go through its own members, not this setter, so they raise nothing here.
        /// </summary>
        private UserTraderInvestment _BuyRecommendInvestment;

        public UserTraderInvestment BuyRecommendInvestment
        {
            get
            {
                return this._BuyRecommendInvestment;
            }
            set
            {
                if (this._BuyRecommendInvestment == value)
                {
                    return;
                }

                this._BuyRecommendInvestment = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "BuyRecommendInvestment", this.PropertyChanged);
            }
        }

        private UserTraderInvestment _SellRecommendInvestment;

        public UserTraderInvestment SellRecommendInvestment
        {
            get
            {
                return this._SellRecommendInvestment;
            }
            set
            {
                if (this._SellRecommendInvestment == value)
                {
                    return;
                }

                this._SellRecommendInvestment = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "SellRecommendInvestment", this.PropertyChanged);
            }
        }

        /// <summary>
        /// Raises the event only when the stored amount changes.
        /// </summary>
        private long _OfflineVaultCoin;

        public long OfflineVaultCoin
        {
            get
            {
                return this._OfflineVaultCoin;
            }
            set
            {
                if (this._OfflineVaultCoin == value)
                {
                    return;
                }

                this._OfflineVaultCoin = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "OfflineVaultCoin", this.PropertyChanged);
            }
        }


        /// <summary>
        /// There is no equality check, so assigning the same record again, or null, still raises
        /// the event.
        /// </summary>
        private UserNewsRecord _CurrentNewsRecord;

        public UserNewsRecord CurrentNewsRecord
        {
            get
            {
                return _CurrentNewsRecord;
            }
            set
            {
                this._CurrentNewsRecord = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "CurrentNewsRecord", this.PropertyChanged);
            }
        }

        // get/set for CurrentLearningTapCount
        public int CurrentLearningTapCount
        {
            get;
            set;
        }

        // get/set for RewardLearningTapCount
        public int RewardLearningTapCount
        {
            get;
            set;
        }

        // get/set for CurrentGemTapCount
        public int CurrentGemTapCount
        {
            get;
            set;
        }

        // get/set for RewardGemTapCount
        public int RewardGemTapCount
        {
            get;
            set;
        }

        // get/set for RewardGemSeq
        public int RewardGemSeq
        {
            get;
            set;
        }

        // get/set for CurrentTokenTapCount
        public int CurrentTokenTapCount
        {
            get;
            set;
        }

        // get/set for RewardTokenTapCount
        public int RewardTokenTapCount
        {
            get;
            set;
        }

        // get/set for RewardTokenSeq
        public int RewardTokenSeq
        {
            get;
            set;
        }

        // get/set for UserKey
        public int UserKey
        {
            get;
            set;
        }

        private bool _HasAchievementReward;

        public bool HasAchievementReward
        {
            get
            {
                return _HasAchievementReward;
            }
            set
            {
                if (_HasAchievementReward == value)
                {
                    return;
                }
                _HasAchievementReward = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "HasAchievementReward", PropertyChanged);
            }
        }

        /// <summary>
        /// Raises the event on every assignment, like the other trigger properties.
        /// </summary>
        private bool _triggerChangeWorldMap;

        public bool TriggerChangeWorldMap
        {
            get
            {
                return _triggerChangeWorldMap;
            }
            set
            {
                _triggerChangeWorldMap = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerChangeWorldMap", PropertyChanged);
            }
        }

        /// <summary>
        /// LoadUIFinish and the daily bonus fields below raise no event.
        /// </summary>
        public bool LoadUIFinish
        {
            get;
            set;
        }

        public int DailyBonusCurrentGroupId
        {
            get;
            set;
        }

        public int DailyBonusLastCollectDay
        {
            get;
            set;
        }

        public long DailyBonusLastCollectTimestamp
        {
            get;
            set;
        }

        /// <summary>
        /// The counters and totals from here to LendPopularity raise the event only when their
        /// value actually changes.
        /// </summary>
        private int _IndexTradingSuccessCount;
        public int IndexTradingSuccessCount
        {
            get
            {
                return _IndexTradingSuccessCount;
            }
            set
            {
                if (_IndexTradingSuccessCount == value)
                {
                    return;
                }
                _IndexTradingSuccessCount = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "IndexTradingSuccessCount", PropertyChanged);
            }
        }

        private int _lendSuccessCount;
        public int LendSuccessCount
        {
            get
            {
                return this._lendSuccessCount;
            }
            set
            {
                if (this._lendSuccessCount == value)
                {
                    return;
                }

                this._lendSuccessCount = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "LendSuccessCount", this.PropertyChanged);
            }
        }

        private long _totalLendCollected;

        public long TotalLendCollected
        {
            get
            {
                return this._totalLendCollected;
            }
            set
            {
                if (this._totalLendCollected == value)
                {
                    return;
                }

                this._totalLendCollected = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TotalLendCollected", this.PropertyChanged);
            }
        }

        private long _totalLended;

        public long TotalLended
        {
            get
            {
                return this._totalLended;
            }
            set
            {
                if (this._totalLended == value)
                {
                    return;
                }

                this._totalLended = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TotalLended", this.PropertyChanged);
            }
        }


        private int _lendPopularity;

        public int LendPopularity
        {
            get
            {
                return this._lendPopularity;
            }
            set
            {
                if (this._lendPopularity == value)
                {
                    return;
                }

                this._lendPopularity = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "LendPopularity", this.PropertyChanged);
            }
        }


        /// <summary>
        /// These are the PlayerPrefs keys for the two quest flags. They are constants, so every
        /// UserData instance reads and writes the same pair of stored values.
        /// </summary>
        const string NewQuestKey = "NewQuestKey";
        const string CompleteQuestKey = "CompleteQuestKey";

        public bool NewQuestTrigger
        {
            get
            {
                // A missing key reads as 0 and therefore false, and any positive stored number
                // reads as true.
                return PlayerPrefs.GetInt(NewQuestKey, 0) > 0;
            }
            set
            {
                // The new value is compared with the stored value, not with a field. For example,
                // with 1 stored, setting true returns before any write or event.
                if ((PlayerPrefs.GetInt(NewQuestKey, 0) > 0) == value)
                {
                    return;
                }
                // The flag is written as 1 or 0 before the event is raised, so a listener that
                // reads the property back sees the new value.
                PlayerPrefs.SetInt(NewQuestKey, value ? 1 : 0);
                PropertyChangedExtensions.RaisePropertyChanged(this, "NewQuestTrigger", this.PropertyChanged);
            }
        }

        /// <summary>
        /// Works like NewQuestTrigger but on CompleteQuestKey, with the same read default, compare
        /// and write-then-raise order.
        /// </summary>
        public bool CompleteQuestTrigger
        {
            get
            {
                return PlayerPrefs.GetInt(CompleteQuestKey, 0) > 0;
            }
            set
            {
                if ((PlayerPrefs.GetInt(CompleteQuestKey, 0) > 0) == value)
                {
                    return;
                }
                PlayerPrefs.SetInt(CompleteQuestKey, value ? 1 : 0);
                PropertyChangedExtensions.RaisePropertyChanged(this, "CompleteQuestTrigger", this.PropertyChanged);
            }
        }

        // get/set for RemoveAds
        public bool RemoveAds
        {
            get;
            set;
        }

        // get/set for StartBundleFinalType
        public int StartBundleFinalType
        {
            get;
            set;
        }

        // get/set for CurrentBundleId
        public int CurrentBundleId
        {
            get;
            set;
        }
    }
}
