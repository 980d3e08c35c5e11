using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;


namespace Melsatra.EventService
{
  /// <summary>
  /// Asks the game's server which events run now and keeps the server's clock. Between answers the
  /// server time moves on with the game's real-time clock, not the device's date, so a changed
  /// device date does not move it.
  /// </summary>
  public class EventService : IEventService
  {
    private static EventService _instance;

    public static EventService Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new EventService();
        }
        return _instance;
      }
    }

    private string _gameCode;
    private bool _hasServerTime;
    private long _serverTime;
    private float _serverTimeReceivedAt;
    private List<ServerEventInfo> _cachedEventList;

    /// <summary>
    /// Fetches the running events and the server time once, so the first callers can be answered
    /// from the cache.
    /// </summary>
    public void Init(string gameCode)
    {
      _gameCode = gameCode;
      _cachedEventList = null;
      _hasServerTime = false;
      FetchActiveEventInfo();
    }

    public void GetActiveEventInfo(Action<List<ServerEventInfo>> cb, bool useCache = true)
    {
      List<ServerEventInfo> eventList;
      if (useCache && _cachedEventList != null)
      {
        // Events that have ended since the list was fetched are left out.
        var now = GetNowServerTime();
        eventList = _cachedEventList.FindAll(x => x.EndTime > now);
      }
      else
      {
        eventList = FetchActiveEventInfo();
      }

      if (cb != null)
      {
        cb(eventList == null ? null : new List<ServerEventInfo>(eventList));
      }
    }

    public long GetNowServerTime()
    {
      if (!_hasServerTime)
      {
        return 0;
      }
      return _serverTime + (long) (Time.realtimeSinceStartup - _serverTimeReceivedAt);
    }

    /// <summary>
    /// A failed request keeps the earlier cache and answers null.
    /// </summary>
    private List<ServerEventInfo> FetchActiveEventInfo()
    {
      var serverEvents = ServerApi.GetActiveEvents(_gameCode);
      if (serverEvents == null)
      {
        Debug.LogWarning("EventService: the server did not answer");
        return null;
      }

      SetServerTime(ServerApi.GetServerTime());

      var eventList = new List<ServerEventInfo>();
      foreach (var serverEvent in serverEvents)
      {
        eventList.Add(new ServerEventInfo
        {
          EventId = serverEvent.EventId,
          Iap = serverEvent.Iap,
          StartBuyTime = serverEvent.StartBuyTime,
          EndTime = serverEvent.EndTime
        });
      }
      _cachedEventList = eventList;
      return eventList;
    }

    private void SetServerTime(long serverTime)
    {
      _serverTime = serverTime;
      _serverTimeReceivedAt = Time.realtimeSinceStartup;
      _hasServerTime = true;
    }
  }
}
