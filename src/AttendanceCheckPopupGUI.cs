using UnityEngine;

/// <summary>
/// The attendance popup. Shown in the lobby's attendance chain, its closing lets the chain go on;
/// opened on demand from the menu, it closes without touching the chain.
/// </summary>
public class AttendanceCheckPopupGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;

	private bool isOnDemand;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	public void SetOnDemand(bool onDemand)
	{
		isOnDemand = onDemand;
	}

	public override bool CloseWindow()
	{
		bool isClosed = base.CloseWindow();
		if (isClosed && !isOnDemand)
			EventGenerator.instance.UpdatePostAttendanceEvent();
		isOnDemand = false;
		return isClosed;
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
