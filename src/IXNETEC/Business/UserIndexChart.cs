/*
 * Stores a price chart tagged with a world map id as two ten-slot long arrays: the points shown
 * now and the next ten points. ChartIndex1 to ChartIndexCurrent and NextChartIndex1 to
 * NextChartIndex10 are named views over those slots. GetIndexPointValue and SetIndexPointValue
 * treat both arrays as one sequence of twenty, where 0 to 9 map to the current array and 10 to 19
 * to the next. None of the point accessors raise PropertyChanged. RemainRefreshTime,
 * CurrentPattern and RemainPatternCount raise it on real changes, and the two Trigger properties
 * raise it on every assignment.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
    public class UserIndexChart : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the slot of the latest point in the current array, the last of its ten.
        /// ChartIndexCurrent reads the same slot 9.
        /// </summary>
        public const int CurrentPointIndex = 9;

        public int UserIndexChartId
        {
            get;
            set;
        }

        public int WorldMapId
        {
            get;
            set;
        }

        // get/set for ChartIndex1
        public long ChartIndex1
        {
            get
            {
                // ChartIndex1 is slot 0, so each ChartIndexN reads slot N-1 and ChartIndexCurrent
                // reads slot 9. The setters write straight into the array and raise no event.
                return _chartIndexPoints[0];
            }
            set
            {
                _chartIndexPoints[0] = value;
            }
        }

        // get/set for ChartIndex2
        public long ChartIndex2
        {
            get
            {
                return _chartIndexPoints[1];
            }
            set
            {
                _chartIndexPoints[1] = value;
            }
        }

        // get/set for ChartIndex3
        public long ChartIndex3
        {
            get
            {
                return _chartIndexPoints[2];
            }
            set
            {
                _chartIndexPoints[2] = value;
            }
        }

        // get/set for ChartIndex4
        public long ChartIndex4
        {
            get
            {
                return _chartIndexPoints[3];
            }
            set
            {
                _chartIndexPoints[3] = value;
            }
        }

        // get/set for ChartIndex5
        public long ChartIndex5
        {
            get
            {
                return _chartIndexPoints[4];
            }
            set
            {
                _chartIndexPoints[4] = value;
            }
        }

        // get/set for ChartIndex6
        public long ChartIndex6
        {
            get
            {
                return _chartIndexPoints[5];
            }
            set
            {
                _chartIndexPoints[5] = value;
            }
        }

        // get/set for ChartIndex7
        public long ChartIndex7
        {
            get
            {
                return _chartIndexPoints[6];
            }
            set
            {
                _chartIndexPoints[6] = value;
            }
        }

        // get/set for ChartIndex8
        public long ChartIndex8
        {
            get
            {
                return _chartIndexPoints[7];
            }
            set
            {
                _chartIndexPoints[7] = value;
            }
        }

        // get/set for ChartIndex9
        public long ChartIndex9
        {
            get
            {
                return _chartIndexPoints[8];
            }
            set
            {
                _chartIndexPoints[8] = value;
            }
        }

        // get/set for ChartIndexCurrent
        public long ChartIndexCurrent
        {
            get
            {
                return _chartIndexPoints[9];
            }
            set
            {
                _chartIndexPoints[9] = value;
            }
        }

        // get/set for NextChartIndex1
        public long NextChartIndex1
        {
            get
            {
                // Each NextChartIndexN maps to slot N-1 of the second array, so NextChartIndex10
                // is its slot 9. As with the current points, no event is raised.
                return _nextChartIndexPoints[0];
            }
            set
            {
                _nextChartIndexPoints[0] = value;
            }
        }

        // get/set for NextChartIndex2
        public long NextChartIndex2
        {
            get
            {
                return _nextChartIndexPoints[1];
            }
            set
            {
                _nextChartIndexPoints[1] = value;
            }
        }

        // get/set for NextChartIndex3
        public long NextChartIndex3
        {
            get
            {
                return _nextChartIndexPoints[2];
            }
            set
            {
                _nextChartIndexPoints[2] = value;
            }
        }

        // get/set for NextChartIndex4
        public long NextChartIndex4
        {
            get
            {
                return _nextChartIndexPoints[3];
            }
            set
            {
                _nextChartIndexPoints[3] = value;
            }
        }

        // get/set for NextChartIndex5
        public long NextChartIndex5
        {
            get
            {
                return _nextChartIndexPoints[4];
            }
            set
            {
                _nextChartIndexPoints[4] = value;
            }
        }

        // get/set for NextChartIndex6
        public long NextChartIndex6
        {
            get
            {
                return _nextChartIndexPoints[5];
            }
            set
            {
                _nextChartIndexPoints[5] = value;
            }
        }

        // get/set for NextChartIndex7
        public long NextChartIndex7
        {
            get
            {
                return _nextChartIndexPoints[6];
            }
            set
            {
                _nextChartIndexPoints[6] = value;
            }
        }

        // get/set for NextChartIndex8
        public long NextChartIndex8
        {
            get
            {
                return _nextChartIndexPoints[7];
            }
            set
            {
                _nextChartIndexPoints[7] = value;
            }
        }

        // get/set for NextChartIndex9
        public long NextChartIndex9
        {
            get
            {
                return _nextChartIndexPoints[8];
            }
            set
            {
                _nextChartIndexPoints[8] = value;
            }
        }

        // get/set for NextChartIndex10
        public long NextChartIndex10
        {
            get
            {
                return _nextChartIndexPoints[9];
            }
            set
            {
                _nextChartIndexPoints[9] = value;
            }
        }

        /// <summary>
        /// The array is created with the object, so its ten slots start at 0 and the named
        /// properties never meet a null array. ChartIndexPoints returns this same array, so writing
        /// an element through it changes the matching ChartIndexN as well.
        /// </summary>
        private long[] _chartIndexPoints = new long[10];
        public long[] ChartIndexPoints
        {
            get
            {
                return _chartIndexPoints;
            }
        }

        /// <summary>
        /// The same holds for the next points: NextChartIndexPoints returns this array itself, and
        /// writes through it show up in NextChartIndexN.
        /// </summary>
        private long[] _nextChartIndexPoints = new long[10];

        public long[] NextChartIndexPoints
        {
            get
            {
                return _nextChartIndexPoints;
            }
        }

        public float LastUpdateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Raises the event only when the remaining refresh time changes; the pattern fields below
        /// follow the same rule.
        /// </summary>
        private int _RemainRefreshTime;

        public int RemainRefreshTime
        {
            get
            {
                return _RemainRefreshTime;
            }
            set
            {
                if (_RemainRefreshTime == value)
                {
                    return;
                }

                _RemainRefreshTime = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "RemainRefreshTime", PropertyChanged);
            }
        }

        private int _CurrentPattern;

        public int CurrentPattern
        {
            get
            {
                return _CurrentPattern;
            }
            set
            {
                if (_CurrentPattern == value)
                {
                    return;
                }

                _CurrentPattern = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "CurrentPattern", PropertyChanged);
            }
        }

        private int _RemainPatternCount;

        public int RemainPatternCount
        {
            get
            {
                return _RemainPatternCount;
            }
            set
            {
                if (_RemainPatternCount == value)
                {
                    return;
                }

                _RemainPatternCount = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "RemainPatternCount", PropertyChanged);
            }
        }

        /// <summary>
        /// This property holds no value. Reading always gives true, and any assignment, true or
        /// false, only raises the event, so setting it acts as a signal to refresh.
        /// </summary>
        public bool TriggerRefreshOffer
        {
            get
            {
                return true;
            }
            set
            {
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerRefreshOffer", PropertyChanged);
            }
        }

        /// <summary>
        /// Same signal-only behaviour as TriggerRefreshOffer, under its own property name.
        /// </summary>
        public bool TriggerRefreshOfferRemainTime
        {
            get
            {
                return true;
            }
            set
            {
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerRefreshOfferRemainTime", PropertyChanged);
            }
        }

        /// <summary>
        /// An index outside 0 to 19 returns -1 instead of throwing. Inside the range, index 9 reads
        /// ChartIndexCurrent, and index 12 reads NextChartIndexPoints[2], the same slot as
        /// NextChartIndex3.
        /// </summary>
        public long GetIndexPointValue(int index)
        {
            if(index < 0 || index >= 20)
            {
                return -1;
            }

            if (index < 10)
            {
                return ChartIndexPoints[index];
            }
            else
            {
                return NextChartIndexPoints[index - 10];
            }
        }

        /// <summary>
        /// An index outside 0 to 19 is dropped without notice. For example, index 15 writes
        /// NextChartIndexPoints[5], the slot behind NextChartIndex6. No event is raised.
        /// </summary>
        public void SetIndexPointValue(int index, long value)
        {
            if (index < 0 || index >= 20)
            {
                return;
            }

            if (index < 10)
            {
                ChartIndexPoints[index] = value;
            }
            else
            {
                NextChartIndexPoints[index - 10] = value;
            }
        }

        // get/set for CheckUniqueId
        public int CheckUniqueId
        {
            get;
            set;
        }
    }
}
