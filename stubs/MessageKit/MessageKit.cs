// Stand-in for Prime31 MessageKit (plug-in): observers by int message id, with or without a payload; post calls them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.MessageKit
{
    /// <summary>Messages without a payload.</summary>
    public static class MessageKit
    {
        private static readonly Dictionary<int, List<Action>> observers = new Dictionary<int, List<Action>>();

        static MessageKit()
        {
            // Clearing on Engine.Reset is not part of the plug-in. It keeps one test's observers
            // from reaching the next.
            Engine.ResetHook += () => observers.Clear();
        }

        public static void addObserver(int eventType, Action handler)
        {
            List<Action> list;
            if (!observers.TryGetValue(eventType, out list))
            {
                list = new List<Action>();
                observers[eventType] = list;
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public static void removeObserver(int eventType, Action handler)
        {
            List<Action> list;
            if (observers.TryGetValue(eventType, out list))
            {
                list.Remove(handler);
            }
        }

        public static void post(int eventType)
        {
            List<Action> list;
            if (!observers.TryGetValue(eventType, out list))
            {
                return;
            }
            // A copy, so an observer may remove itself (or add others) while being called.
            foreach (Action handler in list.ToArray())
            {
                handler();
            }
        }
    }

    /// <summary>Messages with a payload of type T.</summary>
    public static class MessageKit<T>
    {
        private static readonly Dictionary<int, List<Action<T>>> observers = new Dictionary<int, List<Action<T>>>();

        static MessageKit()
        {
            Engine.ResetHook += () => observers.Clear();
        }

        public static void addObserver(int eventType, Action<T> handler)
        {
            List<Action<T>> list;
            if (!observers.TryGetValue(eventType, out list))
            {
                list = new List<Action<T>>();
                observers[eventType] = list;
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public static void removeObserver(int eventType, Action<T> handler)
        {
            List<Action<T>> list;
            if (observers.TryGetValue(eventType, out list))
            {
                list.Remove(handler);
            }
        }

        public static void post(int eventType, T param)
        {
            List<Action<T>> list;
            if (!observers.TryGetValue(eventType, out list))
            {
                return;
            }
            foreach (Action<T> handler in list.ToArray())
            {
                handler(param);
            }
        }
    }
}
