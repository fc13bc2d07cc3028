/*
 * Makes a drag-rotated dial. Touches on the object, or on any child through an added forwarding
 * component, turn it about z by the angle swept around its center, and named linked objects turn
 * by the same amount. It tracks how far the dial has turned since the last reversal or trigger.
 * When that reaches checkRotationAngle in the matching direction, it sends a message, limited by
 * checkDelay and optionally only once.
 */
using UnityEngine;
using System.Collections;

public class ObjectRotor : TouchObject {
	
	float lastA;
	public string messageToStart;
	Vector2 lastTouchPoint = Vector2.zero;
	ArrayList linkedRotors;
	public bool randomOnStart; //rand start rotor position on awake
	public bool rotateByChilds;
	public string[] linkedNames;
	public float checkRotationAngle;
	public string checkRotationMessage;
	
	float startRotation;
	public bool checkOnce = true;
	public float checkDelay = 2.0f;
	float checkTime = -1;
	
	void Awake () {
		// Names that match no object are skipped.
		if(linkedNames!=null && linkedNames.Length>0){
			for(int i=0; i<linkedNames.Length; i++){
				GameObject obj = GameObject.Find(linkedNames[i]);
				if(obj!=null){
					if(linkedRotors==null){
						linkedRotors = new ArrayList();
					}
					linkedRotors.Add(obj);
				}
			}
		}

		if(randomOnStart){
			// lastA holds the random initial angle here and later the last rotation step.
			lastA = Random.Range(0, 360);
		}
		transform.Rotate(Vector3.forward, lastA);
		rotateLinked(lastA);
		for(int i=0; i<transform.childCount; i++){
			GameObject child = transform.GetChild(i).gameObject;
			ObjectRotorChild objRC = child.AddComponent<ObjectRotorChild>();
			objRC.setParentRotor(this);
			objRC.onTapMessage = onTapMessage;
		}
		
		// eulerAngles.z is 0 to 360; values above 180 are shifted negative, so 350 becomes -10.
		startRotation = transform.rotation.eulerAngles.z;
		if(startRotation>180){
			startRotation = startRotation-360;
		}
	}
	
	void rotateLinked(float angle){
		if(linkedRotors!=null){
			for(int i=0; i<linkedRotors.Count; i++){
				GameObject rotor = (GameObject)linkedRotors[i];
				rotor.transform.Rotate(Vector3.forward, angle);
			}
		}
	}
	
	public void setLastTouch(Vector2 touchPoint){
		lastTouchPoint = touchPoint;
	}
	
	public void setRotation(Vector2 touchPoint){
		// Zero means there is no previous touch, so the first move rotates by zero.
		if(lastTouchPoint==Vector2.zero){
			lastTouchPoint = touchPoint;
		}
		Vector2 center = new Vector2(transform.position.x, transform.position.y);
		Vector2 vl = lastTouchPoint-center;
		Vector2 vc = touchPoint-center;
		// These are the angles of the previous and current touch around the center, in degrees;
		// going from 10 to 30 gives a step of 20.
		float al = Mathf.Atan2(vl.y, vl.x)*180/Mathf.PI;
		float ac = Mathf.Atan2(vc.y, vc.x)*180/Mathf.PI;
		
		float aThis = transform.rotation.eulerAngles.z;
		if(aThis>180){
			aThis = aThis-360;
		}
		// A change of direction restarts the accumulated-turn measurement from the current angle.
		if(Mathf.Sign(lastA)!=Mathf.Sign(ac-al)){
			startRotation = aThis;
		}
		lastA = ac-al;
		transform.Rotate(Vector3.forward, lastA);
		rotateLinked(lastA);
		
		lastTouchPoint = touchPoint;
		
		// aThis was read before this step's rotation, so the sum lags one step behind.
		float aRotSum = aThis-startRotation;
		float aSign = Mathf.Sign(lastA);
		// Fires only when a message is set, the step's sign matches checkRotationAngle's sign, the
		// accumulated turn reaches its magnitude, and checkDelay has passed since the last
		// trigger.
		if(checkRotationMessage!=null && checkRotationMessage.Length>0 && Mathf.Sign(aSign)==Mathf.Sign(checkRotationAngle) &&
			Mathf.Abs(aRotSum)>=Mathf.Abs(checkRotationAngle)	&& Time.time-checkTime>=checkDelay){
			print (aSign+", "+startRotation+", "+transform.rotation.eulerAngles.z);
			SendMessage(checkRotationMessage);
			if(checkOnce){
				// Clearing the message turns off all further checks.
				checkRotationMessage = null;
			}
			startRotation = aThis;
			checkTime = Time.time;
		}
	}

	protected override void onSlideAction (Vector2 delta){
		setRotation(getTouchPoint());
	}
	
	protected override void CatchMessage(string message){
		if(message!=null && message.Length>0 && message==messageToStart){
			activateOnTap();
		}
	}
}
