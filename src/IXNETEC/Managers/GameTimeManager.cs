/*
 * A System.Threading.Timer fires every 0.05 s and, under a lock, advances a counter from 1 up to 4
 * and raises a flag, while FixedUpdate on Unity's main thread copies Unity's time into GameTime
 * and, when the flag is up, runs one step of a four-step cycle. Each flagged step adds coin
 * earnings. Counts 1 and 3 update the coin buff timer, count 2 updates game progress, and count 4
 * commits data or re-sorts the scene, then resets the counter. Init computes game time and calls
 * ResumeGame, which starts the timer. PauseGame and QuitGame stop the timer and save the sign-out
 * time.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using IXNETEC.Services;

namespace IXNETEC.Managers
{
    public class GameTimeManager : MonoBehaviour
    {
        private IsoSortingManager _IsoSortingManager;
        private UserService _UserService;
        private StatisticsService _StatisticsService;

        /// <summary>
        /// Each service is resolved on first access and cached in its backing field.
        /// </summary>
        public IsoSortingManager IsoSortingManager { get { if (_IsoSortingManager == null) { _IsoSortingManager = SC.Resolve<IsoSortingManager>(); } return _IsoSortingManager; } }
        public UserService UserService { get { if (_UserService == null) { _UserService = SC.Resolve<UserService>(); } return _UserService; } }
        public StatisticsService StatisticsService { get { if (_StatisticsService == null) { _StatisticsService = SC.Resolve<StatisticsService>(); } return _StatisticsService; } }

        const float SecPerTick = 0.05f;

        /// <summary>
        /// This timer's callback runs off the main thread, so it only touches fields under the
        /// lock. All service calls happen in FixedUpdate.
        /// </summary>
        System.Threading.Timer _tickTimer;

        private void Start()
        {
            GameTime.Time = UnityEngine.Time.time;
            GameTime.TimeScale = UnityEngine.Time.timeScale;
        }

        private void FixedUpdate()
        {
            GameTime.Time = UnityEngine.Time.time;
            GameTime.TimeScale = UnityEngine.Time.timeScale;

            // If several ticks arrive between two FixedUpdate calls, the counter moves on by more
            // than one step. Only the branch matching the current count runs. For example, a count
            // that goes from 1 straight to 3 skips the progress update.
            lock (_tickLock)
            if (_shouldUpdate)
            {
                UserService.UpdateMassiveEarnCoin();

                if (_updateCount == 1 || _updateCount == 3)
                {
                    _shouldUpdate = false;
                    UserService.UpdateCoinHoldBuffRemainTime();
                }
                else if (_updateCount == 2)
                {
                    _shouldUpdate = false;
                    UserService.UpdateGameProgress();
                }
                else if (_updateCount >= 4)
                {
                    _shouldUpdate = false;
                    _updateCount = 0;

                    // At most one of these three actions runs per cycle, in this priority:
                    // database commit, unit-of-work commit, then topological sort.
                    if (UserService.ShouldCommitDatabase)
                    {
                        UserService.CommitDatabase();
                    }
                    else if (UserService.ShouldCommitUnitOfWork)
                    {
                        UserService.CommitUnitOfWork();
                    }
                    else if (UserService.ShouldTopoSort)
                    {
                        IsoSortingManager.TopoSort();
                        UserService.UpdateShouldSendStats(false);
                    }

                    if (UserService.ShouldSendStats)
                    {
                        StatisticsService.LogProgression();
                    }
                }
            }
        }

        public void Init(bool firstLaunch)
        {
            // The game time is computed here and again at the end of ResumeGame.
            GameTime.Calculate(UserService.UserData.GameTime, UserService.UserData.SignOutTime, DateTime.Now);
            _firstLaunch = firstLaunch;
            // On first launch, ResumeGame only clears the flag and skips the offline time update.
            ResumeGame(false);
        }

        public void InitTimer()
        {
            // The null check means repeated ResumeGame calls never stack a second timer.
            if (_tickTimer == null)
            {
                _tickTimer = new System.Threading.Timer(TickCallback, null,
                    TimeSpan.FromSeconds(SecPerTick), TimeSpan.FromSeconds(SecPerTick));
            }
        }

        void KillTimer()
        {
            if (_tickTimer != null)
            {
                _tickTimer.Dispose();
                // The field is cleared so that the next InitTimer builds a fresh timer.
                _tickTimer = null;
            }
        }

        readonly object _tickLock = new object();
        /// <summary>
        /// The count stays in the range 0 to 4. It is only reset to 0 by the count-4 branch in
        /// FixedUpdate.
        /// </summary>
        int _updateCount = 0;
        bool _shouldUpdate = false;
        bool _firstLaunch = false;
        IXNETECFacebookService _facebookService;
        IXNETECFacebookService FacebookService
        {
            get
            {
                // While the lookup leaves the field null, each access retries it. PauseGame skips
                // the save when it stays null.
                if (_facebookService == null) { SC.TryResolve<IXNETECFacebookService>(out _facebookService); }
                return _facebookService;
            }
        }

        public void TickCallback(System.Object state)
        {
            lock (_tickLock)
            {
                // The cap at 4 stops the count from passing the commit branch while the main
                // thread is busy.
                if (_updateCount < 4)
                {
                    _updateCount++;
                    _shouldUpdate = true;
                }
            }
        }

        public void ResumeGame(bool fromPause = true)
        {
            InitTimer();
            if (_firstLaunch)
            {
                _firstLaunch = false;
            }
            else
            {
                // Elapsed real time is measured from the stored sign-out time up to now.
                UserService.ResumeUpdateGameTime(UserService.UserData.SignOutTime, DateTime.Now, fromPause);
            }

            GameTime.Calculate(UserService.UserData.GameTime, UserService.UserData.SignOutTime, DateTime.Now);
        }

        public void PauseGame()
        {
            KillTimer();
            // The sign-out time is set before the commits. ResumeGame later reads it back as the
            // start of the offline period.
            UserService.UpdateSignOutTime();
            UserService.CommitUnitOfWork();
            UserService.CommitDatabase();

            if (FacebookService != null)
            {
                // The save is asynchronous, and its result is only logged.
                FacebookService.SaveData((success) => {
                    Debug.Log("save facebook in pause game success:" + success);
                });
            }
        }

        public void QuitGame()
        {
            KillTimer();
            UserService.UpdateSignOutTime();
            UserService.CommitUnitOfWork();
            UserService.CommitDatabase();
        }
    }
}
