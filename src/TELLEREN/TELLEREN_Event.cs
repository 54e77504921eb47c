using System;
using System.Collections.Generic;
using AnalyticsPack;

namespace TELLEREN
{
    /// <summary>
    /// An analytics event that a module lists: its name, the ';'-separated tags ClosestValue
    /// matches against, and the keys its values are sent under.
    /// </summary>
    [Serializable]
    public class TELLEREN_Event
    {
        public string Event;
        public string GameObjSearchName = "";
        public string[] keys;

        public void Call(string[] values)
        {
            Call(Event, keys, values);
        }

        /// <summary>
        /// Sends the event through the analytics client, each key paired with the value at its
        /// position.
        /// </summary>
        public static void Call(string eventName, string[] keys, string[] values)
        {
            var parameters = new Dictionary<string, string>();
            for (int i = 0; i < keys.Length && i < values.Length; i++)
            {
                parameters[keys[i]] = values[i];
            }
            Analytics.Instance.SendEvent(eventName, parameters);
        }
    }
}
