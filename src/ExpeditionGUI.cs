using UnityEngine;

/// <summary>
/// Expedition window: tabs switch its pages, the back button goes where SetBackMenu said; the party, tab and instant clear buttons are the tutorial's targets.
/// </summary>
public class ExpeditionGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiSetPartyButton;

	[SerializeField]
	private UIButton uiLevelTabButton;

	[SerializeField]
	private UIButton uiExpeditionTabButton;

	[SerializeField]
	private UIButton uiInstantClearButton;

	[SerializeField]
	private UIButton uiBackButton;

	/// <summary>
	/// One page per ExpeditionTabType, in its order.
	/// </summary>
	[SerializeField]
	private GameObject[] uiTabPages;

	private ExpeditionMenuTransferType backMenu;

	private ExpeditionTabType currentTab;

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButton;
		UIEventListener.Get(uiLevelTabButton.gameObject).onClick += delegate { OnClickTab(ExpeditionTabType.ExpeditionLevel); };
		UIEventListener.Get(uiExpeditionTabButton.gameObject).onClick += delegate { OnClickTab(ExpeditionTabType.ExpeditionList); };
	}

	public void SetBackMenu(ExpeditionMenuTransferType menuType)
	{
		backMenu = menuType;
	}

	/// <summary>
	/// Shows the page of the tab and hides the others.
	/// </summary>
	public void OnClickTab(ExpeditionTabType tab)
	{
		currentTab = tab;
		for (int i = 0; i < uiTabPages.Length; i++)
			uiTabPages[i].SetActive(i == (int)currentTab);
	}

	private void OnBackButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		if (backMenu == ExpeditionMenuTransferType.FromExpeditionToMainLobby)
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.ExpeditionSetParty:
				target = uiSetPartyButton;
				break;
			case TutorialUIBtnPhase.ExpeditionLevelTab:
				target = uiLevelTabButton;
				break;
			case TutorialUIBtnPhase.ExpeditionTab:
				target = uiExpeditionTabButton;
				break;
			case TutorialUIBtnPhase.ExpeditionInstanlyClear:
				target = uiInstantClearButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
