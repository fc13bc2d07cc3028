/*
 * Flashes a light when a broadcast message equal to messageToStart arrives, optionally playing an
 * attached sound. The light range is driven by a rectified sine over blinkTime and set to zero
 * when that time ends.
 */
using UnityEngine;

public class LightBlink : ObjBase {

    public string messageToStart;
    public float maxLightRange = 1000;
    public float blinkTime = 1.0f;
    public int blinkNum = 1;
    /// <summary>
    /// A negative value means idle; activate stores the start time, and Update resets it to -1 when
    /// the blink ends.
    /// </summary>
    private float startTime = -1f;

    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (startTime >= 0)
        {
            float passed = Time.time - startTime;
            // The sine argument spans blinkNum·π over blinkTime, giving blinkNum peaks; with
            // blinkTime 1 and blinkNum 2, the range peaks at 0.25 s and 0.75 s and drops to zero
            // at 0.5 s.
            float m = Mathf.Abs(Mathf.Sin(Mathf.PI * passed * this.blinkNum / this.blinkTime));
            if (passed >= this.blinkTime)
            {
                this.startTime = -1;
                this.GetComponent<Light>().range = 0;
            }
            else
            {
                this.GetComponent<Light>().range = this.maxLightRange * m;
            }
        }
    }

    void activate()
    {
        if (this.GetComponent<AudioSource>() != null)
            this.GetComponent<AudioSource>().Play();
        this.startTime = Time.time;
    }

    protected override void CatchMessage(string message)
    {
        if (message == this.messageToStart)
        {
            activate();
        }
    }
}
