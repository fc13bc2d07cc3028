/*
 * Each frame, unless frozen, rotates the object so its forward axis points along the line from the
 * camera through the object; onFreeze is overridden to do nothing.
 */
using UnityEngine;

public class ObjectFace : ObjBase
{
	protected override void onFreeze()
	{
		//nothing
	}

	void Update()
	{
		if ( Camera.main != null && !frozen )
		{
			Vector3 p1 = GetCurrentCamera().transform.position;
			Vector3 p2 = p1 - transform.position;
			transform.rotation = Quaternion.LookRotation( -p2 );
		}
	}
}
