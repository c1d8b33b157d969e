using UnityEngine;

/// <summary>
/// The world boss rescue's result: on open it takes the rescue of the running cycle (SendGetRescueActivityRestult), and
/// when the answer comes (WorldBossGetWorldBossRescueResult) shows the expedition level of the ship that came to the
/// rescue. The close button closes it.
/// </summary>
public class RescueActivityResultPopup : WorldBossPopupWindow
{
	[SerializeField]
	private UILabel uiSaviorLevelLabel;

	public override bool OpenWindow()
	{
		uiSaviorLevelLabel.text = string.Empty;
		NetworkManager.instance.SendGetRescueActivityRestult(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo);
		return base.OpenWindow();
	}

	protected override void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent == WorldBossEvent.WorldBossGetWorldBossRescueResult)
			uiSaviorLevelLabel.text = WorldBossRaidManager.instance.worldBossRaidInfo.saviorExLevel.ToString();
	}
}
