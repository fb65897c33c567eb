using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named events: handlers register under a name with the event's argument types (none, one or
/// three), and ExecuteEvent calls every handler registered under that name. A name keeps the
/// argument types it was first registered with; a call with other types is refused and logged.
/// </summary>
public class EventManager
{
    private static EventManager sInstance;

    private readonly Dictionary<string, Delegate> mEvents = new Dictionary<string, Delegate>();

    public static EventManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new EventManager();
            }
            return sInstance;
        }
    }

    public void RegisterEvent(string aName, Action aHandler)
    {
        AddHandler(aName, aHandler);
    }

    public void RegisterEvent<T>(string aName, Action<T> aHandler)
    {
        AddHandler(aName, aHandler);
    }

    public void RegisterEvent<T1, T2, T3>(string aName, Action<T1, T2, T3> aHandler)
    {
        AddHandler(aName, aHandler);
    }

    public void UnregisterEvent(string aName, Action aHandler)
    {
        RemoveHandler(aName, aHandler);
    }

    public void UnregisterEvent<T>(string aName, Action<T> aHandler)
    {
        RemoveHandler(aName, aHandler);
    }

    public void UnregisterEvent<T1, T2, T3>(string aName, Action<T1, T2, T3> aHandler)
    {
        RemoveHandler(aName, aHandler);
    }

    public void ExecuteEvent(string aName)
    {
        Action handlers = GetHandlers<Action>(aName);
        if (handlers != null)
        {
            handlers();
        }
    }

    public void ExecuteEvent<T>(string aName, T aArg)
    {
        Action<T> handlers = GetHandlers<Action<T>>(aName);
        if (handlers != null)
        {
            handlers(aArg);
        }
    }

    public void ExecuteEvent<T1, T2, T3>(string aName, T1 aArg1, T2 aArg2, T3 aArg3)
    {
        Action<T1, T2, T3> handlers = GetHandlers<Action<T1, T2, T3>>(aName);
        if (handlers != null)
        {
            handlers(aArg1, aArg2, aArg3);
        }
    }

    void AddHandler(string aName, Delegate aHandler)
    {
        Delegate current;
        mEvents.TryGetValue(aName, out current);
        if (current != null && current.GetType() != aHandler.GetType())
        {
            Debug.LogError("EventManager: event " + aName + " is registered with other arguments.");
            return;
        }
        mEvents[aName] = Delegate.Combine(current, aHandler);
    }

    void RemoveHandler(string aName, Delegate aHandler)
    {
        Delegate current;
        if (!mEvents.TryGetValue(aName, out current) || current.GetType() != aHandler.GetType())
        {
            return;
        }
        Delegate rest = Delegate.Remove(current, aHandler);
        if (rest == null)
        {
            mEvents.Remove(aName);
        }
        else
        {
            mEvents[aName] = rest;
        }
    }

    T GetHandlers<T>(string aName) where T : class
    {
        Delegate current;
        if (!mEvents.TryGetValue(aName, out current))
        {
            return null;
        }
        T handlers = current as T;
        if (handlers == null)
        {
            Debug.LogError("EventManager: event " + aName + " is registered with other arguments.");
        }
        return handlers;
    }
}
