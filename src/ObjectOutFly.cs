/*
 * Makes the object rise height units in local space over flyTime while fading out, then deletes it
 * through ObjBase.Delete. With faceToScreen, each frame its forward axis is turned along the line
 * from the main camera to the object.
 */
using UnityEngine;

public class ObjectOutFly : ObjBase {
	
	public float height = 100;
	public float flyTime = 1;
	
	public bool faceToScreen = true;
	
	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + Vector3.up * height, "easetype", "linear", "islocal",true, "time", flyTime, "oncomplete", "onComplete"));
		// The fade ends slightly before the move completes and the object is deleted.
		iTween.FadeTo(gameObject, 0, flyTime*0.95f);
	}
	
	void onComplete() {
		Delete();
	}
	
	void Update() {
		if (faceToScreen) {
            if (Camera.main != null)
            {
                Vector3 camPos = Camera.main.transform.position;
                Vector3 camRay = camPos - transform.position;
                transform.rotation = Quaternion.LookRotation(-camRay);
            }
		}
	}
}
