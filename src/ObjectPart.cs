/*
 * Sends okMessage once, when this object and every other ObjectPart with the same partKey are
 * close together. Start collects the transforms of the others sharing the key. Update takes the
 * largest x and y gaps to any of them and fires when both are within okDXY.
 */
using UnityEngine;
using System.Collections;

public class ObjectPart : ObjBase {
	
	private ArrayList parts;
	
	public string partKey = "PART-KEY";
	public Vector2 okDXY = Vector2.zero;
	public string okMessage;
	
	// Use this for initialization
	void Start () {
		
		// A negative tolerance makes that axis effectively unlimited.
		if (okDXY.x<0) okDXY.x = 100000;
		if (okDXY.y<0) okDXY.y = 100000;
		
		if (okMessage!=null && okMessage.Length>0) {
			ObjectPart[] objs = FindObjectsOfType(typeof(ObjectPart)) as ObjectPart[];
			
			if (objs!=null) {
				for(int j=0;j<objs.Length;j++) {
					ObjectPart obj = objs[j];
					if (obj!=null && obj.partKey == partKey && obj.gameObject.GetInstanceID()!=gameObject.GetInstanceID()) {
						if (parts == null) parts = new ArrayList();
						parts.Add(obj.transform);
					}
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 thisPos = transform.position;
		Vector2 dxy = Vector2.zero;
		
		if (okMessage!=null && okMessage.Length>0) {
			if (parts!=null) {
				for(int j=0;j<parts.Count;j++) {
				
					Transform obj = parts[j] as Transform;
				
					Vector3 otherPos = obj.position;
				
					// Others at x gaps of 3 and 7 give dxy.x = 7.
					dxy.x = Mathf.Max(dxy.x, Mathf.Abs(thisPos.x-otherPos.x));
					dxy.y = Mathf.Max(dxy.y, Mathf.Abs(thisPos.y-otherPos.y));
				}
			}
			
			// With no other parts, dxy stays zero, so the message fires on the first Update.
			if (dxy.x<=okDXY.x && dxy.y<=okDXY.y) {
				SendMessage(okMessage);
				// Clearing okMessage stops further checks and sends.
				okMessage = null;
			}
		}
		
	}
}
