/*
 * Shows the current quest's title and its task text wrapped at 30, and the replay button restarts
 * that quest's scene.
 */
using UnityEngine;

public class SceneTask : SCENE {
	
	void Start () {
		string txt	= SCENE.currQuest.text_task.getString();
		txt	= PUBLIC.formatString(txt, 30);
		MenuClass.SetText(gameObject, "txt-info", txt);
		MenuClass.SetText(gameObject, "txt-title", SCENE.currQuest.text_title.getString());
		MenuClass.SetButtonAction(gameObject, "button-replay", onBack);
	}

	void onBack()
	{
		SendMessage("STARTLEVEL:" + SCENE.currQuest.scene_name);
	}
}
