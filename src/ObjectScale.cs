/*
 * Pulses local scale on tap, from Start, or after a matching message. It can loop; otherwise it
 * restores the original size and sends onFinishMessage.
 */
using UnityEngine;

public class ObjectScale : TouchObject {
	
	public bool startOnAwake;
	public string startMessage;
	public string onFinishMessage;
	public bool loop;
	
	public float scaleTo = 1.5f;
	public float scaleTime = 1;
	public int number=1;
	
	Vector3 startScale = Vector3.zero;
	float startTime = -1f;
	bool onScale = false;
	
	void Start () {
		if(startOnAwake){
			activateOnTap();
		}
	}
	
	protected override void Update_This () {
		if(onScale){
			// Tap messages are suppressed while the pulse runs.
			onTapMessageOn = false;
			float dt = Time.time - startTime;
			if(dt<scaleTime){
				// The cosine runs over `number` periods, and the factor goes from 1 up to scaleTo
				// and back each period; with scaleTo 1.5 it peaks at 1.5 halfway.
				float f = Mathf.Cos(2*Mathf.PI*dt*number/scaleTime);
				transform.localScale = startScale*(1f+0.5f*(1-f)*(scaleTo-1));
			}else{
				if(!loop){
					transform.localScale = startScale;
					onScale = false;
					onTapMessageOn = true;
					if(onFinishMessage!=null && onFinishMessage.Length>0){
						SendMessage(onFinishMessage);
					}
				}else{
					// Looping restarts the timer without restoring the scale.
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
