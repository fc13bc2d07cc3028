/*
 * Completes once every named object has come back to within maxDAngle degrees of the rotation it
 * had at init, checking at most every half second. If the objects still sit at their start
 * rotation when the first check runs, the point completes at once.
 */
using UnityEngine;

public class ViewPointRotorCheck : ViewPoint {
	
	public float maxDAngle = 3.0f;
	public string[] objectNames;
	
	
	private GameObject[] objs;
	private Quaternion[] startRots;
	private float lastCheckTime;
	
	
	
	protected override void init () {
		print ("----->> " + taskID + " INIT");
		isDone = false;
		
		objs = new GameObject[objectNames.Length];
		startRots = new Quaternion[objectNames.Length];
		
		for (int i = 0; i < objs.Length; i++){
			objs[i] = GameObject.Find(objectNames[i]);
			// Each name must resolve through GameObject.Find, because the rotation is read right
			// away.
			startRots[i] = objs[i].transform.rotation;
		}
		
		lastCheckTime = Time.time;
	}
	
	bool isNearToStart() {
		for (int i = 0; i < objs.Length; i++){
			float a = Quaternion.Angle(objs[i].transform.rotation, startRots[i]);
			if (a > maxDAngle) {
				return false;
			}
		}
		
		return true;
	}
	
	
	protected override void onUpdateAlways () {
		if (!isDone && Time.time - lastCheckTime > 0.5f) {
			lastCheckTime = Time.time;
			if (isNearToStart()) {
				isDone = true;
				this.Complete();
			}
		}
	}
	
}
