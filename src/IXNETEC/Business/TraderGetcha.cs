using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
	[Table(TableName.TraderGetcha)]
	public class TraderGetcha
	{
		/// <summary>
		/// IsRank5 compares TraderRank to this exact value, and no other rank gets special handling
		/// here.
		/// </summary>
		public const int Rank5 = 5;

		public int TraderGetchaId { get; set; }
		public string CurrencyType { get; set; }
		public int TraderRank { get; set; }
		public float Chance { get; set; }

		/// <summary>
		/// Determines whether this instance is rank5.
		/// </summary>
		/// <returns><c>true</c> if this instance is rank5; otherwise, <c>false</c>.</returns>
		public bool IsRank5()
		{
			return TraderRank == Rank5;
		}
	}
}
