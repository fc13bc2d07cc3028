/*
 * Fills an area with particles loaded from Resources, each given a random scale and rotation. Each
 * particle drifts toward random targets around its own base position. Start builds three parallel
 * lists that share an index: the objects, their base local positions and their current targets.
 * Update_This moves each particle at oscillation width per oscillation time, picks a new target
 * once within 5 units, and restarts a stopped Animation. A tap with positive onTapForce replaces
 * every target with a point along the particle's base direction from the center.
 */
using UnityEngine;
using System.Collections;

public class ObjectCloud : TouchObject
{
	private ArrayList particles;
	private ArrayList particlesTargets;
	private ArrayList particlesBase;
	
	public Vector2 size = Vector2.one;
	
	public float particleMinScale = 1.0f;
	public float particleMaxScale = 1.0f;
	public float particleMinRotation;
	public float particleMaxRotation;
	public float particleOscillationTime = 1.0f;
	public float particleOscillationWidth;
	
	public int particlesNumber = 10;

	public bool circleCollider;

	public string particleName;
	public float onTapForce;

	void Start()
	{
		particles = new ArrayList();
		particlesTargets = new ArrayList();
		particlesBase = new ArrayList();
		for(int i=0; i<particlesNumber; i++)
		{
			GameObject cp = Instantiate(Resources.Load(particleName)) as GameObject;
			float s = Random.Range(particleMinScale, particleMaxScale);
			cp.transform.localScale = Vector3.one * s;
			cp.transform.parent = gameObject.transform;
			cp.transform.localPosition = generatePosition();
			cp.transform.Rotate(new Vector3(0,0,1), Random.Range(particleMinRotation, particleMaxRotation));
			particles.Add(cp);
			particlesBase.Add(cp.transform.localPosition);
			particlesTargets.Add(generateTarget(i));
		}
	}

	Vector3 generatePosition()
	{
		Vector3 result = Vector3.zero;
		// The spawn area shrinks by half the oscillation width so drift stays inside size. E.g.
		// size.x 100 and width 20 give x in [-40, 40], and targets can add up to ±10.
		float dX = (size.x/2) - particleOscillationWidth/2;
		float dY = (size.y/2) - particleOscillationWidth/2;
		result.x = Random.Range(-dX, dX);
		result.y = Random.Range(-dY, dY);
		
		return result;
	}
	
	Vector3 generateTarget(int n)
	{
		Vector3 result = Vector3.zero;
		float d = particleOscillationWidth/2;
		// The base for index n must already be stored, which is why Start adds it before calling
		// this.
		Vector3 basV = (Vector3)particlesBase[n];
		result.x = Random.Range(basV.x-d, basV.x+d);
		result.y = Random.Range(basV.y-d, basV.y+d);
		
		return result;
	}
	
	protected override void Update_This()
	{
		// For example, width 20 and time 2 give 10 units per second.
		float oscSpeed = particleOscillationWidth / particleOscillationTime;
		for(int i=0; i<particlesNumber; i++)
		{
			GameObject obj = (GameObject)particles[i];
			if((obj.GetComponent<Animation>() != null) && (!obj.GetComponent<Animation>().isPlaying))
			{
				obj.GetComponent<Animation>().Play();
			}
			Vector3 dif = (Vector3)(particlesTargets[i]) - obj.transform.localPosition;
			if( dif.magnitude <= 5.0f )
			{
				particlesTargets[i] = generateTarget(i);
				dif = (Vector3)(particlesTargets[i]) - obj.transform.localPosition;
			}
			dif = dif.normalized * oscSpeed * Time.deltaTime;
			obj.transform.localPosition += dif;
		}
	}
	
	bool inRange(Vector3 v)
	{
		bool result = false;
		
		if (Mathf.Abs(v.x) <= size.x/2 && Mathf.Abs(v.y) <= size.y/2)
		{
			result = true;
		}
		
		return result;
	}
	
	Vector3 getForcedTarget(int n, float force)
	{
		// The result is the direction from the center to the base, scaled by force; base (3,4)
		// with force 50 gives (30,40). The particle reaches it at normal speed and then resumes
		// drifting around its base.
		return ((Vector3)particlesBase[n]).normalized * force;
	}
	
	protected override void onTapAction()
	{
		if(onTapForce > 0)
		{
			for(int i=0; i<particlesNumber; i++)
			{
				particlesTargets[i] = getForcedTarget(i, onTapForce);
			}
		}
	}
}
