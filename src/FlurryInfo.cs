/*
 * Serializable inspector holder for a single app key string.
 */
using UnityEngine;

[System.Serializable]
public class FlurryInfo {
    public string AppKey;
}
