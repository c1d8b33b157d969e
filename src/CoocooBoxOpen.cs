using UnityEngine;

/// <summary>
/// Opening effect of a coocoo box: the timed opening of EquipmentDisassemleStone, and at the
/// settle moment the reward icon is brought onto the effect's panel and shown.
/// </summary>
public class CoocooBoxOpen : EquipmentDisassemleStone
{
	[HideInInspector]
	public RewardIcon rewardIcon;

	[HideInInspector]
	public UIPanel parentPanel;

	[SerializeField]
	private Transform iconRoot;

	protected override void OnIconSettle()
	{
		if (rewardIcon != null)
		{
			if (iconRoot != null)
			{
				rewardIcon.transform.parent = iconRoot;
				rewardIcon.transform.localPosition = Vector3.zero;
			}
			rewardIcon.gameObject.SetActive(true);
		}
		base.OnIconSettle();
	}
}
