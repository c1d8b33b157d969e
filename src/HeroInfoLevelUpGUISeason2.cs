using UnityEngine;

/// <summary>
/// Hero level-up page: the exp item, compose, confirm and close buttons are the tutorial's targets; close shuts the page.
/// </summary>
public class HeroInfoLevelUpGUISeason2 : WindowGUI
{
	[SerializeField]
	private UIButton uiExpItemButton;

	[SerializeField]
	private UIButton uiComposeButton;

	[SerializeField]
	private UIButton uiConfirmButton;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	private void OnCloseButton(GameObject go)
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
				target = uiCloseButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
