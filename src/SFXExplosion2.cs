/*
 * Animates the cloud, large and small children with longer growth than SFXExplosion1. With
 * explosionTime 2, cloud and large each grow to 1 in 1 s, then to 2 while fading by 2 s. Small
 * grows to 3 in 0.5 s, then to 6 while fading by 1 s. The cloud's eighth-turn spin in a random
 * direction lasts the full explosionTime and its end calls Kill, so Kill follows every fade.
 */
using UnityEngine;

public class SFXExplosion2 : SFXExplosion
{
	GameObject cloud, large, small;
	protected override void init()
	{
		
		cloud = findWithNameDeep("cloud");
		large = findWithNameDeep("large");
		small = findWithNameDeep("small");
		
		cloud.transform.localScale = Vector3.zero;
		large.transform.localScale = Vector3.zero;
		small.transform.localScale = Vector3.zero;
	}
	
	protected override void Explode()
	{
		float a = 1f / 8f;
		if(Random.Range (-1, 1) < 0)
		{
			a *= -1f;
		}
		iTween.RotateBy (cloud, ObjBase.Hash(
			"amount",  new Vector3(0f, 0f, a),
			"time", explosionTime,
			"looptype", "none",
			"easetype", "easeInOutSine",
			
			"oncompletetarget", gameObject,
			"oncomplete", "Kill"
			));
		
		iTween.ScaleTo (cloud, ObjBase.Hash(
			"scale",  Vector3.one,
			"time", explosionTime / 2f,
			"easetype", "linear",
			
			"oncompletetarget", gameObject,
			"oncomplete", "updateCloud"
			));
		
		iTween.ScaleTo (large, ObjBase.Hash(
			"scale",  Vector3.one,
			"time", explosionTime / 2f,
			"easetype", "linear",
			"oncompletetarget", gameObject,
			"oncomplete", "updateLarge"
			));
		
		iTween.ScaleTo (small, ObjBase.Hash(
			"scale",  Vector3.one * 3f,
			"time", explosionTime / 4f,
			"easetype", "linear",
			"oncompletetarget", gameObject,
			"oncomplete", "updateSmall"
			));
	}
	void updateCloud()
	{
		iTween.ScaleTo (cloud, ObjBase.Hash(
			"scale",  Vector3.one * 2f,
			"time", explosionTime / 2f,
			"easetype", "linear"
			));
		
		iTween.FadeTo (cloud, 0, explosionTime / 2f);
	}
	void updateLarge()
	{
		iTween.ScaleTo (large, ObjBase.Hash(
			"scale",  Vector3.one * 2f,
			"time", explosionTime / 2f,
			"easetype", "linear"
			));
		
		iTween.FadeTo (large, 0, explosionTime / 2f);
	}
	void updateSmall()
	{
		
		iTween.ScaleTo (small, ObjBase.Hash(
			"scale",  Vector3.one * 6f,
			"time", explosionTime / 4f,
			"easetype", "linear"
			));
		iTween.FadeTo (small, 0, explosionTime / 4f);
	}
}
