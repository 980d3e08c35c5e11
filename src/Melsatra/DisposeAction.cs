/*
 * Adapts an action into IDisposable: each Dispose call passes the stored source to the callback.
 */
using System;


namespace Melsatra
{
  internal sealed class DisposeAction<T> : IDisposable
  {
    private T _source;
    private Action<T> _dispose;

    public DisposeAction(T source, Action<T> dispose)
    {
      _dispose = dispose;
      _source = source;
    }

    public void Dispose()
    {
      _dispose(_source);
    }
  }
}
