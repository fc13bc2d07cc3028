/*
 * Fades a Light's intensity and range between two sets of values over a given time. With
 * frontAndBack set, it fades back again afterwards. Go starts a fade, and Update interpolates
 * until the time is up.
 */
using UnityEngine;

public class ObjectLampFade : ObjBase {
    public AudioClip audioAction;
    public string messageToStart;
    public bool frontAndBack;
    public bool startOnAwake;
    /// <summary>
    /// A negative value means the light's current setting at Start is used as the start value.
    /// </summary>
    public float intensityFrom=-1;
    public float rangeFrom=-1;
    public float intensityTo=1f;
    public float rangeTo=10f;
    public float time=1;
    private float startTime = -1;
    private int dir=1;
	
	void Start () {
        if (intensityFrom < 0) intensityFrom = GetComponent<Light>().intensity;
        else GetComponent<Light>().intensity = intensityFrom;
        if (rangeFrom<0) rangeFrom = GetComponent<Light>().range;
        else GetComponent<Light>().range = rangeFrom;
        if (startOnAwake) Go();
	}
	
    void Go() {
        // Calls made while a fade is running are ignored.
        if (startTime<0) {
            dir = 1;
            startTime = Time.time;
            playAudio(audioAction);
        }
    }
	void Update () {
	    if (startTime >=0) {
            // Progress is clamped to 0..1. With time 1, intensity 0 to 1, the intensity is 0.25
            // after 0.25 s.
            float p = Mathf.Max(0,Mathf.Min(1,(Time.time - startTime) / time));
            // On the way back, progress is reversed, so the values return to their start values.
            if (dir < 0) p = 1-p;
            GetComponent<Light>().intensity = intensityFrom + (intensityTo - intensityFrom) * p;
            GetComponent<Light>().range = rangeFrom + (rangeTo - rangeFrom) * p;
            if (Time.time - startTime >= time) {
                if (!frontAndBack) startTime = -1;
                else if (dir > 0) {
                    startTime = Time.time;
                    dir = -1;
                }
                else startTime = -1;
            }
        }
	}
    protected override void CatchMessage(string message) {
        if (message == messageToStart) Go();
    }
}
