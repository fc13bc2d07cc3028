/*
 * Moves a 2D object each frame using a force, a set velocity and a downward pull that grows with
 * time since start. The force is aimed at the touch point while the object is dragged, or along
 * the device tilt otherwise, and is capped at forceLimit. Update_This runs drag, then move, then
 * the border and lifetime checks, all skipped while frozen. A sleeping object stays still until
 * touched. Touching it starts the drag and restarts the clock used by gravity and lifetime.
 */
using UnityEngine;

public class ObjectFallSimple : TouchObject {

    public bool dragOn = true;
    public float dragRate = 40; // sens
    public float accelerationRate = 200; 
    /// <summary>
    /// Cap on the force magnitude. The z component also counts toward the magnitude.
    /// </summary>
    private float forceLimit = 50;
    /// <summary>
    /// While sleep is set, neither the force nor the position is updated.
    /// </summary>
    public bool sleepOnStart;//start falling when tap
    /// <summary>
    /// A value of zero or less turns the lifetime check off.
    /// </summary>
    public float lifeTime = -1f;
    public ObjectExplosion.SpinType spin = ObjectExplosion.SpinType.ROTATE;
    public bool killOutside; // killed when get border
    /// <summary>
    /// Last touch point relative to the screen centre, used to spot jumps of the finger between
    /// frames.
    /// </summary>
    private Vector2 tapLast = Vector2.zero;
    private bool isDrag = false;
    private Vector3 thisForce = Vector3.zero;
    private Vector3 thisSpeed = Vector3.zero;
    private float thisSpin = 0;
    private float startTime;
    private bool sleep = false;
    private void Start() {
        startTime = Time.time;
        // The object's position and the screen-centred touch points are compared as if they share
        // one coordinate space.
        tapLast = gameObject.transform.position;
        if (sleepOnStart) sleep = true;
    }
    /// <summary>
    /// Returns the first touch, or the mouse while its button is held, shifted so the screen centre
    /// is (0,0). With no input it returns the offset of the bottom-left corner.
    /// </summary>
    private Vector2 getTouchPointThis() {
        Vector2 point = Vector2.zero;
        if (Input.touchCount > 0)
            point = Input.GetTouch(0).position;
        else if (Input.GetMouseButton(0))
            point = Input.mousePosition;
        return new Vector2(point.x - Screen.width / 2, point.y - Screen.height / 2);
    }
    protected override void Update_This() {
        if (!frozen) {
            int tapTouchLimit = 40;
            Vector2 tapCurrent = getTouchPointThis();
            Vector2 delta = tapCurrent - tapLast;
            // A finger that moves more than 40 units in one frame ends the drag, for example a
            // lift followed by a tap elsewhere.
            if ((isDrag) && (delta.magnitude > tapTouchLimit)) isDrag = false;
            if (!sleep)
                dragThis();
            tapLast = tapCurrent;
            if (!sleep)
                move();
            checkOutside();
            checkLifeTime();
        }
    }
    private void move() {
        Vector3 tapLocal = transform.position;
        // The downward pull grows linearly with age. With accelerationRate 200, it removes 400
        // units/s from the vertical speed after 2 seconds.
        float transverseForce = (Time.time - startTime) * accelerationRate;
        transform.position = new Vector3(tapLocal.x + (thisForce.x + thisSpeed.x) * Time.deltaTime,
                                tapLocal.y + (thisForce.y + thisSpeed.y - transverseForce) * Time.deltaTime,
                                tapLocal.z);
        if (spin == ObjectExplosion.SpinType.ROTATE)
            transform.Rotate(new Vector3(0, 0, 1), thisSpin * Time.deltaTime);
        // FOLLOW points the object along this frame's displacement. Atan2 gives radians, which are
        // converted to degrees about z.
        if (spin == ObjectExplosion.SpinType.FOLLOW) {
            Vector3 tapCurrent = transform.position;
            float angle = Mathf.Atan2(tapCurrent.y - tapLocal.y, tapCurrent.x - tapLocal.x);
            transform.localRotation = Quaternion.AngleAxis(angle * 180 / Mathf.PI, new Vector3(0, 0, 1));
        }
    }
    /// <summary>
    /// The new force replaces the previous one rather than adding to it. Nothing is applied when
    /// accelerationRate is zero or less.
    /// </summary>
    protected void dragThis() {
        Vector3 force = Vector3.zero;
        if (isDrag)
            force = getDragForce();
        else
            force = getFallForce();
        if ((accelerationRate > 0) && (force.magnitude > 0)) addForce(correctForce(force));
    }
    protected override void onTouchAction() {
        isDrag = true;
        // Restarting startTime on wake-up makes the gravity ramp and the lifetime count from the
        // first touch.
        if (sleep) startTime = Time.time;
        sleep = false;
    }
    private Vector3 getDragForce() {
        Vector2 center = gameObject.transform.position;
        Vector2 tap = Vector2.zero;
        // The mouse pulls at one eighth of dragRate. The last touch, not the first, is the target
        // on touch devices.
        float rate = dragRate / 8;
        int points = Input.touchCount;
        if (points > 0) {
            rate = dragRate;
            tap = Input.GetTouch(points - 1).position;
        }
        else
            tap = Input.mousePosition;
        tap = new Vector2(tap.x - Screen.width / 2, tap.y - Screen.height / 2);
        Vector2 dVector = tap - center;
        // With dragRate 40 and a touch 2 units right of the object, x is 80. The z component is
        // the object's own local z, which adds to the magnitude checked in correctForce.
        return new Vector3(dVector.x * rate, dVector.y * rate, transform.localPosition.z);
    }
    /// <summary>
    /// Rescales an oversized force to length forceLimit and keeps its direction. For example,
    /// (300,400,0) has length 500 and becomes (30,40,0).
    /// </summary>
    private Vector3 correctForce(Vector3 force) {
        if (force.magnitude > forceLimit) {
            force.Normalize();
            force *= forceLimit;
        }
        return force;
    }
    private Vector3 getFallForce() {
        Vector3 force = Vector3.zero;
        // The z part of the accelerometer reading is dropped here, so only the tilt in the screen
        // plane matters.
        Vector2 newDirection = Input.acceleration;
        if (newDirection.magnitude > 0) {
            force = newDirection.normalized * accelerationRate;
            force.z = transform.localPosition.z;
            // In LandscapeLeft the axes are rotated a quarter turn: x becomes -y and y becomes x.
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
                Vector2 tmpForce = force;//swap axis
                force.x = -tmpForce.y;
                force.y = tmpForce.x;
            }
        }
        else
            force = new Vector3(0, -1, 0) * accelerationRate;
        return force;
    }
    private void checkOutside() {
        if (killOutside) {
            Vector3 tapCurrent = transform.position;
            // The object is removed once it is 100 units beyond half the screen size on either
            // axis.
            float screenX = Screen.width / 2 + 100; float screenY = Screen.height/2 + 100;
            if ((tapCurrent.x > screenX) || (tapCurrent.x < -screenX)) delete();
            if ((tapCurrent.y > screenY) || (tapCurrent.y < -screenY)) delete();
        }
    }
    private void checkLifeTime() {
        float deltaTime = Time.time - startTime;
        if ((lifeTime > 0) && (deltaTime > lifeTime)) delete();
    }
    private void addForce(Vector3 force) {
        thisForce = force;            
    }
    /// <summary>
    /// Spin speed in degrees per second, used only by the ROTATE mode. The call replaces the
    /// previous value.
    /// </summary>
    public void addTorque(float spinSpeed) {
        thisSpin = spinSpeed;
    }
    public void addVelocity(Vector3 speed) {
        thisSpeed = speed;
    }
}
