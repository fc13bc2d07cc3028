/*
 * Fades with iTween to alphaTo, then back to alphaFrom unless oneWay is set. Afterwards it
 * restarts when loop is set, or otherwise clears isFading and sends onFinishMessage. With
 * fadeUpFirst, Start drops alpha to 0 and targets the material's original alpha.
 */
using UnityEngine;

public class ObjectFadeiTween : TouchObject
{
	public float fadeTime = 1;
	
	public float alpha;

	public bool oneWay = true;
	public bool startOnAwake;

	public string messageToStart;
	public string onFinishMessage;

	public bool fadeUpFirst;
	public bool loop;

	float alphaTo;
	float alphaFrom = 1f;

	bool isFading;

	void Start()
	{
		// This local shadows the field and holds the alpha the object starts with.
		float alphaFrom = this.GetAlpha();

		if ( fadeUpFirst )
		{
			this.alphaFrom = 0f;
			this.alphaTo = alphaFrom;
			this.SetAlpha( 0f );
		}
		else
		{
			this.alphaFrom = alphaFrom;
		}

		if ( startOnAwake )
		{
			onTapAction();
		}
	}
	
	protected override void onTapAction()
	{
		isFading = true;
		iTween.FadeTo( gameObject, ObjBase.Hash( "alpha", alphaTo, "time", fadeTime, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "onFadeComplete" ) );
	} 
	
	void onFadeComplete()
	{
		if ( !oneWay )
		{
			iTween.FadeTo( gameObject, ObjBase.Hash( "alpha", alphaFrom, "time", fadeTime, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "onComplete" ) );
		}
		else
		{
			onComplete();
		}
	}

	void onComplete()
	{
		if ( loop )
		{
			onTapAction();
		}
		else
		{
			isFading = false;
			SendMessage( onFinishMessage );
		}
	}
	
	protected override void CatchMessage( string message )
	{
		// isFading stops the message from restarting a fade that is already running.
		if ( message == messageToStart && !isFading )
		{
			activateOnTap();
		}
	}
}
