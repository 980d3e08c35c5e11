/*
 * Keeps one object per type, keyed by the type argument used at registration. An object registered
 * as a class is not found when resolved as its interface.
 */
using System;
using System.Collections.Generic;


namespace Melsatra
{
  public static class SC
  {
    private static Dictionary<Type, object> singletons = new Dictionary<Type, object>();

    public static T Resolve<T>() where T : class
    {
      // Throws KeyNotFoundException when nothing was registered for T.
      return singletons[typeof(T)] as T;
    }

    public static bool TryResolve<T>(out T res) where T : class
    {
      object obj;
      if (singletons.TryGetValue(typeof(T), out obj))
      {
        res = obj as T;
        return true;
      }

      res = default(T);
      return false;
    }

    public static void RegisterSingleton<T>(T singleton)
    {
      // Registering again for the same T replaces the earlier object.
      singletons[typeof(T)] = singleton;
    }
  }
}
