using UnityEngine;

/// <summary>
/// Hero detail page of the hero shown: level-up opens the compose window, skill-up the skill
/// level-up window, rebirth and limit break send its rebirth or limit break once the rules allow them,
/// potential opens its potential page.
/// These buttons are also the tutorial's targets.
/// </summary>
public class HeroInfoDetailInfoGUISeason2 : WindowGUI
{
	[SerializeField]
	private UIButton uiRebirthButton;

	[SerializeField]
	private UIButton uiLevelUpButton;

	[SerializeField]
	private UIButton uiPotentialButton;

	[SerializeField]
	private UIButton uiSkillUpButton;

	[SerializeField]
	private UIButton uiLimitBreakButton;

	[SerializeField]
	private HeroInfoPotentialUPGUI _uiMenuPotentailUP;

	private InventoryCreatureData creature;

	/// <summary>
	/// The potential page of the hero shown.
	/// </summary>
	public HeroInfoPotentialUPGUI uiMenuPotentailUP
	{
		get { return _uiMenuPotentailUP; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiLevelUpButton.gameObject).onClick += OnLevelUpButton;
		UIEventListener.Get(uiSkillUpButton.gameObject).onClick += OnSkillUpButton;
		UIEventListener.Get(uiRebirthButton.gameObject).onClick += OnRebirthButton;
		UIEventListener.Get(uiPotentialButton.gameObject).onClick += OnPotentialButton;
		UIEventListener.Get(uiLimitBreakButton.gameObject).onClick += OnLimitBreakButton;
	}

	/// <summary>
	/// The owned hero shown (null: a hero of the tables, whose buttons do nothing).
	/// </summary>
	public void SetCreature(InventoryCreatureData data)
	{
		creature = data;
		_uiMenuPotentailUP.SetCreature(data);
	}

	private void OnLevelUpButton(GameObject go)
	{
		if (creature == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfoLevelUp);
		HeroInfoLevelUpGUISeason2 window = GUIManager.instance.GetWindow(WindowType.HeroInfoLevelUp) as HeroInfoLevelUpGUISeason2;
		window.OpenCompose(creature);
	}

	/// <summary>
	/// The skill level-up window of the hero, where the skill is chosen.
	/// </summary>
	private void OnSkillUpButton(GameObject go)
	{
		if (creature == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfoSkillLevelUp);
		HeroSkillLevelUpGUISeason2 window = GUIManager.instance.GetWindow(WindowType.HeroInfoSkillLevelUp) as HeroSkillLevelUpGUISeason2;
		window.OpenSkillLevelUp(creature);
	}

	private void OnRebirthButton(GameObject go)
	{
		if (creature == null)
			return;
		string disableMessage;
		if (!GameRule.CanRebirthCreature(creature.instanceId, true, out disableMessage))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(disableMessage);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendRebirthCreature(creature.instanceId);
	}

	/// <summary>
	/// The hero's highest level raised, once the rules allow it; otherwise the player is told why.
	/// </summary>
	private void OnLimitBreakButton(GameObject go)
	{
		if (creature == null)
			return;
		string disableMessage;
		if (!GameRule.CanLimitBreakCreature(creature.instanceId, out disableMessage))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(disableMessage);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendLimitBreakCreature(creature.instanceId);
	}

	private void OnPotentialButton(GameObject go)
	{
		if (creature == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		_uiMenuPotentailUP.OpenWindow();
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.HeroRebirthMenu:
				target = uiRebirthButton;
				break;
			case TutorialUIBtnPhase.HeroExpComposePlusButton:
				target = uiLevelUpButton;
				break;
			case TutorialUIBtnPhase.PotentialMenuButton:
				target = uiPotentialButton;
				break;
			case TutorialUIBtnPhase.Hero_SkillUP:
				target = uiSkillUpButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
