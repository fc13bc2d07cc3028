/*
 * Scales the object by its distance from the camera: full startScale at rangeFrom or nearer, zero
 * at rangeTo or farther, and linear in between.
 */
using UnityEngine;

public class ObjectFadeRange : ObjBase
{
	public float rangeFrom = 100f;
	public float rangeTo = 200f;

	float lastRange = -1f;
	Vector3 startScale = Vector3.zero;
	void Start()
	{
		startScale = transform.localScale;
	}

	void Update()
	{
		float r = ( this.transform.position - Camera.main.transform.position ).magnitude;
		if ( Mathf.Abs( r - lastRange ) > 0.01f )
		{
			// With the defaults 100 and 200, a distance of 150 gives 0.5.
			float s = ( rangeTo - r ) / ( rangeTo - rangeFrom );
			s = Mathf.Max( 0, Mathf.Min( 1, s ) );
			transform.localScale = startScale * s;
		}
	}
}
