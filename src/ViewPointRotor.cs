/*
 * View point solved by dragging around a rotor part. Each drag frame turns the part about
 * rotorAxis and moves a progress value, animRate, between 0 and 1. That progress sets the time of
 * an optional paused animation and the alpha of an optional fade object, and reaching 1 completes
 * the point. A message equal to messageToBlock freezes further input.
 */
using UnityEngine;

public class ViewPointRotor : ViewPoint {
	
	public Vector3 rotorAxis = Vector3.forward;
	public float rotorRate = 0.5f;
	public bool rotorFadeUp = true;
	
	public string rotorItemName;
	public string rotorFadeName;
	public string rotorAnimateName;
	public AnimationClip rotorAnimateClip = null;
	
	public bool blockOnComplete;
	public string messageToBlock;
	
	
	private GameObject rotorItem = null;
	private Vector2 lastTouchPos = TouchObject.NULL_VECTOR2;
	private Vector2 axisTouchPos = TouchObject.NULL_VECTOR2;
	private float animRate = 0;
	private GameObject rotorAnimate = null;
	private GameObject rotorFade = null;
	
	
	
	protected override void init () {
		isDone = false;
		
		rotorItem = ObjBase.findWithNameDeep(getSkin(), rotorItemName);
		rotorFade = GameObject.Find(rotorFadeName);
	}
	
	protected override void onStart() {
		setRotorFade(0);
		
		rotorAnimate = GameObject.Find(rotorAnimateName);
		initAnimation();
		if (rotorAnimate != null) {
			setAnimationPhase(rotorAnimate.GetComponent<Animation>(), 0);
		}
	}
	
	void initAnimation() {
		if (rotorAnimate != null) {
			if (rotorAnimate.GetComponent<Animation>() == null) {
				rotorAnimate.AddComponent<Animation>();
			}
			
			ObjBase.PlayAnimation(rotorAnimate.GetComponent<Animation>(), rotorAnimateClip);
			// Speed 0 keeps the clip paused, so only setAnimationPhase decides which frame is
			// shown.
			ObjBase.SetAnimationSpeed(rotorAnimate.GetComponent<Animation>(), 0);
		}
	}
	
	void setRotorFade (float rate) {
		if (rotorFade != null) {
			if (rotorFadeUp) {
				ObjBase.SetAlpha(rotorFade, rate);
			}
			else {
				// With rotorFadeUp off the alpha runs the other way, for example 0.75 at progress
				// 0.25.
				ObjBase.SetAlpha(rotorFade, 1 - rate);
			}
		}
	}
	
	void setAnimationPhase (Animation anime, float rate) {
		AnimationState anState = anime[anime.clip.name];
		// Seeks the state of the component's default clip to the same fraction of its length; rate
		// 0.5 on a 2 s clip sets the time to 1 s.
		anState.time = anState.length * rate;
	}
	
	protected override void OnFocusIn () {
		if (isAvailable && !isDone && rotorAnimate != null && rotorAnimateClip != null) {
			initAnimation();
		}
	}
	
	protected override void onUpdate () {
		
		Vector2 touchPos = TouchObject.getTouchPointScreen();
		
		// After completion, input keeps working unless blockOnComplete is set.
		if (!isDone || !blockOnComplete) {
		
			if (isAvailable && !frozen) {
			
				if (touchPos != TouchObject.NULL_VECTOR2 && rotorItem != null) {
				
					if (axisTouchPos == TouchObject.NULL_VECTOR2) {
						// The pivot is the rotor's screen position, taken once at the start of
						// each press.
						axisTouchPos = Camera.main.WorldToScreenPoint(rotorItem.transform.position);
						tapReport();
					}
				
					if (lastTouchPos != TouchObject.NULL_VECTOR2) {
						Vector2 a = touchPos - axisTouchPos;
						Vector2 b = lastTouchPos - axisTouchPos;
					
						// The cross product of two screen vectors points along z, so its
						// normalized z is +1 or -1 and gives the turn direction. A clockwise drag
						// gives a positive angle, and a zero or collinear pair gives 0.
						Vector3 cross = Vector3.Cross (a, b).normalized;
					
						float tickAngle = Vector3.Angle (b, a) * cross.z;
						rotorItem.transform.Rotate (rotorAxis, tickAngle);
					
						if (isAvailable) {
							// Progress grows by tickAngle * rotorRate / 360 and is clamped to
							// [0,1]. With rotorRate 0.5 the drag must total 720 degrees forward,
							// and backward drags lower it.
							animRate = Mathf.Max(0f, Mathf.Min(1f, animRate + tickAngle * rotorRate / 360));
						
							if (rotorAnimate != null && rotorAnimate.GetComponent<Animation>() != null) {
								setAnimationPhase(rotorAnimate.GetComponent<Animation>(), animRate);
							}
						
							setRotorFade(animRate);
						}
					}
					lastTouchPos = touchPos;
				}
				else {
					// Clearing both positions on release makes the next press start fresh, and the
					// first frame of a press turns nothing.
					lastTouchPos = axisTouchPos = TouchObject.NULL_VECTOR2;
				}
				
				
				if (animRate >= 1 && !isComplete) {
					isDone = true;
			
					if (blockOnComplete && rotorAnimate != null) {
						rotorAnimate.GetComponent<Animation>().Stop();
						setAnimationPhase(rotorAnimate.GetComponent<Animation>(), 1);
						setRotorFade(1);
					}
					
					Complete();
				}
			}
		}
	}
	
	
	protected override void onCatchMessage (string message) {
		if (message == messageToBlock) {
			this.freeze();
		}
	}
}
