// Stand-in for the Unity engine's UnityEngine.Object (not the real engine): names, instance ids, Unity's
// "fake null" for destroyed objects, Destroy/DestroyImmediate, Instantiate (deep copy of a hierarchy with
// references inside it pointed at the copy), FindObjectsOfType; also Debug, attributes and small enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id;                       // given on first use, so objects made without a constructor get one too
		internal bool destroyed;

		public virtual string name { get; set; }
		public int GetInstanceID() { return id != 0 ? id : (id = ++nextId); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return GetInstanceID(); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// What destroying means for this kind of object (GameObject and Component override it).
		internal virtual void DestroyNow() { destroyed = true; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type t) { Object[] all = FindObjectsOfType(t); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		// Live GameObjects and components on active objects (disabled Behaviours included, as in Unity).
		public static Object[] FindObjectsOfType(Type t)
		{
			var res = new List<Object>();
			if (typeof(Component).IsAssignableFrom(t)) {
				foreach (Component c in Engine.components.ToArray())
					if (!c.destroyed && t.IsInstanceOfType(c) && c.go.activeInHierarchy) res.Add(c);
			} else
				foreach (GameObject g in Engine.AllGameObjects) {
					if (!g.activeInHierarchy) continue;
					if (t.IsInstanceOfType(g)) res.Add(g);
					foreach (Component c in g.comps) if (!c.destroyed && t.IsInstanceOfType(c)) res.Add(c);
				}
			// As Unity, an array of the type asked for (so `as T[]` works).
			Object[] arr = typeof(Object).IsAssignableFrom(t) ? (Object[])Array.CreateInstance(t, res.Count) : new Object[res.Count];
			res.CopyTo(arr);
			return arr;
		}

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src == null) {                                  // an asset: a copy with its own arrays
				Object copy = (Object)original.MemberwiseClone();
				copy.id = 0;
				copy.name = original.name + "(Clone)";
				CopyFields(original, copy, typeof(Object), map);
				return copy;
			}
			var pairs = new List<Component[]>();
			GameObject root = CloneTree(src, map, pairs);
			foreach (Component[] p in pairs) CopyFields(p[0], p[1], typeof(Component), map);
			root.name = src.name + "(Clone)";
			Transform rt = root.transform;
			if (parent != null) rt.SetParentRaw(parent);       // keeps the local values (Unity's default)
			else if (!place) { rt.lp = src.transform.position; rt.lr = src.transform.rotation; }
			if (place) { rt.position = pos; rt.rotation = rot; }
			Engine.ActivationChanged(root, false);             // Awake (and OnEnable) on the copy if active
			return (Object)map[original];
		}

		// New scene objects mirroring src's hierarchy (nothing wakes until ActivationChanged); map: source -> copy.
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component[]> pairs)
		{
			var g = new GameObject(src.name, true);
			g.tag = src.tag; g.layer = src.layer; g.activeSelf = src.activeSelf;
			map[src] = g;
			Transform st = src.transform;
			if (st is RectTransform) g.UseRectTransform();
			Transform t = g.transform;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if (st is RectTransform) CopyFields(st, t, typeof(Transform), map);
			map[st] = t;
			foreach (Component c in src.comps) {
				if (c.destroyed || c is Transform) continue;
				Component d = Engine.Create(c.GetType());
				g.Attach(d);
				map[c] = d;
				pairs.Add(new[] { c, d });
			}
			foreach (Transform ch in st.kids) {
				if (ch.destroyed) continue;
				GameObject cg = CloneTree(ch.gameObject, map, pairs);
				cg.transform.SetParentRaw(t);
			}
			return g;
		}

		// Copies the fields declared from src's class down to stopAt (excluded). Data (values, strings, Objects,
		// arrays, List<T>, [Serializable] classes) is copied with references inside the source hierarchy
		// remapped; other runtime objects (ArrayList, Hashtable, delegates...) keep the copy's own initial value,
		// so a copy never shares a mutable container with its original.
		internal static void CopyFields(object src, object dst, Type stopAt, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(src);
					if (IsData(v, 0)) f.SetValue(dst, Remap(v, map, 0));
				}
		}

		static bool IsData(object v, int depth)
		{
			if (v == null || v is string || v is Object || v.GetType().IsValueType) return true;
			Type t = v.GetType();
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return true;
			return depth < 8 && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(v is IEnumerable) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Array a) {
				Array b = (Array)a.Clone();
				map[v] = b;
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (v is IList list) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				map[v] = l;
				foreach (object x in list) l.Add(Remap(x, map, depth + 1));
				return l;
			}
			if (!IsData(v, depth)) return v;
			object copy = Activator.CreateInstance(v.GetType());
			map[v] = copy;
			CopyFields(v, copy, typeof(object), map);
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = 18
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
		public AddComponentMenu(string menuName, int order) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	// Log lines go to the console; errors are also kept in Engine.Errors for the host and tests.
	public static class Debug
	{
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); Engine.Errors.Add(Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		// Nothing is drawn here; a line in the scene view has no effect on the game.
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
	}
}
