// Stand-in for the audio toolkit's AudioController: plays nothing, but logs what would play and keeps
// the music that was started and the volume of each category. A sound effect ends as soon as it starts.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    private static readonly Dictionary<string, float> _categoryVolumes = new Dictionary<string, float>();
    private static string _music;

    public static float GetCategoryVolume(string category)
    {
        float volume;
        return _categoryVolumes.TryGetValue(category, out volume) ? volume : 1f;
    }

    public static void SetCategoryVolume(string category, float volume)
    {
        _categoryVolumes[category] = Mathf.Clamp01(volume);
    }

    public static void PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        Debug.Log("AudioController: music " + audioID);
        _music = audioID;
    }

    public static void PlayMusicPlaylist(string playlistName)
    {
        _music = playlistName;
    }

    public static void StopMusic()
    {
        _music = null;
    }

    public static void Play(string audioID)
    {
        Debug.Log("AudioController: play " + audioID);
    }

    public static void Stop(string audioID)
    {
    }

    public static bool IsPlaying(string audioID)
    {
        return _music == audioID;
    }
}
