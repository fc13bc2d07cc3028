// Stand-in for Unity Ads (UnityEngine.Advertisements), not the real package: only what BannerUnityAds calls.
// Ready once initialised; Show shows no ad, logs, and reports the ad as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static string gameId;

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId) { Initialize(gameId, false); }

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
			isInitialized = true;
			Debug.Log("[Unity Ads stand-in] initialised, game id " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady() { return isInitialized; }

		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("[Unity Ads stand-in] show " + (placementId ?? "(default placement)") + ": no ad shown, result " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
