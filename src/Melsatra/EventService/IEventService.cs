using System;
using System.Collections.Generic;


namespace Melsatra.EventService
{
  public interface IEventService
  {
    /// <summary>
    /// Answers the running events, or null when the server cannot be reached. With useCache the
    /// list fetched last is answered when there is one.
    /// </summary>
    void GetActiveEventInfo(Action<List<ServerEventInfo>> cb, bool useCache = true);

    /// <summary>
    /// Server time in Unix seconds, or 0 before the server has answered once.
    /// </summary>
    long GetNowServerTime();
  }
}
