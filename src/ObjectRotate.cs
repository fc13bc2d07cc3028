/*
 * Spins the object about z with an iTween rotate-by, started in Awake, by a tap, or by a matching
 * message that enables tapping.
 */
using UnityEngine;

public class ObjectRotate : TouchObject {
	
	public bool startOnAwake;
	public string messageToStart;
	public bool loop;
	public bool linear;
	public float rotationTime = 1;
	public float rotationNumber = 1;
	public int dir = 1;
	
	float startTime = -1f;
	
	void Awake () {
		if(startOnAwake){
			activate();
		}
	}
	
	void activate(){
		// A new start is ignored while the previous rotation is still within its rotationTime.
		if(startTime<0f || Time.time>startTime+rotationTime){
			startTime=Time.time;
			string looptype = "none";
			string easetype = "easeInOutSine";
			if(linear){
				easetype = "linear";
			}
			// Looping forces linear easing so successive turns join without slowing.
			if(loop){
				looptype = "loop";
				easetype = "linear";
			}
			// The amount counts full turns, so rotationNumber 2 with dir -1 gives two turns in the
			// negative direction.
			iTween.RotateBy(gameObject, Hash("amount",new Vector3(0,0, rotationNumber*dir),"time",rotationTime, 
			                          "looptype",looptype, 
			                          "easetype",easetype));
		}
	}
	
	protected override void CatchMessage(string message){
		if(message!=null && message.Length>0 && message==messageToStart){
			activateOnTap();
		}
	}
	
	protected override void onTapAction(){
		activate();
	}
}
