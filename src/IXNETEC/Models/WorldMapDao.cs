/*
 * Reads every world map row from SQLite and converts each one into the business WorldMap. There is
 * no cache and no write path, so this class gives a read-only view of the table.
 */
using System.Linq;
using System.Collections.Generic;
using Melsatra.Data;
using md = IXNETEC.Models.DB;
using bm = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class WorldMapDao
    {
        private static bm.WorldMap Map(md.WorldMap worldMap)
        {
            // Fields copy across one to one by name, except that the database DisplayName becomes
            // the business LocationName.
            return new bm.WorldMap
            {
                WorldMapId = worldMap.WorldMapId,
                Sequence = worldMap.Sequence,
                Location = worldMap.Location,
                UnlockByWorldMapIdCurrency = worldMap.UnlockByWorldMapIdCurrency,
                UnlockCurrency = worldMap.UnlockCurrency,
                UnlockRequirement = worldMap.UnlockRequirement,
                UnlockAmount = worldMap.UnlockAmount,
                GainKeyTarget = worldMap.GainKeyTarget,
                IconName = worldMap.IconName,
                Difficulty = worldMap.Difficulty,
                MinGemInvestmentCap = worldMap.MinGemInvestmentCap,
                MaxGemInvestmentCap = worldMap.MaxGemInvestmentCap,
                MinTraderInvestmentCap = worldMap.MinTraderInvestmentCap,
                MaxTraderInvestmentCap = worldMap.MaxTraderInvestmentCap,
                InitialTraderId = worldMap.InitialTraderId,
                Default = worldMap.Default,
                IsHidden = worldMap.IsHidden,
                LocationName = worldMap.DisplayName,
                InfoInvestorDialog = worldMap.InfoInvestorDialog,
                InfoFeatureTitle = worldMap.InfoFeatureTitle,
                InfoFeatureDescription = worldMap.InfoFeatureDescription
            };
        }

        public static IEnumerable<bm.WorldMap> GetAll()
        {
            List<md.WorldMap> worldMaps = IDataAccessObjectExtensionMethods.Connection.Table<md.WorldMap>().ToList();
            // ToList reads all rows at once, but Select is lazy, so each enumeration of the result
            // builds new business objects; callers that need one stable set should materialise it.
            return worldMaps.Select(Map);
        }
    }
}
