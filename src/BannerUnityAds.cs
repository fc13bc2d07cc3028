/*
 * Rewarded video over Unity Ads (placement "rewardedVideo"). init starts Unity Ads with the game
 * id; a video is ready once Unity Ads is; showRewardedVideo reports 1 when the video was watched to
 * the end, 0 when skipped and -1 when it failed or none was ready.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class BannerUnityAds : BANNER
{
	private const string placement = "rewardedVideo";
	private String app_id;
	private Action<int> onShowComplete;

	public override void init (String app_id)
	{
		Debug.Log ("BannerUnityAds.init: " + app_id);
		this.app_id = app_id;
		Advertisement.Initialize (app_id);
		isInited = true;
	}

	public override bool hasRewardedVideo ()
	{
		return Advertisement.isInitialized && Advertisement.IsReady (placement);
	}

	public override void requestRewardedVideo ()
	{
		if (!Advertisement.isInitialized && app_id != null) {
			Advertisement.Initialize (app_id);
		}
		base.requestRewardedVideo ();
	}

	public override void showRewardedVideo (Action<int> onComplete)
	{
		onShowComplete = onComplete;
		if (hasRewardedVideo ()) {
			Advertisement.Show (placement, new ShowOptions { resultCallback = OnShowResult });
		} else {
			OnShowResult (ShowResult.Failed);
		}
	}

	private void OnShowResult (ShowResult result)
	{
		Debug.Log ("BannerUnityAds: rewarded video " + result);
		videoRequested = false;
		Action<int> onComplete = onShowComplete;
		onShowComplete = null;
		if (onComplete != null) {
			onComplete (result == ShowResult.Finished ? 1 : (result == ShowResult.Skipped ? 0 : -1));
		}
	}

	override public String Name { get { return "BannerUnityAds";} }
}
