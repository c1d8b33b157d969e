using UnityEngine;

/// <summary>
/// One row of the team preset list: the preset's name and combat power, and its select button,
/// whose taps go to the list through OnSelectPresetSlotEvent.
/// </summary>
public class PresetListItem : MonoBehaviour
{
	public delegate void OnSelectPresetSlotHandler(int index);
	public event OnSelectPresetSlotHandler OnSelectPresetSlotEvent;

	[SerializeField]
	private UILabel presetTeamNameLabel;
	[SerializeField]
	private UILabel presetTeamCPLabel;
	[SerializeField]
	private SpriteOnOff selectedButton;

	private int slotIndex = -1;

	void OnEnable()
	{
		UIEventListener.Get(selectedButton.gameObject).onClick += OnSelectButtonPressed;
	}

	void OnDisable()
	{
		if (selectedButton != null)
			UIEventListener.Get(selectedButton.gameObject).onClick -= OnSelectButtonPressed;
	}

	public void SetData(int index, bool isSelected)
	{
		slotIndex = index;
		string name = PresetTeamManager.instance.GetTeamName(index);
		// An unset name reads as the generic label and the 1-based number.
		if (Global.IsInvalidValue(name))
			name = string.Format("{0}  {1}", StringTableManager.GetString(UIText.PresetListItemName), index + 1);
		presetTeamNameLabel.text = name;
		presetTeamCPLabel.text = GameRule.instance.GetCombatString(HeroStatType.CombatPower, PresetTeamManager.instance.GetTeamCP(index));
		selectedButton.state = isSelected ? ButtonState.On : ButtonState.Off;
	}

	private void OnSelectButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnSelectPresetSlotEvent != null)
			OnSelectPresetSlotEvent(slotIndex);
	}
}
