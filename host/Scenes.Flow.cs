// The flow's scene builders: "main" (SceneMain: level pages of quest tiles, arrows, bookmarks, buy button),
// "results" (SceneResult: time, best time, stars, award, result text, exit/replay/next) and "gameover"
// (SceneClear: close button). Each holds just what its script looks up.
using UnityEngine;

public static partial class Scenes
{
	const string ATLAS = "materials/menu-atlas";

	public static void RegisterFlow()
	{
		Engine.RegisterScene(SCENE.SCENE_MAIN, BuildMain);
		Engine.RegisterScene(SCENE.SCENE_RESULTS, BuildResults);
		Engine.RegisterScene(SCENE.SCENE_GAMEOVER, BuildGameOver);
	}

	static GameObject OrthoCamera(Transform parent)
	{
		GameObject cam = Camera("Main Camera", parent, new Vector3(0, 0, -10));
		cam.GetComponent<Camera>().orthographic = true;
		cam.GetComponent<Camera>().orthographicSize = Screen.height / 2;
		return cam;
	}

	// An atlas picture (SpriteTextureMap2D over the menu atlas).
	static GameObject Picture(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Add(name, parent, localPosition);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>(ATLAS);
		go.AddComponent<SpriteTextureMap2D>();
		return go;
	}

	static void Stars(Transform parent, Vector3 localPosition, float step)
	{
		for (int i = 1; i <= 3; i++) Picture("star-" + i, parent, localPosition + Vector3.right * step * (i - 2));
	}

	// Main menu: pages of 9 tiles 1024 apart (SceneMain's pageDX) on a pixel-sized orthographic camera.
	static void BuildMain()
	{
		GameObject root = Add(SCENE.SCENE_MAIN, null, Vector3.zero);
		root.SetActive(false);
		OrthoCamera(root.transform);
		Button("button-buy", root.transform, new Vector3(400, -340, 0), new Vector3(160, 60, 1));
		Button("arrow-left", root.transform, new Vector3(-460, 0, 0), new Vector3(60, 120, 1));
		Button("arrow-right", root.transform, new Vector3(460, 0, 0), new Vector3(60, 120, 1));
		GameObject screens = Add("SCREENS", root.transform, Vector3.zero);
		int count = Task.GetQuestCount();
		for (int i = 0; i < count; i++)
		{
			Vector3 at = new Vector3((i / 9) * 1024 + (i % 3 - 1) * 280, 200 - (i % 9 / 3) * 200, 0);
			GameObject tile = Add("screen-" + (i + 1), screens.transform, at);
			tile.AddComponent<BoxCollider>().size = new Vector3(240, 180, 1);
			Picture("pic", tile.transform, Vector3.zero);
			Text<ObjectText>("txt-index", tile.transform, new Vector3(-90, 60, -1));
			Text<ObjectText>("txt-full", tile.transform, new Vector3(0, 0, -1));
			Stars(tile.transform, new Vector3(0, -70, -1), 40);
		}
		int pages = (count + 8) / 9;
		for (int n = 1; n <= pages; n++) Add("button-" + n, root.transform, new Vector3((n - (pages + 1) / 2f) * 50, -340, 0));
		root.AddComponent<SceneMain>();
		root.SetActive(true);
	}

	// Results of the last quest; its buttons call SceneResult's OnExit/OnReplay/OnNext (the scene's button events).
	static void BuildResults()
	{
		GameObject root = Add(SCENE.SCENE_RESULTS, null, Vector3.zero);
		root.SetActive(false);
		Camera("Main Camera", root.transform, new Vector3(0, 0, -10));
		Text<ObjectText>("txt-info", root.transform, new Vector3(0, 3, 0));
		Text<ObjectText>("txt-time", root.transform, new Vector3(-2, 1, 0));
		Text<ObjectText>("txt-time-best", root.transform, new Vector3(2, 1, 0));
		Stars(root.transform, new Vector3(0, 0, 0), 1);
		Text<ObjectText>("txt-award", root.transform, new Vector3(0, -1, 0));
		SceneResult result = root.AddComponent<SceneResult>();
		Button("button-exit", root.transform, new Vector3(-3, -3, 0), new Vector3(2, 1, 0.1f)).GetComponent<TouchObject>().onTapActionExtern = result.OnExit;
		Button("button-replay", root.transform, new Vector3(0, -3, 0), new Vector3(2, 1, 0.1f)).GetComponent<TouchObject>().onTapActionExtern = result.OnReplay;
		Button("button-next", root.transform, new Vector3(3, -3, 0), new Vector3(2, 1, 0.1f)).GetComponent<TouchObject>().onTapActionExtern = result.OnNext;
		root.SetActive(true);
	}

	// After the last quest: SceneClear's close button goes to main.
	static void BuildGameOver()
	{
		GameObject root = Add(SCENE.SCENE_GAMEOVER, null, Vector3.zero);
		root.SetActive(false);
		Camera("Main Camera", root.transform, new Vector3(0, 0, -10));
		Button("button-close", root.transform, new Vector3(0, -3, 0), new Vector3(3, 1, 0.1f));
		root.AddComponent<SceneClear>();
		root.SetActive(true);
	}
}
