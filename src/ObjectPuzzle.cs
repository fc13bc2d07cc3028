/*
 * Runs a sliding-tile puzzle over the object's children. Start records each child's local position
 * as its solved slot, makes sure each child has a collider and touch handler, then shuffles the
 * positions. A touch selects a piece and disables the other colliders, and Update drags it. On
 * release the piece swaps with an overlapped piece or tweens back. onReleaseComplete then
 * re-enables colliders and checks that every piece sits near its slot, firing completion once.
 */
using UnityEngine;

public class ObjectPuzzle : ObjBase {
	
	GameObject[] segs;
	GameObject segSelected;
	Vector3 segSelectedPos;
	Vector3 posSelected;
	Vector3[] basePositions;
	Vector2 firstTouchPos = TouchObject.NULL_VECTOR2;
	bool complete = false;
	/// <summary>
	/// Tolerance equal to the shortest distance from the first slot to any other slot, divided by
	/// ten.
	/// </summary>
	float dsmin;
	
	public AudioClip onCompleteAudio;
	public string onCompleteMessage;
	public System.Action onCompleteAction;
	public float onCompleteFadeTime = -1f;
	
	void Start () {
		segs = new GameObject[gameObject.transform.childCount];
		basePositions = new Vector3[segs.Length];
		float minDist = -1;
		for(int i=0; i<segs.Length; i++){
			segs[i] = transform.GetChild(i).gameObject;
			basePositions[i] = segs[i].transform.localPosition;
			if(segs[i].GetComponent<Collider>()==null){
				segs[i].AddComponent<BoxCollider>();
			}
			TouchObject segTouch = segs[i].GetComponent<TouchObject>();
			if(segTouch==null){
				segTouch = segs[i].AddComponent<TouchObject>();
			}
			segTouch.onTouchActionExternId = onTouchSeg;
			if(i>0){
				// -1 marks that no distance has been measured yet; the first comparison replaces
				// it.
				if(minDist<0){
					minDist = (basePositions[0]-basePositions[i]).magnitude;
				}else{
					minDist = Mathf.Min(minDist, (basePositions[0]-basePositions[i]).magnitude);
				}
			}
		}
		// Slots 2 units apart give minDist 2 and dsmin 0.2, so checkAssembled accepts a piece
		// within 0.1 of its slot.
		dsmin = minDist/10;
		mixSegs();
		print ("dsmin="+dsmin);
	}

	/// <summary>
	/// Swaps each piece's position with a randomly chosen piece, possibly itself, so the occupied
	/// slots are only permuted.
	/// </summary>
	void mixSegs(){
		for(int i=0; i<segs.Length; i++){
			int j = Random.Range(0, segs.Length);
			Vector3 posj = segs[j].transform.localPosition;
			segs[j].transform.localPosition = segs[i].transform.localPosition;
			segs[i].transform.localPosition = posj;
		}
	}

	bool checkAssembled(){
		bool result = true;
		for(int i=0; i<segs.Length; i++){
			Vector3 pos = segs[i].transform.localPosition;
			// A piece counts as in place only within half of dsmin of its recorded slot.
			if((pos-basePositions[i]).magnitude>dsmin/2){
				result = false;
			}
		}
		return result;
	}

	void onTouchSeg(int id){
		// Only one piece can be picked at a time, and only before completion and while no drag is
		// running.
		if(!complete && segSelected==null && firstTouchPos==TouchObject.NULL_VECTOR2){
			for(int i=0; i<segs.Length && segSelected==null; i++){
				if(segs[i].gameObject.GetInstanceID()==id){
					segSelected = segs[i];
					segSelectedPos = segSelected.transform.localPosition;
					print (segSelected.name+" is touched");
					// With the other colliders off, no other piece takes touches while this one is
					// dragged.
					for(int j=0; j<segs.Length; j++){
						if(j!=i){
							segs[j].GetComponent<Collider>().enabled = false;
						}
					}
				}
			}
		}
	}

