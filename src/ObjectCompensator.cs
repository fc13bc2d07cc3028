/*
 * Each frame, while the object has a parent, reduces the x, y and z components of its local
 * rotation by the matching world rotation components times rateXYZ per second.
 */
using UnityEngine;

public class ObjectCompensator : ObjBase
{
	public Vector3 rateXYZ = new Vector3(.5f, .5f, .5f);

	void Start ()
	{
	
	}
	
	void Update ()
	{
		Vector3 rate = this.rateXYZ * Time.deltaTime;
		GameObject parentObj = transform.parent != null ? transform.parent.gameObject : null;
		if(parentObj != null)
		{
			Quaternion r0 = transform.rotation;
			Quaternion r1 = transform.localRotation;
			// E.g. a rate of 0.5 at 60 fps takes about 0.0083 of the world x each frame; w is
			// copied from the world rotation.
			transform.localRotation = new Quaternion(r1.x - r0.x * rate.x, r1.y - r0.y * rate.y, r1.z - r0.z * rate.z, r0.w);
		}
	}
}
