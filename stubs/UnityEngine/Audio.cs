// Stand-in for the Unity engine's audio (not the real engine): nothing is heard. An AudioClip has a name and a
// length; an AudioSource plays for the clip's length (scaled by pitch), for ever when it loops, or until Stop,
// counted by the frame loop; playOnAwake starts it on its first frame.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioClip : Object
	{
		internal AudioClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; private set; }

		/// <summary>A clip of lengthSamples / frequency seconds (no sample data is kept).</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip(name, (float)lengthSamples / frequency);
	}

	public class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		bool m_Playing;
		int m_FirstFrameDone, m_Commanded; // instance ids: set once the first frame ran / Play or Stop was called

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public float pitch { get; set; } = 1f;
		public float dopplerLevel { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
		/// <summary>Seconds played into the clip.</summary>
		public float time { get; set; }
		public bool isPlaying => m_Playing && clip != null;

		public void Play()
		{
			m_Commanded = GetInstanceID();
			time = 0f;
			m_Playing = clip != null;
		}
		public void Stop() { m_Commanded = GetInstanceID(); m_Playing = false; time = 0f; }

		protected internal override void EngineFrame(float dt)
		{
			int id = GetInstanceID();
			if (m_FirstFrameDone != id)
			{
				m_FirstFrameDone = id;
				if (playOnAwake && clip != null && m_Commanded != id) { Play(); return; }
			}
			if (!isPlaying) return;
			time += dt * Mathf.Abs(pitch);
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else { m_Playing = false; time = 0f; }
		}
	}
}
