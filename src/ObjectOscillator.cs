/*
 * Shakes the object around its starting local position when tapped, when messageToStart arrives,
 * or on start. Each frame, Update_This offsets x and y with oscillNum cycles per actionTime, and
 * the amplitude fades to zero unless loop is set. At the end the object returns exactly to its
 * start position, then either repeats or sends messageOnFinish.
 */
using UnityEngine;

public class ObjectOscillator : TouchObject {
	
	public bool startOnAwake;
	public string messageToStart;
	public string messageOnFinish;
	public bool loop = false;
	
	public float oscillNum = 3;
	public float maxDX = 20;
	public float maxDY = 20;
	public float actionTime = 1.0f; // sec
	public bool half = false;
    public float dir = 0;
	
	private bool isON = false;
	private float startTime;
	private Vector3 startPosition = Vector3.zero;
	
	private float dirSignX = 1;
	private float dirSignY = 1;
	
	// Use this for initialization
	void Start ()
	{
		if (startOnAwake) activate();
	}
	
	// Update is called once per frame
	protected override void Update_This ()
	{
		if (isON) {
			float dtime = Time.time - startTime;
			// Whether looping or finishing, the position is reset to startPosition at the end of
			// each cycle.
			if (dtime>=actionTime) {
				if (loop) {
					startTime = Time.time;
				}
				else {
					isON = false;
					if (messageOnFinish!=null && messageOnFinish.Length>0) SendMessage(messageOnFinish);
				}
				
				transform.localPosition = startPosition;
			}
			else {
                transform.localPosition = startPosition + getVector(dtime);
			}
		}
	}
	
	private Vector3 getVector(float dtime) {
		
		float s = Mathf.Sin(oscillNum*2*Mathf.PI*dtime/actionTime);
		float c = Mathf.Sin(oscillNum*2*Mathf.PI*dtime/actionTime);
			
		// Linear decay: at half of actionTime the amplitude is half of maxDX, and it reaches zero
		// at actionTime.
		float dx = (dirSignX*s*maxDX * (actionTime - dtime))/actionTime;
		float dy = (dirSignY*c*maxDY * (actionTime - dtime))/actionTime;
		
		// Looping keeps the full amplitude.
		if (loop) {
			dx = dirSignX*maxDX*s;
			dy = dirSignY*maxDY*c;
		}
		
		// half folds each offset onto the side given by its direction sign.
		if (half) {
			dx = Mathf.Abs(dx)*dirSignX;
			dy = Mathf.Abs(dy)*dirSignY;
		}
		
		return new Vector3(dx, dy, 0);
	}

 	private void activate() {
		if (!isON) {
			isON = true;
			
			if (dir==0) {
				// A random 0..1 value rounded to 0 or 1 maps to +1 or -1.
				dirSignX = 1-2*Mathf.Round(Random.Range(0f,1f));
				dirSignY = 1-2*Mathf.Round(Random.Range(0f,1f));
			}
			else {
				// A non-zero dir is used as the multiplier for both axes.
				dirSignX = dirSignY = dir;
				
			}
			
			startTime = Time.time;
			startPosition = transform.localPosition;
		}
	}
	
	override protected void CatchMessage(string message) {
		if (message!=null && message.Length!=0) {
			if (message == messageToStart) {
				activate();
			}
		}
	}
	
	override protected void onTapAction() {
		activate();
	}
}
