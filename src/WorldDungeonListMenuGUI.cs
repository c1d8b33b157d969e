using UnityEngine;

/// <summary>
/// Region dungeon list: the back button and the dungeon buttons are the tutorial's targets.
/// </summary>
public class WorldDungeonListMenuGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiBackButton;

	[SerializeField]
	private UIButton uiFirstDungeonButton;

	[SerializeField]
	private UIButton uiThirdDungeonButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnCloseButton;
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.RegionMapBackButton:
				target = uiBackButton;
				break;
			case TutorialUIBtnPhase.Dungeon0001:
				target = uiFirstDungeonButton;
				break;
			case TutorialUIBtnPhase.Dungeon0003:
				target = uiThirdDungeonButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
