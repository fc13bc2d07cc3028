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
		RegisterPurchase();
		foreach (RecordQuest quest in Task.GetQuestList())
		{
			RecordQuest q = quest;
			Engine.RegisterScene(q.scene_name, () => BuildQuest(q));
		}
		RegisterFlow();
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

	// The boot scene: START with its intro camera, loading texts, start button and star. The button stands
	// in front of the scene loaded beneath it (main's tiles reach z -0.5), so the camera's ray meets it first.
	static void BuildBoot()
	{
		GameObject root = Add("START", null, Vector3.zero);
		root.SetActive(false);
		Camera("CameraIntro", root.transform, new Vector3(0, 0, -10));
		Text<ObjectText>("txt", root.transform, new Vector3(0, 1, 0));
		Text<ObjectText>("txt-percent", root.transform, new Vector3(0, 0, 0)).setTextAll("0%");
		Button("button-start", root.transform, new Vector3(0, -2, -1), new Vector3(4, 1, 0.1f));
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
		GameObject viewPoints = Add("VIEWPOINTS", root.transform, Vector3.zero);
		if (quest.id == "quest-A") BuildQuestA(root.transform, viewPoints.transform);
		BuildInterface(root.transform);
		root.AddComponent<SceneQuest>();
		root.SetActive(true);
	}

	static void BuildInterface(Transform parent)
	{
		GameObject canvas = UI("Canvas", parent, Vector3.zero);
		canvas.AddComponent<Canvas>();
		InterfaceGame ig = canvas.AddComponent<InterfaceGame>();
		ig.textMessage = UI("text-message", canvas.transform, new Vector3(512, 700, 0)).AddComponent<Text>();
		ig.textTimer = UI("text-timer", canvas.transform, new Vector3(940, 740, 0)).AddComponent<Text>();
		ig.buttonHelp = UIButton("button-help", canvas.transform, new Vector3(960, 660, 0), canvas, "OnHelp");
		ig.buttonPause = UIButton("button-pause", canvas.transform, new Vector3(60, 720, 0), canvas, "OnPause");
		ig.buttonBack = UIButton("button-back", canvas.transform, new Vector3(60, 60, 0), canvas, "OnBack");
		GameObject panel = UI("items-panel", canvas.transform, new Vector3(300, 60, 0));
		panel.AddComponent<HorizontalLayoutGroup>();
		ItemsPanelGUI items = panel.AddComponent<ItemsPanelGUI>();
		ig.itemsPanel = items;
		GameObject item = UI("item", panel.transform, panel.transform.position);
		items.itemProto = item.AddComponent<ItemsPanelGUIElement>();
		items.itemProto.pic = UI("pic", item.transform, item.transform.position).AddComponent<SpriteGuiDrag>();
		items.itemProto.pic.gameObject.AddComponent<Image>();
		items.helpPointer = UI("items-help", UI("items-help-bar", canvas.transform, new Vector3(300, 120, 0)).transform, new Vector3(300, 120, 0)).AddComponent<Image>();
	}
}
