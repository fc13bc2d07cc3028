/*
 * Single-part explosion: small grows to 2 over half of explosionTime, then to 4 over the other
 * half while fading within a sixth of it. Kill runs when the second growth ends.
 */
using UnityEngine;

public class SFXExplosion3 : SFXExplosion
{
	GameObject  small;
	protected override void init()
	{
		
		small = findWithNameDeep("small");
		
		small.transform.localScale = Vector3.zero;
	}
	
	protected override void Explode()
	{
		
		iTween.ScaleTo (small, ObjBase.Hash(
			"scale",  Vector3.one * 2f,
			"time", explosionTime / 2f,
			"easetype", "linear",
			"oncompletetarget", gameObject,
			"oncomplete", "updateSmall"
			));
	}

	void updateSmall()
	{
		
		iTween.ScaleTo (small, ObjBase.Hash(
			"scale",  Vector3.one * 4f,
			"time", explosionTime / 2f,
			"easetype", "linear",
			"oncompletetarget", gameObject,
			"oncomplete", "Kill"
			));
		iTween.FadeTo (small, 0, explosionTime / 6f);
	}
}
