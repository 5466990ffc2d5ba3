// Stand-in for the analytics service: each event is logged as one line with its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BRIBEVEL.Modules
{
    public static class Analytics
    {
        public static void LogEvent(string eventId, Dictionary<string, object> parameters)
        {
            string values = parameters == null
                ? string.Empty
                : string.Join(", ", parameters.Select(pair => pair.Key + "=" + pair.Value));
            Debug.Log("Analytics: " + eventId + " {" + values + "}");
        }
    }
}
