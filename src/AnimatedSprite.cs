/*
 * Plays a list of atlas pictures on the object's SpriteTextureMap2D, frameRate pictures a second.
 * Play starts from the first picture; after the last one has shown for its time, isPlaying turns
 * false and the last picture stays.
 */
using UnityEngine;

public class AnimatedSprite : MonoBehaviour
{
	public string[] frames;
	public float frameRate = 10f;

	private float playTime = -1f;

	public void Play()
	{
		playTime = 0f;
		showFrame(0);
	}

	public bool isPlaying()
	{
		return playTime >= 0f;
	}

	void Update()
	{
		if (playTime < 0f)
			return;
		playTime += Time.deltaTime;
		int n = Mathf.FloorToInt(playTime * frameRate);
		if (frames == null || n >= frames.Length)
			playTime = -1f;
		else
			showFrame(n);
	}

	private void showFrame(int n)
	{
		SpriteTextureMap2D spr = GetComponent<SpriteTextureMap2D>();
		if (spr != null && frames != null && n < frames.Length)
			spr.setPictureName(frames[n]);
	}
}
