// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            // Only logs; Unity Analytics would send the event.
            Debug.Log("Analytics event " + customEventName + " {" + (eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value))) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
