/*
 * Fills and opens a detail window for one reward. UpdateDisplay has the RewardIcon draw the reward
 * according to its kind. It then copies the name the icon recorded into the name label and sets a
 * description, which it looks up for heroes and items only.
 */
using UnityEngine;

/// <summary>
/// Popup with one reward of any kind: its icon, its name and, for an item or a hero, its
/// description.
/// </summary>
public class RewardDetailPopup : WindowGUI
{
	[SerializeField]
	private RewardIcon uiIcon;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiDescLabel;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	public void UpdateDisplay(RewardType type, int dataID)
	{
		// Stays empty for every kind except Creature and Item, and also for those two when the
		// data lookup gives null.
		string desc = string.Empty;
		switch (type)
		{
			case RewardType.Creature:
			{
				uiIcon.ShowIconAsCreatue(dataID, false);
				CreatureData creature = CreatureDataManager.GetData(dataID);
				if (creature != null)
					desc = creature.description;
				break;
			}
			case RewardType.Monster: uiIcon.ShowIconAsMonster(dataID, false); break;
			case RewardType.Equipment: uiIcon.ShowIconAsEquipment(dataID, false); break;
			case RewardType.Rune: uiIcon.ShowIconAsRune(dataID, false); break;
			case RewardType.Costume: uiIcon.ShowIconAsCostume(CostumeDataManager.GetData(dataID)); break;
			case RewardType.Gacha: uiIcon.ShowIconAsGacha(type, dataID, 1, false); break;
			case RewardType.Item:
			{
				Item item = ItemManager.GetItem(dataID);
				uiIcon.ShowIconAsItem(item, 1, false);
				if (item != null)
					desc = item.desc;
				break;
			}
			// Any other kind, such as a currency, is drawn as a cost icon with a count of 0.
			default: uiIcon.ShowIconAsCost(type, 0, false); break;
		}

		// Read after the switch because each ShowIconAs call sets curRewardName. A hero, item,
		// monster, equipment, rune or costume whose data is not found leaves it empty.
		uiNameLabel.text = uiIcon.curRewardName;
		uiDescLabel.text = desc;
		OpenWindow();
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
