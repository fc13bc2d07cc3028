/*
 * Plays one looping clip at a time and crossfades between clips. init creates the single instance
 * under ROOT. startSound queues newClip or sets endSound. Update fades the volume down at
 * fadeSpeed per second, then swaps in newClip at maxVolume, sets muteSounds and sends the pending
 * start message. Otherwise it fades back up. When a clip stops playing on its own, it clears the
 * clip, resets muteSounds and sends DICTOR-OFF upward. Mute stores the current or pending clip in
 * stoppedClip so Unmute can start it again.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class SoundManager : ObjBase {

	public static SoundManager MANAGER	= null;
	
	AudioClip newClip;
	AudioClip stoppedClip;
	/// <summary>
	/// Static, so other code can read it. It is true from the moment a new clip starts until that
	/// clip stops or stopSound runs.
	/// </summary>
	public static bool muteSounds = false;
	bool endSound = false;
	bool muteThis = false;
	float fadeSpeed = 1.0f;
	float maxVolume = 2.0f;
	string onStartMessage;
	
	//-----------------------------------------

	public static void init()
	{
		if ( MANAGER == null ) {
			if ( ROOT == null ) {
				initROOT();
			}
			
			GameObject musicGO		= new GameObject("SOUND MANAGER");
			musicGO.transform.parent = ROOT.transform;
			MANAGER	= musicGO.AddComponent<SoundManager>();
		}
	}
	
	// ---------------------------------------------
	
	void Awake()
	{
		GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
		GetComponent<AudioSource>().maxDistance	= 10000000000;
		GetComponent<AudioSource>().dopplerLevel = 0;
		GetComponent<AudioSource>().loop = true;
	}
	
	//-----------------------------------------
	
	void Update() {
		
		if ( newClip != null || endSound ) {
			if ( GetComponent<AudioSource>().clip != null ) {
				GetComponent<AudioSource>().volume = Mathf.Max(0.0f, GetComponent<AudioSource>().volume - fadeSpeed * Time.deltaTime);
				if ( GetComponent<AudioSource>().volume <= 0.0f ) {
					GetComponent<AudioSource>().clip = null;
				}
			} else {
				
				if ( newClip != null ) {
					Destroy(GetComponent<AudioSource>().clip);
					GetComponent<AudioSource>().clip = newClip;
					GetComponent<AudioSource>().Play();
					GetComponent<AudioSource>().volume = maxVolume;
					muteSounds = true;
				}
				newClip = null;
				
				// Runs once the fade-out reaches silence, whether or not a new clip follows, and
				// then clears the message.
				SendMessage(onStartMessage);
				onStartMessage	= null;
			}
		} else {
			if ( GetComponent<AudioSource>().clip != null && GetComponent<AudioSource>().volume < maxVolume ) {
				GetComponent<AudioSource>().volume = Mathf.Min(maxVolume, GetComponent<AudioSource>().volume + fadeSpeed * Time.deltaTime);
			}
		}
		
		
		if ( GetComponent<AudioSource>().clip != null && !GetComponent<AudioSource>().isPlaying ) {
			GetComponent<AudioSource>().clip = null;
			muteSounds = false;
			SendMessageUpwards("MessageManager", "DICTOR-OFF", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// ---------------------------------------------
	
	public void startSound() {
		if (  stoppedClip != null ) {
			startSound( stoppedClip );
		}
	}

	public void startSound(AudioClip clip, string onStartMessage) {
		this.onStartMessage	= onStartMessage;
		startSound(clip);
	}

	public void startSound(AudioClip clip) {
		if ( !muteThis ) {	
			
			string clipName	= null;
			
			if ( clip != null ) {
				clipName = clip.name;
			}
			
			if ( clip != null ) {
				// A clip is queued only when the source is empty or the clip's name differs from
				// the current or pending clip. A request with the same name leaves the playing
				// clip untouched.
				if ( GetComponent<AudioSource>() != null && GetComponent<AudioSource>().clip == null || 
				    (GetComponent<AudioSource>().clip.name != clipName || newClip != null && newClip.name != clipName) ) {
					newClip = clip;
				}
				endSound = false;
			} else {
				endSound = true;
			}
			stoppedClip = null;
		} else {
			// While muted, the request is only remembered, so Unmute starts it later.
			stoppedClip = clip;
		}
	}
	
	// ---------------------------------------------

	public void stopSound() {
		newClip = null;
		endSound = true;
		muteSounds = false;
	}
	
	// ---------------------------------------------
	
	public void Mute() {
		if ( !muteThis ) {
			// A clip still waiting to fade in takes priority over the one currently playing.
			if ( newClip ) {
				stoppedClip = newClip;
			} else {
				if ( GetComponent<AudioSource>() != null ) {
					stoppedClip = GetComponent<AudioSource>().clip;
				}
			}
			muteThis = true;
			stopSound();
		}
	}
	
	// ---------------------------------------------
	
	public void Unmute() {
		muteThis = false;
		startSound();
	}
	
	// ---------------------------------------------
	
	public bool isMuted() {
		return muteThis;
	}
}
