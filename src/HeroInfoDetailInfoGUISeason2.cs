using UnityEngine;

/// <summary>
/// Hero detail page: rebirth, level-up, potential and skill-up buttons are the tutorial's targets.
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
	private HeroInfoPotentialUPGUI _uiMenuPotentailUP;

	/// The potential page of the hero shown.
	public HeroInfoPotentialUPGUI uiMenuPotentailUP
	{
		get { return _uiMenuPotentailUP; }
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
