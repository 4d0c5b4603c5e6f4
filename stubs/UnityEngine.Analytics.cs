// Stand-in for UnityEngine.Analytics, Unity's analytics service: prints each custom event with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { Engine.Service("Analytics", $"CustomEvent {customEventName}"); }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Engine.Service("Analytics", $"CustomEvent {customEventName} {{{string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value))}}}");
    }
}
