/*
 * Turns every stored index company row into a business IndexCompany. GetAll loads the table
 * eagerly through the shared connection, then maps the rows lazily with Map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class IndexCompanyDao
	{
		/// <summary>
		/// Copies the refresh-count bounds, unlock cost, pricing, icon, cooldown and ordering
		/// fields unchanged. Sequence is only copied and nothing is sorted by it here, so callers
		/// that need that order must sort the results themselves.
		/// </summary>
		static IXNETEC.Business.IndexCompany Map(DB.IndexCompany indexCompany)
		{
			return new IXNETEC.Business.IndexCompany
			{				
				IndexCompanyId = indexCompany.IndexCompanyId,
				MinTargetRefreshCount = indexCompany.MinTargetRefreshCount,
				MaxTargetRefreshCount = indexCompany.MaxTargetRefreshCount,
				UnlockCurrencyType = indexCompany.UnlockCurrencyType,
				UnlockAmount = indexCompany.UnlockAmount,
				PriceMultiplier = indexCompany.PriceMultiplier,
				MaxLot = indexCompany.MaxLot,
				Icon = indexCompany.Icon,
				UpgradeSkillId = indexCompany.UpgradeSkillId,
				CooldownTime = indexCompany.CooldownTime,
				RecoverGem = indexCompany.RecoverGem,
				Sequence = indexCompany.Sequence,
			};
		}

		public static IEnumerable<IXNETEC.Business.IndexCompany> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.IndexCompany>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.IndexCompany, IXNETEC.Business.IndexCompany>(Map));
		}
	}
}
