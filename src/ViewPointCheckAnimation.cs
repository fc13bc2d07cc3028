/*
 * Completes when each named object's default animation clip sits at its target phase, checked
 * every frame while available: the fraction in animationPhases times the clip length, within
 * precision seconds.
 */
using UnityEngine;

public class ViewPointCheckAnimation : ViewPoint {

	public string[] itemsNames;
	public float[] animationPhases;
	private GameObject[] items;
	
	public float precision = 0.1f;
	
	protected override void init(){
		isDone = false;
		
		items = new GameObject[ itemsNames.Length];
		
		for (int i = 0; i < itemsNames.Length; i++){
			items[i] = GameObject.Find(itemsNames[i]);
		}
	}
	
	private AnimationState getAnimationState(GameObject obj){
		Animation anim = obj.GetComponent<Animation>();
		
		if(anim != null){
			return anim[anim.clip.name];
		}
		return null;
	}
	
	private bool isOk(){
		if(items != null){
			for (int i = 0; i < items.Length; i++){
				AnimationState anim = getAnimationState(items[i]);
				
				// E.g. phase 0.5 of a 4 s clip targets 2 s; with precision 0.1 a time of 2.05
				// passes and 2.2 fails.
				float phaseTime = animationPhases[i] * anim.length;
				float delta = Mathf.Abs(anim.time - phaseTime);
				
				if( delta > precision){
					return false;
				}
			}
			
			return true;
		} 
		
		return false;
	}
	
	protected override void onUpdateAlways(){
		if (	!isDone 
		    && 	isAvailable 
		    &&	isOk()){
				isDone = true;
				Complete();
		}
	}

}
