/*
 * Holds a save snapshot (Coins, Gems, OwnedTrader, Version and a cloud save record) and turns it
 * into a JSON string or fills it from a parsed dictionary, using the same five keys both ways.
 * ImportData only overwrites fields whose key is present. LastServerUpdatedTime is in neither
 * conversion.
 */
using System.Collections.Generic;
using Melsatra.iCloudService;
using Melsatra.MailService.MiniJSON;
namespace IXNETEC.Services
{
    public class FBSaveDataInfo
    {
        public long Coins;
        public long Gems;
        public int OwnedTrader;
        public string Version;
        public iCloudStoreData Data;
        public long LastServerUpdatedTime;

        private const string CoinsKey = "coins";
        private const string GemsKey = "gems";
        private const string OwnedTraderKey = "owned";
        private const string VersionKey = "version";
        private const string DataKey = "data";

        /// <summary>
        /// The fields as JSON under the keys ImportData reads; the save record goes as its cloud text.
        /// </summary>
        public string GetDataString()
        {
            // Data must be set before this call, because it is dereferenced.
            return Json.Serialize(new Dictionary<string, object>
            {
                { CoinsKey, Coins },
                { GemsKey, Gems },
                { OwnedTraderKey, OwnedTrader },
                { VersionKey, Version },
                { DataKey, Data.GetiCloudString() }
            });
        }

        public void ImportData(Dictionary<string, object> param)
        {
            if (param.ContainsKey(CoinsKey))
            {
                // The unboxing cast needs a boxed long here; a boxed int or double throws
                // InvalidCastException.
                Coins = (long) param[CoinsKey];
            }
            if (param.ContainsKey(GemsKey))
            {
                Gems = (long) param[GemsKey];
            }
            if (param.ContainsKey(OwnedTraderKey))
            {
                // The value is read as long and then narrowed, so in an unchecked context anything
                // outside int range wraps.
                long ownedTrader = (long) param[OwnedTraderKey];
                OwnedTrader = (int)ownedTrader;
            }
            if (param.ContainsKey(VersionKey))
            {
                Version = (string) param[VersionKey];
            }
            if (param.ContainsKey(DataKey))
            {
                // A fresh record replaces the old one rather than updating it.
                Data = new iCloudStoreData();
                Data.EncodeFromiCloudString((string)param[DataKey]);
            }
        }
    }
}
