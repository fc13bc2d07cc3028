/*
 * Sequence lock: each child of the skin becomes a tappable switcher, and the player must tap them
 * in the order given by queueIndexes. A correct tap flips that switcher 180 degrees about
 * rotateAxis, locks it, and reveals one more character of strCode on an optional text object. A
 * wrong tap flips back every switcher done so far and starts over. The point completes when the
 * number of correct taps equals the length of strCode.
 */
using UnityEngine;

/// <summary>
/// Переключатели.
/// </summary>
public class ViewPointSwitchersQueue : ViewPoint {
	
	public AudioClip onCompleteAudio;
	public AudioClip onWrongAudio;
	public Vector3 rotateAxis = new Vector3(1, 0, 0);
	public string strCode = "153425";
	
	/// <summary>
	/// Must hold at least strCode.Length indexes into the skin's child list, because
	/// queueIndexes[currN] is read until currN reaches that length.
	/// </summary>
	public int[] queueIndexes;
	public string strName;
	
	public bool meshCollider;
	
	private GameObject[] switchers;
	private ObjectText txtCode;
	private int currN;
	
	protected override Task getTask ()
	{
		return base.getTask ();
	}
	
	
	
	protected override void init() {
		isDone = false;
		switchers = ObjBase.GetChilds(getSkin());
		
		GameObject go = GameObject.Find(strName);
		if (go != null) {
			txtCode = go.GetComponent<ObjectText>();
		}
		
		outStrCode(0);
		
		for (int i = 0; i < switchers.Length; i++) {
			TouchObject to = switchers[i].GetComponent<TouchObject>();
			if (to == null) {
				to = switchers[i].AddComponent<TouchObject>();
			}
			to.onTapActionExternId = onTapSwitcher;
			to.audioAction = audioAction;
			
			if (to.GetComponent<Collider>() == null) {
				if (meshCollider) {
					switchers[i].AddComponent<MeshCollider>();
				}
				else {
					switchers[i].AddComponent<BoxCollider>();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the first n characters of strCode and a dash for each of the rest; with the default
	/// six-character code and n 2, the text is the first two digits followed by four dashes.
	/// </summary>
	void outStrCode(int n) {
		if (txtCode != null) {
			string s = string.Empty;
			
			for (int i = 0; i < strCode.Length; i++) {
				if (i < n) {
					s += strCode[i];
				}
				else {
					s += '-';
				}
			}
			
			txtCode.setTextAll(s);
			txtCode.redraw();
		}
	}
	
	int getIndex (int id) {
		if (switchers != null) {
			for (int i = 0; i < switchers.Length; i++) {
				// Tap callbacks pass an instance ID, which is matched to a switcher index here; -1
				// means the tapped object is not a switcher.
				if (switchers[i] != null && switchers[i].GetInstanceID() == id) {
					return i;
				}
			}
		}
		return -1;
	}
	
	void onTapSwitcher (int id) {
		if (IsAvailable() && !isDone) {
			
			int selInd = getIndex(id);
			
			if (selInd >= 0) {
				if (selInd == queueIndexes[currN]) {
					switchers[selInd].GetComponent<Collider>().enabled = false;
					switchers[selInd].transform.Rotate(rotateAxis, 180f);
					currN++;
					
					outStrCode(currN);
					checkComplete();
				}
				else {
					resetSwitchers(true);
					currN = 0;
					
					outStrCode(0);
					playAudioClip(onWrongAudio);
				}
			}
		}
	}
	
	void resetSwitchers(bool enableCollider) {
		// Undoes only the currN switchers flipped so far, in queue order, turning each back by
		// another 180 degrees.
		for (int i = 0; i < currN; i++) {
			int ind = queueIndexes[i];
			switchers[ind].transform.Rotate(rotateAxis, 180f);
			switchers[ind].GetComponent<Collider>().enabled = enableCollider;
		}
	}
	
	void checkComplete () {
		
		if (currN >= strCode.Length) {
			isDone = true;
			audioReaction = onCompleteAudio;
			Complete();
		}
	}
}
