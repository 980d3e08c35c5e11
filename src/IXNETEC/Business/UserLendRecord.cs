/*
 * Models one loan slot: which lender took it, how much was lent, the interest terms, the
 * collection timing, and a LendRecordState that raises PropertyChanged when it changes. The
 * interest figures are computed from the stored fields each time they are read. A weighted table
 * of lender ids, filled through AddLenderChance, lets GetRandomLender draw a lender in proportion
 * to its chance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserLendRecord
    public class UserLendRecord : INotifyPropertyChanged
    {
        private class LenderDisplayPair
        {
            public int LenderId;
            public float DisplayChance;
        }
        public enum LendRecordState
        {
            Lock = 0,
            WaitForAccept = 1,
            WaitForNextLender = 2,
            Collecting = 3,
            Result = 4 // 收錢 Ack 後進 History
        }

        public int LenderClassType { get; set; }
        public float CoolDown { get; set; }
        public long CollectAmount { get; set; }
        public long CollectedAmount { get; set; }
        public float NextCollectTime { get; set; }
        public int LenderId { get; set; }
        public int TargetInterest { get; set; }
        public float LastUpdate { get; set; }
        public long LendAmount { get; set; }
        public string LendCurrency { get; set; }
        public int PeriodCount { get; set; }
        public int InterestReturnPeriod { get; set; }
        public float DefaultRate { get; set; }
        public bool ResultFail { get; set; }
        public float ReturnPeriodReduceRate { get; set; }
        public int ExtraInterestRate { get; set; }
        private LendRecordState _state;
        public LendRecordState State
        {
            get { return _state; }
            set
            {
                if (_state == value) return;
                _state = value;
                this.RaisePropertyChanged("State", PropertyChanged);
            }
        }
        /// <summary>
        /// Shortens the base period by the reduce rate and truncates. A period of 10 with rate 0.25
        /// gives 7.5, which becomes 7. TotalPeriod multiplies this by PeriodCount.
        /// </summary>
        public int RealInterestReturnPeriod { get { return (int)(InterestReturnPeriod * (1 - ReturnPeriodReduceRate)); } }

        public int TotalPeriod { get { return PeriodCount * RealInterestReturnPeriod; } }
        public bool IsLocked { get { return State == LendRecordState.Lock; } }
        public LenderClassTypeUnlock LenderClassTypeUnlock;

        private List<LenderDisplayPair> _lenderDisplayPairList;

        private List<LenderDisplayPair> LenderDisplayPairList
        {
            // 懶加载
            get
            {
                if (_lenderDisplayPairList == null)
                    _lenderDisplayPairList = new List<LenderDisplayPair>();
                return _lenderDisplayPairList;
            }
        }

        private float _maxChance;

        /// <summary>
        /// Reads the unlock field directly, so it throws NullReferenceException until
        /// LenderClassTypeUnlock is assigned.
        /// </summary>
        public string RequirementCurrency
        {
            get { return LenderClassTypeUnlock.RequirementType; }
        }
        public long RequirementAmount
        {
            get { return LenderClassTypeUnlock.RequirementAmount; }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Uses integer arithmetic, so each period's interest rounds down. Interest 10, extra 2 and
        /// amount 1000 over 4 periods give 12000/400 = 30 per period and TotalInterest 120. Over 7
        /// periods they give 17 per period and 119 in total. A PeriodCount of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public long Interest { get { return (TargetInterest + ExtraInterestRate) * LendAmount / (100 * PeriodCount); } }
        public long TotalInterest { get { return Interest * PeriodCount; } }
        public long TotalReturn { get { return LendAmount + TotalInterest; } }
        public long Defaulted { get { return TotalReturn - CollectedAmount; } }

        #region util method
        /// <summary>
        /// Uses the unrounded period, so 10 with rate 0.25 gives 7.5 here while
        /// RealInterestReturnPeriod gives 7. Passing false adds one period to the current time
        /// instead of resetting it.
        /// </summary>
        public void UpdateNextCollectionTime(bool assign = true)
        {
            if (assign)
                NextCollectTime = InterestReturnPeriod * (1 - ReturnPeriodReduceRate);
            else
                NextCollectTime += InterestReturnPeriod * (1 - ReturnPeriodReduceRate);
        }

        /// <summary>
        /// Entries are only appended and the running total grows with each call, so adding the same
        /// lender twice combines its chances.
        /// </summary>
        public void AddLenderChance(int lenderId, float chance)
        {
            LenderDisplayPair lenderDisplayPair = new LenderDisplayPair
            {
                LenderId = lenderId,
                DisplayChance = chance
            };

            _maxChance += chance;
            LenderDisplayPairList.Add(lenderDisplayPair);
        }

        /// <summary>
        /// Roulette draw. With chances 2 and 3 the total is 5. A basis of 4 skips the first entry
        /// (2 &lt; 4, leaving 2) and picks the second (3 &gt;= 2). An empty table returns 0.
        /// </summary>
        public int GetRandomLender()
        {
            float basis = UnityEngine.Random.Range(0, _maxChance);

            for (int i = 0; i < LenderDisplayPairList.Count; i++)
            {
                if (LenderDisplayPairList[i].DisplayChance >= basis)
                    return LenderDisplayPairList[i].LenderId;

                basis -= LenderDisplayPairList[i].DisplayChance;
            }

            return 0;
        }
        #endregion
    }
    #endregion
}
