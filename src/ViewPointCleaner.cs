/*
 * Cleaning puzzle: every child of the skin becomes a ViewPointCleaner_Item wiped by dragging;
 * items are enabled only while the point has focus, and the point completes once each item has
 * reported clean.
 */
using UnityEngine;

public class ViewPointCleaner : ViewPoint {

	public AudioClip[] actionSounds;
	
	private GameObject[] items;
	
	private int count = 0;

	private float lastCheckTime;
	
	protected override void init(){
		isDone = false;

		GameObject skin = getSkin();
		
		items = new GameObject[ skin.GetComponent<Transform>().childCount];
		
		for(int i = 0; i < items.Length; i++){
			items[i]  = skin.GetComponent<Transform>().GetChild(i).gameObject;
			
			ViewPointCleaner_Item vpcItem = items[i].AddComponent<ViewPointCleaner_Item>();
			vpcItem.onCompleteAction = onClean;
			vpcItem.audioActions = actionSounds;
			vpcItem.Enabled(false);
		}
	}
	
	/// <summary>
	/// Counting stops at the item total, so extra callbacks cannot push it past.
	/// </summary>
	private void onClean(){
		if (	count < items.Length){
			count++;
			checkComplete();
		}
	}
	
	private void checkComplete(){
		if(!isDone && count >= items.Length){
			isDone = true;

			Complete();
		}
	}
	
	protected override void OnFocusIn (){
		if (isAvailable && !isComplete){
			GetComponent<Collider>().enabled = false;
			foreach (GameObject item in items){
				item.GetComponent<ViewPointCleaner_Item>().Enabled(true);
			}
		}
	}
	
	protected override void OnFocusOut (){
		GetComponent<Collider>().enabled = true;
		foreach (GameObject item in items){
			item.GetComponent<ViewPointCleaner_Item>().Enabled(false);
		}
	}
	
	/// <summary>
	/// Polls every half second while focused, which also completes a skin with no children, since 0
	/// cleaned covers 0 items.
	/// </summary>
	protected override void onUpdate(){
		if (!isDone && Time.time - lastCheckTime > 0.5f){
			checkComplete();
			lastCheckTime = Time.time;
		}
	}
}
