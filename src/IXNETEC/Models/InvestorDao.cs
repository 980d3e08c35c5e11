/*
 * Loads every investor row through the shared connection and maps it to a business Investor with
 * its name, image, unlocking world map, currency type and tap-event jump values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class InvestorDao
	{
		static IXNETEC.Business.Investor Map(DB.Investor investor)
		{
			return new IXNETEC.Business.Investor
			{				
				InvestorId = investor.InvestorId,
				InvestorName = investor.InvestorName,
				UnlockWorldMapId = investor.UnlockWorldMapId,
				TapEventJump = investor.TapEventJump,
				ImageName = investor.ImageName,
				CurrencyType = investor.CurrencyType,
				MinTapEventJump = investor.MinTapEventJump,
				MaxTapEventJump = investor.MaxTapEventJump,
			};
		}

		/// <summary>
		/// Each call runs a new query, and nothing is cached between calls.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.Investor> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.Investor>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.Investor, IXNETEC.Business.Investor>(Map));
		}
	}
}
