/*
 * Blinks the object by fading its alpha to one and to zero on a repeating schedule, started in
 * Start or by a matching message. Go sets the first switch times, and Update pushes each switch
 * one full period further once it has passed.
 */
using UnityEngine;

public class ObjectPulse : ObjBase {	

	public bool startOnAwake;
	public string messageToStart;
	public float timeOn = 1.0f;
	public float timeOff = 1.0f;
	public bool fadeOnOff = true;
	public bool onOnAwake = true;
	
	private float timeNextOn = -1.0f;
	private float timeNextOff = -1.0f;
	private float dt = -1.0f;
	
	void Start () {
		// Fade duration is a quarter of the shorter phase, capped at half a second: timeOn 1 and
		// timeOff 3 give 0.25.
		dt = Mathf.Min(timeOn/4f, timeOff/4f, 0.5f);
		if(!onOnAwake){
			FadeTo(0f, 0f);
		}
		if(startOnAwake){
			Go ();
		}
	}

	void Go(){
		if(onOnAwake){
			timeNextOff = Time.time+timeOn;
			timeNextOn = timeNextOff + timeOff;
		}else{
			timeNextOn = Time.time+timeOff;
			timeNextOff = timeNextOn + timeOn;
		}
	}

	void FadeTo(float alpha, float dt){
		iTween.FadeTo(gameObject, iTween.Hash ("alpha", alpha, "time", dt, "easetype", "linear"));
	}
	
	void Update () {		
		// Both times stay at -1 until Go runs, so nothing fades before that.
		if(timeNextOn>0f && timeNextOff>0f){
			if(Time.time>=timeNextOn){
				FadeTo(1f, dt);
				timeNextOn = Time.time+timeOn+timeOff;
			}
			if(Time.time>=timeNextOff){
				FadeTo(0f, dt);
				timeNextOff = Time.time+timeOn+timeOff;
			}
		}
	}

	protected override void CatchMessage(string message){
		if(message==messageToStart){
			Go();
		}
	}
}
