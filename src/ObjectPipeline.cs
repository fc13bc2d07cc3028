/*
 * Turns every child not tagged STATIC into a tap-rotated piece with a random start angle, then
 * polls those pieces each frame. Once none of them reports being rotated away from its start
 * angle, it drops the list and sends the configured message. Each child then gets a scale pulse,
 * and any collider it has is turned off.
 */
using UnityEngine;
using System.Collections;

public class ObjectPipeline : ObjBase {
	
	/// <summary>
	/// Stays null when no child qualifies, and then Update never reaches completion.
	/// </summary>
	ArrayList pipes;
	public string onCompleteMessage;
	
	void Awake () {
		for(int i=0; i<transform.childCount; i++){
			GameObject child = transform.GetChild(i).gameObject;
			if(child.tag!="STATIC"){
				ObjectRotorTap objRT = child.AddComponent<ObjectRotorTap>();
				objRT.randomStartRotation = true;
				objRT.delayTap = 0.5f;
				if(pipes==null){
					pipes = new ArrayList();
				}
				pipes.Add(objRT);
			}
		}
	}


	void Update () {
		if(pipes!=null){
			int rotatedCount = 0;
			for(int i=0; i<pipes.Count; i++){
				ObjectRotorTap objRT = (ObjectRotorTap)pipes[i];
				if(objRT.isRotated()){
					rotatedCount++;
				}
			}
			if(rotatedCount==0){
				onComplete();
			}
		}
	}

	void addScaler(GameObject obj){
		ObjectScale objS = obj.AddComponent<ObjectScale>();
		objS.scaleTo = 1.2f;
		objS.scaleTime = 0.5f;
		objS.startOnAwake = true;
	}

	void onComplete(){
		// Setting pipes to null stops Update from calling onComplete again on later frames.
		pipes.Clear();
		pipes = null;
		if(onCompleteMessage!=null && onCompleteMessage.Length>0){
			SendMessage(onCompleteMessage);
		}
		for(int i=0; i<transform.childCount; i++){
			GameObject child = transform.GetChild(i).gameObject;
			addScaler(child);
			if(child.GetComponent<Collider>()!=null){
				child.GetComponent<Collider>().enabled = false;
			}
		}
	}
}
