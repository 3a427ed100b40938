/*
 * Stand-in for the Umeng analytics SDK (Umeng.Analytics): nothing is sent, each call logs what
 * would be.
 */
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void SetLogEnabled(bool value) => Debug.Log("Umeng log enabled=" + value);

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) =>
            Debug.Log("Umeng start appKey=" + appKey + " channel=" + channelId);

        public static void Event(string eventId) => Debug.Log("Umeng event " + eventId);
    }
}
