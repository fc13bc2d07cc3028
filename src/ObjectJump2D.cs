/*
 * Moves an object along a 2D arc by jumpVector and back while scaling it toward scaleTo and back,
 * all within jumpTime. A tap or the start message records the start position and scale and
 * computes per-axis speeds and decelerations. Update_This applies them until the time runs out,
 * then restores the start values.
 */
using UnityEngine;

public class ObjectJump2D : TouchObject {

    public Vector3 jumpVector = Vector2.one*100;
    public float scaleTo = 1;
    public float jumpTime = 1;
    public string messageToStart;
    private Vector3 startPos=Vector3.zero;
    private Vector3 startScale=Vector3.one;
    private float startTime = -1;
    private float vx = 0; private float vy = 0; private bool onJump;private float wx; private float wy;
    private Vector3 vs = Vector3.zero; private Vector3 ws = Vector3.zero;
    protected override void Update_This() {
        if (onJump) {
            float dt = Time.time - startTime;
            if (dt < jumpTime) {
                float x = vx*dt-wx*dt*dt/2;
                float y = vy * dt - wy * dt * dt / 2;
                // Scale follows the same curve. With a start scale of 1, scaleTo 2 and jumpTime 1,
                // ws is 8 and vs is 4, so the scale reaches 2 at 0.5 s and returns to 1.
                Vector3 s = vs * dt - ws * dt * dt / 2;
                transform.position = new Vector3(startPos.x + x, startPos.y + y, startPos.z);
                transform.localScale = startScale+s;
            }
            else {
                // The exact start position and scale are restored, so any drift from the last
                // frame is discarded.
                transform.position = startPos;
                transform.localScale = startScale;
                onJump = false;
                onTapMessageOn = true;
            }
        }
    }
    protected override void onTapAction() {
        if (!onJump) {
            startScale = transform.localScale;
            startPos = transform.position;
            startTime = Time.time;
            onJump = true;
            float time = 0.5f * jumpTime;
            // As in the vertical jump, the offset peaks at the given vector halfway through and
            // returns to zero at the end.
            wx = 2 * jumpVector.x / (Mathf.Pow(time, 2f));
            vx = jumpVector.x / time + wx * time / 2;
            wy = 2 * jumpVector.y / (Mathf.Pow(time, 2f));
            vy = jumpVector.y / time + wy * time / 2;
            // The target is a uniform scale, so each axis changes by its own amount to reach
            // scaleTo.
            Vector3 dScale = scaleTo*Vector3.one - startScale;
            ws = 2*dScale / (Mathf.Pow(time, 2f));
            vs = 2*dScale / (time);
        }
    }
    protected override void CatchMessage(string message) {
        if ((message != null) && (message.Length > 0)) {
            if (message == messageToStart) onTapAction();
        }
    }

}
