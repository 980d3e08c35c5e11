/*
 * Reads lender refresh rows, each pairing a popularity value with a refresh time, and maps them to
 * business objects through Map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class LenderRefreshDao
	{
		static IXNETEC.Business.LenderRefresh Map(DB.LenderRefresh lenderRefresh)
		{
			return new IXNETEC.Business.LenderRefresh
			{				
				LenderRefreshId = lenderRefresh.LenderRefreshId,
				Popularity = lenderRefresh.Popularity,
				RefreshTime = lenderRefresh.RefreshTime,
			};
		}

		/// <summary>
		/// Rows are returned in query order, with no sort by popularity.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.LenderRefresh> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.LenderRefresh>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.LenderRefresh, IXNETEC.Business.LenderRefresh>(Map));
		}
	}
}
