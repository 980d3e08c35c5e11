/*
 * Holds a user's trader: ownership and new flags, earn and action timers, upgrade data and Trigger
 * values, raising PropertyChanged for the observable ones. The level is not stored here but in a
 * UserTraderLevel with one slot per world map. Level reads and writes the slot chosen by
 * CurrentWorldMapId, so that id must be set before Level is used. EarnCoin and Accuracy add the
 * current upgrade to the Trader's base values.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IXNETEC.Business {
    public class UserTrader : INotifyPropertyChanged {
        public int UserTraderId { get; set; }
        public int TraderId { get; set; }
        public int Level {
            get { return GetLevel();  }
            // The event follows SetLevel whenever the level read differed, even when SetLevel
            // stored nothing because the world id is outside 1 to 10 or UserTraderLevel is null.
            set { if(GetLevel () != value) { SetLevel(value);  PropertyChangedExtensions.RaisePropertyChanged (this, "Level", PropertyChanged); } }
        }
        public UserTraderLevel UserTraderLevel { get; set; }
        public int CurrentWorldMapId { get; set; }
        public int EarnCoinRemainTime {
            get { return _EarnCoinRemainTime; }
            set { if (_EarnCoinRemainTime != value) { _EarnCoinRemainTime = value; PropertyChangedExtensions.RaisePropertyChanged(this, "EarnCoinRemainTime", PropertyChanged); } }
        }
        private int _EarnCoinRemainTime;
        public int EarnLearningRemainTime {
            get { return _EarnLearningRemainTime; }
            set { if (_EarnLearningRemainTime != value) { _EarnLearningRemainTime = value; PropertyChangedExtensions.RaisePropertyChanged(this, "EarnLearningRemainTime", PropertyChanged); } }
        }
        private int _EarnLearningRemainTime;
        public string ActionType { 
			get { return _ActionType; }
			set { if (_ActionType != value) { _ActionType = value; PropertyChangedExtensions.RaisePropertyChanged(this, "ActionType", PropertyChanged); } } 
		}
		private string _ActionType;
        public int ActionRemainTime { 
			get { return _ActionRemainTime; }
			set { if (_ActionRemainTime != value) { _ActionRemainTime = value; PropertyChangedExtensions.RaisePropertyChanged (this, "ActionRemainTime", PropertyChanged); } } 
		}
		private int _ActionRemainTime;
        public bool IsOwned {
            get { return _IsOwned; }
            set { if (_IsOwned != value) { _IsOwned = value; PropertyChangedExtensions.RaisePropertyChanged (this, "IsOwned", PropertyChanged); } }
        }
		private bool _IsOwned;
        public bool IsNew {
            get { return _IsNew; }
            set { if (_IsNew != value) { _IsNew = value; PropertyChangedExtensions.RaisePropertyChanged (this, "IsNew", PropertyChanged); } }
        }
		private bool _IsNew;
        public float LastUpdateTime { get; set; }
        public float LastUpdateFrenzyTime { get; set; }

        public Trader Trader { get; set; }
        public TraderUpgrade CurrentTraderUpgrade { get; set; }
        private TraderUpgrade _NextTraderUpgrade;
        public TraderUpgrade NextTraderUpgrade {
            get { return _NextTraderUpgrade; }
            // This setter and the Trigger setters raise PropertyChanged on every assignment, even
            // of the same value, so reassigning notifies listeners again.
            set { _NextTraderUpgrade = value; PropertyChangedExtensions.RaisePropertyChanged (this, "NextTraderUpgrade", PropertyChanged); }
        }

        /// <summary>
        /// Plain public fields with no change notification; TargetStep starts at 1.
        /// </summary>
        public int StepUpgradeCoin;
        public int TargetStep = 1;

        private int _TriggerEarnCoin;
        public int TriggerEarnCoin {
            get { return this._TriggerEarnCoin; }
            set { this._TriggerEarnCoin = value; PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerEarnCoin", PropertyChanged); }
        }

        private int _TriggerEarnLearning;
        public int TriggerEarnLearning {
            get { return this._TriggerEarnLearning; }
            set { this._TriggerEarnLearning = value; PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerEarnLearning", PropertyChanged); }
        }

        private int _TriggerPopLearning;
        public int TriggerPopLearning {
            get { return this._TriggerPopLearning; }
            set { this._TriggerPopLearning = value; PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerPopLearning", PropertyChanged); }
        }

        private string _TriggerBubbleText;
        public string TriggerBubbleText {
            get { return this._TriggerBubbleText; }
            set { this._TriggerBubbleText = value; PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerBubbleText", PropertyChanged); }
        }

        public TraderSkill TraderSkill;

        public int EarnCoin {
            get {
                // Needs both Trader and CurrentTraderUpgrade set, or reading throws
                // NullReferenceException; a base of 10 plus an upgrade of 5 gives 15.
                return this.Trader.BaseEarnCoin + this.CurrentTraderUpgrade.EarnCoin;
            }
        }

        public float Accuracy {
            get {
                return this.Trader.BaseAccuracy + this.CurrentTraderUpgrade.Accuracy;
            }
        }

        public bool CanDismiss {
            get {
                // Ordinal substring test: "Idle" anywhere in the action name allows dismissal, and
                // a null ActionType throws.
                return this.ActionType.Contains("Idle");
            }
        }

        private void SetLevel(int level) {
            // Only world ids 1 to 10 are stored, each in its own LevelWm field; any other id, or a
            // null UserTraderLevel, leaves the level unchanged.
            switch(CurrentWorldMapId) {
            case 1:
                if (UserTraderLevel != null) {
                    UserTraderLevel.LevelWm1 = level;
                }
                break;
            case 2:
                if (UserTraderLevel != null) {
                    UserTraderLevel.LevelWm2 = level;
                }
                break;
            case 3:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm3 = level;
					}
                break;
            case 4:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm4 = level;
					}
                break;
            case 5:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm5 = level;
					}
                break;
            case 6:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm6 = level;
					}
                break;
            case 7:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm7 = level;
					}
                break;
            case 8:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm8 = level;
					}
                break;
            case 9:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm9 = level;
					}
                break;
            case 10:
					if (UserTraderLevel != null) {
						UserTraderLevel.LevelWm10 = level;
					}
                break;
            }
        }

        private int GetLevel() {
            return GetLevelByWorld (CurrentWorldMapId);
        }

        public int GetLevelByWorld(int worldMapId) {
            // Without a UserTraderLevel, every world reads as level 1.
            if (UserTraderLevel != null) {
                return UserTraderLevel.GetLevel (worldMapId);
            }
            return 1;
        }

        public int GetMaxLevel() {
            // Starting at 1 keeps the result at least 1; level 3 in world 2, level 7 in world 5
            // and level 1 elsewhere give 7. Worlds above 10 are not checked.
            int max = 1;
            for (int i = 1; i <= 10; i++) {
                int level = GetLevelByWorld (i);
                if (max < level) {
                    max = level;
                }
            }
            return max;
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
