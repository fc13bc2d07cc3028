/*
 * Bounces an object straight up and back to its start position using constant deceleration. A tap,
 * a start message or startOnAwake sets the motion up. Update_This moves the object until jumpTime
 * has passed, then either restarts the jump in loop mode or ends it. While a jump runs, the tap
 * message is switched off.
 */
using UnityEngine;

public class ObjectJump : TouchObject {
    public float jumpHeight=200;
    public float jumpTime = 1;
    public string messageToStart;
    public string onLoopMessage;
    public bool startOnAwake;
    public bool loop;
    private Vector3 startPos=Vector3.zero;
    private float startTime = -1;
    private float v = 0f; private bool onJump; private float w;

    void Start() { 
        if (startOnAwake) {
            onTapAction();       
        }
    }
    protected override void Update_This() {
        if (onJump) {
            onTapMessageOn = false;
            float dt=Time.time-startTime;
            if (dt < jumpTime) {
                // Height follows v*t - w*t*t/2. With jumpHeight 200 and jumpTime 1, w is 1600 and
                // v is 800. That gives 200 at 0.5 s and 0 at 1 s.
                float h = v * dt - w * dt * dt / 2;
                transform.localPosition = new Vector3(startPos.x, startPos.y + h, startPos.z);
            }
            else {
                transform.localPosition = startPos;
                // Looping keeps onJump set, so the tap message stays off for as long as it loops.
                if (loop) {
                    startTime = Time.time;
                    if ((onLoopMessage!=null) && (onLoopMessage.Length>0)) SendMessage(onLoopMessage);
                }
                else {
                    onJump = false;
                    onTapMessageOn = true;
                }
            }
        }
    }
    protected override void onTapAction() {
        if (!onJump) {
            float time =0.5f* jumpTime;
            // w and v are chosen so the peak falls at half of jumpTime with height jumpHeight, and
            // the object is back at the start height at jumpTime.
            w = 2 * jumpHeight / (Mathf.Pow(time,2f));
            v = jumpHeight / time + w * time / 2;
            startPos = transform.localPosition;
            startTime = Time.time;
            onJump = true;
        }
    }
    protected override void CatchMessage(string message) {
        if ((message != null) && (message.Length > 0)) {
            if (message == messageToStart) {
                // A message start also plays the sound. A tap does not play it here.
                onTapAction(); playAudio();
            }
        }
    }
}
