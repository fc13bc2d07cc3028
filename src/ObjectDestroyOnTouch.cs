/*
 * Deletes the object on any global touch or, when slideRateToKill is set, once the finger has slid
 * far enough. Update adds only per-frame deltas whose sign matches the corresponding component of
 * slideRateToKill. It compares the total, as a fraction of screen size, with slideRateToKill's
 * magnitude. Nothing happens while frozen.
 */
using UnityEngine;

public class ObjectDestroyOnTouch : ObjBase
{
	bool killed;
	public Vector2 slideRateToKill = Vector2.zero;
	Vector2 lastTouchPos = TouchObject.NULL_VECTOR2;
	Vector2 slide = Vector2.zero;

	void Update()
	{
		if(!killed && !frozen)
		{
			if(TouchObject.isGlobalTouch())
			{
				Vector2 pos = TouchObject.getTouchPointScreen();
				// The first frame of a touch only records its position. Lifting the finger resets
				// that position but keeps the accumulated slide.
				if(lastTouchPos != TouchObject.NULL_VECTOR2 && pos != TouchObject.NULL_VECTOR2)
				{
					Vector2 delta = pos - lastTouchPos;
					if(slideRateToKill.x != 0 && Mathf.Sign(delta.x) == Mathf.Sign(slideRateToKill.x))
					{
						slide.x += delta.x;
					}
					if(slideRateToKill.y != 0 && Mathf.Sign(delta.y) == Mathf.Sign(slideRateToKill.y))
					{
						slide.y += delta.y;
					}
				}
				lastTouchPos = pos;

				if(slideRateToKill.magnitude > 0)
				{
					// For example, with slideRateToKill (0.5, 0) and a 1000-pixel-wide screen,
					// rightward movement must total 500 pixels; leftward movement is ignored.
					if( new Vector2(slide.x / Screen.width, slide.y / Screen.height).magnitude >= slideRateToKill.magnitude )
					{
						Kill();
					}
				}
				else
				{
					Kill();
				}
			}
			else
			{
				lastTouchPos = TouchObject.NULL_VECTOR2;
			}
		}
	}

	void Kill()
	{
		// The flag keeps Delete from running twice.
		if(!killed)
		{
			killed = true;
			Delete();
		}
	}
}
