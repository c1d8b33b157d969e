using UnityEngine;

/// <summary>
/// Nickname popup; in name-change mode it shows the change title instead of the first-naming one.
/// Opened by the guild management popup to rename the guild: OK (shown in that mode only) sends the
/// typed name, and the popup closes once the guild has it.
/// </summary>
public class ShopNickNamePopup : WindowGUI
{
	[SerializeField]
	private GameObject uiCreateTitle;

	[SerializeField]
	private GameObject uiChangeTitle;

	[SerializeField]
	private UIInput uiNameInput;

	[SerializeField]
	private UIButton uiOkButton;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiOkButton.gameObject).onClick += OnOk;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClose;
		UpdateNameChangeMode(false);
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnCompleteChangeGuildName += OnNameChanged;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnCompleteChangeGuildName -= OnNameChanged;
	}

	public void UpdateNameChangeMode(bool isChange)
	{
		uiChangeTitle.SetActive(isChange);
		uiCreateTitle.SetActive(!isChange);
		uiOkButton.gameObject.SetActive(isChange);
	}

	private void OnOk(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGetGuildNameChange(uiNameInput.value);
	}

	private void OnClose(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	private void OnNameChanged(string newName)
	{
		CloseWindow();
	}
}
