/*
 * Turns a swipe that starts on this object into one of four direction messages. Touching records
 * the world touch point once per gesture. During slides, once the pointer is more than slideLength
 * away, a mainly horizontal or mainly vertical movement sends the matching message, and the
 * gesture stops until the next touch.
 */
using UnityEngine;

public class TouchSlideControl : TouchObject {
    
    public string leftRightMessage = "ARROW-LEFT";
    public string rightLeftMessage = "ARROW-RIGHT";
    public string topBottomMessage = "BOOKMARK";
    public string bottomTopMessage;

    /// <summary>
    /// Compared against the distance between world points from getTouchPoint, so it is in world
    /// units, not pixels.
    /// </summary>
    public int slideLength = 200;

    bool slideOn;
    Vector2 startPos = Vector2.zero;

    void Start()
    {
        if(GetComponent<Collider>() == null)
            gameObject.AddComponent<BoxCollider>();
    }

    bool touching;

    protected override void onTouchAction()
    {
        if (touching) return;
        touching = true;
        startPos = TouchObject.getTouchPoint();
        slideOn = true;
    }
    protected override void Update_This()
    {
        // Releasing all input re-arms onTouchAction for the next gesture.
        if (!TouchObject.isGlobalTouch()) touching = false;
    }
    protected override void onSlideAction(Vector2 delta)
    {
        if(frozen == false && slideOn)
        {
            Vector2 touchPos = TouchObject.getTouchPoint();
            float deltaX = startPos.x - touchPos.x;
            float deltaY = startPos.y - touchPos.y;

            if ((touchPos - startPos).magnitude > slideLength)
            {
                // A direction wins only when its component is more than twice the other. dx 300
                // with dy 100 counts as horizontal, while dx 300 with dy 200 sends nothing.
                if (Mathf.Abs(deltaY) < Mathf.Abs(deltaX) / 2)
                {
                    // startPos minus the current point is positive when the pointer moved left or
                    // down.
                    if (deltaX > 0)
                    {
                        SendMessage(rightLeftMessage);
                    }
                    else
                    {
                        SendMessage(leftRightMessage);
                    }
                }

                if (Mathf.Abs(deltaX) < Mathf.Abs(deltaY) / 2)
                {
                    if (deltaY > 0)
                    {
                        SendMessage(topBottomMessage);
                    }
                    else
                    {
                        SendMessage(bottomTopMessage);
                    }

                }

                startPos = touchPos;
                slideOn = false;
            }
        }
    }

}
