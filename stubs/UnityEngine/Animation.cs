// Stand-in for UnityEngine's Animation: the legacy player of an object's clips (its data sets m_Animation, the
// default clip, and m_Animations). One AnimationState per clip; Play/CrossFade start one and stop the others
// (the cross-fade blend is drawing, so it switches at once); PlayQueued starts a copy when the others end.
// With playAutomatically the default clip starts when the states are first used (written from the game's calls).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		private const string QueuedSuffix = " - Queued Clone";

		[SerializeField] private AnimationClip m_Animation;
		[SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];
		[SerializeField] private bool m_PlayAutomatically = true;
		[SerializeField] private WrapMode m_WrapMode = WrapMode.Default;
		private List<AnimationState> states;
		private readonly List<AnimationState> queued = new List<AnimationState>();

		/// <summary>The default clip.</summary>
		public AnimationClip clip
		{
			get { return m_Animation; }
			set { m_Animation = value; }
		}

		public bool playAutomatically
		{
			get { return m_PlayAutomatically; }
			set { m_PlayAutomatically = value; }
		}

		/// <summary>Setting it sets every state's wrap mode.</summary>
		public WrapMode wrapMode
		{
			get { return m_WrapMode; }
			set
			{
				m_WrapMode = value;
				foreach (AnimationState state in States())
					state.wrapMode = value;
			}
		}

		/// <summary>The state of the clip of that name; null without one.</summary>
		public AnimationState this[string name]
		{
			get { return Find(name); }
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState state in AllStates())
			{
				if (state.enabled && (state.name == name || state.name == name + QueuedSuffix))
					return true;
			}
			return false;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return m_Animation != null && Play(m_Animation.name);
		}

		/// <summary>Stops the other states and plays this one on from its time; false without a clip of that name.</summary>
		public bool Play(string animation)
		{
			AnimationState target = Find(animation);
			if (target == null)
				return false;
			foreach (AnimationState state in AllStates())
			{
				if (state != target)
					state.Stop();
			}
			queued.Clear();
			if (!target.enabled)
				target.Start(Time.time);
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		/// <summary>A copy of the clip's state that starts when the playing states end (CompleteOthers) or now (PlayNow).</summary>
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState source = Find(animation);
			if (source == null)
				return null;
			float startAt = Time.time;
			if (queue == QueueMode.CompleteOthers)
			{
				foreach (AnimationState state in AllStates())
				{
					if (state.enabled)
						startAt = Mathf.Max(startAt, state.endTime);
				}
			}
			AnimationState copy = new AnimationState(this, source.animationClip, source.name + QueuedSuffix);
			copy.wrapMode = source.wrapMode;
			copy.Start(startAt);
			queued.Add(copy);
			return copy;
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop()
		{
			foreach (AnimationState state in AllStates())
				state.Stop();
			queued.Clear();
		}

		/// <summary>Applies the current pose: posing is drawing, so there is nothing to do.</summary>
		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return States().GetEnumerator();
		}

		private AnimationState Find(string name)
		{
			foreach (AnimationState state in States())
			{
				if (state.name == name)
					return state;
			}
			return null;
		}

		private List<AnimationState> AllStates()
		{
			List<AnimationState> all = new List<AnimationState>(States());
			all.AddRange(queued);
			return all;
		}

		private List<AnimationState> States()
		{
			if (states != null)
				return states;
			states = new List<AnimationState>();
			List<AnimationClip> clips = new List<AnimationClip>(m_Animations);
			if (m_Animation != null && !clips.Contains(m_Animation))
				clips.Insert(0, m_Animation);
			foreach (AnimationClip c in clips)
			{
				if (c != null)
					states.Add(new AnimationState(this, c, c.name));
			}
			if (m_PlayAutomatically)
				Play();
			return states;
		}
	}
}
