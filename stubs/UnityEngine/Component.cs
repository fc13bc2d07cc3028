// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour and the coroutine types (not the real
// engine). Unity messages (Awake, Start, Update, OnDestroy...) are called by Engine through reflection.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Components hand every lookup and message to their GameObject and keep the engine flags
	/// awoken, started and dying. Destroying a component goes through Kill, which sends OnDisable
	/// (only if it was active and enabled) and then OnDestroy (only if it had Awake), marks it
	/// destroyed and stops its coroutines. Behaviour.enabled sends OnEnable or OnDisable only on a
	/// woken, live behaviour whose object is active. StartCoroutine adds a Coroutine to
	/// Engine.coroutines and advances it at once; the Coroutine keeps its nested routines on a
	/// stack, along with the frame, time, coroutine or operation it is waiting for.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, dying;     // engine state, never copied by Instantiate

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		// Per-frame hook for engine-side components (physics, audio, animation); see Engine.Step.
		protected internal virtual void EngineFrame(float dt) { }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { go.BroadcastMessage(methodName, value, options); }

		// Ends this component: OnDisable (if it was active and enabled) and OnDestroy (if it had Awake).
		internal void Kill(bool wasActive)
		{
			if (destroyed || dying) return;
			dying = true;
			if (this is MonoBehaviour mb && awoken) {
				if (wasActive && mb.enabled) Engine.Call(mb, "OnDisable");
				Engine.Call(mb, "OnDestroy");
			}
			destroyed = true;
			Engine.StopCoroutines(this, null);
		}
		internal override void DestroyNow()
		{
			if (this is Transform) { Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead."); return; }
			Kill(go != null && go.activeInHierarchy);
			if (go != null) go.comps.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && awoken && !destroyed && go.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		// Runs the routine at once up to its first yield; Engine.Step resumes it. Refused on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (go == null || !go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!(Engine.Call(this, methodName, value, out bool found) is IEnumerator e)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine co = StartCoroutine(e);
			if (co != null) co.methodName = methodName;
			return co;
		}
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of nested routines and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int yieldFrame;          // frame of the last yield: resumed only in a later frame
		internal double until;            // WaitForSeconds: resume at this Time.time
		internal Coroutine waitFor;       // yield return StartCoroutine(...)
		internal AsyncOperation waitOp;   // yield return an AsyncOperation
		internal bool done;
		internal Coroutine() { }
	}
}
