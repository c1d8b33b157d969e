using UnityEngine;

/// <summary>
/// The world boss contribution's choice: a button for each activity, whose tap contributes it in the running cycle
/// (SendGetContributeActivityResult); when the contribution's answer comes (WorldBossContributeSuccessedEvent) the choice
/// gives way to its result. The close button closes it.
/// </summary>
public class ContributeActivitySelectPopup : WindowGUI
{
	[SerializeField]
	private UIButton uiActivityButton0;

	[SerializeField]
	private UIButton uiActivityButton1;

	[SerializeField]
	private UIButton uiActivityButton2;

	[SerializeField]
	private UIButton uiActivityButton3;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIButton[] activities = { uiActivityButton0, uiActivityButton1, uiActivityButton2, uiActivityButton3 };
		for (int i = 0; i < activities.Length; i++)
		{
			int index = i;
			UIEventListener.Get(activities[i].gameObject).onClick += go => OnActivityButton(index);
		}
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

	private void OnActivityButton(int index)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGetContributeActivityResult(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo, index);
	}

	private void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent != WorldBossEvent.WorldBossContributeSuccessedEvent)
			return;
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.ContributeActivityResultPopup);
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
