/*
 * Fills the popup from a monster's data table entry and then opens it. The close button plays a
 * touch sound and closes it. Awake hooks the button only once, so UpdateDisplayAsCreatureDataID
 * can be called again to refill the same popup.
 */
using UnityEngine;

/// <summary>
/// Popup with one monster: its icon, name, level, hit points and attack; as an ingredient it also
/// shows how many there are.
/// </summary>
public class MonsterDetailPopup : WindowGUI
{
	[SerializeField]
	private RewardIcon uiIcon;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiLevelLabel;
	[SerializeField]
	private UILabel uiHpLabel;
	[SerializeField]
	private UILabel uiAttackLabel;
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	public void UpdateDisplayAsCreatureDataID(InventorySelectModeType mode, int monsterId, int count)
	{
		MonsterData monster = MonsterDataManager.GetData(monsterId);
		// An unknown id returns before any label changes, so the popup is not opened.
		if (monster == null)
			return;

		uiIcon.ShowIconAsMonster(monsterId, false);
		// This is read only after ShowIconAsMonster has shown this monster's icon.
		uiNameLabel.text = uiIcon.curRewardName;
		uiLevelLabel.text = monster.level.ToString();
		uiHpLabel.text = monster.hp.ToString();
		uiAttackLabel.text = monster.ap.ToString();
		// A count of 3 reads "x3". The next line hides this label unless the mode is Ingredient.
		uiCountLabel.text = string.Format("x{0}", count);
		uiCountLabel.gameObject.SetActive(mode == InventorySelectModeType.Ingredient);
		OpenWindow();
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
