// Stand-in for NGUI's UITweener: the base of the tweens. While enabled it moves its factor from 0
// to 1 each frame by the frame time over its duration (after its delay), shaped by its method, once,
// looping or ping-ponging, and tells the subclass the eased value through OnUpdate. A finished
// one-shot tween disables itself and runs onFinished and its complete events (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnCompleteHandler();
	public delegate void OnCompleteWithGOHandler(UITweener tween);

	/// <summary>Raised when a one-shot tween finishes.</summary>
	public event OnCompleteHandler OnCompleteEvent;
	/// <summary>Raised when a one-shot tween finishes, with the tween.</summary>
	public event OnCompleteWithGOHandler OnCompleteWithGOEvent;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	/// <summary>Run by real time, so the tween moves while the game is paused.</summary>
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	/// <summary>Tweens of a group are played together by the game's helpers.</summary>
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private bool mStarted;
	private float mDelayLeft;
	private float mFactor;
	private float mDirection = 1f;

	/// <summary>How far the tween has run, 0 to 1 (before easing).</summary>
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f)
			{
				return;
			}
			delta = -mDelayLeft;
		}

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f)
			{
				mFactor -= Mathf.Floor(mFactor);
			}
			else if (mFactor < 0f)
			{
				mFactor += Mathf.Ceil(-mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
			if (OnCompleteEvent != null)
			{
				OnCompleteEvent();
			}
			if (OnCompleteWithGOEvent != null)
			{
				OnCompleteWithGOEvent(this);
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>Applies the tween at the factor, eased by the method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn:
				val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
				break;
			case Method.EaseOut:
				val = Mathf.Sin(0.5f * Mathf.PI * val);
				break;
			case Method.EaseInOut:
				val = 0.5f - 0.5f * Mathf.Cos(Mathf.PI * val);
				break;
			case Method.BounceIn:
				val = 1f - Bounce(1f - val);
				break;
			case Method.BounceOut:
				val = Bounce(val);
				break;
		}
		OnUpdate(val, isFinished);
	}

	/// <summary>The standard bounce: three shrinking hops landing at 1.</summary>
	private static float Bounce(float t)
	{
		if (t < 1f / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	/// <summary>Starts the tween toward its end (forward) or its start.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>Puts the tween back at the start of its direction, delay included.</summary>
	public virtual void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Puts the tween at the end of its direction.</summary>
	public void ResetToFinish()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 0f : 1f;
		Sample(mFactor, false);
	}

	/// <summary>Makes the current value the tween's start (a tween without a value has none to take).</summary>
	public virtual void SetStartToCurrentValue()
	{
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		onFinished.Clear();
		onFinished.Add(new EventDelegate(del));
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	/// <summary>Applies the eased factor to what the tween moves.</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Gets (or adds) the tween of the type on the object and starts it from the beginning
	/// over the duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}
