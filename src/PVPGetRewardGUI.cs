using UnityEngine;

/// <summary>
/// The season reward taken. The PVP window hides while it shows; its close button closes it (the
/// PVP window checks the grade on its close) and brings the PVP window back.
/// </summary>
public class PVPGetRewardGUI : WindowGUI
{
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
		EventGenerator.instance.UpdatePVPPopupGUIClosed(WindowType.PVPGetReward);
	}
}
