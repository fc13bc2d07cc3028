/*
 * Orbits the object horizontally around viewPoint once every moveTime seconds, keeping its height
 * and turning it to face viewPoint. The first Update records the radius and starting angle in the
 * XZ plane. Later frames place the object at that angle plus the elapsed fraction of a full turn.
 */
using UnityEngine;

public class ObjectMoveRing3D : ObjBase {
	
	private float radius;
	private float a0;
	
	public float moveTime = 10; // sec
	public bool viewToPoint = true;
	public Vector3 viewPoint = Vector3.zero;
	
	private float startTime = -1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (startTime<0) {
			startTime = Time.time;
			Vector3 d = transform.position - viewPoint;
			radius = new Vector2(d.x, d.z).magnitude;
			a0 = Mathf.Atan2(d.z, d.x);
		}
		else {
			float dt = Time.time - startTime;
			// Restarting the clock when a lap completes keeps dt, and so the angle, within one
			// turn.
			if (dt>=moveTime) {
				startTime = Time.time;
				dt = 0;
			}
			
			// moveTime 10 and dt 2.5 give a quarter turn, π/2.
			float a = 2*Mathf.PI * dt/moveTime;
			float x = viewPoint.x + radius * Mathf.Cos(a0 + a);
			float z = viewPoint.z + radius * Mathf.Sin(a0 + a);
			float y = transform.position.y;
			
			transform.position = new Vector3(x, y, z);
			
			Vector3 d = viewPoint - transform.position;
			transform.rotation = Quaternion.LookRotation(d);
			
		}
	}
}
