/*
 * Sends a message repeatedly at random intervals while it is switched on. A tap, the start message
 * or startOnAwake toggles it on or off. Each time the current random delay has passed since the
 * last send, the message is sent and a new delay is drawn.
 */
using UnityEngine;

public class ObjectMessageGenerator : TouchObject {

    public float minDelay=1;
    public float maxDelay=2;
    public string messageToStart;
    public bool startOnAwake;
    public string messageToThrow;
    private bool isPlaying = false;
    private float lastTime = -1;
    private float randomDelta;

    void Awake() {         
        if (startOnAwake)         activate();
    }
    void activate() {             
        // This toggles rather than starts, so a second tap or message stops the generator.
        isPlaying = !isPlaying;
        if (isPlaying) { 
            // lastTime is negative only before the first activation.
            if (lastTime < 0) randomDelta = Random.Range(0, minDelay);//first delay always less then others
            else randomDelta = Random.Range(minDelay, maxDelay);
            lastTime = Time.time;
        }
    }
    protected override void Update_This() { 
        if (isPlaying) {
            float deltaTime = Time.time - lastTime;
            if (deltaTime >= randomDelta) {                
                // The delay is drawn anew after each send, so the intervals vary between minDelay
                // and maxDelay.
                SendMessage(messageToThrow); 
                randomDelta = Random.Range(minDelay, maxDelay);
                lastTime = Time.time;
            }
        }            
    }
    protected override void CatchMessage(string message) {
        if ((message != null) && (message.Length>0)) {
            if (message == messageToStart) activate();
        }
    }
    protected override void onTapAction() {
        activate();
    }

}
