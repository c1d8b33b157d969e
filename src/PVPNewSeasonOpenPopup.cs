using UnityEngine;

/// <summary>
/// Popup of a new PvP season: names the top lord of the season that ended. Its close button closes
/// it, and the PVP window goes on (to the season reward) when it closes.
/// </summary>
public class PVPNewSeasonOpenPopup : WindowGUI
{
	[SerializeField]
	private UILabel uiPastSeasonTopLabel;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	public void SetData(string pastSeasonTop)
	{
		uiPastSeasonTopLabel.text = pastSeasonTop;
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
