using UnityEngine;

/// <summary>
/// Sub story collection: UpdateDisplay opens it with the reward popup put away; the first item, home and first reward buttons are the tutorial's targets.
/// </summary>
public class SubScenarioMenuGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiFirstItemShowButton;

	[SerializeField]
	private UIButton uiHomeButton;

	[SerializeField]
	private UIButton uiFirstRewardButton;

	public SubSceneRewardPopupGUI uiRewardPopupGUI;

	protected override void Awake()
	{
		UIEventListener.Get(uiHomeButton.gameObject).onClick += OnHomeButton;
	}

	public void UpdateDisplay()
	{
		if (uiRewardPopupGUI != null)
			uiRewardPopupGUI.CloseWindow();
		OpenWindow();
	}

	private void OnHomeButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SubStoryFirstItemShowButton:
				target = uiFirstItemShowButton;
				break;
			case TutorialUIBtnPhase.SubStoryHomeButton:
				target = uiHomeButton;
				break;
			case TutorialUIBtnPhase.SubStoryRewardFirstButton:
				target = uiFirstRewardButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
