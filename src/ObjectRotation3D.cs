/*
 * Rotates the object steadily about a world axis, one full turn per rotationTime seconds, from a
 * random start angle.
 */
using UnityEngine;

public class ObjectRotation3D : ObjBase {
	
	public Vector3 rotationAxis = Vector3.up; //up
	public float rotationTime = 30;	
	
	void Start () {
		transform.Rotate(rotationAxis, Random.Range(0, 360), Space.World);
	}
	
	void Update () {
		// rotationTime 30 gives 12 degrees per second.
		float v = Time.deltaTime*360f/rotationTime;
		transform.Rotate(rotationAxis, v, Space.World);
	}
}
