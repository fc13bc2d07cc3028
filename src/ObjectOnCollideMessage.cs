using UnityEngine;

public class ObjectOnCollideMessage : ObjBase {

	public string onCollisionMessage;
	public string[] ignoredNames;
	
	void OnCollisionEnter(Collision collision) {
		if ( onCollisionMessage != null && ignoredNames != null && ignoredNames.Length>0) {
			bool check = true;
			for(int i=0;i<ignoredNames.Length;i++) {
				if (ignoredNames[i]==collision.collider.name) {
					check = false;
				}
			}
			if (check) {
				Debug.Log(collision.collider.name);
				SendMessage(onCollisionMessage);
			}
		}
	}		
	
}
