// Stand-in for the Unity engine: legacy Animation and AnimationState. Any named clip exists with a placeholder
// length of 1 s; states play over the frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, ITicker
	{
		[System.NonSerialized] Dictionary<string, AnimationState> m_States;

		public WrapMode wrapMode { get; set; } = WrapMode.Once;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new Dictionary<string, AnimationState>();
					Engine.s_Tickers.Add(this);
				}
				return m_States;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!States.TryGetValue(name, out s))
				{
					s = new AnimationState(this);
					m_States[name] = s;
				}
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States.Values)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s;
			return States.TryGetValue(name, out s) && s.enabled;
		}

		// Without a name the engine plays the default clip: the placeholder has none.
		public bool Play() { return false; }

		public bool Play(string animation) { Start(this[animation], false, true, false); return true; }


		// The fade is not blended: the others of the layer stop at once.
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Start(this[animation], mode == PlayMode.StopAll, true, false); }

		// Played now from the start, beside what already plays (QueueMode.PlayNow is the only mode used).
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState s = this[animation];
			Start(s, false, false, true);
			return s;
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState s = this[animation];
			Start(s, false, true, true);
			return s;
		}

		// A clip already playing goes on without rewinding unless asked.
		void Start(AnimationState target, bool stopAll, bool stopOthers, bool rewind)
		{
			if (stopOthers)
				foreach (AnimationState s in States.Values)
					if (s != target && (stopAll || s.layer == target.layer))
						s.Stop();
			if (rewind || !target.enabled)
				target.time = 0f;
			target.enabled = true;
		}

		public void Stop()
		{
			foreach (AnimationState s in States.Values)
				s.Stop();
		}

		public void Stop(string name)
		{
			AnimationState s;
			if (States.TryGetValue(name, out s))
				s.Stop();
		}

		public void Sample() { }

		void ITicker.Tick()
		{
			if (!enabled)
				return;
			foreach (AnimationState s in new List<AnimationState>(States.Values))
				if (s.enabled)
					s.Advance(Time.deltaTime);
		}
	}

	public sealed class AnimationState
	{
		readonly Animation m_Animation;
		WrapMode? m_WrapMode;

		internal AnimationState(Animation animation) { m_Animation = animation; }

		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public float length { get { return 1f; } }
		public float normalizedTime { get { return time / length; } }
		public WrapMode wrapMode { get { return m_WrapMode ?? m_Animation.wrapMode; } set { m_WrapMode = value; } }

		public void AddMixingTransform(Transform mix, bool recursive) { }

		internal void Stop()
		{
			enabled = false;
			time = 0f;
		}

		internal void Advance(float dt)
		{
			time += dt * speed;
			if (wrapMode == WrapMode.Once && (time >= length || time < 0f))
				Stop();
		}
	}
}
