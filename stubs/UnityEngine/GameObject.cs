// Stand-in for the Unity engine's GameObject (not the real engine): a named, tagged object with a Transform and
// components, active state, component lookups, messages by name and the static Find functions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		Transform tr;
		internal bool template, keepOnLoad, dying;    // template: part of a loaded prefab, outside the scene

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true) { foreach (Type t in components) AddComponent(t); }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			template = !inScene;
			tr = (Transform)Engine.Create(typeof(Transform));
			Attach(tr);
			if (inScene) Engine.gameObjects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Unity throws when the tag is not defined in the project's tag list. This stub stores any
		/// string.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Unity logs an error for a layer outside 0..31. This stub stores any int.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return !template && activeSelf && (tr.par == null || tr.par.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Engine.ActivationChanged(this, was);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			if (t == typeof(Transform)) { Debug.LogError("Can't add component 'Transform' to " + name + ": it already has one."); return null; }
			if (t == typeof(RectTransform)) { if (!(tr is RectTransform)) UseRectTransform(); return tr; }
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
			Component c = Engine.Create(t);
			Attach(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (!template) Engine.components.Add(c);
		}

		// Unity swaps the Transform for a RectTransform when a UI component comes; children and place are kept.
		internal void UseRectTransform()
		{
			var r = (RectTransform)Engine.Create(typeof(RectTransform));
			r.go = this; r.lp = tr.lp; r.lr = tr.lr; r.ls = tr.ls; r.par = tr.par;
			if (tr.par != null) tr.par.kids[tr.par.kids.IndexOf(tr)] = r;
			r.kids.AddRange(tr.kids);
			foreach (Transform k in r.kids) k.par = r;
			comps[comps.IndexOf(tr)] = r;
			if (!template) Engine.components.Add(r);
			tr.destroyed = true;
			tr = r;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (!c.destroyed && c is T x) return x;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in comps) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var res = new List<T>();
			foreach (Component c in comps) if (!c.destroyed && c is T x) res.Add(x);
			return res.ToArray();
		}
		public Component[] GetComponents(Type type) { return Array.FindAll(GetComponents<Component>(), type.IsInstanceOfType); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var res = new List<T>();
			Down(tr, includeInactive, res, true);
			return res.Count > 0 ? res[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var res = new List<T>();
			Down(tr, includeInactive, res, false);
			return res.ToArray();
		}
		static void Down<T>(Transform t, bool inc, List<T> res, bool first)
		{
			if (!inc && !t.go.activeInHierarchy) return;
			foreach (Component c in t.go.comps)
				if (!c.destroyed && c is T x) { res.Add(x); if (first) return; }
			foreach (Transform k in t.kids.ToArray()) { Down(k, inc, res, first); if (first && res.Count > 0) return; }
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.par)
				if (t.go.activeInHierarchy)
					foreach (Component c in t.go.comps) if (!c.destroyed && c is T x) return x;
			return default(T);
		}

		// ---- messages (MonoBehaviours of active objects, by reflection) ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Message(new[] { this }, methodName, value, options); }
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			var list = new List<GameObject>();
			for (Transform t = tr; t != null; t = t.par) list.Add(t.go);
			Engine.Message(list, methodName, value, options);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			var list = new List<GameObject>();
			Subtree(tr, list);
			Engine.Message(list, methodName, value, options);
		}
		internal static void Subtree(Transform t, List<GameObject> list)
		{
			list.Add(t.go);
			foreach (Transform k in t.kids) Subtree(k, list);
		}

		// ---- destruction: components (OnDisable/OnDestroy), then children, then leave the parent ----
		internal override void DestroyNow()
		{
			if (destroyed || dying) return;
			dying = true;
			bool wasActive = activeInHierarchy;
			foreach (Component c in comps.ToArray()) if (!(c is Transform)) c.Kill(wasActive);
			foreach (Transform k in tr.kids.ToArray()) k.go.DestroyNow();
			destroyed = tr.destroyed = true;
			if (tr.par != null) tr.par.kids.Remove(tr);
		}

		// ---- static lookups over the scene (active objects only) ----
		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') < 0) {
				foreach (GameObject g in Engine.AllGameObjects) if (g.name == name && g.activeInHierarchy) return g;
				return null;
			}
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.AllGameObjects) {
				if (g.name != parts[0] || !g.activeInHierarchy || (rootOnly && g.tr.par != null)) continue;
				Transform t = parts.Length > 1 ? g.tr.Find(parts[1]) : g.tr;
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var res = new List<GameObject>();
			// Unity throws for a tag that is not defined. This stub returns an empty array.
			foreach (GameObject g in Engine.AllGameObjects) if (g.tag == tag && g.activeInHierarchy) res.Add(g);
			return res.ToArray();
		}
	}
}
