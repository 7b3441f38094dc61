// Stand-ins for the analytics plugins: each event is written to the console with its parameters.
using System;
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics {
	public static class UnityAnalytics {
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("UnityAnalytics: " + customEventName + " " + string.Join(", ", eventData));
		}
	}
}

public static class FlurryAgent {
	public static void LogEvent (string eventName, Dictionary<string, string> parameters, bool timed) {
		Console.WriteLine("FlurryAgent: " + eventName + " " + string.Join(", ", parameters));
	}
}
