/*
 * Reads news config rows, each giving a chance for a news type, and turns them into business
 * NewsConfig objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class NewsConfigDao
	{
		static IXNETEC.Business.NewsConfig Map(DB.NewsConfig newsConfig)
		{
			return new IXNETEC.Business.NewsConfig
			{				
				NewsConfigId = newsConfig.NewsConfigId,
				NewsType = newsConfig.NewsType,
				Chance = newsConfig.Chance,
			};
		}

		/// <summary>
		/// Chances are returned as stored, and nothing here normalizes them to sum to any total.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.NewsConfig> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.NewsConfig>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.NewsConfig, IXNETEC.Business.NewsConfig>(Map));
		}
	}
}
