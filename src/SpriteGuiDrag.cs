/*
 * Lets a UI Image be dragged with the pointer and then returns it to where the drag began. A
 * pointer press records the start position, moves the object under its Canvas and sets the drag
 * flag. From then on, Update makes the object follow the mouse each frame until the touch point
 * disappears; that path and a pointer-up during the drag both end in OnRelease. OnRelease
 * restores the saved parent. It then either tweens the item back with iTween or snaps it back at
 * once, and OnBackComplete clears the return flag. Every callback receives the GameObject's
 * instance ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpriteGuiDrag : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    /// <summary>
    /// The return speed is in world units per second: a drop 1000 units away with the default 2000
    /// gives a 0.5 s tween.
    /// </summary>
    public float backSpeed = 2000f;

    private float backTime = 1f;
    private float backStartTime = -1f;

    public System.Action<int> onTapAction;
    public System.Action<int> onTouchAction;
    public System.Action<int> onReleaseAction;
    public System.Action<int> onBackCompleteAction;

    private Vector2 basePosition;
	private bool isDrag = false;
    private bool isBack = false;
    private Vector2 startScreenPos;
	
	private bool isTouched = false;
	
	public bool IsTouched()
	{	
		// A hover with no global touch held is not counted, so the flag is cleared here as well as
		// in OnPointerExit.
		if(!TouchObject.isGlobalTouch())
		{
			isTouched = false;
		}
		return isTouched;
	}
			
	public void OnPointerClick(PointerEventData eventData)
	{
		if (onTapAction != null)
		{
			onTapAction(gameObject.GetInstanceID());
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Presses are ignored while a drag or a return is running, so basePosition cannot be
		// overwritten mid-flight.
		if (!isDrag && !isBack)
		{
			if (onTouchAction != null)
			{
				onTouchAction(gameObject.GetInstanceID());
			}

			{
				startScreenPos = Input.mousePosition;
				
				basePosition = transform.position;

			    parent = this.transform.parent;
                // The original parent is kept in a field so that OnRelease can put the item back
                // under it.
                this.transform.parent = GetComponentInParent<Canvas>().transform;
				
				isDrag = true;
			}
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

	public void OnPointerUp(PointerEventData eventData)
	{
		if (isDrag)
			OnRelease();
	}
	
	private void OnRelease()
	{
		isTouched = false;
		isDrag = false;
		isBack = true;
        if (onReleaseAction != null)
        {
            onReleaseAction(gameObject.GetInstanceID());
        }

        // SetParent keeps the world position by default, so the tween starts from the drop point.
        this.transform.SetParent(parent);

        if (IsFar())
		{
			Vector3 basePositionN = new Vector3(basePosition.x, basePosition.y, transform.position.z);
			
			Vector3 v = transform.position - basePositionN;
			float time = v.magnitude / backSpeed;
			
			// iTween calls OnBackComplete by name as a message on this GameObject when the move
			// ends, so the method name must stay as it is.
			iTween.MoveTo(gameObject, iTween.Hash("position", basePositionN, "time", time, "islocal", false, "easetype", "linear", "oncomplete", "OnBackComplete"));
		}
		else
		{
			OnBackComplete();
		}
	}
    private Transform parent;

    bool IsFar()
    {
        // Without a sprite, a 50x50 size is assumed. The limits are half the width and half the
        // height: for a 100x80 sprite, moving 60 right or 60 up counts as far and tweens back.
        Vector2 spriteSize = new Vector2(50, 50);
        Image img = GetComponent<Image>();
        if(img != null && img.sprite != null)
        {
            spriteSize = new Vector2(img.sprite.rect.width, img.sprite.rect.height);
        }
        
        Vector2 d = (Vector2)transform.position - basePosition;
        return Mathf.Abs(d.x) > spriteSize.x / 2 ||
                    Mathf.Abs(d.y) > spriteSize.y / 2;
    }
	private void OnBackComplete()
	{
		isBack = false;

        SetBasePosition();
		
		if (onBackCompleteAction != null)
		{
			onBackCompleteAction(gameObject.GetInstanceID());
		}
	}

    private void SetBasePosition()
    {
        transform.position = new Vector3(basePosition.x, basePosition.y, transform.position.z);
    }
    public void SetBack()
    {
        isBack = false;
        backStartTime = -1;

        transform.position = basePosition;
    }
	
	public void SetBasePosition(Vector2 pos)
	{
		basePosition = pos;
	}

	public bool IsDrag()
	{
        return isDrag;
	}

    public bool IsBack()
    {
        return isBack;
    }

	public bool IsIdle()
	{
        // Returns true only when the item is neither being dragged nor returning.
        return !isBack && !isDrag;
	}

	public Vector2 GetScreenPosition()
	{
		return transform.position;
	}

	private Vector3 ToCanvasPosition(Vector2 posScreen)
	{
		// The screen point is used unchanged as the world position.
		return posScreen;
	}

	public void SetScreenPosition(Vector2 posScreen)
	{
		transform.position = ToCanvasPosition(posScreen);
	}

	public void SetSkin(string itemName)
	{
		print ("SetSkin: " + itemName);
        Image img = GetComponent<Image>();
        if (img != null)
        {
            // Loads from a Resources folder named items; if no such sprite exists, the Image is
            // given a null sprite.
            Sprite spr = Resources.Load<Sprite>("items/" + itemName);
            print("spr=" + (spr != null ? spr.name : "NULL"));
            img.sprite = spr;
        }
	}
	
	public Vector2 GetSize()
	{
        Image img = GetComponent<Image>();
        if (img != null && img.sprite != null)
        {
            return new Vector2(img.sprite.rect.width, img.sprite.rect.height);
        }
        return Vector2.zero;
    }

	// Update is called once per frame
	void Update ()
	{
        if (isDrag)
	    {
            // Losing the touch point releases the item even if no pointer-up event reached it.
            if (TouchObject.getTouchPointScreen() != TouchObject.NULL_VECTOR2)
            {

                SetScreenPosition(Input.mousePosition);
            }
            else
            {
                OnRelease();
            }
	    }
	}
}
