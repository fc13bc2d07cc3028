/*
 * Holds one ad configuration record. It carries ad unit ids per platform, a list of app ids, and
 * the media links, store links and delay used for the ad, plus a text dump of every field.
 */
using System.Collections.Generic;
public class RecordAdsData
{

	public List<string> app_ids;

	public string id_Android_app_id;
	
	public string id_Android_banner;
	
	public string id_Android_interstitial;

	public string id_iOS_app_id;
	
	public string id_iOS_banner;
	
	public string id_iOS_interstitial;

	public string id_UnityAds_android;
	
	public string id_UnityAds_iOS;
	//Ads 特有字段
	// Android and iOS Share
	public string ads_id;
	public string video_url;
	public string pic_url;
	public string goto_url_ios;
	public string goto_url_android;
	public int delay_mins;
	
	public string ToString() {
		// app_ids is rendered as a bracketed, comma-separated list, e.g. [a, b]; a null or empty
		// list gives [].
		string str = "[";
		if(app_ids != null && app_ids.Count > 0) {
			for(int i = 0; i < app_ids.Count; i++) {
				if(i > 0) {
					str += ", ";
				}
				str += app_ids [i];
			}
		}
		str += "]";
		// The store links are printed under the shorter names url_ios and url_android.
		return "{id_Android_app_id=" + id_Android_app_id + ", id_Android_banner=" + id_Android_banner + ", id_Android_interstitial=" + id_Android_interstitial
			+ ", id_iOS_app_id=" + id_iOS_app_id + ", id_iOS_banner=" + id_iOS_banner + ", id_iOS_interstitial=" + id_iOS_interstitial
			+ ", id_UnityAds_android=" + id_UnityAds_android + ", id_UnityAds_iOS=" + id_UnityAds_iOS
				+ ", ads_id=" + ads_id + ", app_ids=" + str + ", delay_mins=" + delay_mins + ", video_url=" + video_url + ", pic_url=" + pic_url 
			+ ", url_ios=" + goto_url_ios + ", url_android=" + goto_url_android + "}";
	}
}
