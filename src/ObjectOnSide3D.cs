/*
 * Pins the object to a screen edge while keeping its screen-space depth, and realigns whenever the
 * current camera's field of view or identity changes. Align projects the position to screen space,
 * replaces x or y with the edge plus a width-scaled shiftPixels offset, and projects back. An axis
 * set to NONE keeps its projected value.
 */
using UnityEngine;

public class ObjectOnSide3D : ObjBase {

    public ObjectOnSide.AlignX alignX = ObjectOnSide.AlignX.NONE;
    public ObjectOnSide.AlignY alignY = ObjectOnSide.AlignY.NONE;
    public Vector2 shiftPixels = Vector3.zero;

    /// <summary>
    /// Initial values are replaced in Start from Camera.main before the first comparison in Update.
    /// </summary>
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
        if (cam != null)
        {
            float fieldOfView = cam.fieldOfView;
            // Camera switches are detected by instance id, and zoom changes by field of view.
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
        Camera cam = GetCurrentCamera();

        // The z of the screen point carries the depth, so ScreenToWorldPoint returns to the same
        // distance.
        Vector3 v = cam.WorldToScreenPoint(transform.position);

        // Offsets are specified for a 1024-pixel-wide screen: shift 20 on a 2048-wide screen
        // becomes 40 pixels.
        float rat = Screen.width / 1024f;

        if (alignX == ObjectOnSide.AlignX.LEFT) v.x = shiftPixels.x * rat;
        if (alignX == ObjectOnSide.AlignX.RIGHT) v.x = Screen.width-shiftPixels.x * rat;
        if (alignY == ObjectOnSide.AlignY.BOTTOM) v.y = shiftPixels.y * rat;
        if (alignY == ObjectOnSide.AlignY.TOP) v.y = Screen.height-shiftPixels.y * rat;

        Vector3 newPos = GetCurrentCamera().ScreenToWorldPoint(v);

        transform.position = newPos;

    }

}
