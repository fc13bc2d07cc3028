/*
 * Wipe-off item: after the first touch it measures its own length on screen and adds up the
 * distance the touch moves each frame, fading out in proportion. It plays a sound after a fifth of
 * the way, and at full length hides itself, turns off its collider and calls onCompleteAction.
 */
using UnityEngine;
using System;

public class ViewPointCleaner_Item : TouchObject {

	private AudioClipSet audioClipSet;

	public AudioClip[] audioActions;

	public Action onCompleteAction = null;

	private float s = 0f;
	private float sMax = 0f;
	private float sMaxScreen = -1f; 

	private Vector2 lastTouchPos = NULL_VECTOR2;

	private bool started = false;
	private bool isTouched = false;

	/// <summary>
	/// Enabled can run init before Start, so started keeps it from running twice.
	/// </summary>
	void Start () {
		if (!started){
			init();
		}
	}

	private void init (){
		audioClipSet = new AudioClipSet();
		audioClipSet.audioClips = audioActions;
		audioClipSet.objBase = this;

		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if (bc == null) bc = gameObject.AddComponent<BoxCollider>();

		sMax = Mathf.Max(bc.size.x, bc.size.y);

		started = true;
	}

	public void Reset(){
		s = 0f;
		SetAlpha(1f);
	}

	public void Enabled(bool enable){
		if (! started){
			init();
		}

		// Before the first touch sMaxScreen is -1 and the collider follows the request; once fully
		// wiped it stays off.
		if (sMaxScreen < 0 || s < sMaxScreen){ 
			GetComponent<Collider>().enabled = enable;
		} else {
			GetComponent<Collider>().enabled = false;
		}
	}

	protected override void onTouchAction(){
		if(!isTouched){
			isTouched = true;

			Vector3 direction = transform.up;
			// The endpoints lie half of sMax either side of the centre along the object's up axis,
			// projected by the main camera.
			Vector2 posStart = Camera.main.WorldToScreenPoint(transform.position - direction * sMax / 2);
			Vector2 posEnd = Camera.main.WorldToScreenPoint(transform.position + direction * sMax / 2);

			sMaxScreen = (posEnd - posStart).magnitude;
		}
	}

	protected override void Update_This(){
		if (isTouched && s < sMaxScreen){
			Vector2 touchPos = getTouchPointScreen();
			if (touchPos != NULL_VECTOR2){


				if (lastTouchPos != NULL_VECTOR2){
					// E.g. with sMaxScreen 200, moves totalling 50 pixels set alpha to 0.75.
					float ds = (touchPos - lastTouchPos).magnitude;
					s += ds;

					if (s > sMaxScreen * 0.2f){
						if (audioActions != null && audioActions.Length > 0 && !audioClipSet.IsPlaying()){
							audioClipSet.Play();
						}
					}



					if (s >= sMaxScreen){
						// CLEAN
						SetAlpha(0f);
						GetComponent<Collider>().enabled = false;

						onCompleteAction();
					} else {
						// TRANSPARENCE
						SetAlpha(1f - s / sMaxScreen);
					}  
				}



				lastTouchPos = touchPos;
			} else {
				// Losing the touch ends the stroke and drops the last position, so the next stroke
				// does not add the jump between them.
				isTouched = false;
				lastTouchPos = NULL_VECTOR2;
			}


		}
	}
}
