/*
 * Pushes a Rigidbody away from the main camera when tapped, then after lifeTime seconds either
 * triggers the object's 3D explosion or deletes it.
 */
using UnityEngine;

public class ObjectImpulse : TouchObject {

    public float force=100000000;
    public float lifeTime = 5;
    /// <summary>
    /// A negative value means the timer is idle. Taps are ignored while it runs.
    /// </summary>
    public float startTime = -1;

    protected override void Update_This() {
        if (startTime > 0) {
            if (Time.time - startTime >= lifeTime) {
                ObjectExplosion3D explosion = gameObject.GetComponent<ObjectExplosion3D>();
                if (explosion!=null) explosion.activateOnTap();
                else delete();
                startTime = -1;
            }
        }
    }
    /// <summary>
    /// Starts the countdown without pushing the body.
    /// </summary>
    public void WakeUp() {
        if (startTime < 0) startTime = Time.time;
    }
    protected override void onTapAction() {
        if ((startTime < 0) && (GetComponent<Rigidbody>() != null)) {
            startTime = Time.time;
            // Direction from the camera to the object, so the body is pushed straight away from
            // the viewer.
            Vector3 force3 = (transform.position - Camera.main.transform.position).normalized;
            GetComponent<Rigidbody>().AddForce(force3 * force);
        }
    }
}
