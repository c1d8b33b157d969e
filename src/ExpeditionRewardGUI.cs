using UnityEngine;

/// <summary>
/// Expedition reward window: its exit button closes it and is the tutorial's target.
/// </summary>
public class ExpeditionRewardGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiExitButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnCloseButton;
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
			case TutorialUIBtnPhase.ExpeditionRewardExitButton:
				target = uiExitButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
