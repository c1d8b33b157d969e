using UnityEngine;

/// <summary>
/// The equipment dictionary: on open the book the client holds (its first and last entries and their
/// count) is checked with the server; when the answer has brought the entries the client lacked
/// (OnUpdateEquipmentDictionary), the equipment of the table is listed, each marked whether the
/// player has ever owned it. The back button goes back to the main lobby.
/// </summary>
public class EquipmentDictionaryUI : WindowGUI
{
	[SerializeField]
	private UIScrollView2 uiScrollView;
	[SerializeField]
	private UIButton uiBackButton;

	protected override WindowType windowType
	{
		get { return WindowType.EquipmentDictionary; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateEquipmentDictionary += OnUpdateEquipmentDictionary;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnUpdateEquipmentDictionary -= OnUpdateEquipmentDictionary;
	}

	public override bool OpenWindow()
	{
		bool opened = base.OpenWindow();
		EquipmentDictionaryManager dictionary = EquipmentDictionaryManager.instance;
		NetworkManager.instance.SendEquipmentDictionaryVerification(dictionary.firstBookIndex, dictionary.lastBookIndex, dictionary.count);
		return opened;
	}

	private void OnUpdateEquipmentDictionary()
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiScrollView.Init(EquipTableManager.instance.data.Length, UpdateElement, widgets.equipmentDictionaryElement.gameObject);
		uiScrollView.UpdateItemCallback();
	}

	private void UpdateElement(UIListItem item, int index)
	{
		item.Target.GetComponent<EquipmentDictionaryElement>().UpdateElement(EquipTableManager.instance.data[index]);
	}

	private void OnBackButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
