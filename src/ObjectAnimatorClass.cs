/*
 * Base for the touch-driven animators: it holds the shared settings that subclasses read and gives
 * Play, Stop, Pause, speed and length do-nothing defaults.
 */
using UnityEngine;

public class ObjectAnimatorClass : TouchObject {
	public string onFinishMessage;
	public string onLoopMessage;
	public float delayAnimation;
	public bool isLoop;
	public float onClickPause;
	public string messageToStart;

	public bool frontAndBack;

    public virtual void Play() {}
	public virtual void Stop() {}
	public virtual void Pause() {}
	public virtual void UnPause() {}


	public virtual float getLength() {	return 0;	}
	public virtual float getSpeed() {	return 0;	}
	public virtual void setSpeed(float speed) {	}


	protected override void CatchMessage(string message) {
		// An empty messageToStart never matches.
		if (message.Length > 0 && message == messageToStart) {
			activateOnTap();
		}
	}
}
