/*
 * Lets the user drag the object along one of several axis vectors, chosen from the first movement
 * of a touch, while keeping it between its base position and the end of that axis. Update_This
 * records where a touch on this object starts, picks an axis once through getNearAxis, projects
 * the drag onto that axis, and clamps the step through getDV. On release it calls onReleaseAction.
 * Then, depending on backTime, it either forgets the axis when the object sits near its base, or
 * tweens back and resets in onBackComplete. isBack blocks input while that tween runs.
 */
using UnityEngine;
using System;

public class ObjectDragAxis : TouchObject
{
	public Vector3 dragTo = Vector3.up;
	public Vector3[] dragToSet;
	public float backTime = -1f;

	Vector3 basePos;
	Vector2 startTouchPos = NULL_VECTOR2;

	public Vector3 getBasePos()
	{
		return basePos;
	}

	public void setBasePos( Vector3 basePos )
	{
		this.basePos = basePos;
	}

	float camDist = -1f;
	Vector3 lastPos;

	Vector3 currAxis = Vector3.zero;

	public bool mirror;
	public Action<int> onReleaseAction;

	void Start()
	{
		basePos = transform.localPosition;

		if ( dragToSet == null || dragToSet.Length == 0 )
		{
			// When no set is given, dragTo becomes the only axis, so dragToSet[0] can be read
			// below and in getNearAxis.
			dragToSet = new Vector3[]{ dragTo };
		}

		Vector3 p1 = transform.localPosition;
		Vector3 p2 = transform.parent.worldToLocalMatrix.MultiplyPoint( this.transform.position + dragToSet[0] );
		// The first axis is measured in parent-local space, and one fifth of its length is the
		// release distance under which the chosen axis is cleared; an axis 10 units long gives 2.
		minBaseDist = ( p2 - p1 ).magnitude * 0.2f;
	}

	/// <summary>
	/// Clamps a local step dv taken from pos. In mirror mode the distance from basePos is capped at
	/// the axis length, in whatever direction dv points. Otherwise, moving along the axis stops at
	/// axisEnd, and moving against it stops at basePos instead of passing it.
	/// </summary>
	Vector3 getDV( Vector3 pos, Vector3 dv )
	{
		Vector3 v1 = transform.parent.worldToLocalMatrix.MultiplyVector( currAxis );
		Vector3 pos2 = pos + dv;

		if ( mirror )
		{
			if ( ( pos2 - basePos ).magnitude > v1.magnitude )
			{
				pos2 = basePos + dv.normalized * v1.magnitude;
				return pos2 - pos;
			}
		}

		if ( !mirror )
		{
			Vector3 axisEnd = basePos + v1;
			// Unity's == on vectors is approximate, so tiny float differences between the two
			// directions still count as equal.
			if ( dv.normalized == v1.normalized )
			{
				if ( ( pos2 - basePos ).magnitude > v1.magnitude )
				{
					return axisEnd - pos;
				}
			}

			if ( dv.normalized != v1.normalized )
			{
				// Moving back and ending farther from the base than the object is now means the
				// step overshot the base, so the object snaps onto basePos.
				if ( ( pos2 - basePos ).magnitude > ( transform.localPosition - basePos ).magnitude )
				{
					return basePos - pos;
				}
			}
		}

		return dv;
	}

	Vector3 getNearAxis( Vector3 dv )
	{
		Vector3 v = Vector3.zero;
		// A drag shorter than 5% of the first axis returns zero, which leaves the axis unchosen
		// until the finger moves far enough; an axis of length 10 needs 0.5.
		float firstAxisLength = dragToSet[0].magnitude;
		if ( dv.magnitude >= firstAxisLength * 0.05f )
		{
			if ( dragToSet.Length < 2 )
			{
				return dragToSet[0];
			}
			float max = 0;
			foreach ( Vector3 dragElement in dragToSet )
			{
				Vector3 v1 = Vector3.Project( dv, dragElement.normalized );
				float projLength = v1.magnitude;
				// A projection pointing opposite to the axis scores zero, so only axes lying in
				// the drag direction can win.
				if ( ( v1.normalized + dragElement.normalized ).magnitude < ( v1.normalized - dragElement.normalized ).magnitude )
				{
					projLength = 0;
				}

				if ( projLength > max )
				{
					max = projLength;
					v = dragElement;
				}
			}
		}
		return v;
	}

	float minBaseDist;
	bool isBack = false;

	protected override void Update_This()
	{
		if ( !frozen && !isBack )
		{
			Vector2 touch = TouchObject.getTouchPointScreen();
			if ( touch != TouchObject.NULL_VECTOR2 )
			{
				if ( startTouchPos != TouchObject.NULL_VECTOR2 )
				{
					// Both screen points get the object's camera distance as depth, so their
					// difference is the drag in world units at the object's depth.
					Vector3 v0 = new Vector3( startTouchPos.x, startTouchPos.y, camDist );
					Vector3 v1 = new Vector3( touch.x, touch.y, camDist );
					Vector3 v2 = Camera.main.ScreenToWorldPoint( v0 );
					Vector3 v3 = Camera.main.ScreenToWorldPoint( v1 );
					Vector3 dv = v3 - v2;

					if ( currAxis == Vector3.zero )
					{
						currAxis = getNearAxis( v3 - v2 );
					}

					Vector3 pv = Vector3.Project( dv, currAxis );
					pv = transform.parent.worldToLocalMatrix.MultiplyVector( pv );

					// The step is measured from lastPos, the position when the touch began, not
					// from the previous frame.
					pv = getDV( lastPos, pv );

					transform.localPosition = lastPos + pv;
				}
				else
				{
					// Tracking only begins when the touch belongs to this object.
					if ( TouchObject.isTouchID( gameObject.GetInstanceID() ) )
					{
						startTouchPos = touch;
						lastPos = transform.localPosition;
						camDist = ( Camera.main.transform.position - this.transform.position ).magnitude;
					}
				}
			}
			else if ( startTouchPos != TouchObject.NULL_VECTOR2 )
			{
				if ( onReleaseAction != null )
				{
					onReleaseAction( gameObject.GetInstanceID() );
				}
				startTouchPos = TouchObject.NULL_VECTOR2;

				// A negative backTime leaves the object where it was released.
				if ( backTime < 0 )
				{
					if ( ( this.transform.localPosition - basePos ).magnitude <= minBaseDist )
					{
						currAxis = Vector3.zero;
					}
				}
				else
				{
					isBack = true;
					iTween.MoveTo( gameObject, iTween.Hash( "position", basePos, "time", backTime, "islocal", true, "easetype", "linear", "oncomplete", "onBackComplete" ) );
				}
			}
		}
	}

	void onBackComplete()
	{
		transform.localPosition = basePos;
		currAxis = Vector3.zero;
		isBack = false;
	}
}
