/*
 * Pushes a rigidbody each frame: toward the touch point while dragging, otherwise from the
 * accelerometer or straight down. Movement is limited to the XY plane and rotation is frozen.
 * Gravity is off while a force is applied and back on when there is none. The object is deleted
 * when it leaves the screen bounds or its lifetime runs out.
 */
using UnityEngine;

[RequireComponent( typeof( Rigidbody ) )]
public class ObjectFall : TouchObject
{
	public bool dragOn = true;
	public float dragRate = 40f;
	public float accelerationRate = 200f;
	public bool useAccelerometer = true;

	public float lifeTime = -1f;

	public bool sleepOnStart = false;
	public bool killOutside = false;
	bool isDrag = false;

	bool sleep = false;

	void Start()
	{
		startTime = Time.time;
		tapLast = gameObject.transform.position;

		// A sleeping object gets no forces until a touch through onTouchAction wakes it.
		if ( sleepOnStart ) sleep = true;

		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ |
			RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;

		// With gravity already on, the accelerometer is ignored, so the fall force is a constant
		// pull down.
		if ( GetComponent<Rigidbody>().useGravity )
		{
			useAccelerometer = false;
		}
	}

	Vector2 tapLast = Vector2.zero;
	protected override void Update_This()
	{
		if ( !frozen )
		{
			int tapTouchLimit = 40;
			Vector2 tap = getTouchPoint();
			Vector2 dv = tap - tapLast;

			Vector3 force = Vector3.zero;
			if ( isDrag )
			{
				force = getDragForce();
				// A jump of more than 40 units between frames ends the drag.
				if ( dv.magnitude > tapTouchLimit ) isDrag = false;
			}
			else
			{
				force = getFallForce();
			}
	
			tapLast = tap;

			if ( accelerationRate > 0 )
			{
				if ( !sleep )
				{
					if ( force.magnitude > 0 )
					{
						GetComponent<Rigidbody>().AddForce( force );
						GetComponent<Rigidbody>().useGravity = false;
					}
					else
					{
						GetComponent<Rigidbody>().useGravity = true;
					}
				}
			}
			
			checkOutside();
			checkLifeTime();
		}
	}

	protected override void onTouchAction()
	{
		if ( dragOn )
		{
			isDrag = true;
			sleep = false;
		}
	}

	Vector3 getDragForce()
	{
		Vector2 pos = gameObject.transform.position;
		Vector2 tap = Vector2.zero;
		// Mouse dragging uses an eighth of dragRate; 40 gives 5.
		float fSpeed = dragRate / 8;
		int n = Input.touchCount;
		if ( n > 0 )
		{
			fSpeed = dragRate;
			tap = Input.GetTouch( n - 1 ).position;
		}
		else
		{
			tap = Input.mousePosition;
		}

		// The screen point is shifted so the screen center is the origin, then compared directly
		// with the object's x and y.
		tap = new Vector2( tap.x - Screen.width / 2, tap.y - Screen.height / 2 );
		Vector2 tapdv = tap - pos;
		
		return new Vector3( tapdv.x * fSpeed, tapdv.y * fSpeed, ( transform.localPosition.z ) );
	}

	Vector3 getFallForce()
	{
		Vector3 force = Vector3.zero;
		Vector2 f = Input.acceleration;
		if ( useAccelerometer && f.magnitude > 0 )
		{
			force = f.normalized * accelerationRate;
			force.z = transform.localPosition.z;

			if ( Input.deviceOrientation == DeviceOrientation.LandscapeRight )
			{
				Vector2 force2 = force;
				// In LandscapeRight the force is turned 90 degrees: (x,y) becomes (-y,x).
				force.x = -force2.y;
				force.y = force2.x;
			}
		}
		else
		{
			force = new Vector3( 0, -1, 0 ) * accelerationRate;
		}

		return force;
	}

	void checkOutside()
	{
		if ( killOutside )
		{
			Vector3 pos = transform.position;
			// The bounds are half the screen plus a 100 margin; a width of 1024 gives ±612.
			float x = Screen.width / 2 + 100;
			float y = Screen.height / 2 + 100;
			if ( pos.x > x || pos.x < -x )
			{
				delete();
			}
			if ( pos.y > y || pos.y < -y )
			{
				delete();
			}
		}
	}

	float startTime;

	void checkLifeTime()
	{
		float dt = Time.time - startTime;
		
		// A lifeTime of zero or less never expires.
		if ( lifeTime > 0 && dt > lifeTime )
		{
			delete();
		}
	}
}
