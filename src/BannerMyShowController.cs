/*
 * Shows one ad through a single shared controller. Show builds it from the BannerMyShow resource
 * on first use, and Play stores the ad and the callback. When no texture is passed in, Play
 * downloads the picture from pic_url first. Once a texture exists, the video plays full screen and
 * the picture goes into the RawImage. GoTo and Close report true or false to the callback, then
 * destroy the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class BannerMyShowController : MonoBehaviour {
	/// <summary>
	/// Hide destroys the object, after which Unity's null check treats this as null again, so the
	/// next Show instantiates a fresh prefab.
	/// </summary>
	static BannerMyShowController Instance;
	public RawImage image;

	RecordAdsData ads;

	Texture adsTexture;

	Action<bool> onComplete;

	public static void Show(RecordAdsData ads, Texture adsTexture, Action<bool> onComplete)
	{
		if (Instance == null) {
			GameObject prefab = Instantiate(Resources.Load("BannerMyShow")) as GameObject;
			Instance = prefab.GetComponent<BannerMyShowController>();		
		}
		if(Instance != null) {
			Instance.Play(ads, adsTexture, onComplete);
		} else if (onComplete != null) {
			onComplete(false);
		}
	}

	void Play(RecordAdsData ads, Texture adsTexture, Action<bool> onComplete)
	{
		this.ads = ads;
		this.adsTexture = adsTexture;
		this.onComplete = onComplete;
		if(adsTexture == null) {
			StartCoroutine(IEPlayPrepare(ads));
		} else {
			ShowAds(ads.video_url, adsTexture);
		}
	}

	IEnumerator IEPlayPrepare(RecordAdsData ads) {
		WWW www = new WWW(ads.pic_url);
		yield return www;
		adsTexture = www.texture;
		if(adsTexture != null) {
			ShowAds(ads.video_url, adsTexture);
		} else {
			Close();
		}
	}

	void ShowAds(string video_url, Texture image_tex) {
		Handheld.PlayFullScreenMovie(video_url, Color.white, FullScreenMovieControlMode.Hidden ,FullScreenMovieScalingMode.AspectFill);
		if(image != null) {
			image.texture = image_tex;
		}
	}

	public void GoTo()
	{
		if(ads != null) {
			Application.OpenURL(ads.goto_url_android);
		}
		if(onComplete != null) onComplete(true);
		Hide();
	}

	public void Close()
	{
		if(onComplete != null) onComplete(false);
		Hide();
	}

	void Hide()
	{
		Destroy(gameObject);
	}

}
