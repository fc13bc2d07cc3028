/*
 * Serves a self-hosted rewarded banner. init restores the saved per-ad show history, downloads an
 * XML ad list, picks the next due ad and downloads its picture as a texture. Callers check
 * hasRewardedVideo, then call showRewardedVideo, which hands the ad to BannerMyShowController. On
 * completion the show time and click are merged into the history, saved and reported, the caller
 * gets 1 or 0, and the next ad is prepared.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

public class BannerMy : BANNER
{
	private const string xml_url = "https://www.fenvanex.example/data-apps/fenvanex-ads.xml";

	private RecordAds recordAds;
	private RecordAdsData adsNext;
	private Texture adsTexture;

	private bool isShowing;

	private IEnumerator iePrepare;

	/// <summary>
	/// Holds one entry per ad id, with the last show time as a file time and whether the ad was
	/// ever clicked.
	/// </summary>
	private List<RecordAdsState> adsStates;

	private const string states_path = "ads_states";
	private Action<int> onShowComplete;

	bool inited = false;

	private static void OutDebug (object obj)
	{
	}

	public override void init (RecordAds ads)
	{
		OutDebug ("--INIT BannerMy--");
		LoadStates ();
		StartCoroutine (IELoadRecordAds ());
	}

	private void LoadStates ()
	{
		// The result can be null; the check below and AddState both handle that.
		adsStates = (List<RecordAdsState>)XMLStoreClass.LoadFromEncrypted (typeof(List<RecordAdsState>), states_path);

		OutDebug ("ADS STATES:");
		if (adsStates != null) {
			foreach (RecordAdsState st in adsStates) {
				Debug.Log (st.ToString ());
			}
		} else {
			OutDebug ("NONE");
		}
	}

	private void SaveStates ()
	{
		OutDebug ("Save States: UtcNow=" + DateTime.UtcNow);
		foreach (RecordAdsState st in adsStates) {
			Debug.Log (st.ToString ());
		}
		XMLStoreClass.SaveToEncrypted (adsStates, states_path);
	}

	private void AddState (RecordAdsState state)
	{
		if (state == null)
			return;

		if (adsStates == null) {
			adsStates = new List<RecordAdsState> ();
		}
		// Merges by ads_id. date is always overwritten, but clicked is only ever set, never
		// cleared, so one click keeps the longer delay for good.
		foreach (RecordAdsState st in adsStates) {
			if (st != null && st.ads_id == state.ads_id) {
				if (state.clicked) {
					st.clicked = true;
				}
				st.date = state.date;
				return;
			}
		}
		adsStates.Add (state);
	}

	private RecordAdsState GetState (int adsIndex)
	{
		if (adsIndex < 0 || adsIndex >= recordAds.ads.Length) {
			return null;
		}
		RecordAdsData ads = recordAds.ads [adsIndex];
		if (ads != null) {
			return GetState (ads.ads_id);
		} else {
			return null;
		}
	}

	private RecordAdsState GetState (String ads_id)
	{
		if (adsStates != null) {
			foreach (RecordAdsState st in adsStates) {
				if (st != null && st.ads_id == ads_id) {
					return st;
				}
			}
		}
		return null;
	}

	private IEnumerator IELoadRecordAds ()
	{
		WWW www = new WWW (xml_url);
		yield return www;

		// On a download error recordAds keeps its old value and nothing new is prepared.
		if (www.error == null) {

			RecordAds records = null;
			{
				XmlSerializer ser = new XmlSerializer (typeof(RecordAds));
				
				byte[] data = System.Text.Encoding.UTF8.GetBytes (www.text);
				System.IO.Stream wstream = new System.IO.MemoryStream (data);
				
				System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings ();
				// DTD processing is off and there is no resolver, so the document cannot pull in
				// external entities.
				settings.ProhibitDtd = true;
				settings.XmlResolver = null;
				System.Xml.XmlReader reader = System.Xml.XmlReader.Create (wstream, settings);
				RecordAds res = (RecordAds)ser.Deserialize (reader);
				wstream.Close ();
				records = res;
			}
			OnLoadRecordAdsComplete (records);
		} else {
			OnLoadRecordAdsComplete (null);
		}
	}

	private void OnLoadRecordAdsComplete (RecordAds res)
	{
		if (res == null) {
			OutDebug ("Nothing loaded");
			return;
		}
		OutDebug ("OnLoadRecordAdsComplete");
		recordAds = res;
		Prepare ();
	}

	private void Prepare ()
	{
		if (recordAds != null) {
			adsNext = GetNextAds ();
			// A non-null iePrepare means a download is already running, so only adsNext is
			// updated.
			if (adsNext != null && iePrepare == null) {
				OutDebug ("Prepare: " + adsNext.pic_url);
				// IEPrepare names each texture after its URL, so a name match means this picture
				// is already loaded.
				if (adsTexture == null || adsTexture.name != adsNext.pic_url) {
					adsTexture = null;
					iePrepare = IEPrepare (adsNext);			
					StartCoroutine (iePrepare);
				} else {
					OutDebug ("Prepare: texture already loaded");
				}
			}
		}
	}

	private DateTime GetShowDate (RecordAdsState state, RecordAdsData ads)
	{
		if (state == null || ads == null) {
			return DateTime.UtcNow; // zero
		}
		// A clicked ad waits 1440 minutes instead of its own delay_mins. For example, an ad shown
		// at 12:00 with delay_mins 30 is due at 12:30, or at 12:00 the next day if it was clicked.
		int delayClick = 24 * 60; // a day, in minutes like delay_mins
		int delay = state.clicked ? delayClick : ads.delay_mins;
		return DateTime.FromFileTimeUtc (state.date).AddMinutes (delay);
	}

	private RecordAdsData GetNextAds ()
	{
		if (recordAds == null) {
			return null;
		}
		RecordAdsData nextAds = null;
		double nextTimer = double.MaxValue;
		foreach (RecordAdsData ads in recordAds.ads) {
			// Only ads with no app list, or whose list contains this fixed id, are candidates.
			if (ads.app_ids == null || ads.app_ids.Contains ("ru.daldaza.rooms")) {

				RecordAdsState state = GetState (ads.ads_id);
				DateTime next;
				if (state != null) {
					next = GetShowDate (state, ads);
				} else {
					// An ad with no saved state has never been shown, so it is returned at once
					// ahead of all others.
					return ads;
				}
				double timer = (next - DateTime.UtcNow).TotalSeconds;
				// The smallest remaining wait wins, so with timers of -60 and 300 the overdue ad
				// is picked.
				if (nextAds == null || timer < nextTimer) {
					nextAds = ads;
					nextTimer = timer;
				}
			}
		}
		return nextAds;
	}

	private IEnumerator IEPrepare (RecordAdsData ads)
	{
		WWW www = new WWW (ads.pic_url);
		yield return www;
		// Cleared before the error check so that a failed download does not block later Prepare
		// calls.
		iePrepare = null;
		if (www.error != null) {
			yield break;
		}

		adsTexture = www.texture;
		adsTexture.name = ads.pic_url;
		OutDebug ("Texture loaded: name=" + adsTexture.name + ", for ads=" + ads.ads_id);
	}

	public override void showRewardedVideo (Action<int> onComplete)
	{
		onShowComplete = onComplete;
		// If no ad is chosen, nothing is shown and onComplete is never called.
		if (adsNext != null) {
			Show (adsNext);
		}
	}

	private void Show (RecordAdsData ads)
	{
		isShowing = true;
		BannerMyShowController.Show (ads, adsTexture, OnPlayComplete);
	}

	private void FlurryReport (RecordAdsState state, bool clicked)
	{
		// The lookup runs before AddState merges this show, so "FirstClick" is sent only for an ad
		// with no earlier recorded click.
		RecordAdsState localState = GetState (state.ads_id);
		String msg = null;
		if (clicked) {
			if (localState == null || !localState.clicked) { 
				msg = "FirstClick";
			} else {
				msg = "Click";
			}
		} else {
			msg = "Closed";
		}
		FLURRY.sendEvent ("MyBanner." + state.ads_id, msg);
	}

	private void OnPlayComplete (bool clicked)
	{
		OutDebug ("OnPlayComplete: bannerClicked=" + clicked);

		isShowing = false;

		// adsNext is still the ad just shown here; the Prepare call at the end may replace it.
		RecordAdsState state = new RecordAdsState{ ads_id = adsNext.ads_id };
		
		state.date = DateTime.UtcNow.ToFileTime ();
		state.clicked = clicked;

		FlurryReport (state, clicked);

		AddState (state);
		SaveStates ();

		if (onShowComplete != null) {
			onShowComplete (clicked ? 1 : 0);
		}

		Prepare ();
	}

	public override bool hasRewardedVideo ()
	{
		if (isShowing) {
			return false;
		}

		// Both the chosen ad and its texture must be present.
		if (adsNext == null || adsTexture == null) { // not inited
			return false;
		}

		RecordAdsState state = GetState (adsNext.ads_id);
		if (state == null) {
			return true;
		}
		
		DateTime nextDate = GetShowDate (state, adsNext);
		double delay = (nextDate - DateTime.UtcNow).TotalSeconds;
		// True once the due time has passed: due at 12:30 and checked at 12:31 gives -60 seconds.
		return delay <= 0;
	}

	public override void requestRewardedVideo ()
	{
		// A new preparation starts only when no texture is held and no download is running.
		if (adsTexture == null && iePrepare == null) {
			Prepare ();
		}
		base.requestRewardedVideo ();
	}
}
