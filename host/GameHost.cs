// The host's part of the engine: sets the screen, the data and Resources folders, registers the scene
// builders, loads the boot scene and turns typed actions into frames and input for the engine stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

public static class GameHost
{
	public const float FRAME = 1f / 30f;
	public const string BOOT_SCENE = "start";

	public static bool QuitRequested { get { return Engine.QuitRequested; } }

	public static void Setup(string dataPath)
	{
		Engine.Reset();
		Directory.CreateDirectory(dataPath);
		Engine.PersistentDataPath = dataPath;
		Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		Screen.Set(1024, 768, 160);
		Scenes.RegisterAll();
	}

	public static void Start()
	{
		Application.LoadLevel(BOOT_SCENE);
		Wait(0.1f);
	}

	// One typed action; false when the line is not one.
	public static bool Execute(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0].ToLowerInvariant())
		{
			case "tap":
				if (!Tap(arg)) Console.WriteLine("no active object named " + arg);
				return true;
			case "key":
				if (arg.ToLowerInvariant() != "escape") return false;
				Key(KeyCode.Escape);
				return true;
			case "wait":
				float seconds;
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return false;
				Wait(seconds);
				return true;
			case "drag":
				string[] ends = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (ends.Length != 2) return false;
				if (!Drag(ends[0], ends[1])) Console.WriteLine("no active objects named " + arg);
				return true;
			case "show":
				foreach (string text in Texts()) Console.WriteLine(text);
				return true;
		}
		return false;
	}

	public static void Wait(float seconds)
	{
		Engine.Run(seconds, FRAME);
	}

	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Step(FRAME);
		Wait(0.1f);
	}

	public static GameObject FindActive(string name)
	{
		foreach (GameObject go in Engine.AllGameObjects)
		{
			if (go.name == name && go.activeInHierarchy) return go;
		}
		return null;
	}

	// A press and release at the object's screen point: uGUI objects get their pointer handlers,
	// the others are touched through the mouse, ray-cast by the game's touch controller.
	public static bool Tap(string name)
	{
		GameObject go = FindActive(name);
		if (go == null) return false;
		Component inside = go.GetComponentInChildren<IPointerClickHandler>() as Component;
		if (inside != null && go.GetComponentInParent<Canvas>() != null) go = inside.gameObject;   // a uGUI slot's picture
		if (go.GetComponentInParent<IPointerClickHandler>() != null || go.GetComponentInParent<IPointerDownHandler>() != null)
		{
			EventSystem.PointerDown(go);
			Engine.Step(FRAME);
			EventSystem.PointerUp(go);
			EventSystem.PointerClick(go);
		}
		else
		{
			Camera cam = Camera.main;
			Collider col = go.GetComponent<Collider>();
			Vector3 point = col is BoxCollider ? go.transform.localToWorldMatrix.MultiplyPoint(((BoxCollider)col).center) : go.transform.position;
			Vector2 screen = cam != null ? (Vector2)cam.WorldToScreenPoint(point) : Vector2.zero;
			Input.SetMouse(screen, true);
			Engine.Step(FRAME);
			Input.SetMouse(screen, false);
		}
		Engine.Step(FRAME);
		Wait(0.1f);
		return true;
	}

	// A press on the object (or on its child that takes presses), the pointer moved over frames onto the
	// target's screen point, and a release there: an inventory item dropped on a view point or on another item.
	public static bool Drag(string name, string target)
	{
		GameObject go = FindActive(name), to = FindActive(target);
		if (go == null || to == null) return false;
		Component handler = go.GetComponentInChildren<IPointerDownHandler>() as Component;
		if (handler != null) go = handler.gameObject;
		Vector2 from = ScreenPoint(go), end = ScreenPoint(to);
		Input.SetMouse(from, true);
		EventSystem.PointerDown(go);
		for (int i = 1; i <= 10; i++)
		{
			Input.SetMouse(Vector2.Lerp(from, end, i / 10f), true);
			Engine.Step(FRAME);
		}
		Input.SetMouse(end, false);
		EventSystem.PointerUp(go);
		Engine.Step(FRAME);
		Wait(0.1f);
		return true;
	}

	// Where the object shows on the screen: a uGUI object stands at its screen point, the others are projected.
	static Vector2 ScreenPoint(GameObject go)
	{
		if (go.GetComponentInParent<Canvas>() != null) return go.transform.position;
		Collider col = go.GetComponent<Collider>();
		Vector3 point = col is BoxCollider ? go.transform.localToWorldMatrix.MultiplyPoint(((BoxCollider)col).center) : go.transform.position;
		return Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(point) : Vector2.zero;
	}

	// The texts of the active objects: the game's ObjectText and uGUI Text.
	public static List<string> Texts()
	{
		List<string> texts = new List<string>();
		foreach (GameObject go in Engine.AllGameObjects)
		{
			if (!go.activeInHierarchy) continue;
			ObjectText ot = go.GetComponent<ObjectText>();
			if (ot != null && ot.enabled) texts.Add(go.name + ": " + ot.Text);
			UnityEngine.UI.Text t = go.GetComponent<UnityEngine.UI.Text>();
			if (t != null && t.enabled) texts.Add(go.name + ": " + t.text);
		}
		return texts;
	}
}
