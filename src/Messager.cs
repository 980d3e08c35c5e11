using System;
using System.Collections.Generic;

/// <summary>
/// A small event bus: Broadcast calls every listener added for the event, in the order they were
/// added. A listener added twice is called twice.
/// </summary>
public static class Messager
{
    private static readonly Dictionary<GameEvent, List<Action>> _listeners = new Dictionary<GameEvent, List<Action>>();

    public static void AddListener(GameEvent gameEvent, Action listener)
    {
        List<Action> list;
        if (!_listeners.TryGetValue(gameEvent, out list))
        {
            _listeners[gameEvent] = list = new List<Action>();
        }
        list.Add(listener);
    }

    public static void RemoveListener(GameEvent gameEvent, Action listener)
    {
        List<Action> list;
        if (_listeners.TryGetValue(gameEvent, out list))
        {
            list.Remove(listener);
        }
    }

    public static void Broadcast(GameEvent gameEvent)
    {
        List<Action> list;
        if (_listeners.TryGetValue(gameEvent, out list))
        {
            foreach (var listener in list.ToArray())
            {
                listener();
            }
        }
    }
}
