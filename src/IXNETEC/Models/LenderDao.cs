/*
 * Reads every lender row and maps it to a business Lender holding its class type, lend period and
 * display chance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class LenderDao
	{
		static IXNETEC.Business.Lender Map(DB.Lender lender)
		{
			return new IXNETEC.Business.Lender
			{				
				LenderId = lender.LenderId,
				LenderClassType = lender.LenderClassType,
				LendPeriod = lender.LendPeriod,
				DisplayChance = lender.DisplayChance,
			};
		}

		/// <summary>
		/// An empty table gives an empty sequence rather than null.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.Lender> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.Lender>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.Lender, IXNETEC.Business.Lender>(Map));
		}
	}
}
