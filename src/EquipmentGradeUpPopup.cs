using UnityEngine;

/// <summary>
/// Equipment grade-up popup; its close button, or a caller on its behalf, shuts it.
/// </summary>
public class EquipmentGradeUpPopup : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
	}

	public void OnClosePressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
