/*
 * Collects touch or mouse input once per frame and keeps the results for TouchObject instances to
 * query. Update resets the per-frame lists and uses getTouchState to choose finger, mouse or idle
 * handling. Each contact is raycast to record hit objects and instance IDs, the largest movement
 * becomes the frame's slide, and pressed IDs go into a tap list. While the drag accumulated since
 * input began stays within 0.2 inch, releaseIDs is computed by comparing this frame's tap list
 * with a persistent one. isTapID accepts an entry from releaseIDs if its recorded time is under
 * half a second old.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchObjectController : MonoBehaviour {

    const string TOUCH_MOUSE = "TOUCH_MOUSE";
    const string TOUCH_FINGER = "TOUCH_FINGER";
    /// <summary>
    /// Objects and instance IDs hit this frame, capped at FINGER_NUMBER entries each and cleared at
    /// the start of every Update.
    /// </summary>
    ArrayList touchObjs = new ArrayList();
    ArrayList touchIDs = new ArrayList();

    /// <summary>
    /// Rebuilt every Update from the IDs pressed this frame plus the entries carried over from
    /// lastTapIDs.
    /// </summary>
    IdDataList tapIDs;

    /// <summary>
    /// Persists across frames and is cleared once a gesture slides too far, so a drag is not
    /// reported as a tap.
    /// </summary>
    IdDataList lastTapIDs = new IdDataList();
    /// <summary>
    /// Keeps its previous value on frames where the slide threshold is exceeded; isTapID reads it.
    /// </summary>
    IdData[] releaseIDs;

    ArrayList slideIDs = new ArrayList();
    Vector2 slide = Vector2.zero;
    /// <summary>
    /// Sum of slide magnitudes in pixels since input began; reset whenever no input is active.
    /// </summary>
    float slideTouch = 0;

    Vector2 lastMouseTouch = TouchObject.NULL_VECTOR2;

    float fps = 30;

    /// <summary>
    /// Last screen position per finger index, NULL_VECTOR2 where unknown; with FINGER_NUMBER 2 this
    /// gives ten slots.
    /// </summary>
    Vector2[] lastTouchPos = new Vector2[TouchObject.FINGER_NUMBER * 5];

    Vector2[] touchedPosList = null;
    bool globalTouch;

    /// <summary>
    /// Uses a 3D physics raycast from the main camera, so only objects with 3D colliders are found.
    /// Returns null when there is no main camera or nothing is hit.
    /// </summary>
    public GameObject hitObject(Vector2 pointScreen)
    {
        GameObject obj = null;
        if (Camera.main != null)
        {
            Ray ray = Camera.main.ScreenPointToRay(pointScreen);
            RaycastHit hit;
            Physics.Raycast(ray, out hit);

            if (hit.collider != null)
            {
                obj = hit.collider.gameObject;
            }
        }

        return obj;
    }

    /// <summary>
    /// Same raycast as hitObject, but returns the instance ID, with 0 standing for no hit.
    /// </summary>
    int hitID(Vector2 pointScreen)
    {
        int id = 0;
        if (Camera.main != null)
        {
            Ray ray = Camera.main.ScreenPointToRay(pointScreen);
            RaycastHit hit;
            Physics.Raycast(ray, out hit);

            if (hit.collider != null)
            {
                id = hit.collider.gameObject.GetInstanceID();
            }
        }

        return id;
    }

    void clearArray(ArrayList array)
    {
        array.Clear();
    }

    void clearLastTouchPos()
    {
        for (int i = 0; i < lastTouchPos.Length; i++)
            lastTouchPos[i] = TouchObject.NULL_VECTOR2;
    }

    void updateTouch()
    {
        slide = Vector2.zero;

        if (Input.touchCount > 0)
        {
            globalTouch = true;

			touchedPosList = new Vector2 [Input.touchCount];

            // Loops to the larger of the finger count and the buffer length, so buffer slots of
            // fingers no longer present are reset to the sentinel.
            for (int i = 0; i < Mathf.Max(lastTouchPos.Length, Input.touchCount); i++)
            {
                if (i < Input.touchCount)
                {
                    Touch touch = Input.touches[i];

                    GameObject obj = hitObject(touch.position);
                    if (obj != null)
                        addObjs(touchObjs, obj);

                    int id = hitID(touch.position);

                    if (id != 0)
                        addIDs(touchIDs, id);

                    touchedPosList[i] = Camera.main.ScreenToWorldPoint(touch.position);

                    if (lastTapIDs != null)
                    {
                        // Earlier presses are carried forward before this touch's phase is
                        // applied.
                        tapIDs.Add(lastTapIDs.GetList());
                    }
                    // Began records the press time, Ended removes the ID from this frame's list,
                    // and Moved marks the ID as slid only when the finger actually moved.
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            tapIDs.Add(id, Time.time);
                            break;

                        case TouchPhase.Ended:
                            tapIDs.Remove(id);
                            break;

                        case TouchPhase.Moved:
                            if (touch.deltaPosition.magnitude > 0)
                                addIDs(slideIDs, id);
                            break;
                    }

                    // Delta is measured per finger index from the previous frame, so a finger's
                    // first frame gives zero. The largest delta becomes the slide: deltas of 3 and
                    // 8 pixels give the 8-pixel vector.
                    Vector2 delta = Vector2.zero;

                    if (lastTouchPos[i] != TouchObject.NULL_VECTOR2)
                    {
                        delta = touch.position - lastTouchPos[i];
                    }

                    lastTouchPos[i] = touch.position;

                    if (delta.magnitude > slide.magnitude)
                        slide = delta;
                }
                else if (i < lastTouchPos.Length)
                {
                    lastTouchPos[i] = TouchObject.NULL_VECTOR2;
                }
            }
        }
        else
        {
            globalTouch = false;
            touchedPosList = null;
            clearLastTouchPos();
        }

    }

    /// <summary>
    /// Runs while the left button is held and on the frame it is released. The release frame clears
    /// tapIDs entirely, whereas fingers remove only their own ID.
    /// </summary>
    void updateMouse()
    {
        Camera cam = ObjBase.GetCurrentCamera();
        Vector2 mousePos = Input.mousePosition;
        int id = 0;

        slide = Vector2.zero;

        if (cam != null)
        {
            if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                GameObject obj = hitObject(Input.mousePosition);
                if (obj != null)
                    addObjs(touchObjs, obj);
                id = hitID(Input.mousePosition);

                // Recorded even when the ID is 0.
                addIDs(touchIDs, id);

                // lastMouseTouch is reset only by Update's idle branch, so the first held frame
                // after idle gives zero slide.
                if (this.lastMouseTouch != TouchObject.NULL_VECTOR2)
                {
                    slide = mousePos - lastMouseTouch;
                }
                lastMouseTouch = mousePos;

                // Marked as slid on every held frame, whether or not the mouse moved.
                addIDs(slideIDs, id);

                if (lastTapIDs != null)
                {
                    tapIDs.Add(lastTapIDs.GetList());
                }
                if (Input.GetMouseButtonDown(0))
                {
                    tapIDs.Add(id, Time.time);
                }
                if (Input.GetMouseButtonUp(0))
                {
                    tapIDs.Clear();
                }

                touchedPosList = new Vector2[] { cam.ScreenToWorldPoint(Input.mousePosition) };

                globalTouch = true;
            }
        }
    }

    void addObjs(ArrayList array, GameObject obj)
    {
        if (array == null)
            array = new ArrayList();

        // Entries beyond FINGER_NUMBER are dropped, so with three fingers on three objects only
        // the first two are kept.
        if (array.Count < TouchObject.FINGER_NUMBER)
            array.Add(obj);
    }

    void addIDs(ArrayList array, int id)
    {
        if (array == null)
            array = new ArrayList();
        if (array.Count < TouchObject.FINGER_NUMBER)
            array.Add(id);
    }

    void Update()
    {
        slide = Vector2.zero;

        clearArray(touchObjs);
        clearArray(touchIDs);
        // A fresh list each frame, unlike lastTapIDs, which persists.
        tapIDs = new IdDataList();

        clearArray(slideIDs);

        switch (getTouchState())
        {
            case TOUCH_FINGER:
                updateTouch();
                break;
            case TOUCH_MOUSE:
                updateMouse();
                break;
            default:
                this.lastMouseTouch = TouchObject.NULL_VECTOR2;
                globalTouch = false;
                clearLastTouchPos();
                break;
        }

        // Drag accumulates only while input is active.
        if (globalTouch == false)
            slideTouch = 0;
        else
            slideTouch += slide.magnitude;

        // Converts accumulated pixels to inches with Screen.dpi. At 160 dpi, 40 pixels is 0.25
        // inch, above 0.2, so the pending taps are dropped.
        float realDistance = slideTouch / Screen.dpi;

        if (realDistance > 0.2f)
        {
            lastTapIDs.Clear() ;
        }
        else
        {
            // Within the threshold, this frame's presses are merged into the persistent list, and
            // releaseIDs comes from comparing the two lists.
            lastTapIDs.Add( tapIDs.GetList());

            releaseIDs = tapIDs.Compare(lastTapIDs.GetList());
        }
        // Entries reported in releaseIDs are then removed from the persistent list.
        lastTapIDs.Remove(releaseIDs);

        // Averages the previous value with the instantaneous rate, weighting the newest frame by
        // half. Starting from 30, a 20 ms frame gives (30 + 50) / 2 = 40.
        fps = (fps + 1 / Time.deltaTime) / 2;

    }

    /// <summary>
    /// Fingers take precedence over the mouse. Returns null when there is neither, which sends
    /// Update to its idle branch.
    /// </summary>
    public static string getTouchState()
    {
        string state = null;

        if (Input.touchCount > 0)
        {
            state = TOUCH_FINGER;
        }
        else if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            state = TOUCH_MOUSE;
        }
        return state;
    }

    /// <summary>
    /// Only the first finger is reported when several are down.
    /// </summary>
    public Vector2 getTouchPointScreen()
    {
        Vector2 point = TouchObject.NULL_VECTOR2;
        switch (getTouchState())
        {
            case TOUCH_FINGER:
                point = Input.GetTouch(0).position;
                break;
            case TOUCH_MOUSE:
                point = Input.mousePosition;
                break;
        }

        return point;
    }

    public Vector2 getTouchPoint()
    {
        return Camera.main.ScreenToWorldPoint(getTouchPointScreen());
    }

    /// <summary>
    /// Returns the array built during this frame's input handling.
    /// </summary>
    public Vector2[] getTouchPointList()
    {
        return this.touchedPosList;
    }

    public GameObject[] getTouchedObjects()
    {
        if (touchObjs == null || touchObjs.Count < 1)
            return null;

        GameObject[] objs = new GameObject[touchObjs.Count];

        for (int i = 0; i < objs.Length; i++)
        {
            objs[i] = (GameObject)touchObjs[i];
        }

        return objs;
    }

    public int[] getTouchedIds()
    {
        if (touchIDs == null || touchIDs.Count < 1)
            return null;

        int[] ids = new int[touchIDs.Count];

        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = (int)touchIDs[i];
        }

        return ids;
    }

    /// <summary>
    /// Linear scan over boxed ints; a null list counts as not containing the ID.
    /// </summary>
    bool containsID(ArrayList array, int id)
    {
        bool ret = false;
        if (array != null)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (id == (int)array[i])
                {
                    ret = true;
                }
            }
        }
        return ret;
    }

    public bool isTouchID(int id)
    {
        return containsID(touchIDs, id);
    }

    /// <summary>
    /// A release counts as a tap only if its recorded time is under half a second old.
    /// </summary>
    public bool isTapID(int id)
    {
         if(releaseIDs != null)
        foreach (IdData iddata  in  releaseIDs)
        {
            if (id == iddata.id)
           {
                if (Time.time - iddata.time < 0.5f)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True whenever a comparison result exists, whatever it holds, including an empty array.
    /// </summary>
    public bool isTapID()
    {
        if(releaseIDs != null)
            return true;
        return false;
    }

    public bool isSlideID(int id)
    {
        return containsID(slideIDs, id);
    }

    public Vector2 slideSize()
    {
        return slide;
    }

    public bool isGlobalTouch()
    {
        return globalTouch;
    }

    public float getFPS()
    {
        return fps;
    }
}
