// Stand-in for HOTween's HOTween class: starts, finds and kills tweens, and steps them every frame
// by game time from a hidden driver object (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static HOTweenDriver driver;

		/// <summary>
		/// Starts a tween of the target's members named in parms, from their values when the
		/// delay ends to the given ones, over duration seconds.
		/// </summary>
		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			Tweener tweener = new Tweener(p_target, p_duration, p_parms);
			tweens.Add(tweener);
			if (driver == null)
			{
				GameObject go = new GameObject("HOTween");
				Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<HOTweenDriver>();
			}
			return tweener;
		}

		/// <summary>
		/// Stops a Tweener, or every tween of a target, where it is, without callbacks.
		/// </summary>
		public static void Kill(object p_target)
		{
			if (p_target == null)
			{
				return;
			}
			for (int i = tweens.Count - 1; i >= 0; --i)
			{
				Tweener tweener = tweens[i];
				if (tweener == p_target || tweener.target == p_target)
				{
					tweener.killed = true;
					tweens.RemoveAt(i);
				}
			}
		}

		public static bool IsTweening(object p_target)
		{
			foreach (Tweener tweener in tweens)
			{
				if (tweener.target == p_target)
				{
					return true;
				}
			}
			return false;
		}

		internal static void Update(float deltaTime)
		{
			// Callbacks may start or kill tweens, so the step runs over a copy.
			Tweener[] running = tweens.ToArray();
			foreach (Tweener tweener in running)
			{
				if (!tweener.killed && tweener.Step(deltaTime))
				{
					tweener.killed = true;
					tweens.Remove(tweener);
				}
			}
		}
	}

	internal class HOTweenDriver : MonoBehaviour
	{
		void Update()
		{
			HOTween.Update(Time.deltaTime);
		}
	}
}
