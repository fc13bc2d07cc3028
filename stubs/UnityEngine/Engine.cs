// Stand-in for the Unity engine's player loop (not the real engine): the host-facing static class Engine drives
// frames (Awake/Start/Update/coroutines/OnGUI/end-of-frame Destroy), scenes are built by host-registered
// builders. Also Time, Application, AsyncOperation and UnityEngine.SceneManagement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// ---- host-facing settings and state ----
		public static string ResourcesPath = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static bool QuitRequested;
		public static readonly List<string> Errors = new List<string>();          // Debug.LogError lines and exceptions
		public static readonly List<Exception> Exceptions = new List<Exception>();  // thrown by game code in a message/coroutine
		public static IEnumerable<GameObject> AllGameObjects
		{
			get { foreach (GameObject g in gameObjects.ToArray()) if (!g.destroyed) yield return g; }
		}

		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static double time, realtime, levelTime;
		internal static float deltaTime, unscaledDeltaTime;
		internal static int frame;
		internal static string loadedLevelName = "";

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		// Destroys every object at once and clears queues, coroutines, time and level; scene builders are kept.
		public static void Reset()
		{
			foreach (GameObject g in AllGameObjects)
				if (g.transform.par == null) g.DestroyNow();
			gameObjects.Clear(); components.Clear(); coroutines.Clear(); destroyQueue.Clear(); loads.Clear();
			time = realtime = levelTime = 0; deltaTime = unscaledDeltaTime = 0; frame = 0; Time.timeScale = 1f;
			loadedLevelName = ""; QuitRequested = false;
			Application.openedUrls.Clear(); Errors.Clear(); Exceptions.Clear();
			Resources.ClearCache(); Input.Clear();
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			int n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
			for (int i = 0; i < n && !QuitRequested; i++) Step(dt);
		}

		// One frame, in Unity's order.
		public static void Step(float dt = 1f / 30f)
		{
			frame++;
			unscaledDeltaTime = dt;
			deltaTime = dt * Time.timeScale;
			time += deltaTime; levelTime += deltaTime; realtime += dt;
			gameObjects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);

			// Unity loads over several frames with progress rising gradually. This stub sets
			// progress to 0.9 on the first Step after the request. When allowSceneActivation is
			// true, it builds the scene in that same Step.
			foreach (AsyncOperation op in loads.ToArray()) {      // async loads: 0 -> 0.9 -> built, 1, done
				op.progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				loads.Remove(op);
				LoadNow(op.sceneName, op.additive);
				op.progress = 1f; op.isDone = true;
			}

			for (bool more = true; more; ) {                     // Start before the first Update (also for new ones)
				more = false;
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.started && mb.awoken && Live(mb, true)) {
						mb.started = more = true;
						if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
					}
			}
			Component[] snap = components.ToArray();
			foreach (Component c in snap)
				if (Live(c, true)) {
					try { c.EngineFrame(deltaTime); } catch (Exception e) { Report(e); }
				}
			foreach (Component c in snap) if (c is MonoBehaviour mb && mb.started && Live(mb, true)) Call(mb, "Update");
			foreach (Component c in snap) if (c is MonoBehaviour mb && mb.started && Live(mb, true)) Call(mb, "LateUpdate");

			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.yieldFrame >= frame) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (co.until > time + 1e-5) continue;
				if (co.waitOp != null && !co.waitOp.isDone) continue;
				co.waitFor = null; co.waitOp = null;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);

			// Unity can call OnGUI several times in one frame, once for each GUI event such as
			// layout, repaint or input. This stub calls it once per Step, after coroutines have
			// run.
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour mb && mb.started && Live(mb, true)) Call(mb, "OnGUI");

			foreach (var d in destroyQueue.ToArray())            // end of frame: queued Destroy calls that are due
				if (d.Value <= time + 1e-5) {
					destroyQueue.Remove(d);
					if (d.Key) d.Key.DestroyNow();
				}
			Input.EndFrame();
		}

		static bool Live(Component c, bool needEnabled)
		{
			return !c.destroyed && c.go != null && c.go.activeInHierarchy && (!needEnabled || !(c is Behaviour b) || b.enabled);
		}

		internal static Component Create(Type t)
		{
			try { return (Component)Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + delay)); }

		// Awake (and OnEnable when enabled) for a component that comes to life on an active object.
		internal static void Wake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour mb) {
				Call(mb, "Awake");
				if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
			}
		}

		// After go's activeSelf or parent changed: wake what became active, or disable what became inactive
		// (coroutines stop, as in Unity).
		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now == was || go.destroyed) return;
			var list = new List<GameObject>();
			Affected(go.transform, list);
			foreach (GameObject g in list)
				foreach (Component c in g.comps.ToArray()) {
					if (now) {
						if (!c.awoken) Wake(c);
						else if (c is MonoBehaviour mb && mb.enabled) Call(mb, "OnEnable");
					} else if (c is MonoBehaviour mb && c.awoken) {
						if (mb.enabled) Call(mb, "OnDisable");
						StopCoroutines(mb, null);
					}
				}
		}
		static void Affected(Transform t, List<GameObject> list)
		{
			list.Add(t.go);
			foreach (Transform k in t.kids) if (k.go.activeSelf) Affected(k, list);
		}

		// ---- messages by reflection: public or not, declared in the class or a base, 0 or 1 parameter ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}

		internal static object Call(MonoBehaviour mb, string name) { return Call(mb, name, null, out bool found); }
		internal static object Call(MonoBehaviour mb, string name, object value, out bool found)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			MethodInfo pick = null;
			if (value != null) pick = Array.Find(ms, m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (pick == null) pick = Array.Find(ms, m => m.GetParameters().Length == 0);
			if (pick == null && value == null && ms.Length > 0) pick = ms[0];   // one parameter, no value: default
			found = pick != null;
			if (pick == null) {
				if (ms.Length > 0) Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": argument of type " + value.GetType().Name + " does not fit");
				return null;
			}
			object[] args = null;
			if (pick.GetParameters().Length == 1) {
				Type pt = pick.GetParameters()[0].ParameterType;
				args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return pick.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Errors.Add(e.ToString());
			Console.WriteLine("Exception: " + e);
		}

		internal static void Message(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool any = false, anyActive = false;
			foreach (GameObject g in targets) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				anyActive = true;
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed) {
						Call(mb, name, value, out bool found);
						any |= found;
					}
			}
			if (!any && anyActive && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----
		internal static void Advance(Coroutine co)
		{
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); } catch (Exception e) { Report(e); Finish(co); return; }
				if (co.done) return;
				if (!moved) {
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				co.yieldFrame = frame;
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine c) { if (c.done) continue; co.waitFor = c; return; }
				if (y is WaitForSeconds w) { co.until = time + w.seconds; return; }
				if (y is AsyncOperation op) { if (op.isDone) continue; co.waitOp = op; return; }
				// Unity keeps a coroutine that yielded a WWW waiting until the download is done.
				// This stub resumes it on the next frame, like a null yield.
				return;                                            // null, WWW, anything else: next frame
			}
		}
		static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (Coroutine w in coroutines.ToArray())         // a routine waiting for this one goes on now
				if (w.waitFor == co && !w.done) { w.waitFor = null; Advance(w); }
		}
		internal static void StopCoroutines(Component owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (which == null || which(co))) co.done = true;
		}

		// ---- scenes ----
		internal static bool LoadNow(string name, bool additive)
		{
			if (name == null || !scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings (no builder registered).");
				return false;
			}
			if (!additive) {
				foreach (GameObject g in AllGameObjects)
					if (g.transform.par == null && !g.keepOnLoad) g.DestroyNow();
				levelTime = 0;
			}
			loadedLevelName = name;
			build();
			return true;
		}
		internal static AsyncOperation LoadAsync(string name, bool additive)
		{
			if (name == null || !scenes.ContainsKey(name)) { LoadNow(name, additive); return null; }
			var op = new AsyncOperation { sceneName = name, additive = additive };
			loads.Add(op);
			return op;
		}
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }
	}

	public sealed class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
		/// <summary>
		/// Unity reads the wall clock here. This stub only adds the unscaled dt of each Step, so
		/// the value depends on how the host steps frames.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		/// <summary>
		/// Unity rejects a timeScale outside 0..100 with an error. This stub stores any value.
		/// </summary>
		public static float timeScale { get; set; } = 1f;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal bool additive;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Application
	{
		public static readonly List<string> openedUrls = new List<string>();
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(Engine.PersistentDataPath); return Engine.PersistentDataPath; }
		}
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static int loadedLevel { get { return Engine.SceneIndex(Engine.loadedLevelName); } }
		public static void LoadLevel(string name) { Engine.LoadNow(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.LoadNow(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadAsync(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.LoadAsync(name, true); }
		/// <summary>
		/// Unity hands the URL to the system to open. This stub only logs it and appends it to
		/// openedUrls.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); openedUrls.Add(url); }
		/// <summary>
		/// Unity closes the player. This stub only logs and sets QuitRequested, which stops
		/// Engine.Run before its next Step; direct calls to Step keep running.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool IsValid() { return !string.IsNullOrEmpty(name); }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadNow(sceneName, mode == LoadSceneMode.Additive); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.LoadAsync(sceneName, mode == LoadSceneMode.Additive); }
		public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName, buildIndex = Application.loadedLevel }; }
	}
}
