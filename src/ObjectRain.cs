/*
 * Plays a rain effect on child sprites. Start takes or adds an animator, stops it, and hides every
 * child sprite. A tap, accepted after a matching message, records the start time and loops the
 * animation. Update_This then sets sprite alpha along a sine envelope over rainTime. Afterwards it
 * sends the finish message, stops the animation and, if configured, deletes the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectRain : TouchObject {
	
	ObjectAnimator animator;
	ArrayList sprs;
	bool killThis;
	
	public string messageToStart;
	
	public float rainTime = 4f;
	public float animationSpeedRate = 1.0f;
	public bool killOnFinish = true;
	public string onFinishMessage;

	float startTime = -1.0f;

	void Start () {
		animator = GetComponent<ObjectAnimator>();
		if(animator==null){
			animator = gameObject.AddComponent<ObjectAnimator>();
		}
		animator.setSpeed(animator.getSpeed()*animationSpeedRate);
		animator.isLoop = false;
		animator.Stop ();
		sprs = getSprs();
		setAllAlpha(0f);
	}

	ArrayList getSprs(){
		ArrayList list = new ArrayList();
		for(int i=0; i<transform.childCount; i++){
			GameObject child = transform.GetChild(i).gameObject;
			SpriteTextureMap2D childSpr = child.GetComponent<SpriteTextureMap2D>();
			if(childSpr!=null){
				list.Add(childSpr);
			}
		}
		// Returns null rather than an empty list, and setAllAlpha treats null as nothing to
		// update.
		if(list.Count<1){
			list = null;
		}
		return list;
	}

	void setAllAlpha(float a){
		if(sprs!=null){
			for(int i=0; i<sprs.Count; i++){
				SpriteTextureMap2D spr = (SpriteTextureMap2D)sprs[i];
				spr.setAlpha(a);
			}
		}
	}

	void Go(){
		startTime = Time.time;
		animator.isLoop = true;
		animator.Play();
	}
	
	protected override void Update_This () {
		// dt is meaningful only while startTime is positive; -1 means idle.
		float dt = Time.time-startTime;
		if(startTime>0f){
			if(dt<=rainTime){
				// Alpha is twice a half-sine, clamped at one. With rainTime 4, dt 0.5 gives about
				// 0.77; alpha is full from about 0.67 to 3.33, then falls toward zero at 4.
				float a = Mathf.Min(1f, 2f*Mathf.Sin(Mathf.PI*dt/rainTime));
				setAllAlpha(a);
			}else{
				if(onFinishMessage!=null && onFinishMessage.Length>0){
					SendMessage(onFinishMessage);
				}
				// Returning to idle makes this finish branch run only once per rain.
				startTime = -1f;
				animator.isLoop = false;
				animator.Stop ();
				if(killOnFinish){
					killThis = true;
				}
			}
		}
		if(killThis){
			Delete(gameObject);
		}
	}
	
	protected override void onTapAction(){
		Go();
	}
	
	protected override void CatchMessage(string message){
		if(message!=null && message.Length>0 && message==messageToStart){
			activateOnTap();
		}
	}
}
