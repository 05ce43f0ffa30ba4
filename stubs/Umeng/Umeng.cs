// Stand-in for the Umeng analytics plug-in, which is not available here: nothing is sent;
// each call prints the event it would send, with its values.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public static class GA
    {
        public static void Buy(string item, int amount, double price)
        {
            Debug.Log("umeng: buy " + item + " x" + amount + " for " + price);
        }
    }

    public static class Analytics
    {
        public static void PageBegin(string page)
        {
            Debug.Log("umeng: page begin " + page);
        }

        public static void PageEnd(string page)
        {
            Debug.Log("umeng: page end " + page);
        }

        public static void Event(string eventId)
        {
            Debug.Log("umeng: event " + eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> pair in attributes)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("umeng: event " + eventId + " {" + string.Join(", ", pairs) + "} " + value);
        }
    }
}
