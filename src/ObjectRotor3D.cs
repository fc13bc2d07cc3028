/*
 * Turns a touch-driven rotor about rotorAxis. A touch on its collider claims a shared static flag,
 * so only one rotor turns at a time. While the touch is held, each frame's change in touch
 * position becomes an angle scaled by rotorRate. That angle is swept around the object's screen
 * center, or is a linear slide along touchAxis. Release clears the state.
 */
using UnityEngine;

public class ObjectRotor3D : TouchObject {
	
	public bool randomOnStart;
	bool isTouch = false;
	
	float currAngle = 0.0f;
	
	public Vector3 rotorAxis = Vector3.forward;
	public float rotorRate = 1.0f;
	public Vector2 touchAxis = Vector3.zero;

	Vector2 lastTouchPoint = NULL_VECTOR2;	
	Vector2 corePoint = NULL_VECTOR2;
	
	/// <summary>
	/// Shared by all instances; cleared in Start when no touch is down and in StopRotation.
	/// </summary>
	static bool touchedAlready = false;
	
	void Start () {
		if(getTouchPointScreen()==NULL_VECTOR2){
			touchedAlready = false;
		}
		onTouchActionExternId = onTouch;
		if(randomOnStart){
			AddCurrAngle(Random.Range(5f, 355f));
		}
	}
	
	public float GetCurrAngle(){
		return currAngle;
	}
	
	public void AddCurrAngle(float dAngle){
		currAngle+=dAngle;
		// Wraps the angle into 0 to 360 and then shifts the upper half down, so 370 becomes 10 and
		// 200 becomes -160.
		currAngle-=Mathf.Floor(currAngle/360f)*360f;
		if(currAngle>=180f){
			currAngle-=360f;
		}
		transform.Rotate(rotorAxis, dAngle);
	}
	
	public void StopRotation(){
		corePoint = NULL_VECTOR2;
		lastTouchPoint = NULL_VECTOR2;
		isTouch = false;
		touchedAlready = false;
	}
	
	void onTouch(int id){
		if(!touchedAlready){
			isTouch = true;
			touchedAlready = true;
		}
	}
	
	float rotorAngle(Vector2 touchPoint, Vector2 lastTouchPoint, Vector2 corePoint){
		Vector2 vector = touchPoint-corePoint;
		Vector2 lastVector = lastTouchPoint-corePoint;
		// The sign of the cross product's z gives the turn direction; Vector3.Angle gives the
		// unsigned size.
		Vector3 nro = Vector3.Cross(vector, lastVector).normalized;
		return -Vector3.Angle(lastVector, vector)*nro.z;
	}
	
	float slideAngle(Vector2 touchPoint, Vector2 lastTouchPoint){
		Vector2 vector = touchPoint-lastTouchPoint;
		// The slide is scaled by screen size: a swipe across the full width with touchAxis.x 1
		// gives 180 degrees.
		Vector2 vt = new Vector2(vector.x*touchAxis.x/Screen.width, vector.y*touchAxis.y/Screen.height);
		return 180*(vt.x+vt.y);
	}
	
	protected override void Update_This () {
		if(isTouch && this.GetComponent<Collider>().enabled){
			Vector2 touchPoint = getTouchPointScreen();
			if(touchPoint!=NULL_VECTOR2){
				if(corePoint==NULL_VECTOR2){
					// The screen center is computed once per touch and reset on release.
					corePoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				}
				if(lastTouchPoint!=NULL_VECTOR2){
					float da = 0;
					if(touchAxis.magnitude>0){
						da = slideAngle(touchPoint, lastTouchPoint);
					}else{
						da = rotorAngle(touchPoint, lastTouchPoint, corePoint);
					}
					AddCurrAngle(da*rotorRate);
				}
				lastTouchPoint = touchPoint;
			}else{
				StopRotation();
			}
		}
	}
}
