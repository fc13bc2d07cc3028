/*
 * Single-part burst on the small child that uses its own one-second exTime and ignores
 * explosionTime. Small turns a quarter turn over 0.9 s and grows to 2 by 0.5 s, then shrinks to
 * zero while fading, and Kill runs at 1 s.
 */
using UnityEngine;

public class SFXExplosionBank : SFXExplosion
{
	GameObject  small;
	
	float exTime = 1f;
	
	protected override void init()
	{
		small = findWithNameDeep("small");
		small.transform.localScale = Vector3.zero;
	}
	
	protected override void Explode()
	{
		float a = 1f / 4f;
		iTween.RotateBy (small, ObjBase.Hash(
			"amount",  new Vector3(0f, 0f, a),
			"time", exTime * 0.9f,
			"looptype", "none",
			"easetype", "easeInOutSine"
			));

		iTween.ScaleTo (small, ObjBase.Hash(
			"scale",  Vector3.one * 2f,
			"time", exTime / 2f,
			"easetype", "linear",
			"oncompletetarget", gameObject,
			"oncomplete", "updateSmall"
			));
	}

	void updateSmall()
	{
		
		iTween.ScaleTo (small, ObjBase.Hash(
			"scale",  Vector3.zero,
			"time", exTime / 2f,
			"easetype", "linear",
			"oncompletetarget", gameObject,
			"oncomplete", "Kill"
			));
		iTween.FadeTo (small, 0, exTime / 2f);
	}
}
