/*
 * Holds the game code constant and opens the game's store page through Application.OpenURL.
 */
using Melsatra;
using UnityEngine;

public class Common {
  public const string GameCode = "ixnetec";

  public static void GoToStorePage() {
    Application.OpenURL("market://details?id=com.melsatra.google.ixnetec");
  }
}
