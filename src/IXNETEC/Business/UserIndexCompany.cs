/*
 * Holds the player's position in one index company: unlock and claim flags, a state string, owned
 * lots and their High or Low side, a result price and ten recorded prices. It declares
 * PropertyChanged, but none of its properties raise it. CanBuyOffer and IsWin are computed on each
 * read from the current recommendation and the stored fields.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
	public class UserIndexCompany : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public int IndexCompanyId
		{
			get;
			set;
		}

		public bool IsUnlocked
		{
			get;
			set;
		}

		public string State
		{
			get;
			set;
		}

		public int CurrentIndexRecommendationId
		{
			get;
			set;
		}

		public int OwnedLots
		{
			get;
			set;
		}

		public int RemainRefreshCount
		{
			get;
			set;
		}

		public bool IsClaimed
		{
			get;
			set;
		}

		public string OwnedLotType
		{
			get;
			set;
		}

		public long ResultIndexPrice
		{
			get;
			set;
		}

		private long[] RecordedIndexPrices = new long[10];

		/// <summary>
		/// An index outside the ten slots reads as 0, and writes to such an index are dropped, so
		/// neither method throws.
		/// </summary>
		public long GetRecordedIndexPrice(int index)
		{
			if (index >= RecordedIndexPrices.Length || index < 0)
			{
				return 0;
			}

			return RecordedIndexPrices[index];
		}

		public void SetRecordedIndexPrice(int index, long value)
		{
			if (index >= RecordedIndexPrices.Length || index < 0)
			{
				return;
			}

			RecordedIndexPrices[index] = value;
		}

		public int CooldownRemainTime
		{
			get;
			set;
		}

		public long BuyPrice
		{
			get;
			set;
		}

		public IndexCompany IndexCompany
		{
			get;
			set;
		}

		public IndexRecommendationConfig CurrentIndexRecommendation
		{
			get;
			set;
		}

		public bool CanBuyOffer
		{
			get
			{
				// An offer is buyable only while RemainRefreshCount still equals the
				// recommendation's TargetPriceRefreshCount. It is never buyable when there is no
				// recommendation.
				return CurrentIndexRecommendation != null && CurrentIndexRecommendation.TargetPriceRefreshCount == RemainRefreshCount;
			}
		}

		public bool IsWin
		{
			get
			{
				if (CurrentIndexRecommendation == null || IndexCompany == null)
				{
					return false;
				}

                // A result price of 0 counts as no result yet, so it is never a win.
                if (ResultIndexPrice == 0)
                {
                    return false;
                }

				// High wins on a tie. With result 100 and target 100, High wins and Low loses. Any
				// other lot type, including null, never wins.
				if (OwnedLotType == "High")
				{
					return ResultIndexPrice >= CurrentIndexRecommendation.TargetIndexPrice;
				}
				else if (OwnedLotType == "Low")
				{
					return ResultIndexPrice < CurrentIndexRecommendation.TargetIndexPrice;
				}

				return false;
			}
		}
	}
}
