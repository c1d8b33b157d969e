using UnityEngine;

/// <summary>
/// The choice of the battle layout: the left-hand or right-hand button reports the choice to its
/// listeners and closes the window.
/// </summary>
public class ChangeControllerGUI : WindowGUI
{
	public delegate void OnSelectModeHandler(bool isLeft);

	public event OnSelectModeHandler OnSelectModeEvent;

	[SerializeField]
	private UIButton uiLeftButton;
	[SerializeField]
	private UIButton uiRightButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiLeftButton.gameObject).onClick += OnLeftButton;
		UIEventListener.Get(uiRightButton.gameObject).onClick += OnRightButton;
	}

	private void OnLeftButton(GameObject go)
	{
		SelectMode(true);
	}

	private void OnRightButton(GameObject go)
	{
		SelectMode(false);
	}

	private void SelectMode(bool isLeft)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		if (OnSelectModeEvent != null)
			OnSelectModeEvent(isLeft);
	}
}
