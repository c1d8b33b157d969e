using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the tweens on its object and below while it is enabled, group by group (by tweenGroup).
/// </summary>
public class TweenHelper : MonoBehaviour
{
	/// <summary>
	/// The tweens under this object, by their group.
	/// </summary>
	public Dictionary<int, List<UITweener>> GetTweenContainer()
	{
		Dictionary<int, List<UITweener>> container = new Dictionary<int, List<UITweener>>();
		foreach (UITweener tweener in GetComponentsInChildren<UITweener>(true))
		{
			List<UITweener> group;
			if (!container.TryGetValue(tweener.tweenGroup, out group))
			{
				group = new List<UITweener>();
				container.Add(tweener.tweenGroup, group);
			}
			group.Add(tweener);
		}
		return container;
	}

	private void OnEnable()
	{
		foreach (List<UITweener> group in GetTweenContainer().Values)
		{
			for (int i = 0; i < group.Count; ++i)
			{
				group[i].ResetToBeginning();
				group[i].PlayForward();
			}
		}
	}
}
