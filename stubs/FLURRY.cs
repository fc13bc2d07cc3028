// Stand-in for the game's Flurry analytics service wrapper, not the real SDK: each event is written with
// its parameters to Debug.Log and nothing else is kept or sent.
using UnityEngine;

public static class FLURRY
{
	public static void sendEvent(string eventName, string value)
	{
		Debug.Log("[Flurry stand-in] event " + eventName + ": " + value);
	}

	public static void ReportResults(string questId, int stars, float time, bool helpMode)
	{
		Debug.Log("[Flurry stand-in] event Results: quest=" + questId + ", stars=" + stars + ", time=" + time + ", helpMode=" + helpMode);
	}

	public static void close()
	{
		Debug.Log("[Flurry stand-in] session closed");
	}
}
