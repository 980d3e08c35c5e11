// Stands in for the Google Play games plugin (connection, achievements, leaderboards and the share
// intent) in the global namespace where the plugin puts them. Sign-in succeeds at once as one local
// player. Scores and achievement unlocks are logged and kept for the session: the local player is
// first on every board it has a score on. Sharing is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GooglePlayConnection.Connect sets the static State that GooglePlayManager checks before each
/// load, submit or unlock. Each result event is raised inside the call that causes it, before that
/// call returns. A board or achievement exists only after its first submit or unlock in this
/// session.
/// </summary>
public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

public enum GPAchievementState
{
    STATE_UNLOCKED
}

public enum GPBoardTimeSpan
{
    ALL_TIME
}

public enum GPCollectionType
{
    GLOBAL
}

public class GooglePlayResult
{
    public bool IsSucceeded { get; private set; }
    public string Message { get; private set; }

    public GooglePlayResult(bool succeeded, string message)
    {
        IsSucceeded = succeeded;
        Message = message;
    }
}

public class GooglePlayConnectionResult
{
    /// <summary>0 is success.</summary>
    public int code { get; private set; }

    public bool IsSuccess { get { return code == 0; } }

    public GooglePlayConnectionResult(int resultCode)
    {
        code = resultCode;
    }
}

public class GPScore
{
    public int Rank { get; private set; }

    public GPScore(int rank)
    {
        Rank = rank;
    }
}

public class GPLeaderBoard
{
    private long _score;

    /// <summary>Keeps the best score.</summary>
    internal void Submit(long score)
    {
        if (score > _score) _score = score;
    }

    /// <summary>The only player on the board is the local one, so it ranks first.</summary>
    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
    {
        return new GPScore(1);
    }
}

public class GP_LeaderboardResult : GooglePlayResult
{
    public GPLeaderBoard Leaderboard { get; private set; }

    public GP_LeaderboardResult(GPLeaderBoard leaderboard, bool succeeded, string message)
        : base(succeeded, message)
    {
        Leaderboard = leaderboard;
    }
}

public class GPAchievement
{
    public string Id { get; private set; }
    public GPAchievementState State { get; internal set; }

    public GPAchievement(string id, GPAchievementState state)
    {
        Id = id;
        State = state;
    }
}

public class GooglePlayConnection
{
    private static GooglePlayConnection _instance;

    public static GooglePlayConnection Instance
    {
        get { return _instance ?? (_instance = new GooglePlayConnection()); }
    }

    public static GPConnectionState State { get; private set; }

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        Debug.Log("GooglePlay: signed in as the local player");
        var handler = ActionConnectionResultReceived;
        if (handler != null) handler(new GooglePlayConnectionResult(0));
    }

    public void Disconnect()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("GooglePlay: signed out");
    }
}

public class GooglePlayManager
{
    private static GooglePlayManager _instance;

    public static GooglePlayManager Instance
    {
        get { return _instance ?? (_instance = new GooglePlayManager()); }
    }

    public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

    private readonly Dictionary<string, GPAchievement> _achievements = new Dictionary<string, GPAchievement>();
    private readonly Dictionary<string, GPLeaderBoard> _leaderBoards = new Dictionary<string, GPLeaderBoard>();

    public List<GPAchievement> Achievements { get { return new List<GPAchievement>(_achievements.Values); } }

    public List<GPLeaderBoard> LeaderBoards { get { return new List<GPLeaderBoard>(_leaderBoards.Values); } }

    private static bool Connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

    public void LoadAchievements()
    {
        var handler = ActionAchievementsLoaded;
        if (handler != null) handler(Connected ? new GooglePlayResult(true, "") : new GooglePlayResult(false, "not signed in"));
    }

    public void LoadLeaderBoards()
    {
        var handler = ActionLeaderboardsLoaded;
        if (handler != null) handler(Connected ? new GooglePlayResult(true, "") : new GooglePlayResult(false, "not signed in"));
    }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        GPLeaderBoard board;
        return leaderboardId != null && _leaderBoards.TryGetValue(leaderboardId, out board) ? board : null;
    }

    public void SubmitScoreById(string leaderboardId, long score, string scoreTag)
    {
        GP_LeaderboardResult result;
        if (Connected)
        {
            GPLeaderBoard board;
            if (!_leaderBoards.TryGetValue(leaderboardId, out board))
            {
                board = new GPLeaderBoard();
                _leaderBoards[leaderboardId] = board;
            }
            board.Submit(score);
            Debug.Log("GooglePlay: score " + score + " submitted to " + leaderboardId);
            result = new GP_LeaderboardResult(board, true, "");
        }
        else
        {
            result = new GP_LeaderboardResult(null, false, "not signed in");
        }
        var handler = ActionScoreSubmited;
        if (handler != null) handler(result);
    }

    public void UnlockAchievementById(string achievementId)
    {
        if (!Connected) return;
        _achievements[achievementId] = new GPAchievement(achievementId, GPAchievementState.STATE_UNLOCKED);
        Debug.Log("GooglePlay: achievement " + achievementId + " unlocked");
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        Debug.Log("GooglePlay: show leaderboard " + leaderboardId);
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("GooglePlay: show achievements");
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, string subject)
    {
        Debug.Log("Share: " + message);
    }

    public static void StartShareIntent(string caption, string message, Texture2D texture, string subject)
    {
        Debug.Log("Share: " + message + " with an image");
    }
}
