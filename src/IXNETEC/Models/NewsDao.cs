/*
 * Loads all news rows and maps each to a business News that ties a news type to an investment
 * identifier and a price change factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class NewsDao
	{
		static IXNETEC.Business.News Map(DB.News news)
		{
			return new IXNETEC.Business.News
			{				
				NewsId = news.NewsId,
				NewsType = news.NewsType,
				InvestmentId = news.InvestmentId,
				PriceChangeFactor = news.PriceChangeFactor,
			};
		}

		/// <summary>
		/// Each call queries the table again, and mapping is deferred until enumeration.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.News> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.News>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.News, IXNETEC.Business.News>(Map));
		}
	}
}
