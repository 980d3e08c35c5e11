/*
 * Exposes the interest and default settings for each lender class as business objects. GetAll
 * reads the table in full and Map copies each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class InterestDefaultConfigDao
	{
		/// <summary>
		/// Min and max default rates are copied as stored, with no check that min does not exceed
		/// max. Recovery currency and amount pass through unchanged.
		/// </summary>
		static IXNETEC.Business.InterestDefaultConfig Map(DB.InterestDefaultConfig interestDefaultConfig)
		{
			return new IXNETEC.Business.InterestDefaultConfig
			{				
				InterestDefaultConfigId = interestDefaultConfig.InterestDefaultConfigId,
				LenderClassType = interestDefaultConfig.LenderClassType,
				InterestRate = interestDefaultConfig.InterestRate,
				LendPeriod = interestDefaultConfig.LendPeriod,
				MaxDefaultRate = interestDefaultConfig.MaxDefaultRate,
				MinDefaultRate = interestDefaultConfig.MinDefaultRate,
				RecoverCurrency = interestDefaultConfig.RecoverCurrency,
				RecoverAmount = interestDefaultConfig.RecoverAmount,
			};
		}

		public static IEnumerable<IXNETEC.Business.InterestDefaultConfig> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.InterestDefaultConfig>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.InterestDefaultConfig, IXNETEC.Business.InterestDefaultConfig>(Map));
		}
	}
}
