using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hero level-up page: the lord's other heroes listed as materials, the picked ones composed into
/// the hero by the compose button (the server's exp compose); confirm and close shut the page.
/// The exp item, compose, confirm and close buttons are the tutorial's targets.
/// </summary>
public class HeroInfoLevelUpGUISeason2 : InventoryBaseGUI
{
	[SerializeField]
	private UIButton uiExpItemButton;

	[SerializeField]
	private UIButton uiComposeButton;

	/// <summary>
	/// The hero the materials go into.
	/// </summary>
	private InventoryCreatureData creature;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiComposeButton.gameObject).onClick += OnComposeButtonPressed;
	}

	/// <summary>
	/// Opens the page for the hero with its materials listed, none picked.
	/// </summary>
	public void OpenCompose(InventoryCreatureData target)
	{
		creature = target;
		Init(InventoryKind.Player, InventoryCreatureManager.instance.creatureItems.Count);
		OpenInventory();
	}

	/// <summary>
	/// The materials: every other hero of the lord but the members of a team or an expedition
	/// and the heroes wearing equipment.
	/// </summary>
	protected override IEnumerable<InventoryDataBase> GetItems()
	{
		foreach (InventoryCreatureData item in InventoryCreatureManager.instance.creatureItems)
		{
			if (creature != null && item.instanceId == creature.instanceId)
				continue;
			if (item.IsAttackTeam() || item.IsExpeditionTeam() || System.Array.Exists(item.GetAllEquipment(), e => e != null))
				continue;
			yield return item;
		}
	}

	/// <summary>
	/// The picked materials go into the hero; nothing picked sends nothing, and a hero at the level
	/// cap of its rebirth is refused with the reason and sends nothing.
	/// </summary>
	private void OnComposeButtonPressed(GameObject go)
	{
		if (creature == null || selectedPortraits.Count == 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		string reason;
		if (!GameRule.CanCreatureComposeEXP(creature.instanceId, true, out reason))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(reason);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		List<long> materials = new List<long>();
		foreach (PortraitIconBase icon in selectedPortraits)
			materials.Add(icon.curItem.instanceId);
		NetworkManager.instance.SendSumExpCreature(creature.instanceId, materials);
	}

	/// <summary>
	/// Confirm and close both shut the page (the base's confirm goes to the exit).
	/// </summary>
	protected override void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.ExpCompositionItemButton:
				target = uiExpItemButton;
				break;
			case TutorialUIBtnPhase.ExpStartComposeButton:
				target = uiComposeButton;
				break;
			case TutorialUIBtnPhase.ExpComposeConfirmButton:
				target = uiConfirmButton;
				break;
			case TutorialUIBtnPhase.ExpComposeCloseButton:
				target = uiExitButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
