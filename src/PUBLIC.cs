/*
 * Game-wide static helpers: the current language, ordering objects by the number in their names,
 * sprite sizes, the screen darkness used for every scene switch, opening menus from Resources,
 * time and text formatting, and debug output.
 * The darkness is one black quad hung in front of a camera; riseDarkness fades it in, downDarkness
 * out, over DARKNESS_TIME seconds, driven each frame by ROOT; each action runs once its fade has
 * finished (or when a fade the other way cuts it short).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class PUBLIC
{
	public static Language language = Language.Unknown;

	public static Language getSystemLanguage()
	{
		return Application.systemLanguage == SystemLanguage.Russian ? Language.Russian : Language.English;
	}

	// Suffix of the language-specific picture names; the English pictures carry none.
	public static string getLocalSuffix()
	{
		return language == Language.Russian ? "-ru" : string.Empty;
	}

	// Orders objects by the number in their names (stable for equal numbers).
	public static GameObject[] SortByIndex(GameObject[] objs)
	{
		if(objs == null){
			return null;
		}
		return objs.OrderBy(obj => getIndex(obj.name)).ToArray();
	}

	// The last number in a name ("key-12" -> 12), -1 if it has none.
	public static int getIndex(string name)
	{
		int end = name != null ? name.Length - 1 : -1;
		while(end >= 0 && !char.IsDigit(name[end])){
			end--;
		}
		int start = end;
		while(start > 0 && char.IsDigit(name[start - 1])){
			start--;
		}
		int index;
		if(end < 0 || !int.TryParse(name.Substring(start, end - start + 1), out index)){
			return -1;
		}
		return index;
	}

	public static Vector2 getSpriteSize(GameObject obj)
	{
		SpriteTextureMap2D map = obj.GetComponent<SpriteTextureMap2D>();
		if(map != null){
			return map.getSize();
		}
		Sprite2D sprite = obj.GetComponent<Sprite2D>();
		if(sprite != null){
			return sprite.getSize();
		}
		return Vector2.zero;
	}

	//----------------------------------------
	// darkness
	//----------------------------------------

	private const float DARKNESS_TIME = 0.3f;
	private static GameObject darkness;
	private static float darknessAlpha = 0f;
	private static float darknessTarget = 0f;
	private static List<Action> darknessActions = new List<Action>();

	public static void riseDarkness(Action action)
	{
		fadeDarkness(1f, action);
	}

	public static void downDarkness(Action action)
	{
		fadeDarkness(0f, action);
	}

	private static void fadeDarkness(float target, Action action)
	{
		ObjBase.initROOT();
		if(target != darknessTarget){
			darknessTarget = target;
			runDarknessActions();
		}
		if(action != null){
			darknessActions.Add(action);
		}
	}

	private static void runDarknessActions()
	{
		Action[] actions = darknessActions.ToArray();
		darknessActions.Clear();
		foreach(Action action in actions){
			action();
		}
	}

	// Called by ROOT when it goes (the game is torn down): pending fades and actions are dropped.
	internal static void ClearDarkness()
	{
		darknessAlpha = 0f;
		darknessTarget = 0f;
		darknessActions.Clear();
	}

	// Called by ROOT every frame.
	internal static void UpdateDarkness(float deltaTime)
	{
		float step = deltaTime / DARKNESS_TIME;
		darknessAlpha = darknessTarget > darknessAlpha
			? Mathf.Min(darknessTarget, darknessAlpha + step)
			: Mathf.Max(darknessTarget, darknessAlpha - step);
		if(darknessAlpha > 0f || darkness != null){
			GameObject obj = getDarkness();
			obj.SetActive(darknessAlpha > 0f);
			ObjBase.SetAlpha(obj, darknessAlpha);
		}
		if(darknessAlpha == darknessTarget && darknessActions.Count > 0){
			runDarknessActions();
		}
	}

	// The black quad; made again (in front of the main camera) when its camera was destroyed.
	private static GameObject getDarkness()
	{
		if(darkness == null){
			darkness = new GameObject("DARKNESS");
			darkness.AddComponent<MeshFilter>().sharedMesh = new Mesh {
				vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f) },
				uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) },
				triangles = new int[] { 0, 1, 2, 0, 2, 3 }
			};
			darkness.AddComponent<MeshRenderer>().sharedMaterial = ResourceManager.getMaterial("darkness");
			Camera cam = Camera.main;
			if(cam != null){
				attachDarkness(cam.transform, cam.nearClipPlane * 1.05f);
			}else{
				darkness.transform.parent = ObjBase.ROOT.transform;
			}
			darkness.SetActive(darknessAlpha > 0f);
			ObjBase.SetAlpha(darkness, darknessAlpha);
		}
		return darkness;
	}

	// Hangs the darkness at distance in front of the camera, large enough to cover its view.
	public static void attachDarkness(Transform camera, float distance)
	{
		GameObject obj = getDarkness();
		obj.transform.parent = camera;
		obj.transform.localPosition = new Vector3(0f, 0f, distance);
		obj.transform.localRotation = Quaternion.identity;
		float height = 2f * distance;
		float aspect = (float)Screen.width / Mathf.Max(1, Screen.height);
		Camera cam = camera.GetComponent<Camera>();
		if(cam != null){
			height = cam.orthographic ? cam.orthographicSize * 2f : 2f * distance * Mathf.Tan(cam.fieldOfView * Mathf.PI / 360f);
			aspect = cam.aspect;
		}
		obj.transform.localScale = new Vector3(height * aspect * 1.2f, height * 1.2f, 1f);
	}

	//----------------------------------------
	// menus
	//----------------------------------------

	// Opens the menu prefab at its own place, hung under parent.
	public static GameObject OpenMenu(string menuName, Transform parent)
	{
		GameObject menu = createMenu(menuName);
		menu.transform.parent = parent;
		return activateMenu(menu);
	}

	// Opens the menu prefab at distance in front of the main camera, hung under ROOT.
	public static GameObject OpenMenu(string menuName, float distance)
	{
		GameObject menu = createMenu(menuName);
		Camera cam = Camera.main;
		if(cam != null){
			menu.transform.position = cam.transform.position + cam.transform.rotation * Vector3.forward * distance;
			menu.transform.rotation = cam.transform.rotation;
		}
		menu.transform.parent = ObjBase.ROOT.transform;
		return activateMenu(menu);
	}

	private static GameObject createMenu(string menuName)
	{
		ObjBase.initROOT();
		GameObject prefab = Resources.Load(menuName) as GameObject;
		if(prefab == null){
			throw new ArgumentException("menu prefab not found in Resources: " + menuName);
		}
		GameObject menu = UnityEngine.Object.Instantiate(prefab);
		menu.name = menuName;
		return menu;
	}

	private static GameObject activateMenu(GameObject menu)
	{
		Menu m = menu.GetComponent<Menu>();
		if(m != null){
			m.Activate();
		}else{
			menu.SetActive(true);
		}
		return menu;
	}

	//----------------------------------------
	// text
	//----------------------------------------

	// "m:ss"; 75.4 -> "1:15"
	public static string GetTime(float time)
	{
		int seconds = Mathf.Max(0, Mathf.FloorToInt(time));
		return (seconds / 60).ToString() + ":" + (seconds % 60).ToString("00");
	}

	// Wraps the text at word breaks so that no line is longer than width (a longer word keeps its own line).
	public static string formatString(string text, int width)
	{
		if(text == null || width < 1){
			return text;
		}
		StringBuilder result = new StringBuilder();
		string[] paragraphs = text.Split('\n');
		for(int p = 0; p < paragraphs.Length; p++){
			if(p > 0){
				result.Append('\n');
			}
			int lineLength = 0;
			foreach(string word in paragraphs[p].Split(' ')){
				if(word.Length == 0){
					continue;
				}
				if(lineLength > 0 && lineLength + 1 + word.Length > width){
					result.Append('\n');
					lineLength = 0;
				}else if(lineLength > 0){
					result.Append(' ');
					lineLength++;
				}
				result.Append(word);
				lineLength += word.Length;
			}
		}
		return result.ToString();
	}

	public static void OutDebug(string str)
	{
		Debug.Log(str);
	}

	public static void OutDebugWarning(string str)
	{
		Debug.LogWarning(str);
	}
}
