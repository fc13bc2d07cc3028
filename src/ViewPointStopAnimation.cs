/*
 * Brings the skin's animation to a halt by lowering its speed linearly from taskClipSpeed to 0
 * over stopTime seconds, then completes the point and stops the animation.
 */
using UnityEngine;

public class ViewPointStopAnimation : ViewPoint {

	private float startTime = -1f;
	public float stopTime = 1.0f;
	
	
	protected override void init () {
		isDone = false;
	}
	
	protected override void onUpdateAlways () {
		if (!isDone && (isComplete || (isAvailable && startAutomatically))) {
			
			if (startTime >= 0) {
				float dt = Time.time - startTime;
				if (dt <= stopTime) {
					// The first qualifying frame only records startTime. Afterwards, stopTime 1
					// and dt 0.25 give a speed of 0.75 * taskClipSpeed.
					ObjBase.SetAnimationSpeed(getSkin().GetComponent<Animation>(), (1 - dt/stopTime) * taskClipSpeed);
				}
				else {
					startTime = -1f;
					isDone = true;
					Complete();
					getSkin().GetComponent<Animation>().Stop();
				}
			}
			else {
				startTime = Time.time;
			}
		}
	}
}
