// Stand-in for the Google Mobile Ads Unity plugin (namespace GoogleMobileAds.Api), not the real package:
// only what src/BannerAdmob.cs calls. AdFailedToLoadEventArgs, Gender, NativeAdType and the Common
// interfaces live in src/GoogleMobileAds. Loading an ad succeeds at once; showing shows nothing.
using System;
using UnityEngine;
#pragma warning disable 67 // OnAdFailedToLoad is never raised: loading always succeeds

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize(0, 0);
		public int Width { get; private set; }
		public int Height { get; private set; }
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class CustomNativeEventArgs : EventArgs { }

	public static class MobileAds
	{
		public static void Initialize(string appId) { Debug.Log("[AdMob stand-in] initialised, app id " + appId); }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[AdMob stand-in] banner " + adUnitId + " loaded");
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show() { Debug.Log("[AdMob stand-in] banner " + adUnitId + " shown (nothing drawn)"); }
		public void Hide() { Debug.Log("[AdMob stand-in] banner " + adUnitId + " hidden"); }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("[AdMob stand-in] interstitial " + adUnitId + " loaded");
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		// Shows nothing: the ad opens and closes at once; it must be loaded again to show again.
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("[AdMob stand-in] interstitial " + adUnitId + " shown (nothing drawn)");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
