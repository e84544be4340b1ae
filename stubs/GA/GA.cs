// Stand-in for the GA analytics service (not the real plug-in): each design event is logged, never sent.
using UnityEngine;

public class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName) { Debug.Log("GA event: " + eventName); }
		}
	}
}
