/*
 * Moves the object in its local x/y plane from moveFrom to moveTo over moveTime seconds, scaling
 * it between scaleFrom and scaleTo by the fraction of the path covered. With a non-zero
 * accelerationRate, the device accelerometer drives the motion instead of elapsed time. Passing
 * moveTo snaps the object back to moveFrom, and passing behind moveFrom snaps it to moveTo.
 * Without loop it stops there and sends onFinishMessage; startMessage restarts a stopped move.
 */
using UnityEngine;

public class ObjectMove : ObjBase {

	public bool startFromAwake = true;
	public string onFinishMessage;
	public string startMessage;
	public bool loop = true;
	public bool frontAndBack;
	
	public Vector2 moveFrom = new Vector2(-1, 0);
	public Vector2 moveTo = new Vector2(1, 0);
	public float scaleFrom = 1;
	public float scaleTo = 1;
	public float moveTime = 1;
	public float accelerationRate = 0;
	public float startPhase = -1; // [0..1] = A->B, <0 - random;
	
	private bool onMove = false;
	private float startTime = 0;
	
	private Vector3 scl = Vector3.one;
	private Vector3 startPos = Vector3.zero;
	
	void Awake() { 
		scl = transform.localScale;
		
		// Only x and y come from moveFrom; the current local z is kept.
		startPos = (Vector3)moveFrom + Vector3.forward * transform.localPosition.z;

		if (startFromAwake) moveStart();

	}

	void moveStart() {
		transform.localScale = scl;
		transform.localPosition = startPos;
		// Backdating startTime starts the object partway along the path: startPhase 0.25 with
		// moveTime 2 gives dt 0.5 on the first Update, a quarter of the way. A negative phase uses
		// a random offset within one moveTime.
		if (startPhase < 0)
			startTime = Time.time - Random.Range(moveTime, 0);
		else
			startTime = Time.time - startPhase * moveTime;
		onMove = true;
	}
	
	void Update() {
		
		if (accelerationRate != 0 && onMove) {
			Vector3 accel = Input.acceleration;
			// Path speed scaled by accelerationRate, with each axis then multiplied by the
			// matching accelerometer axis, so tilt sets both direction and speed.
			Vector3 deltaPos = (moveTo-moveFrom)/moveTime*accelerationRate;
			deltaPos.x *= accel.x;
			deltaPos.y *= accel.y;
			
			Vector3 newPos = transform.localPosition + deltaPos * Time.deltaTime;
			
			MoveTo(newPos.x, newPos.y, deltaPos.normalized);
			
		}
		else if (onMove) {
			float dt = Time.time - startTime;
			
			// Position is linear in elapsed time: from (-1,0) to (1,0) with moveTime 1, dt 0.5
			// gives x = 0.
			float newX = moveFrom.x + (((moveTo.x-moveFrom.x)*dt)/moveTime);
			float newY = moveFrom.y + (((moveTo.y-moveFrom.y)*dt)/moveTime);
			
			MoveTo(newX, newY);
		}
	}
	
	void MoveTo(float tx, float ty) {
		MoveTo(tx, ty, ((Vector3)(moveTo-moveFrom)).normalized);
	}

	void MoveTo(float tx, float ty, Vector3 moveDir) {

		Vector3 moveDir0 = ((Vector3)(moveTo-moveFrom)).normalized;
		
		transform.localPosition = new Vector3(tx, ty, transform.localPosition.z);
		
		Vector2 pos = transform.localPosition;	
		
		// segmentTo is 0 at moveFrom and 1 at moveTo, so the scale blends from scaleFrom to
		// scaleTo along the path.
		float segmentTo = (pos - moveFrom).magnitude /(moveTo - moveFrom).magnitude;
		float scale = scaleFrom + ((scaleTo-scaleFrom) * segmentTo);
		transform.localScale = scl * scale;
		
		bool stopTo = false;
		bool stopFrom = false;
		
		// Time-driven calls pass the path direction itself, so overshoot is tested with dot
		// products along the path. Accelerometer calls pass their own direction, and only the x
		// component is checked against it.
		if (moveDir0 == moveDir) {
			if ((moveTo.x-pos.x)*moveDir0.x+(moveTo.y-pos.y)*moveDir0.y<0) stopTo = true;
			if ((pos.x-moveFrom.x)*moveDir0.x+(pos.y-moveFrom.y)*moveDir0.y<0) stopFrom = true;
		}
		else {
			if ((moveTo.x-pos.x)*moveDir.x>0) stopTo = true;
			if ((pos.x-moveFrom.x)*moveDir.x>0) stopFrom = true;
		}
		
		if (stopTo) {
			Debug.Log("stopTo: pos.x="+pos.x+", moveTo.x="+moveTo.x+", moveFrom.x="+moveFrom.x);
			startTime = Time.time;
			transform.localPosition = (Vector3)moveFrom + Vector3.forward * transform.localPosition.z;
			if (!loop) onMove = false;
			Debug.Log("stopTo: onMove="+onMove+" loop="+loop);
		}
		else if (stopFrom) {
			Debug.Log("stopFrom: pos.x="+pos.x+", moveTo.x="+moveTo.x+", moveFrom.x="+moveFrom.x);
			startTime = Time.time;
			transform.localPosition = (Vector3)moveTo + Vector3.forward * transform.localPosition.z;
			if (!loop) onMove = false;
			Debug.Log("stopTo: onMove="+onMove+" loop="+loop);
		}
		
		// Fires only in the call that cleared onMove, because Update stops calling MoveTo
		// afterwards.
		if (!onMove) SendMessage(onFinishMessage);
	}
	
	override protected void CatchMessage(string message) {
		
		// Ignored while moving, so repeated start messages do not restart the path.
		if (message == startMessage && !onMove) {
			moveStart();
		}
	}
	
}
