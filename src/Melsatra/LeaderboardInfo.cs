/*
 * Maps world map numbers to leaderboard ids from a serialized array of Location and id pairs,
 * which is built into a dictionary on the first lookup.
 */
using System.Collections.Generic;


namespace Melsatra
{
  [System.Serializable]
  public class LeaderboardInfo
  {
    public enum Location
    {
      US = 1,
      Japan = 2,
      Spooky = 3,
      England = 5
    }

    [System.Serializable]
    public class Info
    {
      public Location Location;
      public string LeaderboardId;
    }

    public Info[] Leaderboard;
    private Dictionary<int, string> _leaderboardStringDictionary;

    private Dictionary<int, string> LeaderboardStringDictionary
    {
      get
      {
        // Built only once, so later edits to Leaderboard are not seen, and a duplicate Location
        // keeps the last id.
        if (_leaderboardStringDictionary == null)
        {
          _leaderboardStringDictionary = new Dictionary<int, string>();
          foreach (var item in Leaderboard)
          {
            _leaderboardStringDictionary[(int) item.Location] = item.LeaderboardId;
          }
        }

        return _leaderboardStringDictionary;
      }
    }

    public string GetLeaderboardId(int worldMapId)
    {
      // The int is matched against the enum values 1, 2, 3 and 5, so 4 yields null.
      if (LeaderboardStringDictionary.ContainsKey(worldMapId))
      {
        return LeaderboardStringDictionary[worldMapId];
      }

      return null;
    }
  }
}
