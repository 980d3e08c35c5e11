/*
 * Loads all PoliceConfig rows over the shared static connection and returns them as
 * Business.PoliceConfig objects. The private Map copies thirteen fields, among them paired minimum
 * and maximum counts, coin portions and chances, each exactly as stored.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class PoliceConfigDao
	{
		public static IEnumerable<Business.PoliceConfig> GetAll()
		{
			// The table is read in full here, so an empty table yields an empty sequence.
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.PoliceConfig>().ToList();
			return table.Select(policeConfig => Map(policeConfig));
		}

		private static Business.PoliceConfig Map(DB.PoliceConfig policeConfig)
		{
			// No range checks are made, so a row whose minimum is above its maximum reaches
			// callers unchanged.
			return new Business.PoliceConfig()
			{
				PoliceConfigId = policeConfig.PoliceConfigId,
				TraderCount = policeConfig.TraderCount,
				PoliceStandbyCount = policeConfig.PoliceStandbyCount,
				PoliceActiveMinCount = policeConfig.PoliceActiveMinCount,
				PoliceActiveMaxCount = policeConfig.PoliceActiveMaxCount,
				PoliceLeaveMinCount = policeConfig.PoliceLeaveMinCount,
				PoliceLeaveMaxCount = policeConfig.PoliceLeaveMaxCount,
				BriberyMinCoinPortion = policeConfig.BriberyMinCoinPortion,
				BriberyMaxCoinPortion = policeConfig.BriberyMaxCoinPortion,
				BriberyMinSuccessChance = policeConfig.BriberyMinSuccessChance,
				BriberyMaxSuccessChance = policeConfig.BriberyMaxSuccessChance,
				JailTime = policeConfig.JailTime,
				FailBriberyJailTime = policeConfig.FailBriberyJailTime
			};
		}
	}
}
