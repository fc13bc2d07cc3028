/*
 * Base for one-shot explosion effects. Start may pick a random sound, calls the subclass init, and
 * when explodeOnStart is set fires at once. It drops the sound if another explosion fired within
 * three average frame times, with dTime averaging the last 11 frames. messageToStart also fires
 * it. onTapAction plays Explode only above 3 fps and otherwise just deletes children. Subclass
 * tweens end in Kill, after which Update deletes the object once its audio stops.
 */
using System.Collections;
using UnityEngine;

public class SFXExplosion : TouchObject
{
	public float explosionTime = 2f;
	public string messageToStart;
	public bool explodeOnStart;
	public AudioClip[] audioActions;
	public string parentName;
	
	protected bool toKill = false;
	static float lastSoundTime = 0;
	
	void Start()
	{
		if(audioActions != null && audioActions.Length > 0)
		{
			int min = -1;
			if(audioAction == null)
			{
				min = 0;
			}
			
			// With a clip already set, min is -1 so keeping that clip is one outcome: for 3 clips
			// n is -1, 0, 1 or 2.
			int n = Mathf.Min(audioActions.Length - 1, UnityEngine.Random.Range(min, audioActions.Length));
			if(n >= 0 && n < audioActions.Length)
			{
				audioAction = audioActions[n];
			}
		}
		init();
		if(explodeOnStart)
		{
			if(Time.time - lastSoundTime < 3f * dTime())
			{
				audioAction = null;
			}
			else
			{
				lastSoundTime = Time.time;
			}
			activateOnTap();
		}
	}
	
	private static ArrayList dtimes;
	private float dTime()
	{
		float v = 0f;
		float dt = Time.deltaTime;
		if(dtimes == null)
		{
			dtimes = new ArrayList();
		}

		if(dtimes.Count > 10)
		{
			for(int i = 1; i < dtimes.Count; i++)
			{
				dtimes[i - 1] = dtimes[i];
			}
			dtimes[dtimes.Count - 1] = dt;
		}
		else
		{
			dtimes.Add(dt);
		}
		
		for(int i = 0; i < dtimes.Count; i++)
		{
			v += (float)dtimes[i];
		}
		return  v / dtimes.Count;
	}

	protected virtual void init()
	{
	}
	
	void Update()
	{
		if(toKill)
		{
			if(GetComponent<AudioSource>() == null || ! GetComponent<AudioSource>().isPlaying)
			{
				delete();
			}
		}
	}
	
	
	protected virtual void Explode()
	{
	}
	
	void deleteChilds()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			ObjBase.Delete(transform.GetChild(i).gameObject);
		}
	}
	
	void Kill()
	{
		deleteChilds();
		toKill = true;
	}
	
	void OnDestroy()
	{
		deleteChilds();
	}
	
	protected override void onTapAction()
	{
		if(1f / Time.deltaTime > 3f)
		{
			Explode();
		}
		else
		{
			deleteChilds();
		}
	}
	protected override void CatchMessage(string message)
	{
		if(message == messageToStart)
		{
			activateOnTap();
		}
	}
}
