using UnityEngine;

/// <summary>
/// The world boss contribution's result: the reward it brought (WorldBossRaidManager's contribution reward, mailed). The
/// close button closes it.
/// </summary>
public class ContributeActivityResultPopup : WindowGUI
{
	[SerializeField]
	private UILabel uiRewardLabel;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		uiRewardLabel.text = WorldBossRaidManager.instance.contributionRewardCount.ToString();
		return base.OpenWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
