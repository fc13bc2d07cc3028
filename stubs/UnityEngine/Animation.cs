// Stand-in for the Unity engine's legacy Animation (not the real engine): clips have a name and a length and
// no curves, so nothing moves; each state's time advances by speed every frame and the state stops at the
// clip's end (loops with WrapMode.Loop, bounces with PingPong, holds with ClampForever).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public AnimationClip() { }
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; wrapMode = clip != null ? clip.wrapMode : WrapMode.Default; }
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();

		public string name { get; set; }
		public AnimationClip clip { get; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length => clip != null ? clip.length : 0f;

		internal void Advance(float dt)
		{
			float len = length;
			time += dt * speed;
			bool pastEnd = speed > 0f && time >= len, pastStart = speed < 0f && time <= 0f;
			if (!pastEnd && !pastStart) return;
			switch (wrapMode)
			{
				case WrapMode.Loop:
					time = len > 0f ? Mathf.Repeat(time, len) : 0f;
					break;
				case WrapMode.PingPong:
					time = pastEnd ? 2f * len - time : -time;
					speed = -speed;
					break;
				case WrapMode.ClampForever:
					time = Mathf.Clamp(time, 0f, len);
					break;
				default: // Once: stops and rewinds
					enabled = false;
					time = 0f;
					break;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		AnimationClip m_Clip;
		List<AnimationState> m_States = new List<AnimationState>();
		int m_StatesOf, m_FirstFrameDone, m_Commanded; // instance ids (copies by Instantiate get their own states)
		WrapMode m_WrapMode;

		/// <summary>This component's states (a copy made by Instantiate gets copies of the source's).</summary>
		List<AnimationState> States
		{
			get
			{
				int id = GetInstanceID();
				if (m_StatesOf != id)
				{
					m_States = m_States.ConvertAll(s => s.Copy());
					m_StatesOf = id;
				}
				return m_States;
			}
		}

		/// <summary>The default clip; setting it adds a state for it when it has none.</summary>
		public AnimationClip clip
		{
			get => m_Clip;
			set { m_Clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
		}
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get => m_WrapMode; set { m_WrapMode = value; foreach (var s in States) s.wrapMode = value; } }

		public AnimationState this[string name] => States.Find(s => s.name == name);
		public IEnumerator GetEnumerator() => States.GetEnumerator();
		public AnimationClip GetClip(string name) => this[name]?.clip;

		public void AddClip(AnimationClip clip, string newName)
		{
			States.RemoveAll(s => s.name == newName);
			var st = new AnimationState(newName, clip);
			if (m_WrapMode != WrapMode.Default) st.wrapMode = m_WrapMode;
			States.Add(st);
		}

		public bool isPlaying => States.Exists(s => s.enabled);
		public bool IsPlaying(string name) => this[name] != null && this[name].enabled;

		public bool Play() => m_Clip != null && Play(m_Clip.name);

		/// <summary>Plays the named state from where it is (stopped states are at 0) and stops the others.</summary>
		public bool Play(string animation)
		{
			m_Commanded = GetInstanceID();
			var st = this[animation];
			if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var s in States) if (s != st && s.enabled) { s.enabled = false; s.time = 0f; }
			st.enabled = true;
			return true;
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop()
		{
			m_Commanded = GetInstanceID();
			foreach (var s in States) { s.enabled = false; s.time = 0f; }
		}
		public void Stop(string name)
		{
			m_Commanded = GetInstanceID();
			var st = this[name];
			if (st != null) { st.enabled = false; st.time = 0f; }
		}

		protected internal override void EngineFrame(float dt)
		{
			int id = GetInstanceID();
			if (m_FirstFrameDone != id)
			{
				m_FirstFrameDone = id;
				if (playAutomatically && m_Clip != null && m_Commanded != id) { Play(); return; }
			}
			foreach (var s in States) if (s.enabled) s.Advance(dt);
		}
	}
}
