// The scene builders the host registers with the engine stand-in. Unity scene files are not written:
// each builder makes only the objects that its scene's scripts look up, with those scripts attached,
// under an inactive root whose fields are set before it comes to life (as a loaded scene is).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene(GameHost.BOOT_SCENE, BuildBoot);
		foreach (RecordQuest quest in Task.GetQuestList())
		{
			RecordQuest q = quest;
			Engine.RegisterScene(q.scene_name, () => BuildQuest(q));
		}
	}

	public static GameObject Add(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static GameObject Camera(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Add(name, parent, localPosition);
		go.tag = "MainCamera";
		go.AddComponent<Camera>().fieldOfView = 60;
		return go;
	}

	static T Text<T>(string name, Transform parent, Vector3 localPosition) where T : Component
	{
		return Add(name, parent, localPosition).AddComponent<T>();
	}

	static GameObject Button(string name, Transform parent, Vector3 localPosition, Vector3 size)
	{
		GameObject go = Add(name, parent, localPosition);
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<TouchObject>();
		return go;
	}

	// The boot scene: START with its intro camera, loading texts, start button and star.
	static void BuildBoot()
	{
		GameObject root = Add("START", null, Vector3.zero);
		root.SetActive(false);
		Camera("CameraIntro", root.transform, new Vector3(0, 0, -10));
		Text<ObjectText>("txt", root.transform, new Vector3(0, 1, 0));
		Text<ObjectText>("txt-percent", root.transform, new Vector3(0, 0, 0));
		Button("button-start", root.transform, new Vector3(0, -2, 0), new Vector3(4, 1, 0.1f));
		Add("star", root.transform, new Vector3(3, 2, 0));
		root.AddComponent<START>();
		root.SetActive(true);
	}

	// A quest scene: SceneQuest with its main camera (CameraRotor3D), the game interface and VIEWPOINTS.
	static void BuildQuest(RecordQuest quest)
	{
		GameObject root = Add(quest.scene_name, null, Vector3.zero);
		root.SetActive(false);
		Camera("Main Camera", root.transform, new Vector3(0, 0, -10)).AddComponent<CameraRotor3D>();
		Add("VIEWPOINTS", root.transform, Vector3.zero);
		BuildInterface(root.transform);
		root.AddComponent<SceneQuest>();
		root.SetActive(true);
	}

	static void BuildInterface(Transform parent)
	{
		GameObject canvas = Add("Canvas", parent, Vector3.zero);
		canvas.AddComponent<Canvas>();
		InterfaceGame ig = canvas.AddComponent<InterfaceGame>();
		ig.textMessage = Text<Text>("text-message", canvas.transform, Vector3.zero);
		ig.textTimer = Text<Text>("text-timer", canvas.transform, Vector3.zero);
		ig.buttonHelp = Add("button-help", canvas.transform, Vector3.zero);
		ig.buttonPause = Add("button-pause", canvas.transform, Vector3.zero);
		ig.buttonBack = Add("button-back", canvas.transform, Vector3.zero);
		GameObject panel = Add("items-panel", canvas.transform, Vector3.zero);
		ItemsPanelGUI items = panel.AddComponent<ItemsPanelGUI>();
		ig.itemsPanel = items;
		items.itemProto = Add("item", panel.transform, Vector3.zero).AddComponent<ItemsPanelGUIElement>();
		items.helpPointer = Add("help-pointer", panel.transform, Vector3.zero).AddComponent<Image>();
	}
}
