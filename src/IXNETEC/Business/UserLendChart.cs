/*
 * Keeps a lending chart for one world map as twenty integer points, split over two fixed arrays of
 * ten: the points now shown and the next set. The named ChartIndex and NextChartIndex properties,
 * the two array getters and the index helpers all read and write the same arrays, so a value set
 * one way is seen the other way at once. The refresh countdown, pattern and trigger values raise
 * PropertyChanged so a bound view can redraw. Changes to the points themselves raise nothing.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserLendChart
    public class UserLendChart : INotifyPropertyChanged
    {
        /// <summary>
        /// Slot of the current point in the first array. ChartIndexCurrent reads and writes this
        /// slot, which follows the nine earlier points ChartIndex1 to ChartIndex9.
        /// </summary>
        public const int CurrentPointIndex = 9;

        /// <summary>
        /// TotalPoint must stay equal to twice ChartSetCount, because the index helpers map 0 to 9
        /// into the first array and 10 to 19 into the second.
        /// </summary>
        public const int TotalPoint = 20;
        public const int ChartSetCount = 10;

        /// <summary>
        /// Readonly fixes only the array reference; the elements are changed freely through the
        /// properties and helpers.
        /// </summary>
        private readonly int[] _chartIndexPoints = new int[ChartSetCount];
        private readonly int[] _nextChartIndexPoints = new int[ChartSetCount];

        public int UserLendChartId { get; set; }
        public int WorldMapId { get; set; }
        public int ChartIndex1
        {
            get { return _chartIndexPoints[0]; }
            set { _chartIndexPoints[0] = value; }
        }
        public int ChartIndex2
        {
            get { return _chartIndexPoints[1]; }
            set { _chartIndexPoints[1] = value; }
        }
        public int ChartIndex3
        {
            get { return _chartIndexPoints[2]; }
            set { _chartIndexPoints[2] = value; }
        }
        public int ChartIndex4
        {
            get { return _chartIndexPoints[3]; }
            set { _chartIndexPoints[3] = value; }
        }
        public int ChartIndex5
        {
            get { return _chartIndexPoints[4]; }
            set { _chartIndexPoints[4] = value; }
        }
        public int ChartIndex6
        {
            get { return _chartIndexPoints[5]; }
            set { _chartIndexPoints[5] = value; }
        }
        public int ChartIndex7
        {
            get { return _chartIndexPoints[6]; }
            set { _chartIndexPoints[6] = value; }
        }
        public int ChartIndex8
        {
            get { return _chartIndexPoints[7]; }
            set { _chartIndexPoints[7] = value; }
        }
        public int ChartIndex9
        {
            get { return _chartIndexPoints[8]; }
            set { _chartIndexPoints[8] = value; }
        }
        public int ChartIndexCurrent
        {
            get { return _chartIndexPoints[9]; }
            set { _chartIndexPoints[9] = value; }
        }
        public int NextChartIndex1
        {
            get { return _nextChartIndexPoints[0]; }
            set { _nextChartIndexPoints[0] = value; }
        }
        public int NextChartIndex2
        {
            get { return _nextChartIndexPoints[1]; }
            set { _nextChartIndexPoints[1] = value; }
        }
        public int NextChartIndex3
        {
            get { return _nextChartIndexPoints[2]; }
            set { _nextChartIndexPoints[2] = value; }
        }
        public int NextChartIndex4
        {
            get { return _nextChartIndexPoints[3]; }
            set { _nextChartIndexPoints[3] = value; }
        }
        public int NextChartIndex5
        {
            get { return _nextChartIndexPoints[4]; }
            set { _nextChartIndexPoints[4] = value; }
        }
        public int NextChartIndex6
        {
            get { return _nextChartIndexPoints[5]; }
            set { _nextChartIndexPoints[5] = value; }
        }
        public int NextChartIndex7
        {
            get { return _nextChartIndexPoints[6]; }
            set { _nextChartIndexPoints[6] = value; }
        }
        public int NextChartIndex8
        {
            get { return _nextChartIndexPoints[7]; }
            set { _nextChartIndexPoints[7] = value; }
        }
        public int NextChartIndex9
        {
            get { return _nextChartIndexPoints[8]; }
            set { _nextChartIndexPoints[8] = value; }
        }
        public int NextChartIndex10
        {
            get { return _nextChartIndexPoints[9]; }
            set { _nextChartIndexPoints[9] = value; }
        }
        /// <summary>
        /// Returns the array itself, so a caller writing into it changes this chart's points
        /// without raising any PropertyChanged event.
        /// </summary>
        public int[] ChartIndexPoints
        {
            get
            {
                return _chartIndexPoints;
            }
        }
        public int[] NextChartIndexPoints
        {
            get
            {
                return _nextChartIndexPoints;
            }
        }

        public float LastUpdateTime { get; set; }

        private int _RemainRefreshTime;
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so setting the same
        /// countdown twice notifies once.
        /// </summary>
        public int RemainRefreshTime
        {
            get { return _RemainRefreshTime; }
            set
            {
                if (_RemainRefreshTime == value) return;
                _RemainRefreshTime = value;
                this.RaisePropertyChanged("RemainRefreshTime", PropertyChanged);
            }
        }

        #region Picking, update pattern mark
        private bool _updateLendChartTrigger;
        /// <summary>
        /// Unlike the other notifying properties, this setter has no equality check. Assigning the
        /// same value again still raises PropertyChanged, so each assignment works as a redraw
        /// signal.
        /// </summary>
        public bool UpdateLendChartTrigger
        {
            get { return _updateLendChartTrigger; }
            set
            {
                _updateLendChartTrigger = value;
                this.RaisePropertyChanged("UpdateLendChartTrigger", PropertyChanged);
            }
        }

        private int _CurrentPattern;
        public int CurrentPattern
        {
            get { return _CurrentPattern; }
            set
            {
                if (_CurrentPattern == value) return;
                _CurrentPattern = value;
                this.RaisePropertyChanged("CurrentPattern", PropertyChanged);
            }
        }

        private int _RemainPatternCount;
        public int RemainPatternCount
        {
            get { return _RemainPatternCount; }
            set
            {
                if (_RemainPatternCount == value) return;
                _RemainPatternCount = value;
                this.RaisePropertyChanged("RemainPatternCount", PropertyChanged);
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Util method
        /// <summary>
        /// Maps a flat index over both arrays: 0 to 9 read the current set and 10 to 19 the next
        /// set. For example, index 13 becomes NextChartIndexPoints[3], which is NextChartIndex4.
        /// Any index below 0 or above 19 returns -1.
        /// </summary>
        public int GetIndexPointValue(int index)
        {
            if (index < 0 || index >= TotalPoint)
                return -1;
            if (index < ChartSetCount)
                return ChartIndexPoints[index];
            return NextChartIndexPoints[index - ChartSetCount];
        }

        /// <summary>
        /// Uses the same mapping as GetIndexPointValue. An out-of-range index is ignored without
        /// error, and no PropertyChanged event is raised for the write.
        /// </summary>
        public void SetIndexPointValue(int index, int value)
        {
            if (index < 0 || index >= TotalPoint)
                return;
            if (index < ChartSetCount)
                ChartIndexPoints[index] = value;
            else
                NextChartIndexPoints[index - ChartSetCount] = value;
        }
        #endregion
    }
    #endregion
}
