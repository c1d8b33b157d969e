using UnityEngine;

/// <summary>
/// The hero's skill level-up window (WindowType.HeroInfoSkillLevelUp): one slot per skill of the
/// hero with its level, the tapped slot picked (the first on open), and the level-up button raising
/// the picked skill a level for the hero's genes; the levels follow the hero's updates. Exit closes
/// it.
/// </summary>
public class HeroSkillLevelUpGUISeason2 : WindowGUI
{
	/// <summary>
	/// One slot and level label per skill of the hero, in skill order.
	/// </summary>
	[SerializeField]
	private SpriteOnOff[] uiSkillSlots;

	[SerializeField]
	private UILabel[] uiSkillLevelLabels;

	[SerializeField]
	private UIButton uiLevelUpButton;

	[SerializeField]
	private UIButton uiExitButton;

	private InventoryCreatureData creature;

	private int selectedSlot;

	protected override void Awake()
	{
		UIEventListener.Get(uiLevelUpButton.gameObject).onClick += OnLevelUpButtonPressed;
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;
		foreach (SpriteOnOff slot in uiSkillSlots)
			UIEventListener.Get(slot.gameObject).onClick += OnSkillSlotPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnInventoryCreature += OnInventoryCreature;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnInventoryCreature -= OnInventoryCreature;
	}

	/// <summary>
	/// Opens the window for the hero, its first skill picked.
	/// </summary>
	public void OpenSkillLevelUp(InventoryCreatureData target)
	{
		creature = target;
		selectedSlot = 0;
		OpenWindow();
		UpdateSkills();
	}

	private void OnInventoryCreature(CreatureInventoryEventType invenEvent, long creatureInstanceID, bool isSuccess)
	{
		if (creature != null && creature.instanceId == creatureInstanceID)
			UpdateSkills();
	}

	/// <summary>
	/// A slot shown per skill the hero has, its level beside it, the picked one on.
	/// </summary>
	private void UpdateSkills()
	{
		for (int i = 0; i < uiSkillSlots.Length; ++i)
		{
			int skill = creature.skillId(i);
			bool has = Global.IsValidValue(skill);
			uiSkillSlots[i].gameObject.SetActive(has);
			uiSkillSlots[i].state = i == selectedSlot ? ButtonState.On : ButtonState.Off;
			if (i < uiSkillLevelLabels.Length)
				uiSkillLevelLabels[i].text = has ? creature.skillLevel(skill).ToString() : string.Empty;
		}
	}

	private void OnSkillSlotPressed(GameObject go)
	{
		int index = System.Array.FindIndex(uiSkillSlots, slot => slot.gameObject == go);
		if (creature == null || index < 0)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		selectedSlot = index;
		UpdateSkills();
	}

	/// <summary>
	/// The picked skill a level up, for the hero's genes.
	/// </summary>
	private void OnLevelUpButtonPressed(GameObject go)
	{
		if (creature == null || Global.IsInvalidValue(creature.skillId(selectedSlot)))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSkillLevelupCreature(creature.dataId, creature.skillId(selectedSlot));
	}

	private void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
