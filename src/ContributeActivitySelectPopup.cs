using UnityEngine;

/// <summary>
/// The world boss contribution's choice: a button for each activity, whose tap contributes it in the running cycle
/// (SendGetContributeActivityResult); when the contribution's answer comes (WorldBossContributeSuccessedEvent) the choice
/// gives way to its result. The close button closes it.
/// </summary>
public class ContributeActivitySelectPopup : WorldBossPopupWindow
{
	[SerializeField]
	private UIButton uiActivityButton0;

	[SerializeField]
	private UIButton uiActivityButton1;

	[SerializeField]
	private UIButton uiActivityButton2;

	[SerializeField]
	private UIButton uiActivityButton3;

	private UIButton[] activities;

	protected override void Awake()
	{
		base.Awake();
		activities = new UIButton[] { uiActivityButton0, uiActivityButton1, uiActivityButton2, uiActivityButton3 };
		for (int i = 0; i < activities.Length; i++)
			UIEventListener.Get(activities[i].gameObject).onClick += OnActivityButtonPressed;
	}

	private void OnActivityButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGetContributeActivityResult(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo, System.Array.FindIndex(activities, button => button.gameObject == go));
	}

	protected override void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent != WorldBossEvent.WorldBossContributeSuccessedEvent)
			return;
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.ContributeActivityResultPopup);
	}
}
