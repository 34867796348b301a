// Stand-in of the Unity engine: UnityEngine.AudioSource, AudioClip and AudioListener (keep their state; no sound is made).
namespace UnityEngine
{
	// The stand-in's clips are blank placeholders: the art is absent.
	public sealed class AudioClip : Object
	{
		internal AudioClip() { }
	}

	public sealed class AudioListener : Behaviour
	{
		static float s_Volume = 1f;

		static AudioListener() { Host.Resetting += () => s_Volume = 1f; }

		public static float volume
		{
			get { return s_Volume; }
			set { s_Volume = value; }
		}
	}

	// Play starts the clip (nothing plays without a clip). The clips are blank, of unknown length, so
	// one plays until it is stopped. A source plays on awake (the engine's default, which no object changes):
	// the first time it is active and enabled in the scene.
	public sealed class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		bool m_Playing;
		bool m_Paused;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }

		// 0 to 1, as in Unity.
		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying { get { return m_Playing && !m_Paused && clip != null; } }

		public void Play()
		{
			m_Playing = clip != null;
			m_Paused = false;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause() { m_Paused = true; }

		internal override void EngineAwake()
		{
			Play();
		}
	}
}
