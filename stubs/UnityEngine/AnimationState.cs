// Stand-in for UnityEngine's AnimationState: one clip's playback in an Animation. Its time runs with game time
// (Time.time) times speed while enabled; a Once clip stops and rewinds at its end, as Unity does (worked out
// when read, so no frame step is needed) (written from the game's calls).
namespace UnityEngine
{
	public class AnimationState
	{
		private readonly AnimationClip clip;
		private readonly string stateName;
		private bool isEnabled;
		private float baseTime;
		private float anchor;
		private float stateSpeed = 1f;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.clip = clip;
			stateName = name;
			wrapMode = owner.wrapMode;
		}

		public string name
		{
			get { return stateName; }
		}

		internal AnimationClip animationClip
		{
			get { return clip; }
		}

		/// <summary>The clip's length in seconds.</summary>
		public float length
		{
			get { return clip.length; }
		}

		public WrapMode wrapMode { get; set; }

		/// <summary>How much this state counts in the blended pose (kept; poses are not computed).</summary>
		public float weight { get; set; }

		public bool enabled
		{
			get { return isEnabled && !HasEnded(); }
			set
			{
				Settle();
				isEnabled = value;
			}
		}

		/// <summary>Seconds into the clip (not wrapped for looping clips, as in Unity).</summary>
		public float time
		{
			get { return HasEnded() ? 0f : Current(); }
			set
			{
				Settle();
				baseTime = value;
			}
		}

		public float normalizedTime
		{
			get { return clip.length > 0f ? time / clip.length : 0f; }
			set { time = value * clip.length; }
		}

		public float speed
		{
			get { return stateSpeed; }
			set
			{
				Settle();
				stateSpeed = value;
			}
		}

		/// <summary>Starts at game time startAt (now or later, for a queued state).</summary>
		internal void Start(float startAt)
		{
			Settle();
			isEnabled = true;
			anchor = startAt;
		}

		/// <summary>Stops and rewinds.</summary>
		internal void Stop()
		{
			isEnabled = false;
			baseTime = 0f;
			anchor = Time.time;
		}

		/// <summary>Game time at which a Once clip playing now ends; infinity for one that does not end.</summary>
		internal float endTime
		{
			get
			{
				if (!enabled || !EndsAtClipEnd() || stateSpeed <= 0f)
					return float.PositiveInfinity;
				return anchor + (clip.length - baseTime) / stateSpeed;
			}
		}

		private float Current()
		{
			if (!isEnabled)
				return baseTime;
			return baseTime + Mathf.Max(0f, Time.time - anchor) * stateSpeed;
		}

		/// <summary>Folds the time run so far into the base, so a change applies from now on (a pending start stays).</summary>
		private void Settle()
		{
			if (HasEnded())
			{
				Stop();
				return;
			}
			if (Time.time > anchor)
			{
				baseTime = Current();
				anchor = Time.time;
			}
		}

		private bool EndsAtClipEnd()
		{
			WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode;
			return mode == WrapMode.Default || mode == WrapMode.Once;
		}

		private bool HasEnded()
		{
			return isEnabled && EndsAtClipEnd() && stateSpeed > 0f && Current() >= clip.length;
		}
	}
}
