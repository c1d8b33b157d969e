using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stat rise shown after a hero grows: the stats are recorded before and after, and Play
/// shows one line per stat that changed ("+N" in the rise colour, "-N" in the fall colour) for a
/// while. CombatPowerMinus shows the changes as falls.
/// </summary>
public class StatRiseDirect : MonoBehaviour
{
	private const float ShowSeconds = 2f;

	/// <summary>
	/// One line per stat, in HeroStatType order.
	/// </summary>
	[SerializeField]
	private UILabel[] uiStatLabels;
	[SerializeField]
	private Color riseColor = new Color(0f, 1f, 0f);
	[SerializeField]
	private Color fallColor = new Color(1f, 0f, 0f);

	private readonly Dictionary<HeroStatType, int> beforeStats = new Dictionary<HeroStatType, int>();
	private readonly Dictionary<HeroStatType, int> afterStats = new Dictionary<HeroStatType, int>();
	private float hideTime;

	public void InitBefore()
	{
		beforeStats.Clear();
	}

	public void InitAfter()
	{
		afterStats.Clear();
	}

	public void AddBeforeStat(HeroStatType type, int value)
	{
		beforeStats[type] = value;
	}

	public void AddAfterStat(HeroStatType type, int value)
	{
		afterStats[type] = value;
	}

	public void Play(StatRiseType riseType)
	{
		gameObject.SetActive(true);
		for (int i = 0; i < uiStatLabels.Length; ++i)
		{
			HeroStatType type = (HeroStatType)i;
			int before, after;
			bool changed = beforeStats.TryGetValue(type, out before) && afterStats.TryGetValue(type, out after) && after != before;
			uiStatLabels[i].gameObject.SetActive(changed);
			if (!changed)
				continue;

			int diff = afterStats[type] - before;
			bool isRise = riseType == StatRiseType.CombatPowerMinus ? false : diff > 0;
			uiStatLabels[i].text = string.Format("{0}{1}", diff > 0 ? "+" : string.Empty, diff);
			uiStatLabels[i].color = isRise ? riseColor : fallColor;
		}
		hideTime = Time.time + ShowSeconds;
	}

	private void Update()
	{
		if (hideTime > 0f && Time.time >= hideTime)
		{
			hideTime = 0f;
			gameObject.SetActive(false);
		}
	}
}
