/*
 * Forwards UI pointer events on this object as named messages sent up through ObjBase, and tracks
 * hover and press state. A press sends onTouchMessage, stores the pointer and object positions and
 * moves the object under its enclosing Canvas transform. The matching release sends
 * onReleaseMessage and restores the saved parent. isDrag links the two handlers, so a release with
 * no earlier accepted press does nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Send message to receiver on touch event
/// </summary>

public class ObjectMessager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
	public string onTapMessage;
	public string onTouchMessage;
    public string onReleaseMessage;

	// -- Variables for dragging objBase with Messager
	
	// Drag object base to touched position
    Vector2 basePosition;
    private bool isDrag = false;
    private bool isBack = false;
    private float backTime = 1f;
    private float backStartTime = -1f;

    // Return object base back
    Vector2 startScreenPos;
    private bool isTouched = false;
    private Transform parent;

    /// <summary>
    /// Hover state is cleared whenever TouchObject.isGlobalTouch reports no touch, so an enter
    /// without a matching exit does not persist.
    /// </summary>
    public bool IsTouched()
    {
        if (!TouchObject.isGlobalTouch()) isTouched = false;
        return isTouched;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!string.IsNullOrEmpty(onTapMessage)) ObjBase.SendMessageUp(onTapMessage);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A new press is ignored while a drag is active or isBack is set, so the parent saved by
        // the first press is not overwritten.
        if (!isDrag && !isBack)
        {
            if (!string.IsNullOrEmpty(onTouchMessage)) ObjBase.SendMessageUp(onTouchMessage);

            startScreenPos = Input.mousePosition;     // Finger position
            basePosition = transform.position;        // Current object position

            parent = this.transform.parent;

            // Needs a Canvas among the ancestors; while held, the object sits directly under that
            // Canvas instead of its own parent.
            transform.parent = GetComponentInParent<Canvas>().transform;

            isDrag = true;         // set drag mode
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDrag)
        {
            if (!string.IsNullOrEmpty(onReleaseMessage)) ObjBase.SendMessageUp(onReleaseMessage);
            // Puts the object back under the parent saved on press.
            transform.parent = parent;
            isDrag = false;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isTouched = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isTouched = false;
    }
	
}
