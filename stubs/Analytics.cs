// Stands in for Unity Analytics: a custom event is printed in one line
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Engine.Log("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value)));
		}
	}
}
