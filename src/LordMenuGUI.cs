using UnityEngine;

/// <summary>
/// The lord menu: its battle mastery page (the mastery icons with learn and confirm buttons) and
/// the home button back to the lobby; the tutorial points at these by name.
/// </summary>
public class LordMenuGUI : WindowGUI
{
#pragma warning disable 649
	[SerializeField] private GameObject _uiBattleMasteryGo;
	[SerializeField] private GameObject uiBattleMasteryPage;
	[SerializeField] private Transform uiBattleMasteryGrid;
	[SerializeField] private GameObject _learnButtonGo;
	[SerializeField] private GameObject _decideButtonGo;
	[SerializeField] private GameObject _homeButtonGo;
#pragma warning restore 649

	/// The battle mastery tab button.
	public GameObject uiBattleMasteryGo { get { return _uiBattleMasteryGo; } }
	public GameObject learnButtonGo { get { return _learnButtonGo; } }
	public GameObject decideButtonGo { get { return _decideButtonGo; } }
	public GameObject homeButtonGo { get { return _homeButtonGo; } }

	/// The first icon of the battle mastery page; null while the page has none.
	public GameObject firstBattleMasteryIconGo
	{
		get { return uiBattleMasteryGrid.childCount > 0 ? uiBattleMasteryGrid.GetChild(0).gameObject : null; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(_uiBattleMasteryGo).onClick += OnBattleMasteryButtonsPressed;
		UIEventListener.Get(_homeButtonGo).onClick += OnHomeButton;
	}

	/// <summary>
	/// Shows the battle mastery page; a null button means the page is opened from elsewhere, without
	/// the touch sound.
	/// </summary>
	public void OnBattleMasteryButtonsPressed(GameObject go)
	{
		if (go != null)
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		uiBattleMasteryPage.SetActive(true);
	}

	private void OnHomeButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
