using System;
using System.Collections.Generic;

namespace Assets.Services
{
    /// <summary>
    /// Message hub: Publish calls the handlers subscribed under its key, in the order they
    /// subscribed. A subscriber that has been destroyed hears nothing more.
    /// </summary>
    public static class EventAggregator
    {
        private static readonly Dictionary<string, List<KeyValuePair<object, Delegate>>> handlers = new Dictionary<string, List<KeyValuePair<object, Delegate>>>();

        public static void Subscribe<T>(object subscriber, string key, Action<T> handler)
        {
            if (!handlers.ContainsKey(key))
                handlers[key] = new List<KeyValuePair<object, Delegate>>();
            handlers[key].Add(new KeyValuePair<object, Delegate>(subscriber, handler));
        }

        public static void Publish<T>(string key, T message)
        {
            List<KeyValuePair<object, Delegate>> subscribed;
            if (!handlers.TryGetValue(key, out subscribed))
                return;
            subscribed.RemoveAll(s => s.Key is UnityEngine.Object unityObject && unityObject == null);
            foreach (var subscription in subscribed)
                ((Action<T>)subscription.Value)(message);
        }
    }
}
