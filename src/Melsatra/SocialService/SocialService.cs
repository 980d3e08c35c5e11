/*
 * Handles Google Play Games sign-in, leaderboards, achievements and Android share intents through
 * the GooglePlay plugin classes. Init connects on its own only when a PlayerPrefs flag from an
 * earlier successful connection is set. Otherwise it reports false at once. Each connection
 * attempt ends in ConnectPlayerServiceSuccess, which updates the flag. On success it submits
 * achievements whose stored progress reached 100 and reads the player rank before calling the
 * pending init callback. Each callback kind is held in a single field, so only one request of each
 * kind is pending at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Melsatra.SocialService
{
	public class SocialService : ISocialService
	{
		
		/// <summary>
		/// Set only by a successful connection and cleared by SignOut.
		/// </summary>
		private bool _inited;

		public bool IsAuthenticated
		{
			get
			{
				return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
			}
		}

		private Action<bool>    _initCB;
		private const string isInitedKey = "is_inited_social";
		
		/// <summary>
		/// Maps a social achievement id to a percent. Keys are matched against GPAchievement.Id
		/// when achievements load.
		/// </summary>
		private Dictionary<string, float> _achievementProgress;

		public void Init(Dictionary<string, float> achievementProgress, Action<bool> cb)
		{
			// A repeat call after a successful init does nothing, and its cb is never called.
			if (_inited)
			{
				return;
			}

			_achievementProgress = achievementProgress;
			GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;

			if (CanInitAtBegin())
			{
				// Already connected: finish init directly and report through cb.
				if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
				{
					_initCB = cb;
					ConnectPlayerServiceSuccess(true);
					return;
				}
				
				SignIn(cb);
			}
			else
			{ 
				_initCB = null;
				cb?.Invoke(false);
			}
		}
		
		
		void ActionConnectionResultReceived(GooglePlayConnectionResult result)
		{
			// The handler removes itself so a later Connect does not deliver twice; SignIn
			// subscribes it again.
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

			if (result.IsSuccess)
			{
				Debug.Log("ActionConnectionResultReceived Connected!");
			}
			else
			{
				Debug.Log("ActionConnectionResultReceived Connection failed with code: " + result.code);
			}
			
			ConnectPlayerServiceSuccess(result.IsSuccess);
		}

		private void ConnectPlayerServiceSuccess(bool success)
		{
			if (success)
			{
				_inited = true;
				PlayerPrefs.SetInt(isInitedKey, 1);
			}
			else
			{
				PlayerPrefs.SetInt(isInitedKey, 0);
			}

			if (_initCB != null)
			{
				// The callback is copied and the field is cleared before the call. That way a
				// callback that starts SignIn again can set a new _initCB without it being wiped.
				var cb = _initCB;
				_initCB = null;
				
				if (success)
				{
					LoadAllAchievement();
					// Passing a null leaderboard loads all boards. The init callback waits for the
					// rank and ignores it.
					GetCurrentUserRank(null, rank => { cb(success); });
				}
				else
				{
					cb(success);
				}
				
			}
		}

		private void LoadAllAchievement()
		{
			GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
			GooglePlayManager.Instance.LoadAchievements();
		}

		void OnAchivmentsLoaded (GooglePlayResult result)
		{

			GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
			
			if (result.IsSucceeded) 
			{
				foreach(GPAchievement a in GooglePlayManager.Instance.Achievements) {
					// Submits an achievement only when it is in the map, its progress is at least
					// 100, and it is not already unlocked.
					if (_achievementProgress.ContainsKey(a.Id) && _achievementProgress[a.Id] >= 100f && a.State != GPAchievementState.STATE_UNLOCKED)
					{
						SubmitAchievement(a.Id, _achievementProgress[a.Id]);
					}
				}
			} else  {
				Debug.Log("no achievement loaded");
			}
		}

		private Action<bool, int> _leaderboardCB;
		
		public void SubmitScore(string leaderboardId, long hiScore, Action<bool, int> cb)
		{
			if (IsAuthenticated)
			{
				// Only the latest callback is kept. A second submit before the event replaces the
				// first callback.
				_leaderboardCB = cb;
				GooglePlayManager.Instance.SubmitScoreById(leaderboardId, hiScore, string.Empty);
			}
			else
			{
				cb?.Invoke(false, 0);
			}
		}
		
		private void OnScoreSubmited(GP_LeaderboardResult result)
		{
			var cb = _leaderboardCB;
			_leaderboardCB = null;
			
			if (cb != null)
			{
				// The rank comes from the all-time global board of the submitted leaderboard.
				GPScore score = result.Leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
				cb(result.IsSucceeded, score.Rank);
			}
		}

		private Action<int> _currentUserRankCB;
		private string _currentLeaderboard;
			
		public void GetCurrentUserRank(string leaderboardId, Action<int> cb)
		{
			if (IsAuthenticated)
			{
				_currentUserRankCB = cb;
				_currentLeaderboard = leaderboardId;
				GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
				GooglePlayManager.Instance.LoadLeaderBoards();
			}
			else
			{
				cb?.Invoke(0);
			}
		}
		
		/// <summary>
		/// With no leaderboard id, the loop keeps the rank from the last listed board. The rank is
		/// 0 when the list is empty or the load failed.
		/// </summary>
		private void OnLeaderBoardsLoaded(GooglePlayResult result)	{
			GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
			int rank = 0;
			if (result.IsSucceeded)
			{
				if (_currentLeaderboard != null)
				{
					if (GooglePlayManager.Instance.GetLeaderBoard(_currentLeaderboard) == null)
					{
						Debug.Log("Leader boards loaded" + _currentLeaderboard +
						          " not found in leader boards list");
						// Reports rank 0 to the pending callback and returns.
						var missingCb = _currentUserRankCB;
						_currentUserRankCB = null;
						_currentLeaderboard = null;
						missingCb?.Invoke(rank);
						return;
					}
					
					GPScore score = GooglePlayManager.Instance.GetLeaderBoard(_currentLeaderboard).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
					rank = score.Rank;
				}
				else
				{
					foreach(GPLeaderBoard b in GooglePlayManager.Instance.LeaderBoards) {
						GPScore score = b.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
						rank = score.Rank;
					}
				}
			}
			else
			{
				Debug.Log("Leader-Boards Loaded error: " + result.Message);
			}

			if (_currentUserRankCB != null)
			{
				var cb = _currentUserRankCB;
				_currentUserRankCB = null;
				_currentLeaderboard = null;
				cb(rank);
			}
		}

		public void ShowLeaderboard(string leaderboardId)
		{
			if (IsAuthenticated)
			{
				GooglePlayManager.Instance.ShowLeaderBoardById(leaderboardId);
			}
			else
			{
				// The callback ignores success and tries to show the board either way.
				SignIn((success =>
				{
					GooglePlayManager.Instance.ShowLeaderBoardById(leaderboardId);
				}));
			}
		}

		public void ShowAchievement()
		{
			if (IsAuthenticated)
			{
				GooglePlayManager.Instance.ShowAchievementsUI();
			}
			else
			{
				SignIn((success   =>
				{
					GooglePlayManager.Instance.ShowAchievementsUI();
				}));
			}
		}

		public void SubmitAchievement(string socialAchievementId, float percent)
		{
			// Anything under 100 percent is dropped; no partial progress is sent.
			if (IsAuthenticated && percent >= 100)
			{
				GooglePlayManager.Instance.UnlockAchievementById(socialAchievementId);
			}
		}

		public void ShareMedia(string text, Texture2D tex)
		{
			if (tex == null)
			{
				// Without a texture, only the text is shared.
				AndroidSocialGate.StartShareIntent(string.Empty, text, string.Empty);	
			}
			else
			{
				AndroidSocialGate.StartShareIntent(string.Empty, text, tex, string.Empty);
			}
		}
		
		public bool CanInitAtBegin()
		{
			// True only when the flag exists and is above 0. A failed connection or SignOut writes
			// 0.
			return PlayerPrefs.HasKey(isInitedKey) && PlayerPrefs.GetInt(isInitedKey) > 0;
		}


		public void SignIn(Action<bool> cb)
		{
			// There are three cases: connect if not signed in, finish init if signed in but not
			// inited, otherwise report true at once.
			if (!IsAuthenticated)
			{
				_initCB = cb;

				GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
				GooglePlayConnection.Instance.Connect();
			}
			else if (!_inited)
			{
				//Already signIn but not Init
				_initCB = cb;
				ConnectPlayerServiceSuccess(true);
			}
			else
			{
				cb?.Invoke(true);
			}
		}

		public void SignOut()
		{
			_inited = false;
			// Resetting the flag means the next Init will not connect on its own.
			PlayerPrefs.SetInt(isInitedKey, 0);
			GooglePlayConnection.Instance.Disconnect();
		}
		
	}
}
