using UnityEngine;

/// <summary>
/// The icon of a reward dropped by a defeated character: made under the icon dummy of the drop
/// effect (or the character when the effect has none), it shows the reward with its count and
/// goes away with the effect.
/// </summary>
public class LootingIconGUI : MonoBehaviour
{
	[SerializeField]
	private RewardIcon uiRewardIcon;

	public static void CreateLootingIcon(Character character, Transform iconDummy, RewardType type, int count, int tableID)
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		LootingIconGUI prefab = widgets.lootingIcon;
		LootingIconGUI icon = Instantiate(prefab) as LootingIconGUI;
		UtilFunc.SetTransform(icon.gameObject, iconDummy != null ? iconDummy : character.transform, prefab.transform);
		icon.ShowReward(type, count, tableID);
	}

	private void ShowReward(RewardType type, int count, int tableID)
	{
		if (type == RewardType.Gene)
			uiRewardIcon.ShowIconAsGene(GeneDataManager.instance.GetGeneData(tableID), count, true);
		else
			uiRewardIcon.ShowIconAsCost(type, count, true);
	}
}
