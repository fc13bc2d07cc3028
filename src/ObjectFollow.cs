/*
 * Moves, fades and turns an object according to how far a named target has moved since Start. Both
 * start positions are stored, and each frame the target's offset from its start is scaled per
 * axis. The scaled offset is added to this object's start position, or turned into transparency.
 * Nothing happens if no object has the given name.
 */
using UnityEngine;

public class ObjectFollow : ObjBase {

    public string objectName;//of target
    public bool followRate=true;
    /// <summary>
    /// Per-axis multiplier. For example, (0.5,0,0) follows half of the target's x motion and
    /// ignores y and z.
    /// </summary>
    public Vector3 moveRate=Vector3.one;
    public Vector3 fadeRate = Vector3.zero;//alfa: near to 0 will create fade (>1 very rapid fade)in plane facing camera
    private GameObject objTo;
    private Vector3 posToBase=Vector3.zero;
    private Vector3 basePos=Vector3.zero;

    private void Start () {
        basePos = transform.localPosition;
        objTo = GameObject.Find(objectName);
        if (objTo != null) posToBase = objTo.transform.localPosition;
	}
    private void setAlfa(float a) {
        Color tmp = GetComponent<Renderer>().material.color;
        tmp.a=a;
        GetComponent<Renderer>().material.color = tmp;
    }
    private void updateFade() {
        Vector3 delta = (objTo.transform.localPosition - posToBase);
        delta.x *= fadeRate.x; delta.y *= fadeRate.y; delta.z *= fadeRate.z;
        // Alpha falls linearly with the scaled offset. With fadeRate.x 0.01 and a target moved 50
        // along x, alpha is 0.5. At 100 or more, alpha is 0.
        float a = Mathf.Max(0, 1 -  delta.magnitude);
        setAlfa(a);
    }
    private void updatePos() {
        Vector3 delta = (objTo.transform.localPosition - posToBase);
        transform.localPosition = basePos + 
            delta.x * moveRate.x*Vector3.right + 
            delta.y * moveRate.y * Vector3.up +
            delta.z * moveRate.z * Vector3.forward;
    }
    private void Update () {
        if (objTo!=null) {
            // A zero rate vector skips the step entirely, so the fade does not touch the material
            // colour when it is unused.
            if (moveRate.magnitude > 0) updatePos();
            if (fadeRate.magnitude > 0) updateFade();
            if (followRate) transform.rotation = objTo.transform.rotation;
        }
    }
}
