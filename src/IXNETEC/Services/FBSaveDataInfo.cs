using System.Collections.Generic;
using Melsatra.iCloudService;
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

        public string GetDataString()
        {
            return string.Empty;
        }

        public void ImportData(Dictionary<string, object> param)
        {
            if (param.ContainsKey(CoinsKey))
            {
                Coins = (long) param[CoinsKey];
            }
            if (param.ContainsKey(GemsKey))
            {
                Gems = (long) param[GemsKey];
            }
            if (param.ContainsKey(OwnedTraderKey))
            {
                long ownedTrader = (long) param[OwnedTraderKey];
                OwnedTrader = (int)ownedTrader;
            }
            if (param.ContainsKey(VersionKey))
            {
                Version = (string) param[VersionKey];
            }
            if (param.ContainsKey(DataKey))
            {
                Data = new iCloudStoreData();
                Data.EncodeFromiCloudString((string)param[DataKey]);
            }
        }
    }
}
