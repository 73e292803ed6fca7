// Stand-in for the Umeng analytics SDK: prints each event instead of sending it.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("Analytics: start, channel " + channelId);
        }

        public static void Event(string eventId)
        {
            Debug.Log("Analytics: event " + eventId);
        }
    }
}
