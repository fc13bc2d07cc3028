/*
 * Review prompt with three buttons. Yes stops the review timer and opens the store URL, No stops
 * it, Later resets it with 1800, and closing resets it with no argument. Every action saves the
 * account and sets toKill.
 */
using UnityEngine;

public class MenuReview : Menu
{
	public MenuReview()
	{
	}

	protected override void init() {
		MenuClass.SetButtonAction( gameObject, "button-yes", onYes);
		MenuClass.SetButtonAction( gameObject, "button-later", onLater);
		MenuClass.SetButtonAction( gameObject, "button-no", onNo);
	}


	private void onYes() {
		Debug.Log( "onYes");
		ACCOUNT.StopReviewTime();
		ACCOUNT.Save();
		toKill = true;
	
		Application.OpenURL(ACCOUNT.GetStoreURL());
	}

	private void onNo() {
		Debug.Log( "onNo");
		ACCOUNT.StopReviewTime();
		ACCOUNT.Save();
		toKill = true;
	}

	private void onLater() {
		Debug.Log( "onLater");
		const uint TIME = 60*30;
		ACCOUNT.ResetReviewTime(TIME);
		ACCOUNT.Save();
		toKill = true;
	}

	protected override void onClose() {
		ACCOUNT.ResetReviewTime();
		ACCOUNT.Save();
		toKill = true;
	}
}
