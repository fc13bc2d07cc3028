/*
 * Fills the results screen from SCENE.currResult, currAward and currQuest. Each value is written
 * to its assigned UI Text field, or, when that field is unassigned, to a named child through
 * MenuClass. The buttons send STARTLEVEL messages for exit, replay or the next quest. Kill defers
 * DoKill: a full account kills at once, and otherwise a review menu or an interstitial ad may come
 * first. Their completion sets toKill, which Update_This turns into DoKill on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SceneResult : SCENE {

	public Text textTime;
	public Text textTimeBest;
	public Text textTitle;
	public Text textInfo;
	public Text textAward;
	public List<Image> starsImages;
	public Sprite starFull;
	public Sprite starEmpty;

	private bool toKill		= false;
	private Menu menuReview;

	protected override void Init()
	{
		if ( SCENE.currQuest == null ) {
			SCENE.currQuest = Task.GetQuest(0);
		}

		float time	= 0;

		// With no result stored, the time shows as zero and every star is empty.
		if ( SCENE.currResult != null ) {
			time		= SCENE.currResult.time;
			SetStars(SCENE.currResult.stars);
		} else {
			SetStars(0);
		}

		// "---" is shown when no award was calculated.
		string award	= SCENE.currAward != null ? SCENE.currAward.money.ingame.ToString() : "---";
		
		if ( textAward != null ) {
			textAward.text	= award;
		} else {
			MenuClass.SetText(gameObject, "txt-award", award);
		}

		string txt = SCENE.currQuest.text_result.getString();
		
		if ( textInfo != null ) {
			textInfo.text	= txt;
		} else {
			// The named-child path wraps the text with formatString at 30.
			txt = PUBLIC.formatString(txt, 30);
			MenuClass.SetText(gameObject, "txt-info", txt);
		}

		string nameTime	= timeToString(time);
		
		if ( textTime != null ) {
			textTime.text	= nameTime;
		} else {
			MenuClass.SetText(gameObject, "txt-time", nameTime);
		}

		string nameTimeBest	= timeToString(ACCOUNT.GetTime(SCENE.currQuest.id));

		if ( textTimeBest != null ) {
			textTimeBest.text	= nameTimeBest;
		} else {
			// On the named-child path, the best time is prefixed with "/ " so it reads after the
			// current time.
			MenuClass.SetText(gameObject, "txt-time-best", "/ " + nameTimeBest);
		}
	}

	private string timeToString(float time)
	{
		// Splits seconds into h, m and s, padding seconds and minutes to two digits. For example,
		// 65 gives "01:05", and 3725.9 gives "1:02:05" with an unpadded hour.
		int h		= Mathf.FloorToInt(time / 3600.0f);
		int m		= Mathf.FloorToInt((time - h * 3600.0f) / 60.0f);
		int s		= Mathf.FloorToInt(time - h * 3600 - m * 60);
		
		string str	= s.ToString();
		if ( s < 10 ) {
			str		= "0" + str;
		}
		str			= m.ToString() + ":" + str;
		if ( m < 10 ) {
			str		= "0" + str;
		}

		if ( h > 0 ) {
			str		= h.ToString() + ":" + str;
		}
		
		return str;
	}

	void SetStars(int stars)
	{
		// The Image list path handles any number of stars. The fallback expects exactly three
		// objects, named star-1 to star-3.
		if ( starsImages != null && starsImages.Count > 0 ) {
			for ( int i = 0; i < starsImages.Count; i ++ ) {
				starsImages[i].sprite	= (i < stars) ? starFull : starEmpty;
			}
		} else {

			SpriteTextureMap2D[] starMaps = new SpriteTextureMap2D[3];

			for (int i = 0; i < starMaps.Length; i ++ ) {
				starMaps[i]	= findWithNameDeep("star-" + (i + 1).ToString()).GetComponent<SpriteTextureMap2D>();
				if ( (i + 1) <= stars ) {
					starMaps[i].setPictureName("star-full.png");
				} else {
					starMaps[i].setPictureName("star-empty.png");
				}
			}
		}
	}

	//----------------------------------------

	public void OnExit() {
		SendMessage("STARTLEVEL:main");
	}
	
	public void OnReplay() {
		string sceneName	= "scene-1";
		
		if ( SCENE.currQuest != null ) {
			sceneName	= SCENE.currQuest.scene_name;
		}

		SendMessage("STARTLEVEL:" + sceneName);
	}

	public void OnNext() {
		// The next scene name is read before currQuest advances to the next quest.
		string sceneName	= SCENE.GetNextSceneName();
		
		if ( SCENE.currQuest != null ) {
			SCENE.currQuest	= Task.GetNextQuest(SCENE.currQuest.id);
		}

		SendMessage("STARTLEVEL:" + sceneName);
	}

	//----------------------------------------

	public override void Kill()
	{
		if ( ACCOUNT.IsFull() )
			DoKill();
		else
			if ( ACCOUNT.ReviewRequired() && !menuReview ) {
				ShowReview();
			} else {
				if (BANNER.RequiredInterstitial()) {
					BANNER.ShowInterstitial(ShowAdsComplete);
				} else {
					DoKill();
				}
			}
	}

	void ShowAdsCompleteInt(int award)
	{
		ShowAdsComplete();
	}

	void ShowAdsComplete()
	{
		toKill	= true;
	}


	private void ShowReview()
	{
		if ( !menuReview ) {
			menuReview = PUBLIC.OpenMenu("MENU-REVIEW", 0.5f).GetComponent<Menu>();
			menuReview.SetOnKillAction(ShowReviewComplete);
			menuReview.gameObject.SetActive(true);
		}
	}
	
	void ShowReviewComplete()
	{
		menuReview	= null;
		toKill		= true;
	}

	protected override void Update_This()
	{
		// Cleared before DoKill, so the kill runs once per request.
		if ( toKill ) {
			toKill	= false;
			DoKill();
		}
	}

	protected override void CatchMessage(string message)
	{

	}

}
