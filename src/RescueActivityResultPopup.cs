using UnityEngine;

/// <summary>
/// The world boss rescue's result: on open it takes the rescue of the running cycle (SendGetRescueActivityRestult), and
/// when the answer comes (WorldBossGetWorldBossRescueResult) shows the expedition level of the ship that came to the
/// rescue. The close button closes it.
/// </summary>
public class RescueActivityResultPopup : WindowGUI
{
	[SerializeField]
	private UILabel uiSaviorLevelLabel;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateWorldBoss += OnUpdateWorldBoss;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateWorldBoss;
	}

	public override bool OpenWindow()
	{
		uiSaviorLevelLabel.text = string.Empty;
		NetworkManager.instance.SendGetRescueActivityRestult(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo);
		return base.OpenWindow();
	}

	private void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent == WorldBossEvent.WorldBossGetWorldBossRescueResult)
			uiSaviorLevelLabel.text = WorldBossRaidManager.instance.worldBossRaidInfo.saviorExLevel.ToString();
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
