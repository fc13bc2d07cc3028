/*
 * Swings the object between its starting local position plus and minus maxD, scaled per axis by
 * direction signs, using chained iTween moves. Each move's completion calls Restart, which flips
 * the signs and starts the next move. Signs are set once in Start, randomly per axis when dir is
 * zero. Activation comes from a tap, a matching message or startOnAwake, and only the first
 * activation takes effect.
 */
using UnityEngine;

public class ObjectOscillator3D : TouchObject {
	
	public bool startOnAwake;
	public string messageToStart;
	public string messageOnFinish;
	public bool loop = false;
	
	public Vector3 maxD = new Vector3(0,0,1);
	public bool linear = false;
	public float actionTime = 1.0f; // sec
    public float dir = 0;
	
	private bool isON = false;
	private float startTime;
	private Vector3 startPosition = Vector3.zero;
	
	private Vector3 dirSign = new Vector3(1,1,1);
	
	// Use this for initialization
	void Start ()
	{
        if (dir == 0)
        {
            // A random 0..1 value rounded to 0 or 1 maps to +1 or -1 for each axis.
            float dirSignX = 1 - 2 * Mathf.Round(Random.Range(0f, 1f));
            float dirSignY = 1 - 2 * Mathf.Round(Random.Range(0f, 1f));
            float dirSignZ = 1 - 2 * Mathf.Round(Random.Range(0f, 1f));
            dirSign = new Vector3(dirSignX, dirSignY, dirSignZ);
        }
        else
        {
            dirSign = new Vector3(dir, dir, dir);
        }
		
        if (startOnAwake) activate();
	}
	
	private void Restart() {
		if (isON) {
				// Flipping before each move alternates the target between the two mirrored points;
				// the first move goes opposite the initial signs.
				dirSign = -dirSign;
				
	 			Vector3 deltaPos = new Vector3(maxD.x * dirSign.x, maxD.y * dirSign.y, maxD.z * dirSign.z);
				Vector3 newPos = startPosition + deltaPos;

			Go(newPos);
		}
	} 
	
	private void Go(Vector3 pos) {
		string easetype = "easeInOutSine";
		// Easing defaults to easeInOutSine for a smooth turnaround; linear gives constant speed.
		if (linear) easetype = "linear";
		
		// oncomplete calls Restart, which keeps the chain going while isON is set.
		iTween.MoveTo(gameObject, iTween.Hash("position", pos, "islocal",true, "time", actionTime, "easetype", easetype,  "oncomplete", "Restart"));
	}
 	private void activate() {
		if (!isON) {
			isON = true;
			startTime = Time.time;
			startPosition = transform.localPosition;
			
            Restart();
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
