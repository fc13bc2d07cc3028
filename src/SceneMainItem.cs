/*
 * Draws one level tile from a quest record and reports taps on it. Whichever of Init and Start
 * runs second calls Redraw, so the tile renders in either call order.
 */
using System;
using UnityEngine;



public class SceneMainItem : TouchObject {
	private Action<string> onTap;
	private RecordQuest recordQuest;
	private int index = -1;
	private bool started;
	
	
	public void Init(RecordQuest recordQuest, int index, Action<string> onTap){
		this.recordQuest = recordQuest;
		this.index = index;
		this.onTap = onTap;
		// Before Start has run, drawing waits for Start.
		if (started)
			Redraw ();
	}
	
	
	void Start () {
		started = true;
		if (GetComponent<Collider>()==null)
			gameObject.AddComponent<BoxCollider>();
		Redraw ();
	}
	
	
	void Redraw(){
		if (recordQuest != null){
			var ind = Task.GetQuestIndex(recordQuest.id);
			if (Task.IsAvailableQuest(recordQuest.id)){
				// A level opens without the label if its position is below the free count, or if
				// the account is full.
				if (ind < ACCOUNT.MaxFreeLevelsTotal() || ACCOUNT.IsFull ()){

					SetActive(gameObject, "txt-full", false);

				}
				else {
					SetActive(gameObject, "txt-index", false);
					MenuClass.SetText (gameObject, "txt-full", RecordLocalization.getStringLoc ("full-version").getString ().ToUpper ());
				}
                MenuClass.SetPicture(gameObject, "pic", recordQuest.GetScreenName() + ".png");
				MenuClass.SetText(gameObject, "txt-index", index.ToString());
				SetStars(ACCOUNT.GetStars(recordQuest.id));
			}
			else{
				if (ind < ACCOUNT.MaxFreeLevelsTotal () || ACCOUNT.IsFull ())
					MenuClass.SetText (gameObject, "txt-full", RecordLocalization.getStringLoc ("locked").getString ().ToUpper ());
				else
					MenuClass.SetText (gameObject, "txt-full", RecordLocalization.getStringLoc ("full-version").getString ().ToUpper ());
				MenuClass.SetPicture(gameObject, "pic", "xxx");
				MenuClass.SetText (gameObject, "txt-index", string.Empty);
				// The collider is switched off only when the quest has a non-negative index.
				if (ind >= 0)
					GetComponent<Collider>().enabled = false;
				SetStars(-1);
			}
		}
		else{
			gameObject.SetActive(false);
		}
	}


	void SetStars(int stars){
		for (var i = 0; i < 3; i++){
			var star = findWithNameDeep("star-" + (i + 1).ToString());
			// With stars = 2, star-1 and star-2 show full and star-3 empty; zero or less hides all
			// three.
			if (stars > 0){
				var name = "star-full.png";
				if (i + 1 > stars)
					name = "star-empty.png";
				star.GetComponent<SpriteTextureMap2D>().setPictureName(name);
			}
			else{
				star.SetActive(false);
			}
		}
	}


	void setStarsRequired(int stars){
		if (stars > 0)
			MenuClass.SetText(gameObject, "txt-stars", stars.ToString());
		else {
			var obj = findWithNameDeep("stars-required");
			if (obj != null)
				obj.SetActive(false);
		}
	}
	
	
	protected override void onTapAction ()
	{
		// Taps are ignored until Init supplies both a record and a callback.
		if (recordQuest!=null && onTap!=null)
			onTap(recordQuest.id);
	}
	
}
