/*
 * On tap, a start message or start, tweens the object by moveVector from its base local position
 * while scaling it by scaleTo. It then snaps back to base and either runs again (loop) or sends
 * onCompleteMessage. Base position and scale are captured in Start. activated blocks new runs
 * while a tween is active, and freezing pauses and resumes the object's iTween.
 */
using UnityEngine;

public class ObjectMoveTo : TouchObject {

	public Vector3 moveVector = Vector3.zero;
	public Vector3 scaleTo = Vector3.one;
	
	public float moveTime = 1;
	public bool startOnAwake = false;
	public string messageToStart;
	public string messageToReset;
	
	public bool loop = false;
	public float startPhase; // < 0 - random
	public string onCompleteMessage;
	public string onLoopMessage;
	
	private Vector3 basePos = Vector3.zero;
	private Vector3 baseScale = Vector3.one;
	
	private bool activated = false;
	
	void Start() {
		basePos = transform.localPosition;
		baseScale = transform.localScale;
		
		// A phase outside 0..1 is replaced by a random one.
		if (startPhase<0 || startPhase>1) startPhase = Random.Range(0f,1f);
		
		if (startPhase>0) {
			transform.localPosition = basePos + moveVector * startPhase;
		}
		
		if (startOnAwake)
			activateOnTap();
	}
	
	protected override void onTapAction() {
		if (!activated) {
			activated = true;

			Vector3 moveTo = basePos + moveVector;
			if (!loop) {
				float d = (transform.localPosition - basePos).magnitude;
				// A non-looping run that starts more than 10 units from base heads back to base
				// instead.
				if (d>10) {
					moveTo = basePos;
				}
			}
			
			Vector3 scaleTo_ = new Vector3(baseScale.x * scaleTo.x, baseScale.y * scaleTo.y, baseScale.z * scaleTo.z);
			
			// Duration scales with the remaining distance: moveTime 2 with startPhase 0.5 leaves
			// half of moveVector, so dt is 1.
			float dt = moveTime * (moveTo - transform.localPosition).magnitude / moveVector.magnitude;
			
			Go(moveTo, scaleTo_, dt);
		}
	}
	
	private void Go(Vector3 moveTo, Vector3 scaleTo, float dt) {
		iTween.MoveTo(gameObject, iTween.Hash("position", moveTo, "islocal",true, "time", dt, "easetype",  "linear", "oncomplete", "onComplete"));
		// Scaling finishes a little before the move, so full scale is reached before onComplete
		// resets it.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleTo, "time", dt*0.95f, "easetype", "linear"));
	}
	
	void onComplete() {
		activated = false;
		// Resetting to base before relaunching makes every loop after the first start from base.
		transform.localPosition = basePos;
		transform.localScale = baseScale;
		
		if (loop) {
			activateOnTap();
			SendMessage(onLoopMessage);
		}
		else {
			SendMessage(onCompleteMessage);
		}
	}
	
	protected override void onFreeze() {
		iTween.Pause(gameObject);
	}
	
	protected override void onUnfreeze() {
		iTween.Resume(gameObject);
	}
	
	
	protected override void Update_This() {
		if (frozen) {
			Debug.Log(name + " frozen");
		}
	}
	
	protected override void CatchMessage(string message) {
		
		if (message==messageToStart && !activated) {
			activateOnTap();
		}
		
		if (message==messageToReset) {
			// Tweens back to base with zero time, using the same oncomplete callback as a normal
			// run.
			Go(basePos, baseScale, 0);
		}
	}
}
