// Stand-in for the Umeng analytics SDK (Umeng.Analytics), part of the headless engine stand-in.
// Nothing is uploaded: each call that would send data prints one line through Debug.Log.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[Umeng] start channel=" + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
        }

        public static void Event(string eventId)
        {
            Debug.Log("[Umeng] event " + eventId);
        }

        // Prints e.g. "[Umeng] event home.click {btn_name=开始游戏}", attributes in insertion order.
        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            StringBuilder line = new StringBuilder("[Umeng] event ").Append(eventId).Append(" {");
            bool first = true;
            foreach (KeyValuePair<string, string> pair in attributes)
            {
                if (!first)
                {
                    line.Append(", ");
                }
                first = false;
                line.Append(pair.Key).Append('=').Append(pair.Value);
            }
            Debug.Log(line.Append('}').ToString());
        }
    }
}
