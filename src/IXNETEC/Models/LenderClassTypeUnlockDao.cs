/*
 * Converts each lender class unlock row, which pairs a lender class type with a requirement type
 * and amount, into its business counterpart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class LenderClassTypeUnlockDao
	{
		/// <summary>
		/// Copies the three values unchanged. No identifier column is copied, so rows that share a
		/// class type come through as separate objects.
		/// </summary>
		static IXNETEC.Business.LenderClassTypeUnlock Map(DB.LenderClassTypeUnlock lenderClassTypeUnlock)
		{
			return new IXNETEC.Business.LenderClassTypeUnlock
			{				
				LenderClassType = lenderClassTypeUnlock.LenderClassType,
				RequirementType = lenderClassTypeUnlock.RequirementType,
				RequirementAmount = lenderClassTypeUnlock.RequirementAmount,
			};
		}

		public static IEnumerable<IXNETEC.Business.LenderClassTypeUnlock> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.LenderClassTypeUnlock>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.LenderClassTypeUnlock, IXNETEC.Business.LenderClassTypeUnlock>(Map));
		}
	}
}
