/*
 * Pins the object to a screen edge offset by shiftPixels in raw pixels, and repeats this when the
 * current camera's field of view or instance changes. Align projects the position to screen space
 * and sets depth to the distance along the camera's forward axis. It then overrides the aligned
 * coordinates and converts back to world space. Axes set to NONE keep their projected value.
 */
using UnityEngine;

public class ObjectOnSideScreen : ObjBase
{

	public ObjectOnSide.AlignX alignX = ObjectOnSide.AlignX.NONE;
	public ObjectOnSide.AlignY alignY = ObjectOnSide.AlignY.NONE;
    public Vector2 shiftPixels = Vector3.zero;

    float lastFieldOfView = -1;
    int camID = -1;

    // Use this for initialization
    void Start()
    {
        lastFieldOfView = Camera.main.fieldOfView;
        camID = Camera.main.GetInstanceID();
        Align();
    }

    // Update is called once per frame
    void Update()
    {
        Camera cam = GetCurrentCamera();
        if (cam!=null)
        {
            float fieldOfView = cam.fieldOfView;
            if (fieldOfView != lastFieldOfView || camID != cam.GetInstanceID())
            {
                Align();
                lastFieldOfView = fieldOfView;
                camID = cam.GetInstanceID();
            }
        }
    }

    private void Align()
    {
        Debug.Log("from: " + transform.position);
        // Depth is measured along the camera's forward direction, which is the distance
        // ScreenToWorldPoint expects in z.
        float zDist = Vector3.Dot(transform.position - GetCurrentCamera().transform.position, GetCurrentCamera().transform.forward);
        Vector3 screenLookPoint = GetCurrentCamera().WorldToScreenPoint(transform.position);
        screenLookPoint.z = zDist; 

        switch(alignX) {
            // Unlike ObjectOnSide3D, offsets are not rescaled by screen width.
            case ObjectOnSide.AlignX.LEFT: screenLookPoint.x = shiftPixels.x; break;
            case ObjectOnSide.AlignX.RIGHT: screenLookPoint.x = Screen.width-shiftPixels.x; break;
        }

        switch(alignY) {
            case ObjectOnSide.AlignY.BOTTOM: screenLookPoint.y = shiftPixels.y;	break;
            case ObjectOnSide.AlignY.TOP: screenLookPoint.y = Screen.height-shiftPixels.y; break;
        }

        Vector3 newLookPoint = GetCurrentCamera().ScreenToWorldPoint(screenLookPoint);

        transform.position = newLookPoint;

        Debug.Log("" + screenLookPoint + " -> " + transform.position);
    }
}
