/*
 * Builds and runs a popup for choosing the game language. Awake localizes the title and buttons
 * and spawns one list item per entry in its language array (one entry here), recording each item's
 * button by language. OnEnable starts from the configured language, items report clicks through
 * OnSelectLanguage, and UpdateButtons lights only the matching button. OK applies the choice only
 * after a confirmation message box returns OK, which also closes this popup and the option window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class OptionLanguagePopupGUI : WindowGUI
{
	[SerializeField]
	protected UIScrollView languageScroll;
	[SerializeField]
	private Vector3 listOffset;
	[SerializeField]
	private UIButton uiButtonOK;
	[SerializeField]
	private UIButton uiButtonCancel;

	[SerializeField]
	private UILabel uiTitle;

	private List<UIListItem> scrollItems = new List<UIListItem>();
	
	/// <summary>
	/// Pending choice; it is copied into GameConfig only in OnOkClientMessage, so cancelling leaves
	/// the configured language unchanged.
	/// </summary>
	private VALRITOLanguage selectLanguage = VALRITOLanguage.None;

	/// <summary>
	/// Maps each spawned language to its button so UpdateButtons can switch exactly one On; a
	/// repeated language would overwrite the earlier entry.
	/// </summary>
	private Dictionary<VALRITOLanguage, SpriteOnOff> languageButtons = new Dictionary<VALRITOLanguage, SpriteOnOff>();
	
	protected override void Awake()
	{
		uiTitle.text = StringTableManager.GetString(UIText.CommonLanguageSet);
		uiButtonOK.titleText = StringTableManager.GetString(UIText.OK);
		uiButtonCancel.titleText = StringTableManager.GetString(UIText.Cancel);
		{
			VALRITOLanguage[] languages = { VALRITOLanguage.Chinese_CN };
			WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

			OptionLanguageListItem itemPrefab = widgetPrefabs.optionLanguageListItem;
			
			Transform parent = languageScroll.transform;
			Transform trans = itemPrefab.transform;

			for(int i = 0; i < languages.Length; ++i)
			{
				OptionLanguageListItem item =Instantiate(itemPrefab) as OptionLanguageListItem;
				UtilFunc.SetTransform(item.gameObject, parent, trans);

				item.gameObject.SetActive(true);
				// Rows stack by multiples of listOffset.y: with y = -60, row 0 sits at 0 and row 1
				// at -60, while x stays fixed.
				item.transform.localPosition = new Vector3(listOffset.x, listOffset.y * i, 0);

				item.OnSelectLanguage += this.OnSelectLanguage;
				item.languageButton.SetLabel(StringTableManager.GetString(languages[i]));
				item.language = languages[i];
				languageButtons[languages[i]] = item.languageButton;
			}	
		}
	}

	protected	override	void	OnEnable()
	{
		selectLanguage = GameConfig.instance.language;
		UpdateButtons ();
		// Registers cancel as the popup's back action; OnDisable removes it again so the stack
		// does not keep a closed popup.
		InputController.instance.PushPopup (OnCancelButtonPressed);
		languageScroll.ResetPosition ();
		UIEventListener.Get (this.uiButtonOK.gameObject).onClick += OnOKButtonsPressed;
		UIEventListener.Get (this.uiButtonCancel.gameObject).onClick += OnCancelButtonPressed;
	}
	protected	override	void	OnDisable()
	{
		InputController.instance.RemoveAtPopupAction (OnCancelButtonPressed);
		if(uiButtonOK != null)
		{
			UIEventListener.Get (this.uiButtonOK.gameObject).onClick -= OnOKButtonsPressed;
		}
		if(uiButtonCancel != null)
		{
			UIEventListener.Get (this.uiButtonCancel.gameObject).onClick -= OnCancelButtonPressed;
		}
	}

	private	void	UpdateButtons()
	{
		foreach(var item in languageButtons)
		{
			if(item.Key == selectLanguage)
				item.Value.state = ButtonState.On;
			else
				item.Value.state = ButtonState.Off;
		}
	}

	/// <summary>
	/// A language absent from the dictionary leaves selectLanguage as it was, though the buttons
	/// are still refreshed.
	/// </summary>
	private void OnSelectLanguage(VALRITOLanguage language)
	{
		// Find result from the languageButtons.
		foreach(var item in languageButtons)
		{
			if(item.Key == language)
			{
				selectLanguage = item.Key;
				break;
			}
		}

		UpdateButtons ();
	}

	void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound (UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	void OnOKButtonsPressed(GameObject go)
	{
		// Choosing the language that is already configured closes without a sound or the
		// confirmation box.
		if(GameConfig.instance.language == selectLanguage)
		{
			CloseWindow();
			return;
		}

		SoundManager.PlayTouchSound (UITouchSoundType.ButtonOK);

		MessageBoxData msgData = new MessageBoxData();
		msgData.messageText = StringTableManager.GetString(ClientMessage.OptionChangeLanguageComplete);
		msgData.OnResultHandler += OnOkClientMessage;
		msgData.messageBoxButtonType = MessageBoxShowType.OK;
		MessageBoxManager.instance.RequestOpen(ref msgData);
	}

	void OnOkClientMessage(MessageBoxResult resoultType)
	{
		if(resoultType.resultType != MessageBoxResultType.OK)
			return;

		CloseWindow ();
		GUIManager.instance.CloseWindow(WindowType.Option);

		GameConfig.instance.language = selectLanguage;
	}
}
