/*
 * Rocks this object back and forth about shakeAxis for shakeTime seconds after a tap, a matching
 * message or start-up. activate records the start time, the rotation to return to and a direction
 * sign. Each Update_This frame then applies the angle from getAngle for the elapsed time, and ends
 * the shake when shakeTime has passed, restarting it at once if loop is set.
 */
using UnityEngine;

public class ObjectShaker : TouchObject {
	public float angleMax = 45f;
	public Vector3 shakeAxis = Vector3.back;
	public float shakeTime = 1f;
	public float shakeNum = 1f;

	public string messageToStart;
	public float dir;
  	public bool startOnAwake;
	public bool loop;
	public bool linear;
	public bool half;

	private bool isON;
	private float startTime;
	private float dirSign = 1f;
	private Quaternion startRotation;

	private void Start() {
    if (startOnAwake) {
      activate();
    }
	}

	protected override void Update_This() {
		if (isON) {
			float dtime = Time.time - startTime;
			// Restoring the start rotation before rotating makes each frame's angle absolute, so
			// rotations never pile up.
			transform.localRotation = startRotation;
			if (dtime >= shakeTime) {
				isON = false;
				if (loop) {
					activate();
				}
			} else {
				transform.RotateAround(transform.position, shakeAxis, getAngle(dtime));
			}
		}
	}

	private float getAngle(float dtime) {
		float angle = 0;
		float period = shakeTime / shakeNum;
		// Time within the current swing: shakeTime 1 and shakeNum 2 give a period of 0.5, so dtime
		// 0.7 maps to 0.2.
		float time = dtime - Mathf.Floor(dtime / period) * period;
		if (linear) {
			float an = 360 * time / shakeTime * shakeNum;
			angle = an;
			// These folds turn the 0 to 360 ramp into a triangle wave, so an 120 gives 60 and an
			// 300 gives -60; the result is then scaled so that 90 equals angleMax.
			if (an > 90) {
				angle = 180 - an;
			}
			if (an > 270) {
				angle = an - 360;
			}
			angle = angle / 90 * angleMax * dirSign;
		} else {
			if (loop) {
				angle = dirSign * angleMax * Mathf.Sin(time * 2 * Mathf.PI * shakeNum / shakeTime);
			} else {
				// Without loop the amplitude shrinks linearly to zero at shakeTime, so the shake
				// dies out.
				angle = dirSign * angleMax * (shakeTime - dtime) / shakeTime * Mathf.Sin(shakeNum * 2 * Mathf.PI * dtime / shakeTime);
			}
			if (half) {
				angle = Mathf.Abs(angle) * dirSign;
			}
		}
		return angle;
	}

	private void activate() {
		if (!isON) {
			isON = true;
			startTime = Time.time;
	      	startRotation = transform.localRotation;
			if (dir == 0) {
				// A rounded value in 0 to 1 is 0 or 1, so dirSign becomes 1 or -1.
				dirSign = 1 - 2 * Mathf.Round(Random.Range(0f, 1f));
			} else { 
				dirSign = dir;
			}
		}
	}

	protected override void CatchMessage(string message) {
		if (message != null && message.Length > 0 && message == messageToStart && !isON) {
			activateOnTap();
		}
	}

	protected override void onTapAction() {
		activate();
	}
}
