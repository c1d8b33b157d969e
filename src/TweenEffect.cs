/*
 * A UITweener whose per-frame update does nothing; it only carries an EffectId, which Begin sets
 * after starting the tween on a GameObject.
 */
using UnityEngine;

public class TweenEffect : UITweener
{
	public TweenEffect()
	{
	}

	private void Awake()
	{
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
	}

	public static TweenEffect Begin(GameObject go, float duration, EffectId id)
	{
		TweenEffect tweenEffect = UITweener.Begin<TweenEffect>(go, duration);
		tweenEffect.effectID = id;
		return tweenEffect;
	}

	public override void ResetToBeginning()
	{
		base.ResetToBeginning();
	}

	public EffectId effectID = EffectId.None;
}
