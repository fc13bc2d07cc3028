using UnityEngine;
using System;

#if UNITY_ANDROID || UNITY_IOS

using GoogleMobileAds.Api;

public class BannerAdmob : BANNER
{
	private BANNER.AlignType align;
	private String interstitial_id;
	private String banner_id;
	private bool visible = false;

	private BannerView bannerView;
	private GoogleMobileAds.Api.InterstitialAd bannerInterstitial;
	private UnityEngine.Events.UnityEvent onInterstitialComplete;

	private void OutDebug (object obj)
	{
	}

	private void OutDebugWarning (object obj)
	{
	}

	public override void init (String app_id, String banner_id, String interstitial_id, BANNER.AlignType align)
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.init --- IOS BANNER INIT");
		this.align = align;
		this.interstitial_id = interstitial_id;
		this.banner_id = banner_id;

		GoogleMobileAds.Api.MobileAds.Initialize (app_id);

		if (banner_id != null) {
			bannerView = new BannerView(banner_id, AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.OnAdLoaded += this.OnAdLoaded;
			bannerView.OnAdFailedToLoad += this.OnAdFailedToLoad;
			bannerView.OnAdOpening += this.OnAdOpening;
			bannerView.OnAdClosed += this.OnAdClosed;
		}

		if (interstitial_id != null) {
			bannerInterstitial = new GoogleMobileAds.Api.InterstitialAd (interstitial_id);
			
			bannerInterstitial.OnAdLoaded += this.HandleOnAdLoaded;
			bannerInterstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
			bannerInterstitial.OnAdOpening += this.HandleOnAdOpened;
			bannerInterstitial.OnAdClosed += this.HandleOnAdClosed;
			bannerInterstitial.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;
			requestInterstitial ();
		}

		isInited = true;
	}

	private static float getBannerH ()
	{
		float k = GetDensity ();
		if (Screen.height <= 400 * k) {
			return 32 * k;
		} else if (Screen.height <= 720 * k) {
			return 50 * k;
		} else {
			return 90 * k;
		}
	}

	private void calcBannerSize ()
	{
		bannerW = Screen.width;
		bannerH = getBannerH ();
	}


	override public void showBanner ()
	{
		lastRequestTime = -1;
		if (!visible) {
			visible = true;
			calcBannerSize ();
			AdRequest request = new AdRequest.Builder ().Build();
			bannerView.LoadAd (request);
			OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.showBanner ... LoadAd");
		}
	}

	override public void hideBanner ()
	{
		visible = false;
		bannerView.Hide ();
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.hideBanner - BANNER OFF");
	}
	
	override public void refreshAd ()
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.refreshAd");
		showBanner ();
	}

	override public bool isVisible ()
	{
		return visible;
	}

	// Called when an ad request has successfully loaded.
#region Banner callback handlers
	private void OnAdLoaded (object sender, EventArgs args)
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.OnAdLoaded ++ RECEIVED ++");
		if (visible) {
			bannerView.Show ();
		}
		lastRequestTime = -1;
	}

	private void OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		OutDebugWarning ("ad-ad-ad-ad-ad BannerAdmobAndroid.OnAdFailedToLoad -- FAILED RECEIVE -- args=" + (args != null ? args.ToString () : "NULL"));
		visible = false;
		lastRequestTime = Time.time;
	}

	private void OnAdOpening (object sender, EventArgs args)
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.OnAdOpening");
	}

	private void OnAdClosed (object sender, EventArgs args)
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.OnAdClosed");
	}

	private void dismissingScreenEvent ()
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.dismissingScreenEvent");
	}

	private void leavingApplicationEvent ()
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.leavingApplicationEvent");
	}

	private void presentingScreenEvent ()
	{
		OutDebug ("ad-ad-ad-ad-ad BannerAdmobAndroid.presentingScreenEvent");
	}
#endregion
	
	public override bool hasInterstitial ()
	{
		if (bannerInterstitial != null)
			return bannerInterstitial.IsLoaded ();
		else
			return false;
	}

	public override void requestInterstitial ()
	{
		OutDebug ("adi-adi-adi-adi-adi requestInterstitial: exist=" + (bannerInterstitial != null));
		if (bannerInterstitial != null) {
			AdRequest request = new AdRequest.Builder ().Build();
			bannerInterstitial.LoadAd (request);
		}
	}

	public override void showInterstitial (UnityEngine.Events.UnityAction onComplete)
	{
		OutDebug ("adi-adi-adi-adi-adi showInterstitial: exist=" + (bannerInterstitial != null) + " loaded=" + (bannerInterstitial != null && bannerInterstitial.IsLoaded ()));
		if (onInterstitialComplete == null) {
			onInterstitialComplete = new UnityEngine.Events.UnityEvent ();
		}
		if (onComplete != null) {
			onInterstitialComplete.AddListener (onComplete);
		}

		if (bannerInterstitial != null && bannerInterstitial.IsLoaded ()) {
			bannerInterstitial.Show ();
		} else {
			ShowInterstitialFinished ();
		}
	}

	public void HandleOnAdLoaded (object sender, EventArgs args)
	{
		OutDebug ("adi-adi-adi-adi-adi HandleAdLoaded event received");
		lastInterstitialRequestTime = Time.time;
	}
	
	public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		OutDebug ("adi-adi-adi-adi-adi !!!!!!! HandleFailedToReceiveAd event received with message: " + args.Message);
		lastInterstitialRequestTime = Time.time;
	}
	
	public void HandleOnAdOpened (object sender, EventArgs args)
	{
		OutDebug ("adi-adi-adi-adi-adi HandleAdOpened event received");
	}

	public void HandleOnAdClosed (object sender, EventArgs args)
	{
		OutDebug ("adi-adi-adi-adi-adi HandleAdClosed event received");
		ShowInterstitialFinished ();
	}

	public void HandleOnAdLeavingApplication (object sender, EventArgs args)
	{
		OutDebug ("adi-adi-adi-adi-adi HandleAdLeavingApplication event received");
		ShowInterstitialFinished ();
	}

	private void ShowInterstitialFinished ()
	{
		SendMessage (MESSAGE_INTERSTITIAL_FINISHED);
		if (onInterstitialComplete != null) {
			onInterstitialComplete.Invoke ();
			onInterstitialComplete.RemoveAllListeners ();
		}
		requestInterstitial ();
	}

	override public String Name { get { return "BannerAdmobAndroid";} }

	private static float GetDensity ()
	{
		return Screen.dpi / 164.83f;
	}
}

#endif
