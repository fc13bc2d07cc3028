/*
 * Drives the default clip of a legacy Animation component as a touch animator, adding a start
 * delay, looping, ping-pong playback and a cooldown after taps. Taps and CatchMessage start
 * playback through onTapAction. Update_This advances dTime and raises loop or finish messages when
 * the clip stops. A pauseTime of -1 means not paused; any other value freezes Update_This until
 * UnPause.
 */
using UnityEngine;

public class ObjectAnimator : ObjectAnimatorClass {
    /// <summary>
    /// Seconds since the last restart, clamped at delayAnimation. Taps and loop restarts wait until
    /// it reaches delayAnimation, and pausePlay can set it below zero to lengthen that wait.
    /// </summary>
    private float dTime;
	private bool isPlaying;
	private bool firstPlay = true;
	private float pauseTime = -1f;

	#region Unity
	void Awake() {
		if (GetComponent<Animation>() != null && GetComponent<Animation>().clip != null) {
			GetComponent<Animation>().Play(GetComponent<Animation>().clip.name);
		}
	}
	
	void Start() {
		if (!GetComponent<Animation>().playAutomatically) {
			GetComponent<Animation>().Stop(GetComponent<Animation>().clip.name);
		}
		else {
			isPlaying = true;
		}
	}

	#endregion


	#region Animator overrides
	public override void Play() {
		startPlay();
	}

	public override void Stop() {
		GetComponent<Animation>().Stop(GetComponent<Animation>().clip.name);
		isPlaying = false;
	}

	public override void Pause() {
		AnimationState state = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
        pauseTime = state.time;
		GetComponent<Animation>().Stop();
	}

	public override void UnPause() {
		GetComponent<Animation>().Play();

		AnimationState state = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
		if (pauseTime > 0) {
			state.time = pauseTime;
		}

		pauseTime = -1f;
	}

	#endregion


	#region Animation control
	private void startPlay() {
		GetComponent<Animation>().Play(GetComponent<Animation>().clip.name);
		isPlaying = true;
		dTime = 0;
    }

	private void pausePlay(float delay) {
		GetComponent<Animation>().Stop(GetComponent<Animation>().clip.name);
		isPlaying = false;
		firstPlay = false;
		// Example: delayAnimation 1 and delay 3 give dTime -2, so 3 seconds must accumulate before
		// the next start. If delay does not exceed delayAnimation, the result is 0.
		dTime =  Mathf.Min(0, delayAnimation - delay);
	}
	#endregion

    public override float getLength() {	
        AnimationState state = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
        return state.length;
    }

	public override float getSpeed() {	
		AnimationState state = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
		return state.speed;
	}

	public override void setSpeed(float speed) {	
		AnimationState state = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
		state.speed = speed;
	}

	protected override void onTapAction() {
		if (dTime >= delayAnimation) {
			// On every tap after the first, frontAndBack flips the speed sign. When the speed
			// turns negative, time jumps to the clip end so the reverse run covers the whole clip.
			if (frontAndBack && !firstPlay) {
				AnimationState state = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
				state.speed *= -1;
				if (state.speed < 0) {
					state.time = state.length;
				}
			}

			firstPlay = false;
			startPlay();
		}

		if (onClickPause > 0) {
			pausePlay(onClickPause);
		}
	}

    protected override void Update_This() {
		if (pauseTime < 0 && (isPlaying || isLoop && !firstPlay)) {
			dTime = Mathf.Min(dTime + Time.deltaTime, delayAnimation);

			if (isLoop) {
				// The clip has ended, so this resets the delay and reports the loop. The restart
				// below happens once dTime climbs back to delayAnimation.
				if (!GetComponent<Animation>().isPlaying && isPlaying) {
					dTime = 0;
					isPlaying = false;
					firstPlay = false;
					if (onLoopMessage != null) {
						SendMessage(onLoopMessage);
					}
				}

				if (dTime >= delayAnimation) {
					startPlay();
				}
			}
			else {
				if ( isPlaying && !GetComponent<Animation>().isPlaying) {
					if (onFinishMessage != null) {
						SendMessage(onFinishMessage);
					}
					// Clearing isPlaying makes the finish message fire only once per run.
					isPlaying = false;
				}
			}
		}
	}

	protected override void CatchMessage(string message) {
		Debug.Log(name + " catched " + message);

		if (message.Length > 0 && message == messageToStart) {
			activateOnTap();
		}
	}
}
