// Stand-in for the Unity engine's Resources and TextAsset (not the real engine). Assets are read from the
// folder Engine.ResourcesPath: X.prefab.xml (a GameObject template, format below), text files, and blank
// placeholders for pictures, sounds and materials. Loaded assets are cached, so a path gives the same object.
//   <GameObject name="A" tag="Untagged" layer="0" active="true">
//     <Transform localPosition="0 0 0" localEulerAngles="0 0 0" localScale="1 1 1"/>
//     <SomeComponent field="value" other="res:path" target="obj:child/inner"/>
//     <GameObject name="child">...</GameObject>
//   </GameObject>
// A material file may hold the Resources path of its main texture (an atlas picture named like its plist).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] data) { bytes = data; text = Encoding.UTF8.GetString(data); }
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[][] exts = {
			new[] { ".prefab.xml" }, new[] { ".txt", ".xml", ".bytes", ".plist", ".json" },
			new[] { ".png", ".jpg", ".jpeg" }, new[] { ".wav", ".ogg", ".mp3" }, new[] { ".mat" } };
		// The scene's own prefabs (named only by an inspector field), handed in by path by the tests.
		internal static readonly Dictionary<string, Object> scene = new Dictionary<string, Object>();
		internal static void ClearCache() { cache.Clear(); scene.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			// A path handed in through scene is returned whatever type is asked for; Unity's
			// Load(path, type) gives only an object of the requested type.
			if (scene.TryGetValue(path, out Object given)) return given;
			type = type ?? typeof(Object);
			bool comp = typeof(Component).IsAssignableFrom(type);
			bool[] fits = {
				type.IsAssignableFrom(typeof(GameObject)) || comp, type.IsAssignableFrom(typeof(TextAsset)),
				type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite), type.IsAssignableFrom(typeof(AudioClip)),
				type.IsAssignableFrom(typeof(Material)) };
			for (int kind = 0; kind < exts.Length; kind++) {
				if (!fits[kind]) continue;
				foreach (string ext in exts[kind]) {
					string file = FindFile(path + ext);
					if (file == null) continue;
					string key = file + (type == typeof(Sprite) ? "|sprite" : "");
					if (!cache.TryGetValue(key, out Object o) || !o) cache[key] = o = Make(kind, file, type);
					if (comp) return o is GameObject g ? g.GetComponent(type) : null;
					return o;
				}
			}
			return null;
		}

		// The file for a path relative to the Resources folder ('/' separators); the case of names is forgiven.
		static string FindFile(string rel)
		{
			string dir = Engine.ResourcesPath;
			foreach (string part in rel.Split('/')) {
				if (dir == null || !Directory.Exists(dir)) return null;
				string exact = Path.Combine(dir, part);
				if (File.Exists(exact) || Directory.Exists(exact)) { dir = exact; continue; }
				dir = Directory.EnumerateFileSystemEntries(dir).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
			}
			return dir != null && File.Exists(dir) ? dir : null;
		}

		static Object Make(int kind, string file, Type type)
		{
			string name = Path.GetFileName(file);
			name = name.Substring(0, name.IndexOf('.') > 0 ? name.IndexOf('.') : name.Length);
			switch (kind) {
				case 0: return LoadPrefab(file);
				case 1: return new TextAsset(File.ReadAllBytes(file)) { name = name };
				case 2:
					// Pictures are not decoded: each loads as a blank 1x1 texture, unlike Unity,
					// which gives the imported image at its own size.
					var tex = new Texture2D(1, 1) { name = name };
					if (type != typeof(Sprite)) return tex;
					// The sprite here spans the whole blank texture with a centred pivot; Unity
					// gives the sprite as its import settings define it.
					Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
					s.name = name;
					return s;
				// No audio data is read from the file, whereas Unity gives the imported sound.
				case 3: return new AudioClip(name, 1f);
				default: return new Material() { name = name, mainTexture = Load(File.ReadAllText(file).Trim(), typeof(Texture2D)) as Texture };
			}
		}

		// ---- prefab XML: a template GameObject outside the scene (no Awake, not found by Find) ----
		static GameObject LoadPrefab(string file)
		{
			try {
				var sets = new List<Action<GameObject>>();
				GameObject root = Build(XDocument.Load(file).Root, null, sets);
				foreach (Action<GameObject> set in sets) set(root);   // values after the tree exists ("obj:" refs)
				return root;
			} catch (Exception e) {
				Debug.LogError("Resources: can't load prefab " + file + ": " + e.Message);
				return null;
			}
		}

		static GameObject Build(XElement e, Transform parent, List<Action<GameObject>> sets)
		{
			var g = new GameObject((string)e.Attribute("name") ?? "GameObject", false);
			g.tag = (string)e.Attribute("tag") ?? "Untagged";
			g.layer = (int?)e.Attribute("layer") ?? 0;
			g.activeSelf = (bool?)e.Attribute("active") ?? true;
			if (parent != null) g.transform.SetParentRaw(parent);
			var claimed = new HashSet<Component>();
			foreach (XElement el in e.Elements()) {
				string tn = el.Name.LocalName;
				if (tn == "GameObject") { Build(el, g.transform, sets); continue; }
				Type t = FindType(tn);
				if (t == null) { Debug.LogError("Resources: unknown component " + tn + " in prefab " + g.name); continue; }
				Component c = t == typeof(Transform) ? g.transform : t == typeof(RectTransform) ? g.AddComponent(t)
					: g.comps.FirstOrDefault(k => k.GetType() == t && !claimed.Contains(k)) ?? g.AddComponent(t);
				claimed.Add(c);
				foreach (XAttribute a in el.Attributes()) {
					string member = a.Name.LocalName, text = a.Value;
					sets.Add(root => Set(c, member, text, root));
				}
			}
			return g;
		}

		static Dictionary<string, Type> types;
		static Type FindType(string n)
		{
			if (types == null) {
				types = new Dictionary<string, Type>();
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
					Type[] all;
					try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(x => x != null).ToArray(); }
					foreach (Type t in all)
						if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) { types[t.FullName] = t; if (!types.ContainsKey(t.Name)) types[t.Name] = t; }
				}
			}
			types.TryGetValue(n, out Type found);
			return found;
		}

		// A field (public or not, in the class or a base), else a property, set from its text.
		static void Set(object target, string member, string text, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(member, all);
				if (f != null) { f.SetValue(target, Parse(text, f.FieldType, root)); return; }
			}
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				PropertyInfo p = t.GetProperty(member, all);
				if (p != null && p.CanWrite) { p.SetValue(target, Parse(text, p.PropertyType, root)); return; }
			}
			Debug.LogError("Resources: " + target.GetType().Name + " has no field or property " + member);
		}

		static object Parse(string s, Type t, GameObject root)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, inv);
			float[] v = null;
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect))
				v = s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, inv)).Concat(new float[4]).ToArray();
			if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
			if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
			if (t == typeof(Quaternion)) return Quaternion.Euler(v[0], v[1], v[2]);
			if (t == typeof(Rect)) return new Rect(v[0], v[1], v[2], v[3]);
			if (t == typeof(Color)) return new Color(v[0], v[1], v[2], s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Length > 3 ? v[3] : 1f);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) {
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				string[] parts = s.Length == 0 ? new string[0] : s.Split(';');
				Array arr = Array.CreateInstance(et, parts.Length);
				for (int i = 0; i < parts.Length; i++) arr.SetValue(Parse(parts[i].Trim(), et, root), i);
				if (t.IsArray) return arr;
				var list = (IList)Activator.CreateInstance(t);
				foreach (object o in arr) list.Add(o);
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t)) {
				if (s.StartsWith("res:")) return Load(s.Substring(4), t);
				if (!s.StartsWith("obj:")) return null;
				string p = s.Substring(4);
				Transform tr = p == "." || p == "" ? root.transform : root.transform.Find(p);
				if (tr == null) { Debug.LogError("Resources: no object " + p + " in prefab " + root.name); return null; }
				if (t.IsAssignableFrom(typeof(GameObject))) return tr.gameObject;
				return tr.gameObject.GetComponent(t);
			}
			Debug.LogError("Resources: can't read a " + t.Name + " from '" + s + "'");
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}
	}
}
