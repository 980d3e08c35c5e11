/*
 * Tracks game time across sessions. Calculate takes the saved total plus the offline seconds
 * scaled by TimeScale, and anchors StartTime at the current Time, which callers keep updating.
 */
using System;
using UnityEngine;


namespace Melsatra
{
  public static class GameTime
  {
    public static bool Calculated { get; private set; }
    public static float Time { get; set; }
    public static float TimeScale { get; set; }
    public static float PreviousGameTime { get; private set; }
    public static float ElapsedOfflineGameTime { get; private set; }
    public static float StartTime { get; private set; }
    /// <summary>
    /// With a previous total of 100, 60 offline seconds at TimeScale 2, and Time moved from 5 to 8
    /// since Calculate, this gives 100 + 120 + 3 = 223.
    /// </summary>
    public static float CurrentGameTime { get { return PreviousGameTime + ElapsedOfflineGameTime + (Time - StartTime); } }

    private static float GetElapsedOfflineGameTime(DateTime signOut, DateTime now)
    {
      return (float) (now - signOut).TotalSeconds*TimeScale;
    }

    public static void Calculate(float previousGameTime, DateTime signOut, DateTime now)
    {
      PreviousGameTime = previousGameTime;
      ElapsedOfflineGameTime = GetElapsedOfflineGameTime(signOut, now);
      // A sign-out later than now, as when the clock is moved back, counts as no offline time.
      if (ElapsedOfflineGameTime < 0f)
      {
        ElapsedOfflineGameTime = 0f;
      }
      StartTime = Time;
      Calculated = true;
    }

    public static void Reset()
    {
      Calculated = false;
    }
  }
}
