// Stand-in for UnityEngine's AudioSource: plays a clip (nothing is heard). Its play state keeps time with
// Time.realtimeSinceStartup, as audio is not slowed by timeScale: a clip that does not loop stops after its length
// (worked out when read) (written from the game's calls).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private const string OneShotName = "One shot audio";

		[SerializeField] private AudioClip m_Clip;
		[SerializeField] private float m_Volume = 1f;
		[SerializeField] private bool m_Loop;
		[SerializeField] private bool m_Mute;
		private bool playing;
		private float startedAt;
		private float pausedAt = -1f;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		/// <summary>0 to 1.</summary>
		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		public bool mute
		{
			get { return m_Mute; }
			set { m_Mute = value; }
		}

		/// <summary>Playing and not paused, and, without loop, not past the clip's end.</summary>
		public bool isPlaying
		{
			get
			{
				if (!playing || pausedAt >= 0f || m_Clip == null)
					return false;
				return m_Loop || Time.realtimeSinceStartup - startedAt < m_Clip.length;
			}
		}

		/// <summary>Plays the clip from its start, or on from where Pause left it.</summary>
		public void Play()
		{
			float now = Time.realtimeSinceStartup;
			startedAt = pausedAt >= 0f && playing ? now - (pausedAt - startedAt) : now;
			pausedAt = -1f;
			playing = true;
		}

		public void Pause()
		{
			if (isPlaying)
				pausedAt = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
			pausedAt = -1f;
		}

		/// <summary>Plays the clip on a new object at that position, which is destroyed when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip == null)
				return;
			GameObject go = new GameObject(OneShotName);
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(go, clip.length);
		}
	}
}
