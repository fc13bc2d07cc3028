/*
 * Pulses x and y scale toward separate targets, on tap, from Start, or after a matching message.
 * With half set, the scale moves only outward and keeps its final size.
 */
using UnityEngine;

public class ObjectScaleXY : TouchObject {
	
	public bool startFromAwake;
	public string startMessage;
	public bool loop;
	public bool half;
	
	public float scaleX = 1.5f;
	public float scaleY = 1.5f;
	public float scaleTime = 1;
	public int number=1;
	
	Vector3 startScale = Vector3.zero;
	float startTime = -1f;
	bool onScale = false;
	
	void Start () {
		if(startFromAwake){
			activateOnTap();
		}
	}
	
	protected override void Update_This () {
		if(onScale){
			onTapMessageOn = false;
			float dt = Time.time - startTime;
			if(dt<scaleTime){
				float nmr = 2;
				if(half){
					nmr = 1;
				}
				// With nmr 2 each period goes out and back; with half, nmr 1 runs f from 1 to -1
				// for number 1, ending near scaleX and scaleY.
				float f = Mathf.Cos(nmr*Mathf.PI*dt*number/scaleTime);
				Vector3 scaleVector = startScale;
				scaleVector.x = startScale.x*(1f+0.5f*(1-f)*(scaleX-1));
				scaleVector.y = startScale.y*(1f+0.5f*(1-f)*(scaleY-1));
				transform.localScale = scaleVector;
			}else{
				if(!loop){
					// Full mode restores the start size; half mode leaves the last frame's scale
					// in place.
					if(!half){
						transform.localScale = startScale;
					}
					onScale = false;
					onTapMessageOn = true;
				}else{
					startTime = Time.time;
				}
			}
		}
	}
	
	protected override void onTapAction(){
		if(!onScale){
			startScale = transform.localScale;
			startTime = Time.time;
			onScale = true;
		}
	}
	
	protected override void CatchMessage(string message){
		if(message!=null && message.Length>0 && message==startMessage){
			activateOnTap();
		}
	}
}
