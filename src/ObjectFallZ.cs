/*
 * Throws a Rigidbody object away along +z once it is tapped or started, and shrinks it as it moves
 * deeper. Before it starts, the body is put to sleep every frame. init sets up a bouncy,
 * high-friction material, gives the start velocity and a random spin about z, and records the
 * start depth and time. After that, each update pushes the body along z and rescales it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ObjectFallZ : TouchObject {

    public bool sleepOnStart=true;
    public float lifeTime=-1;
    public float scaleVsDeep = 1;
    public Vector3 startSpeed=Vector2.zero;
    public float startRotationMin;
    public float startRotationMax;
    private bool started = false;
    private float startTime;
    private float startZ;

    private void Start() {
    }
    private void init() {
        // A fresh material is created so the friction and bounciness settings do not change a
        // shared asset.
        GetComponent<Collider>().material = new PhysicMaterial();
        GetComponent<Collider>().material.staticFriction = 1;
        GetComponent<Collider>().material.dynamicFriction = 1;
        GetComponent<Collider>().material.bounciness = 1;
        startZ = transform.position.z;
        GetComponent<Rigidbody>().velocity = startSpeed;
        GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, Random.Range(startRotationMin, startRotationMax));
        started = true;
        startTime = Time.time;
    }
    protected override void Update_This() {
        // With sleepOnStart off, the object starts by itself on its first update.
        if ((!started) && (!sleepOnStart)) init();
        if (!started) GetComponent<Rigidbody>().Sleep(); else {
            // Force equal to mass times 10 gives a steady acceleration of 10 along +z, whatever
            // the mass.
            GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, GetComponent<Rigidbody>().mass * 10), ForceMode.Force);
            float deepness = Mathf.Abs(transform.position.z-startZ);
            // Scale is 1 at the start depth and falls with distance. With scaleVsDeep 1 and a
            // depth of 3, the scale is 0.25.
            float scale = 1f/(deepness * scaleVsDeep+1);
            transform.localScale = Vector3.one * scale;
        }
        // The lifetime counts from init, not from creation.
        if ((lifeTime>0) && (started) && ((Time.time - startTime) > lifeTime)) delete();
    }
    void OnCollisionEnter(Collision collision) {
    }
    protected override void onTapAction() {
        if (!started) init();
    }
}
