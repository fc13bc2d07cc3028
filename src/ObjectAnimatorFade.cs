/*
 * Fades a renderer's material alpha between alphaFrom and alphaTo as a touch animator. The signed
 * rate da sets the direction, and zero means idle. Play, taps and fadeUp/fadeDown set da, and
 * Update_This moves the alpha each frame, reversing or stopping at the bounds and sending loop or
 * finish messages.
 */
using UnityEngine;

public class ObjectAnimatorFade : ObjectAnimatorClass {
    public float fadeTime = 1f;
	public float alphaTo = 1f;
	public float alphaFrom;
	public bool playOnAwake;

	private float fadeSpeed = 1f;
	private float da;
	private bool pause;


	void Awake() {
    }
	
	void Start() {
		setAlpha(alphaFrom);

		if (playOnAwake) {
			activateOnTap();
		}
    }

	protected override void Update_This() {
		if (!pause && da != 0) {
			Color c = GetComponent<Renderer>().material.color;
			// Example: da 1, fadeTime 2 and a 0.1 s frame add 0.05, so a full 0-to-1 fade takes 2
			// s. Clamping returns the exact bound, so the equality checks below hold.
			c.a = Mathf.Min(alphaTo, Mathf.Max(alphaFrom, c.a + da * Time.deltaTime / fadeTime));
			GetComponent<Renderer>().material.color = c;

			if (c.a == alphaTo && da > 0) {
				if (frontAndBack) {
					da = -da;
				}
				else {
					da = 0;
					if (onFinishMessage != null && onFinishMessage.Length > 0) {
						SendMessage(onFinishMessage);
					}
				}
			}

			if (c.a == alphaFrom && da < 0) {
				if (isLoop) {
					if (onLoopMessage != null && onLoopMessage.Length > 0) {
						SendMessage(onLoopMessage);
					}
					da = -da;
				}
				else {
				    
                    if (onFinishMessage != null && onFinishMessage.Length > 0) {  
                        SendMessage(onFinishMessage);
                    }
                    da = 0;

				}
			}
		}
	}

	public void fadeDown() {
		da = -fadeSpeed;
	}

	public void fadeUp() {
		da =  fadeSpeed;
	}

	public void setAlpha(float a) {
		Color c = GetComponent<Renderer>().material.color;
		c.a = a;
		GetComponent<Renderer>().material.color = c;
	}

	public float getAlpha() {
		return GetComponent<Renderer>().material.color.a;
	}


	protected override void onTapAction() {
    	// Taps during a running fade are ignored.
    	if (da == 0) {
			da = fadeSpeed;
		}
    }


	#region Animator overrides
	public override void Play() {
		da = fadeSpeed;
	}

	public override void Stop() {
		da = 0;
	}

	public override void Pause() {
		pause = true;
	}

	public override void UnPause() {
		pause = false;
	}

	public override float getLength() {
		return fadeTime;
	}

	public override float getSpeed() {
		return fadeSpeed;
	}

	public override void setSpeed(float speed) {
		// Affects only the next fadeUp, fadeDown, Play or tap; a running fade keeps its current
		// da.
		fadeSpeed = speed;
	}

	#endregion
}
