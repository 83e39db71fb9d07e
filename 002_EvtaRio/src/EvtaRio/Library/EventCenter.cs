/*
 * Routes events from senders to listeners through a static table keyed by an enum value converted
 * to int, with each key holding one multicast delegate. Payloads derive from EventData, and
 * Notification carries one or two typed parameters that listeners read after casting. Because keys
 * are plain ints, values of different enum types with the same number share one slot.
 */
using System.Collections.Generic;
using System;

namespace EvtaRio.Library
{
    public class EventData
    {
        public EventData()
        {

        }
    }

    public class Notification<T> : EventData
    {
        public Notification(T pParameter)
        {
            Parameter = pParameter;
        }

        public T Parameter { get; private set; }
    }

    public class Notification<T1, T2> : EventData
    {
        public Notification(T1 pParameter1, T2 pParameter2)
        {
            Parameter1 = pParameter1;
            Parameter2 = pParameter2;
        }

        public T1 Parameter1 { get; private set; }

        public T2 Parameter2 { get; private set; }
    }

    public static class EventCenter
    {
        private static Dictionary<int, Action<EventData>> eventContainer = new Dictionary<int, Action<EventData>>();

        public static void AddListener(Enum pKey, Action<EventData> pNotified)
        {
            int keyValue = Convert.ToInt32(pKey);
            AddListener(keyValue, pNotified);
        }

        public static void RemoveListener(Enum pKey, Action<EventData> pNotified)
        {
            int keyValue = Convert.ToInt32(pKey);
            RemoveListener(keyValue, pNotified);
        }

        public static void Clear()
        {
            List<int> keys = new List<int>(eventContainer.Keys);
            for (int index = 0, count = keys.Count; index < count; ++index)
            {
                int key = keys[index];
                // Subtracting a key's whole multicast from itself leaves null before the table is
                // emptied.
                RemoveListener(key, eventContainer[key]);
            }
            eventContainer.Clear();
        }

        public static void Notify(Enum pKey, EventData pData = null)
        {
            int keyValue = Convert.ToInt32(pKey);
            Notify(keyValue, pData);
        }

        private static void AddListener(int pKey, Action<EventData> pNotified)
        {
            if (!eventContainer.ContainsKey(pKey))
            {
                eventContainer.Add(pKey, null);
            }
            // Removing before adding means a delegate registered twice is still called only once
            // per Notify.
            eventContainer[pKey] -= pNotified;
            eventContainer[pKey] += pNotified;
        }

        private static void RemoveListener(int pKey, Action<EventData> pNotified)
        {
            if (eventContainer.ContainsKey(pKey))
            {
                eventContainer[pKey] -= pNotified;
            }
        }

        private static void Notify(int pKey, EventData pData)
        {
            // A key whose listeners were all removed stays in the table with a null delegate,
            // hence the null check. If one listener throws, the listeners after it are not called.
            if (eventContainer.ContainsKey(pKey) && eventContainer[pKey] != null)
            {
                eventContainer[pKey](pData);
            }
        }
    }
}
