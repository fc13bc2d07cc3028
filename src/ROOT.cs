/*
 * The component on the persistent "ROOT" object (ObjBase.initROOT makes it): every scene, menu and
 * manager hangs below it, and it survives level loads. It is the message bus: MessageManager gets
 * every message sent upwards; "STARTLEVEL:<scene>" closes the current scene with that message
 * (SCENE.Close darkens the screen, kills the scene and sends the message again with no current
 * scene) or, with no current scene, loads that level; every other message goes down to the
 * CatchMessage of every object below ROOT. It also drives PUBLIC's screen darkness each frame.
 */
using UnityEngine;

public class ROOT : MonoBehaviour
{
	private const string STARTLEVEL = "STARTLEVEL:";

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		PUBLIC.ClearDarkness();
	}

	void Update()
	{
		PUBLIC.UpdateDarkness(Time.deltaTime);
	}

	public void MessageManager(string message)
	{
		if(message == null || message.Length == 0){
			return;
		}
		if(message.StartsWith(STARTLEVEL)){
			if(SCENE.currScene != null){
				SCENE.currScene.Close(message);
			}else{
				Application.LoadLevel(message.Substring(STARTLEVEL.Length));
			}
		}else{
			SendMessageDown(message);
		}
	}

	// Calls CatchMessage(message) on the components of ROOT's active objects (ObjBase's hook).
	public void SendMessageDown(string message)
	{
		BroadcastMessage("CatchMessage", message, SendMessageOptions.DontRequireReceiver);
	}
}
