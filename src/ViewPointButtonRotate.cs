/*
 * Rotation puzzle: taps on two arrow objects inside the skin rotate a named rotor by a fixed step
 * around an axis with iTween, and every rotation while available completes the point.
 */
using System;
using UnityEngine;

public class ViewPointButtonRotate : ViewPoint {

	public string arrowLeftName = "arrow-left";
	public string arrowRightName = "arrow-right";
		
	public string rotorName;
	
	public float rotateTime = 1.0f;
	public float rotateStep = 90f;
	public Vector3 axis = Vector3.up;
	
	private GameObject rotor;

	/// <summary>
	/// Runs on every Restart; the arrows get a collider and a TouchObject handler if they lack
	/// them.
	/// </summary>
	protected override void init(){
		isDone = false;
		
		skin = GameObject.Find(skinName);
		attachButton(skin, arrowLeftName, onLeft);
		attachButton(skin, arrowRightName, onRight);
		
		rotor = GameObject.Find(rotorName);
	}
	
	private void attachButton(GameObject objParent, string buttonName, Action action){
		GameObject button = ObjBase.findWithNameDeep(objParent, buttonName);
		
		if (button.GetComponent<Collider>() == null){
			button.AddComponent<BoxCollider>();
		}
		
		TouchObject to = button.GetComponent<TouchObject>();
		if (to == null) to = button.AddComponent<TouchObject>();

		to.onTapActionExtern = action;
	}
	
	private void onLeft(){
		onRotate(rotateStep);
	}
	
	private void onRight(){
		onRotate(-rotateStep);
	}
	
	private void onRotate(float a){
		
		if (isAvailable) {
			// iTween's RotateBy takes whole turns, so the angle is divided by 360; e.g. a 90° step
			// gives 0.25 along the axis.
			Vector3 amt = axis * a / 360;
			iTween.RotateBy (rotor, iTween.Hash ("amount", amt, "time", rotateTime, "easetype", "linear"));
		
			playAudio(audioReaction);

			isDone = true;
			Complete ();
		}
	}
	
	public override void Restart(){
		base.Restart();
		isDone = false;
	
	}
	
	/// <summary>
	/// Drops the collider only until the first rotation sets isDone.
	/// </summary>
	protected override void OnFocusIn (){
		if (!isDone && isAvailable){
			GetComponent<Collider>().enabled = false;
		}
	}
	
	protected override void OnFocusOut (){
		GetComponent<Collider>().enabled = true;
	}
	
}
