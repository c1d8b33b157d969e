using UnityEngine;

/// <summary>
/// Dungeon detail window: attack team, enter, mission and lord skill buttons are the tutorial's targets.
/// </summary>
public class DungeonDetailInfoGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiAttackTeamButton;

	[SerializeField]
	private UIButton uiEnterButton;

	[SerializeField]
	private UIButton uiMissionButton;

	[SerializeField]
	private UIButton uiLordSkillButton;

	[SerializeField]
	private UIButton uiLordSkillListButton;

	[SerializeField]
	private UIButton uiLordSkillSelectButton;

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SetEnterAttackTeamMember:
				target = uiAttackTeamButton;
				break;
			case TutorialUIBtnPhase.EnterDungeon:
				target = uiEnterButton;
				break;
			case TutorialUIBtnPhase.ChallengeMission:
				target = uiMissionButton;
				break;
			case TutorialUIBtnPhase.LordSkillButton:
				target = uiLordSkillButton;
				break;
			case TutorialUIBtnPhase.LordKSillPopupListButton:
				target = uiLordSkillListButton;
				break;
			case TutorialUIBtnPhase.LordSkillSelectedButton:
				target = uiLordSkillSelectButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
