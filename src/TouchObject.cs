/*
 * Base component for objects that react to touch or mouse input. The first instance to update
 * creates one shared TouchObjectController on a new GameObject and stores it in a static field.
 * Every instance then polls it each frame, matches its own instance ID against the controller's
 * touched, tapped and slid IDs, and calls virtual hooks that subclasses override. Static helpers
 * pass the controller's state to other code and return NULL_VECTOR2, null, -1 or false before the
 * controller exists. They also convert screen coordinates to world coordinates for an orthographic
 * camera.
 */
using UnityEngine;

public class TouchObject : ObjBase {

    /// <summary>
    /// Caps how many touched objects and IDs the controller records per frame; the controller's
    /// last-position buffer holds five times this many fingers.
    /// </summary>
    public const int FINGER_NUMBER = 2;

    /// <summary>
    /// Sentinel for "no point", far outside normal screen or world values. Code compares stored
    /// copies against it by equality.
    /// </summary>
    public static Vector2 NULL_VECTOR2 = new Vector2(100000000, 100000000);
    static TouchObjectController touchObjectController = null;

    /// <summary>
    /// When false, input handling keeps running even while frozen is set.
    /// </summary>
    public bool freezable = true;

    /// <summary>
    /// Subclasses clear this to suppress sending onTapMessage.
    /// </summary>
    protected bool onTapMessageOn = true;
    public string onTapMessage;
    public AudioClip   audioAction;

    /// <summary>
    /// Callbacks that other code can attach. The Id variants receive this GameObject's instance ID.
    /// </summary>
    public System.Action onTapActionExtern;

    public System.Action<int> onTapActionExternId;

    public System.Action onTouchActionExtern;

    public System.Action<int> onTouchActionExternId;

    /// <summary>
    /// Returns the controller's smoothed frame rate, or 30 before the controller exists.
    /// </summary>
    public static float GetFPS()
    {
        if (touchObjectController != null)
            return touchObjectController.getFPS();
        return 30;
    }

    /// <summary>
    /// World units per screen pixel for an orthographic camera: the view height is twice
    /// orthographicSize. With size 5 on a 1000-pixel-high screen, each pixel spans 0.01 units.
    /// </summary>
    static float getRate()
    {
        Camera cam = Camera.main;
        if (cam == null)
            cam = Camera.current;

        return cam.orthographicSize * 2 / Screen.height;
    }

    /// <summary>
    /// Places the screen centre at the camera position. On an 800 by 600 screen with rate 0.01 and
    /// the camera at (0, 0), pixel (500, 300) gives (1, 0).
    /// </summary>
    public static Vector2 screenToWorld2(Vector2 screenXY)
    {
        Camera cam = Camera.main;
        if (cam == null)
            cam = Camera.current;


		Vector3 cameraPos = cam.transform.position;
        float rate = getRate();

        return new Vector2(cameraPos.x + (screenXY.x - Screen.width / 2) * rate, cameraPos.y + (screenXY.y - Screen.height / 2) * rate);
    }

    /// <summary>
    /// Scales only x and y by the pixel rate and ignores the camera position, so it converts
    /// lengths rather than positions; z passes through unchanged.
    /// </summary>
    public static Vector3 screenToWorld3(Vector3 screenXY)
    {
        float rate = getRate();

        return new Vector3(screenXY.x * rate, screenXY.y * rate, screenXY.z);
    }

    public static float screenToWorldX(float screenX)
    {
        return screenToWorld3(new Vector3(screenX, 0, 0)).x;
    }

    public static float screenToWorldY(float screenY)
    {
        return screenToWorld3(new Vector3(0, screenY, 0)).y;
    }

    public static bool isGlobalTouch()
    {
        if (touchObjectController == null)
            return false;
        return touchObjectController.isGlobalTouch();
    }

    public static bool isTouchID(int id)
    {
        if (touchObjectController == null)
            return false;
        return touchObjectController.isTouchID(id);
    }

    public static bool isTapID(int id)
    {
        if (touchObjectController == null)
            return false;
        return touchObjectController.isTapID(id);
    }

    public static bool isTapID()
    {
        if (touchObjectController == null)
            return false;
        return touchObjectController.isTapID();
    }

    public static bool isSlideID(int id)
    {
        if (touchObjectController == null)
            return false;
        return touchObjectController.isSlideID(id);
    }

    public static Vector2 getTouchPointScreen()
    {
        if (touchObjectController == null)
            return NULL_VECTOR2;

        return touchObjectController.getTouchPointScreen();
    }

    public static Vector2 getTouchPoint()
    {
        if (touchObjectController == null)
            return NULL_VECTOR2;

        return touchObjectController.getTouchPoint();
    }

