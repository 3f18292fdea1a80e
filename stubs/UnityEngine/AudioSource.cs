// Stand-in for the Unity engine: AudioSource, which plays its clip for the clip's length (audio runs in real time).
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour, ITicker
	{
		[System.NonSerialized] bool m_Playing;
		[System.NonSerialized] bool m_Registered;
		[System.NonSerialized] double m_Position;
		[System.NonSerialized] double m_Delay;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get { return m_Playing; } }

		public void Play() { Play(0UL); }

		// delay in samples at 44.1 kHz, as the engine counts them.
		public void Play(ulong delay)
		{
			if (!clip || !enabled || !gameObject.activeInHierarchy)
				return;
			if (!m_Registered)
			{
				Engine.s_Tickers.Add(this);
				m_Registered = true;
			}
			m_Position = 0;
			m_Delay = delay / 44100.0;
			m_Playing = true;
		}

		// delay in seconds.
		public void PlayDelayed(float delay) { Play((ulong)(delay * 44100.0)); }

		public void Pause() { m_Playing = false; }

		public void Stop()
		{
			m_Playing = false;
			m_Position = 0;
		}

		void ITicker.Tick()
		{
			if (!m_Playing)
				return;
			if (!clip)
			{
				Stop();
				return;
			}
			double dt = Time.Frame;
			if (m_Delay > 0)
			{
				double used = System.Math.Min(m_Delay, dt);
				m_Delay -= used;
				dt -= used;
			}
			m_Position += dt;
			if (m_Position >= clip.length)
			{
				if (loop)
					m_Position %= clip.length;
				else
					Stop();
			}
		}
	}
}
