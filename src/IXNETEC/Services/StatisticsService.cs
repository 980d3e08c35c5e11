/*
 * Keeps six running investment values and passes them by reference to
 * UserService.UpdatePlayerInvestmentValue. UserService is resolved through SC on first use. Init
 * and LogInitGame do nothing.
 */
using Melsatra;
using UnityEngine;

namespace IXNETEC.Services
{
    public class StatisticsService
    {
        #region Service Access
        UserService _UserService;

        public UserService UserService
        {
            get
            {
                if(_UserService == null)
                {
                    _UserService = SC.Resolve<UserService>();
                }
                return _UserService;
            }
        }
        #endregion
        
        public void Init()
        {
        }

        /// <summary>
        /// Passed by ref, so the callee can read and update these values, and they persist between
        /// calls.
        /// </summary>
        private long _bondValue;
        private long _artifactValue;
        private long _stockValue;
        private long _jpbondValue;
        private long _jpartifactValue;
        private long _jpstockValue;
        public void LogProgression()
        {
            this.UserService.UpdatePlayerInvestmentValue(ref this._bondValue, ref this._artifactValue,
                ref this._stockValue, ref this._jpbondValue, ref this._jpartifactValue, ref this._jpstockValue);
        }

        public void LogInitGame()
        {
        }
    }
}