    public static Vector2[] getTouchPointList()
    {
        if (touchObjectController == null)
            return null;

        return touchObjectController.getTouchPointList();
    }

    /// <summary>
    /// Raycasts the given screen point directly instead of reading this frame's recorded touches.
    /// -1 means there is no controller or no collider was hit.
    /// </summary>
    public static int getTouchId(Vector2 screenPoint)
    {
        if (touchObjectController == null)
            return -1;

        GameObject obj = touchObjectController.hitObject(screenPoint);

        if (obj != null)
            return obj.GetInstanceID();

        return -1;
    }

    public static int[] getTouchedIds()
    {
        if (touchObjectController == null)
            return null;

        return touchObjectController.getTouchedIds();
    }
        
    public static GameObject[] getTouchedObjects()
    {
        if (touchObjectController != null)
            return touchObjectController.getTouchedObjects();
        return null;
    }

    /// <summary>
    /// The controller is created lazily here, so the static queries return their fallbacks until
    /// some TouchObject has updated once.
    /// </summary>
    void Update()
    {
        if (touchObjectController == null)
        {
            GameObject obj = new GameObject("TOUCH_OBJECT_CONROLLER");
            touchObjectController = obj.AddComponent<TouchObjectController>();
        }

        // Hooks run in this order: global touch, own touch, own tap, slide hooks, then
        // Update_This. The slide hooks fire only on frames with a nonzero slide, and the global
        // one fires even when this object was not slid.
        if (frozen == false || freezable == false)
        {
            if (touchObjectController.isGlobalTouch())
                onGlobalTouchAction();

            if (touchObjectController.isTouchID(gameObject.GetInstanceID()))
                activateOnTouch();

            if (touchObjectController.isTapID(gameObject.GetInstanceID()))
                activateOnTap();

            Vector2 slide = touchObjectController.slideSize();
            if (slide.magnitude != 0)
            {
                if (touchObjectController.isSlideID(gameObject.GetInstanceID()))
                    onSlideAction(slide);
                onGlobalSlideAction(slide);
            }

            Update_This();
        }
    }

    /// <summary>
    /// Adds an AudioSource if none exists and reassigns its clip only when it differs; nothing
    /// plays while ObjBase.mute is set.
    /// </summary>
    protected void playAudioClip(AudioClip clip)
    {
        if (!ObjBase.mute)
        {
            if (GetComponent<AudioSource>() == null || GetComponent<AudioSource>().clip != clip)
            {
                if (GetComponent<AudioSource>() == null)
                    gameObject.AddComponent<AudioSource>();

                GetComponent<AudioSource>().clip = clip;
            }

            playAudio();
        }
    }

    /// <summary>
    /// Falls back to the existing AudioSource clip only when this GameObject carries more than one
    /// ObjBase component; otherwise returns null.
    /// </summary>
    AudioClip getDefaultClip()
    {
        if (GetComponent<AudioSource>() != null && GetComponent<AudioSource>().clip != null)
        {
            ObjBase[] objs = gameObject.GetComponents<ObjBase>();
            if (objs.Length > 1)
            {
                return GetComponent<AudioSource>().clip;
            }
        }

        return null;
    }

    /// <summary>
    /// Runs the subclass hook, then the sound, the named message and finally both external
    /// callbacks. A default clip, once found, is stored in audioAction and reused on later taps.
    /// </summary>
    public void activateOnTap()
    {
        onTapAction();
        if (audioAction == null)
            audioAction = getDefaultClip();
        if ( audioAction != null)
            playAudioClip(audioAction);
        if (onTapMessageOn)
        {
            string message = onTapMessage;
            if (message != null && message.Length > 0)
                SendMessage(message);
        }
        if (onTapActionExtern != null)
        {
            onTapActionExtern();
        }

        if (onTapActionExternId != null)
        {
            onTapActionExternId(gameObject.GetInstanceID());
        }
    }

    /// <summary>
    /// Same pattern as activateOnTap, without sound or message.
    /// </summary>
    public void activateOnTouch()
    {
        onTouchAction();

        if (onTouchActionExtern != null)
        {
            onTouchActionExtern();
        }

        if (onTouchActionExternId != null)
        {
            onTouchActionExternId(gameObject.GetInstanceID());
        }
    }

    protected virtual void onTouchAction()
    {

    }

    protected virtual void onTapAction()
    {

    }

    protected virtual void onSlideAction(Vector2 delta)
    {

    }

    protected virtual void onGlobalSlideAction(Vector2 delta)
    {

    }

    protected virtual void onGlobalTouchAction()
    {

    }

    /// <summary>
    /// Per-frame hook for subclasses. It runs after the input hooks, and only when the object is
    /// not frozen or not freezable.
    /// </summary>
    protected virtual void Update_This()
    {

    }
}