	void Update () {
		Vector2 touchPoint = TouchObject.getTouchPointScreen();
		if(touchPoint!=TouchObject.NULL_VECTOR2){
			if(segSelected!=null){
				// The first frame with a selected piece only stores the touch start; movement
				// begins on the next frame.
				if(firstTouchPos!=TouchObject.NULL_VECTOR2){
					Vector3 v0 = (segSelected.transform.position-Camera.main.transform.position);
					float vz0 = v0.magnitude;
					// Both screen points are projected at the piece's distance from the camera, so
					// their difference is the drag in world units at that depth.
					Vector3 v2D = Camera.main.ScreenToWorldPoint(new Vector3(touchPoint.x, touchPoint.y, vz0));
					Vector3 tpWorld = Camera.main.ScreenToWorldPoint(new Vector3(firstTouchPos.x, firstTouchPos.y, vz0));
					Vector3 v3D = (v2D-tpWorld);
					// Screen horizontal maps to negated local x, and screen vertical maps to local
					// z.
					Vector3 v3Local = new Vector3(-v3D.x, 0, v3D.y);
					// A small shift toward the camera, at most dsmin/10, is subtracted so the held
					// piece stays in front of the others.
					float ds = Mathf.Min(v0.magnitude*10, dsmin/10);
					Vector3 vt = segSelected.transform.parent.worldToLocalMatrix.MultiplyVector(v0.normalized*ds);
					segSelected.transform.localPosition = segSelectedPos+v3Local-vt;
				}else{
					firstTouchPos = touchPoint;
				}
			}
		}else{
			// The touch ended with a piece held, so the drop is resolved and the selection
			// cleared.
			if(segSelected!=null){
				onRelease();
				segSelected = null;
			}
		}
	}
	
	void onRelease(){
		// The overlap test compares local x against collider size.x and local z against size.y.
		Vector3 size = segSelected.GetComponent<BoxCollider>().size;
		int kSelected = -1;
		for(int k=0; k<segs.Length && kSelected<0; k++){
			if(segs[k].GetInstanceID()!=segSelected.GetInstanceID()){
				Vector3 dr = segSelected.transform.localPosition-segs[k].transform.localPosition;
				float drx = Mathf.Abs(dr.x);
				float dry = Mathf.Abs(dr.z);
				// The first other piece whose center lies within half the held piece's collider
				// extent becomes the drop target.
				if(drx<=size.x/2 && dry<=size.y/2){
					kSelected = k;
				}
			}
		}
		if(kSelected>=0){
			Vector3 newPos = segs[kSelected].transform.localPosition;
			segs[kSelected].transform.localPosition = segSelectedPos;
			segSelected.transform.localPosition = newPos;
			onReleaseComplete();
		}else{
			// With no target, the piece tweens back to its slot; onReleaseComplete runs when the
			// tween ends, so colliders stay disabled until then.
			iTween.MoveTo(segSelected, iTween.Hash(
		           "position",segSelectedPos, "time",0.5f,
		           "islocal",true,
		           "oncompletetarget",gameObject,
		           "oncomplete","onReleaseComplete"));
		}
	}
	
	void onReleaseComplete(){
		for(int i=0; i<segs.Length; i++){
			segs[i].GetComponent<Collider>().enabled = true;
		}
		// Resetting firstTouchPos is what lets onTouchSeg accept the next selection.
		firstTouchPos = TouchObject.NULL_VECTOR2;
		if(checkAssembled() && !complete){
			onComplete();
		}
	}
	
	void onComplete(){
		SendMessage(onCompleteMessage);
		if(onCompleteAction!=null){
			onCompleteAction();
		}
		if(onCompleteFadeTime>0){
			foreach(GameObject seg in segs){
				iTween.FadeTo(seg.gameObject, 0f, onCompleteFadeTime);
			}
		}
		playAudio(onCompleteAudio);
		for(int i=0; i<segs.Length; i++){
			segs[i].GetComponent<Collider>().enabled = false;
		}
		// complete blocks further selection and any repeat of this completion.
		complete = true;
	}
}
