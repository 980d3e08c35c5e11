using System;
using System.Collections.Generic;


namespace Melsatra.Threading
{
  /// <summary>
  /// Queues calls from any thread and runs them, in the order they came, on the thread that calls
  /// Update.
  /// </summary>
  public class InvokePump
  {
    private readonly object _lock = new object();
    private List<Action> _queue = new List<Action>();

    public void BeginInvoke(Action action)
    {
      lock (_lock)
      {
        _queue.Add(action);
      }
    }

    /// <summary>
    /// Runs the calls queued before this Update; calls queued while they run wait for the next one.
    /// </summary>
    public void Update()
    {
      List<Action> pending;
      lock (_lock)
      {
        pending = _queue;
        _queue = new List<Action>();
      }
      foreach (var action in pending)
      {
        action();
      }
    }
  }
}
