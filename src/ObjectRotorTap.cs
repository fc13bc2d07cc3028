/*
 * Rotates a piece in steps of angleStep about axisRotor, one step per tap, using a tween. The
 * tracked angle thisRotation is compared with startRotation within half a step. Start can jump to
 * a random non-zero step so the piece begins unsolved. Landing back on the start angle after a
 * change sends onZeroMessage and can disable the collider. Each completed rotation reports the
 * instance id through onRotationCompleteAction.
 */
using UnityEngine;

public class ObjectRotorTap : TouchObject {
	
	float startRotation;
	float thisRotation;

	public float angleStep = 90f;
	public Vector3 axisRotor = Vector3.forward;
	public float delayTap = 1f;
	public bool randomStartRotation = true;
	public string onZeroMessage;
	public bool linear;
	public bool blockOnZero;
	public System.Action<int> onRotationCompleteAction;
	
	float startTime = -1.0f;
	float lastRotation;

	void Start () {
		if(randomStartRotation){
			// angleStep 90 gives 4 steps; Random.Range(1,4) picks 1 to 3, so the start is 90, 180
			// or 270 degrees, never zero.
			int stepCount = Mathf.FloorToInt(360/angleStep);
			int i = Random.Range(1, stepCount);
			float ang = i*angleStep;
			RotateOn(ang, 0);
		}else{
			// In the random case RotateOn sets startTime, and isRotated waits on it either way.
			startTime = Time.time;
		}
	}

	bool isEqualAngles(float a, float b){
		float ds = Mathf.Abs(b-a);
		// |b-a| is reduced modulo 360 and must be under half a step; with step 90, angles 0 and
		// 400 give 40 and count as equal.
		ds-=Mathf.Floor(ds/360)*360;
		if(ds<angleStep/2){
			return true;
		}
		return false;
	}

	public bool isRotated(){
		bool result = true;
		// Until delayTap has passed since the last rotation, the piece always counts as rotated.
		if(startTime>=0f && Time.time>startTime+delayTap){
			if(isEqualAngles(startRotation, thisRotation)){
				result = false;
			}
		}
		return result;
	}

	public void Activate(){
		if(startTime<0f || Time.time>startTime+delayTap){
			// The tween lasts 90% of delayTap, so it finishes before the next tap is accepted.
			RotateOn(angleStep, delayTap*0.9f);
		}
	}
	
	public void RotateOn(float angle, float dt){
		string looptype = "none";
		string easetype = "easeInOutSine";
		lastRotation = thisRotation;
		thisRotation+=angle;
		thisRotation-=Mathf.Floor(thisRotation/360f)*360f;
		if(dt>0){
			if(linear){
				easetype = "linear";
			}
			// The amount is given in full turns, hence the division by 360.
			Vector3 dRotationvector = axisRotor*angle/360;
			iTween.RotateBy(gameObject, Hash("amount",dRotationvector,
			                                "time",dt, 
			                                "looptype",looptype, 
			                                "easetype",easetype,
			                                "oncomplete","onRotateComplete"));
		}else{
			// A zero duration rotates instantly and calls the completion handler directly.
			gameObject.transform.Rotate(axisRotor, angle);
			onRotateComplete();
		}
		startTime = Time.time;
	}


	void onRotateComplete(){
		// Fires only when the angle actually changed and landed on the start angle.
		if(lastRotation!=thisRotation && isEqualAngles(startRotation, thisRotation)){
			lastRotation = thisRotation;
			if(onZeroMessage!=null && onZeroMessage.Length>0){
				SendMessage(onZeroMessage);
			}
			if(blockOnZero && GetComponent<Collider>()!=null){	
				GetComponent<Collider>().enabled = false;
			}
		}
		if(onRotationCompleteAction!=null){
			onRotationCompleteAction(gameObject.GetInstanceID());
		}
	}

	protected override void onTapAction(){
		Activate();
	}
}
