/*
 * Police settings for one trader count. They give a standby count, active and leave count ranges
 * as min and max pairs, a bribery cost as a range of coin portions, a bribery success chance
 * range, and two jail times: JailTime and a separate FailBriberyJailTime.
 */
namespace IXNETEC.Business {
    public class PoliceConfig {
        public int PoliceConfigId
        {
            get;set;
        }
        public int TraderCount
        {
            get;set;
        }
        public int PoliceStandbyCount
        {
            get;set;
        }
        public int PoliceActiveMinCount
        {
            get;set;
        }
        public int PoliceActiveMaxCount
        {
            get;set;
        }
        public int PoliceLeaveMinCount
        {
            get;set;
        }
        public int PoliceLeaveMaxCount
        {
            get;set;
        }
        public float BriberyMinCoinPortion
        {
            get;set;
        }
        public float BriberyMaxCoinPortion
        {
            get;set;
        }
        public float BriberyMinSuccessChance
        {
            get;set;
        }
        public float BriberyMaxSuccessChance
        {
            get;set;
        }
        public int JailTime
        {
            get;set;
        }
        public int FailBriberyJailTime
        {
            get;set;
        }
    }
}
