/*
 * Moves x and y scale linearly between scaleMin and scaleMax. A tap heads toward whichever limit
 * is farther, and messages choose a direction; Update_This stops once a limit is reached.
 */
using UnityEngine;

public class ObjectScaleUpDown : TouchObject {

	public Vector2 scaleMin = Vector2.zero;
	public Vector2 scaleMax = Vector2.one;
	public bool startFromMin = false;
	public float scaleTime = 1; //sec to max scale
	public string messageScaleUp;
	public string messageScaleDown;
	
	int dir = 0;
	
	void Awake () {
		if(startFromMin){
			transform.localScale = new Vector3(scaleMin.x, scaleMin.y, transform.localScale.z);
		}
	}
	
	protected override void Update_This () {
		if(dir!=0){
			// Covers the full range in scaleTime seconds: a range of 1 with scaleTime 2 adds 0.5
			// per second.
			Vector2 scaleStep = dir*(scaleMax-scaleMin)*Time.deltaTime/scaleTime;
			Vector3 currScale = transform.localScale;
			currScale.x = Mathf.Min(Mathf.Max(scaleMin.x, currScale.x+scaleStep.x), scaleMax.x);
			currScale.y = Mathf.Min(Mathf.Max(scaleMin.y, currScale.y+scaleStep.y), scaleMax.y);
			transform.localScale = currScale;
			// Clamping puts each axis exactly on a limit, so this exact equality test does hold.
			if((scaleMax-new Vector2(currScale.x, currScale.y)).magnitude==0 ||
			   (new Vector2(currScale.x, currScale.y)-scaleMin).magnitude==0){
				dir = 0;
			}
		}
	}
	
	protected override void onTapAction(){ //scale by tap!
		Vector2 scaleThis = transform.localScale;
		// At scale 0.3 with a range of 0 to 1, the maximum is farther, so the object grows.
		if((scaleMax-scaleThis).magnitude>(scaleThis-scaleMin).magnitude){
			dir = 1;
		}else{
			dir = -1;
		}
	}
	
	protected override void CatchMessage(string message){
		if(message!=null && message.Length>0){
			if(message==messageScaleUp){
				dir = 1;
			}
			if(message==messageScaleDown){
				dir = -1;
			}
		}
	}
}
