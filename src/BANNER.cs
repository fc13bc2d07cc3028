/*
 * Static front end that loads ad-network settings once per session and then creates provider
 * components on the shared root object. Init starts a coroutine that downloads the settings file.
 * When it ends, OnLoadAdsFromUrlComplete keeps the result or falls back to the stored copy, saves
 * it, and calls InitAds, which overrides the static IDs and creates the house, Unity Ads and AdMob
 * providers in that order. The public static methods dispatch to four static provider slots. Each
 * provider component also runs Update to refresh its banner and preload interstitials, and the
 * shared Time.time stamps limit how often full-screen ads count as due.
 */
using System.IO;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class BANNER : ObjBase {

	public enum Orientation
    {
        PORTRAIT,
        LANDSCAPE
    }

    /// <summary>
    /// InitAdMob always passes BOTTOM.
    /// </summary>
    public enum AlignType
    {
        BOTTOM, TOP, CENTER, CUSTOM
    }

    /// <summary>
    /// The settings file name is appended to this base to form the download URL.
    /// </summary>
    private const string xml_url = "https://www.apps-data.example/data-apps/";

	/// <summary>
	/// Seconds of game time. RequiredInterstitial compares with &gt;= and RequiredRewardedVideo
	/// with strict &gt;, and being public static they can be changed at runtime.
	/// </summary>
	public static float minInterstitialDelay = 180.0f;
	public static float minVideoDelay = 300.0f;

	///////// ADS /////////
	private static RecordAds recordAds;
	/// <summary>
	/// Defaults that InitAds replaces with any non-null value from a matching settings entry.
	/// </summary>
	[SerializeField]
    private static string id_Android_app_id = "YOUR_ADMOB_ANDROID_APP_ID";
    [SerializeField]
    private static string id_Android_banner = "YOUR_ADMOB_ANDROID_BANNER_ID";
    [SerializeField]
    private static string id_Android_interstitial = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    
    [SerializeField]
    private static string id_iOS_app_id = "YOUR_ADMOB_IOS_APP_ID";
    [SerializeField]
    private static string id_iOS_banner = "YOUR_ADMOB_IOS_BANNER_ID";
    [SerializeField]
    private static string id_iOS_interstitial = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    
    [SerializeField]
    private static string id_UnityAds_android = "YOUR_UNITYADS_ANDROID_GAME_ID";
    [SerializeField]
    private static string id_UnityAds_iOS = "YOUR_UNITYADS_IOS_GAME_ID";

    private const string id_Amazon = "YOUR_AMAZON_APP_KEY";
    private const string id_Amazon_ChartBoost = "YOUR_CHARTBOOST_APP_ID";
    private const string id_Amazon_ChartBoostKey = "YOUR_CHARTBOOST_APP_SIGNATURE";
    /////////////

    public static BANNER provider;
	/// <summary>
	/// provider and providerInterstitial may both refer to the same BannerAdmob component. Each is
	/// set only when its ad unit ID is non-null.
	/// </summary>
	public static BANNER providerInterstitial;
    public static BANNER providerUnityAds;
    public static BANNER providerMyAds;

    protected bool cq = false;
    protected bool isInited;
    /// <summary>
    /// Set by RequestRewardedVideo on every provider it asks, and by the base requestRewardedVideo.
    /// </summary>
    public bool videoRequested;

    public const string MESSAGE_INTERSTITIAL_FINISHED = "MESSAGE_INTERSTITIAL_FINISHED";

    /// <summary>
    /// A negative value turns off the periodic refresh in Update. Once it is zero or more, Update
    /// refreshes when more than 7 seconds have passed and stamps it again.
    /// </summary>
    protected float lastRequestTime = -1;
    /// <summary>
    /// Returned by bannerSize. Zero unless a provider assigns it.
    /// </summary>
    protected float bannerW;
    protected float bannerH;

    /// <summary>
    /// Compared with realtimeSinceStartup rather than Time.time, so the 15 second preload gap does
    /// not depend on timeScale.
    /// </summary>
    protected float lastInterstitialRequestTime;
    protected float lastVideoRequestTime;

    /// <summary>
    /// The last orientation the banner was refreshed for. It starts at the enum's default value.
    /// </summary>
    private DeviceOrientation orient;

    /// <summary>
    /// Shared by all providers and starting at 0, so the first interstitial is due only once
    /// Time.time reaches 180. A rewarded video also stamps this value, which postpones the next
    /// interstitial.
    /// </summary>
    private static float lastInterstitialTime;
    private static float lastVideoTime;

    public static string XmlUrl {
		get {
            return xml_url;
        }
    }

	/// <summary>
	/// Before the settings exist, repeated calls only update showBannerOnStart, because
	/// LoadAdsFromUrl starts the download just once. Afterwards, each call runs InitAds again, and
	/// its null checks keep existing providers.
	/// </summary>
	public static void Init (bool showBanner = true) {
        showBannerOnStart = showBanner;
        if (recordAds == null) {
            LoadAdsFromUrl();
        } else {
            InitAds();
        }
	}

    /// <summary>
    /// Entries apply in array order, so for each field the last matching entry with a non-null
    /// value wins. For example, a first entry with no app_ids that sets banner A, followed by an
    /// entry listing this app's ID that sets banner B, leaves banner B.
    /// </summary>
    private static void InitAds () {
        if (recordAds != null && recordAds.ads != null) {
            foreach (RecordAdsData data in recordAds.ads) {
                if ( data.app_ids == null || data.app_ids.Count < 1 || data.app_ids.Contains("com.example.rooms") ) {
                    if (data.id_Android_app_id != null) id_Android_app_id = data.id_Android_app_id;
                    if (data.id_Android_banner != null) id_Android_banner = data.id_Android_banner;
                    if (data.id_Android_interstitial != null) id_Android_interstitial = data.id_Android_interstitial;
                    if (data.id_iOS_app_id != null) id_iOS_app_id = data.id_iOS_app_id;
                    if (data.id_iOS_banner != null) id_iOS_banner = data.id_iOS_banner;
                    if (data.id_iOS_interstitial != null) id_iOS_interstitial = data.id_iOS_interstitial;

                    if (data.id_UnityAds_android != null) id_UnityAds_android = data.id_UnityAds_android;
                    if (data.id_UnityAds_iOS != null) id_UnityAds_iOS = data.id_UnityAds_iOS;
                }
            }
        }

        // showBannerOnStart chooses between creating and showing the AdMob banner (CreateAdMob)
        // and only creating it (InitAdMob).
        InitMyAds();
        InitUnityAds();
        
        if (showBannerOnStart) {
            CreateAdMob();
        } else {
            InitAdMob();
        }
    }

    /// <summary>
    /// Logs the effective IDs, which include any server overrides once InitAds has run.
    /// </summary>
    public static void PrintAdsData () {
        Debug.Log("id_Android_app_id = " + id_Android_app_id);
        Debug.Log("id_Android_banner = " + id_Android_banner);
        Debug.Log("id_Android_interstitial = " + id_Android_interstitial);
        Debug.Log("id_iOS_app_id = " + id_iOS_app_id);
        Debug.Log("id_iOS_banner = " + id_iOS_banner);
        Debug.Log("id_iOS_interstitial = " + id_iOS_interstitial);
        Debug.Log("id_UnityAds_android = " + id_UnityAds_android);
        Debug.Log("id_UnityAds_iOS = " + id_UnityAds_iOS);
    }

    /// <summary>
    /// Created once and given the whole settings record rather than single IDs.
    /// </summary>
    private static void InitMyAds () {
        Debug.Log("BANNER: InitMyAds");
        if (providerMyAds == null) {
            providerMyAds = ObjBase.ROOT.AddComponent<BannerMy>();
            providerMyAds.init(recordAds);
        }
    }

    /// <summary>
    /// Created once, and only when at least one Unity Ads ID is non-null.
    /// </summary>
    private static void InitUnityAds () {
        Debug.Log("InitUnityAds");
        if (providerUnityAds == null) {
            if (id_UnityAds_android != null || id_UnityAds_iOS != null) {
                string appId = id_UnityAds_android;

                providerUnityAds = ObjBase.ROOT.AddComponent<BannerUnityAds>();
                providerUnityAds.init(appId);
            }
        }
    }

    /// <summary>
    /// One BannerAdmob component serves both banner and interstitial. With no app ID, or with
    /// neither unit ID, no component is added, and the static calls that use these slots do
    /// nothing.
    /// </summary>
    private static void InitAdMob () {
        Debug.Log("InitAdMob");
        if (provider == null) {
            string appId = null;
            string adUnitIdBanner = null;
            string adUnitIdInterstitial = null;
            appId = id_Android_app_id;
            adUnitIdBanner = id_Android_banner;
            adUnitIdInterstitial = id_Android_interstitial;
            if (appId != null && (adUnitIdBanner != null || adUnitIdInterstitial != null)) {
                BannerAdmob b = ObjBase.ROOT.AddComponent<BannerAdmob>();
                b.init (appId, adUnitIdBanner, adUnitIdInterstitial, AlignType.BOTTOM);

                if (adUnitIdBanner != null) {
                    provider = b;
                }

                if (adUnitIdInterstitial != null) {
                    providerInterstitial = b;
                }
            }
        }
    }

	/// <summary>
	/// Returns the text "NULL" rather than null, so the result can always be logged or
	/// concatenated.
	/// </summary>
	public static string GetProviderName_Interstitial () {
		if (providerInterstitial != null) {
			return providerInterstitial.Name;
		} else {
			return "NULL";
		}
	}

    /// <summary>
    /// Follows the same fallback as ShowRewardedVideo, except that the house-ads provider is not
    /// considered.
    /// </summary>
    public static string GetProviderName_RewardedVideo () {
        if (providerUnityAds != null) {
            return providerUnityAds.Name;
        } else if (providerInterstitial != null) {
            return providerInterstitial.Name;
        } else {
            return "NULL";
        }
    }

	public static Vector2 getSize () {
		if (provider != null) {
			return provider.bannerSize ();
		} else {
			return Vector2.zero;
		}
	}

	/// <summary>
	/// Before the settings are loaded, this queues a banner for when the download completes. After
	/// that, it shows the banner at once.
	/// </summary>
	public static void Create () {
		if (recordAds == null) {
			Init(true);
		} else {
			CreateAdMob ();
		}
	}

	/// <summary>
	/// Creates the AdMob provider lazily. If InitAdMob could not create it, nothing is shown.
	/// </summary>
	private static void CreateAdMob () {
		if (provider != null) {
			provider.showBanner();
        } else {
            InitAdMob();
            if (provider != null) {
                provider.showBanner ();
            }
        }
	}

    public static void HideBanner () {
		if (provider != null) {
			provider.hideBanner ();
		}
	}

    public static void ShowBanner () {
		if (provider != null) {
			provider.showBanner ();
		}
	}

	/// <summary>
	/// Clearing showBannerOnStart stops a download that is still running from showing the banner
	/// when it finishes.
	/// </summary>
	public static void Close () {
        showBannerOnStart = false;
		if (provider != null) {
			provider.hideBanner ();
		}
		if (providerInterstitial != null) {
			providerInterstitial.hideBanner ();
		}
	}

	/// <summary>
	/// House ads win only when a video is ready. Otherwise the answer of the next existing provider
	/// is final: if Unity Ads exists but has nothing loaded, the result is false and
	/// providerInterstitial is not asked.
	/// </summary>
	public static bool HasRewardedVideo () {
        if (providerMyAds != null && providerMyAds.hasRewardedVideo()) {
            return true;
        } else if(providerUnityAds != null) {
            return providerUnityAds.hasRewardedVideo();
        } else if(providerInterstitial != null) {
            return providerInterstitial.hasRewardedVideo();
        } else {
            return false;
        }
	}

	/// <summary>
	/// LoadAdsFromUrl may start the download; the banner is left as it is. House ads are always
	/// requested, plus Unity Ads or, if there is no Unity Ads provider, the interstitial provider.
	/// </summary>
	public static void RequestRewardedVideo () {
        LoadAdsFromUrl();

        if (providerMyAds != null) {
            providerMyAds.videoRequested = true;
            providerMyAds.requestRewardedVideo();
        }

        if (providerUnityAds != null) {
            providerUnityAds.videoRequested = true;
            providerUnityAds.requestRewardedVideo();
        } else if (providerInterstitial != null) {
            providerInterstitial.videoRequested = true;
            providerInterstitial.requestRewardedVideo();
        }
    }
    
    /// <summary>
    /// Read by InitAds after the download completes. Init sets it and Close clears it.
    /// </summary>
    private static bool showBannerOnStart = false;

	/// <summary>
	/// Each branch that shows a video stamps both timers. When no provider exists at all, or Unity
	/// Ads has no video loaded, onComplete receives -1.
	/// </summary>
	public static void ShowRewardedVideo (Action<int> onComplete) {
        if (providerMyAds != null && providerMyAds.hasRewardedVideo()) {
            providerMyAds.showRewardedVideo(onComplete);
            lastInterstitialTime = lastVideoTime = Time.time;
        } else if(providerUnityAds != null) {
            if(providerUnityAds.hasRewardedVideo()) {
                providerUnityAds.showRewardedVideo(onComplete);
                lastInterstitialTime = lastVideoTime = Time.time;
            } else if (onComplete != null) {
                onComplete(-1);
            }
        } else if(providerInterstitial != null) {
            providerInterstitial.showRewardedVideo(onComplete);
            lastInterstitialTime = lastVideoTime = Time.time;
        } else {
            if (onComplete != null) {
                onComplete(-1);
            }
        }
	}

	/// <summary>
	/// Example: with lastVideoTime at 100, this is true only once Time.time exceeds 400 and a video
	/// is ready.
	/// </summary>
	public static bool RequiredRewardedVideo () {
		if (Time.time - lastVideoTime > minVideoDelay && HasRewardedVideo ()) {
			return true;
		}
		return false;
	}

	public static bool HasInterstitial () {
		if (providerInterstitial != null) {
			return providerInterstitial.hasInterstitial ();
        } else {
			return false;
		}
	}

	public static void RequestInterstitial () {
        LoadAdsFromUrl();
        if (providerInterstitial != null) {
			providerInterstitial.requestInterstitial ();
		}
	}

	/// <summary>
	/// When no interstitial is ready, onComplete runs at once so the caller's flow continues. Only
	/// a real show stamps the timer.
	/// </summary>
	public static void ShowInterstitial (UnityAction onComplete) {
		if (providerInterstitial != null && providerInterstitial.hasInterstitial ()) {
			providerInterstitial.showInterstitial (onComplete);
            lastInterstitialTime = Time.time;
        } else {
            if (onComplete != null) {
                onComplete ();
            }
        }
	}

	/// <summary>
	/// Example: with lastInterstitialTime at 50, this becomes true at Time.time 230 if an
	/// interstitial is ready.
	/// </summary>
	public static bool RequiredInterstitial () {
		if (Time.time - lastInterstitialTime >= minInterstitialDelay && HasInterstitial ()) {
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// Falls back to the interstitial provider's visibility when there is no banner provider.
	/// </summary>
	public static bool IsVisible () {
		if (provider != null) {
			return provider.isVisible ();
		} else if (providerInterstitial != null) {
			return providerInterstitial.isVisible ();
		} else {
			return false;
		}
	}

    /// <summary>
    /// Returns null when XMLStoreClass yields nothing for the file.
    /// </summary>
    private static RecordAds LoadAds (string fileName) {
        object result = XMLStoreClass.LoadFromEncrypted(typeof(RecordAds), fileName);
        if (result != null) {
            return (RecordAds)result;
        }
        return null;
    }

    private static void LoadAds () {
        recordAds = LoadAds(AdsFileName);
    }

    private static string AdsFileName {
        get {
            return "com.example.rooms.ads";
        }
    }

    /// <summary>
    /// If both the download and the local load failed, this builds a one-entry record from the
    /// current static IDs, so a file is written and recordAds is no longer null.
    /// </summary>
    private static void SaveAds () {
        if (recordAds == null) {
            recordAds = new RecordAds();
            recordAds.ads = new RecordAdsData[1];
            recordAds.ads[0] = new RecordAdsData();
            recordAds.ads[0].id_Android_app_id = id_Android_app_id;
            recordAds.ads[0].id_Android_banner = id_Android_banner;
            recordAds.ads[0].id_Android_interstitial = id_Android_interstitial;

            recordAds.ads[0].id_iOS_app_id = id_iOS_app_id;
            recordAds.ads[0].id_iOS_banner = id_iOS_banner;
            recordAds.ads[0].id_iOS_interstitial = id_iOS_interstitial;

            recordAds.ads[0].id_UnityAds_android = id_UnityAds_android;
            recordAds.ads[0].id_UnityAds_iOS = id_UnityAds_iOS;
        }
        XMLStoreClass.SaveToEncrypted(recordAds, AdsFileName);
    }

    /// <summary>
    /// ieLoadAdsFromUrl is never cleared, so the download runs at most once per session. The
    /// coroutine runs on the root object's MonoBehaviour.
    /// </summary>
    private static void LoadAdsFromUrl () {
        if (ieLoadAdsFromUrl == null) {
            ieLoadAdsFromUrl = IELoadAdsFromUrl(xml_url + AdsFileName);
            ObjBase.ROOT.GetComponent<MonoBehaviour>().StartCoroutine(ieLoadAdsFromUrl);
        }
    }

    private static IEnumerator ieLoadAdsFromUrl;
    /// <summary>
    /// The raw response is written beside AdsFileName and parsed back through LoadAds, so the
    /// downloaded text must be in the format LoadFromEncrypted reads; the stored copy stays until
    /// SaveAds. A network error passes null.
    /// </summary>
    private static IEnumerator IELoadAdsFromUrl (string url) {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null && www.text != null) {
            System.IO.File.WriteAllText ((XMLStoreClass.getPath() + AdsFileName + ".new"), www.text);
            OnLoadAdsFromUrlComplete(LoadAds(AdsFileName + ".new"));
        } else {
            OnLoadAdsFromUrlComplete(null);
        }
    }

    /// <summary>
    /// Either way, the record is saved and the providers are initialised next.
    /// </summary>
    private static void OnLoadAdsFromUrlComplete (RecordAds res) {
        if (res != null) {
            Debug.Log(". . . . . . BANNER data load complete: SUCCESS");
            recordAds = res;
        } else {
            Debug.Log(". . . . . . BANNER data load complete: FAIL");
            LoadAds();
        }
        
        SaveAds();
        InitAds();
    }

    /// <summary>
    /// Runs on each provider component. Face-up, face-down and unknown readings are ignored, and
    /// orient changes only when a refresh is done. While any banner is visible and this instance
    /// has no interstitial ready, one is requested at most every 15 real-time seconds.
    /// </summary>
    private void Update () {
        if(isVisible()) {
            DeviceOrientation newOr = Input.deviceOrientation;
            if(orient != newOr && newOr != DeviceOrientation.FaceDown && newOr != DeviceOrientation.FaceUp && newOr != DeviceOrientation.Unknown) {
                refreshAd();
                orient = Input.deviceOrientation;
            }
        }

        if (lastRequestTime >= 0 && Time.time - lastRequestTime > 7)
        {
            lastRequestTime = Time.time;
            refreshAd();
        }

        if (IsVisible() && Time.realtimeSinceStartup - lastInterstitialRequestTime > 15 && !hasInterstitial()) {
            requestInterstitial();
            lastInterstitialRequestTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Overloads for the different provider kinds. The base versions do nothing.
    /// </summary>
    public virtual void init (string publisher_id, string banner_id, string interstitial_id, AlignType align) {}
    public virtual void init (string app_id, string app_key) { }
    public virtual void init(string app_id) {}
    public virtual void init (RecordAds ads) {}
    public virtual void showBanner () {}
	public virtual void hideBanner () {}
	public virtual void requestInterstitial () {}
	public virtual void showInterstitial (UnityAction onComplete) {}
	public virtual bool hasInterstitial () {return false;}
	/// <summary>
	/// The base version only sets the flag.
	/// </summary>
	public virtual void requestRewardedVideo () {videoRequested = true;}
	public virtual void showRewardedVideo (Action<int> onComplete) {}
	public virtual bool hasRewardedVideo () {return false;}
	/// <summary>
	/// Defaults to true, so Update's orientation check runs for providers that do not override it.
	/// </summary>
	public virtual bool isVisible () {return true;}
	public Vector2 bannerSize () {
		return new Vector2 (bannerW, bannerH);
	}

	public virtual string Name {
		get {
			return "default";
		}
	}

	/// <summary>
	/// The base does nothing. Update calls it on orientation changes and on the timed refresh.
	/// </summary>
	public virtual void refreshAd () {

	}
}
