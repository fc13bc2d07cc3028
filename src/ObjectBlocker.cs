/*
 * Turns colliders on the object and its direct children off or on in response to block and unblock
 * messages, optionally starting blocked.
 */
using UnityEngine;

public class ObjectBlocker : ObjBase {

	public bool blockOnAwake;
	public string messageToBlock;
	public string messageToUnblock;

	void Start () {	
		if (blockOnAwake) {
			setCollider(gameObject, false);
		}
	}

	private void setCollider(GameObject obj, bool enabled) {
		if (obj.GetComponent<Collider>() != null) {
			obj.GetComponent<Collider>().enabled = enabled;			
		}

		// Only immediate children are visited; grandchildren keep their colliders as they are.
		for (int i = 0; i < obj.transform.childCount; ++i) {
			GameObject child = obj.transform.GetChild(i).gameObject;
			if (child.GetComponent<Collider>() != null) {
				child.GetComponent<Collider>().enabled	= enabled;
			}
		}
	}

	protected override void CatchMessage(string message) {
		if (message != null) {
			if (message.Length>0 && message == messageToBlock) {
				setCollider(gameObject, false);
			}

			// If both messages are equal, both branches run and the colliders end up enabled.
			if (message.Length>0 && message == messageToUnblock) {
				setCollider(gameObject, true);
			}
		}
	}
}
