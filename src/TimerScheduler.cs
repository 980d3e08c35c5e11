using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers on real time, so they run while Time.timeScale is 0. AddTimer(delay, interval, callback)
/// calls back first after delay milliseconds, then every interval milliseconds (every frame for 0)
/// until RemoveTimer; a callback that removes its own timer makes it a one-shot. The timers are
/// driven by a hidden object made on first use.
/// </summary>
public class TimerScheduler : MonoBehaviour
{
    private class Timer
    {
        public uint Id;
        public float NextTime;
        public float Interval;
        public Action Callback;
    }

    private static readonly List<Timer> _timers = new List<Timer>();
    private static uint _nextId;
    private static TimerScheduler _driver;

    public static uint AddTimer(uint delay, uint interval, Action callback)
    {
        if (_driver == null)
        {
            var go = new GameObject("TimerScheduler");
            DontDestroyOnLoad(go);
            _driver = go.AddComponent<TimerScheduler>();
        }
        var timer = new Timer
        {
            Id = ++_nextId,
            NextTime = Time.realtimeSinceStartup + delay / 1000f,
            Interval = interval / 1000f,
            Callback = callback
        };
        _timers.Add(timer);
        return timer.Id;
    }

    public static void RemoveTimer(uint id)
    {
        _timers.RemoveAll(x => x.Id == id);
    }

    private void Update()
    {
        var now = Time.realtimeSinceStartup;
        foreach (var timer in _timers.ToArray())
        {
            if (timer.NextTime > now || !_timers.Contains(timer))
            {
                continue;
            }
            timer.NextTime = timer.Interval > 0 ? timer.NextTime + timer.Interval : now;
            timer.Callback();
        }
    }
}
