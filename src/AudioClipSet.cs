/*
 * A set of sound clips played on one object: Play starts a random clip of the set through the
 * object's playAudio; IsPlaying tells whether the object's audio source is still playing one of them.
 */
using UnityEngine;

public class AudioClipSet
{
	public AudioClip[] audioClips;
	public ObjBase objBase;

	public bool IsPlaying()
	{
		if (objBase == null || audioClips == null)
			return false;
		AudioSource source = objBase.GetComponent<AudioSource>();
		return source != null && source.isPlaying && System.Array.IndexOf(audioClips, source.clip) >= 0;
	}

	public void Play()
	{
		if (objBase != null && audioClips != null && audioClips.Length > 0)
			objBase.playAudio(audioClips);
	}
}
