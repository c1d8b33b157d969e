using UnityEngine;

/// <summary>
/// What the world boss's port and cycle popups (parts, crystal lab, leader board, contribution's choice, rescue result)
/// share: while shown each follows the world boss events, and its close button closes it.
/// </summary>
public abstract class WorldBossPopupWindow : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateWorldBoss += OnUpdateWorldBoss;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateWorldBoss;
	}

	protected abstract void OnUpdateWorldBoss(WorldBossEvent worldBossEvent);

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
