using UnityEngine;

/// <summary>
/// The message box that asks to pay: text, price and currency icon, OK and Cancel (and close, as
/// Cancel). The caller's handler gets the button pressed.
/// </summary>
public class MessageBoxGUIIcon : MessageBoxGUIComplete
{
	[SerializeField]
	private UISprite uiIconSprite;
	[SerializeField]
	private UILabel uiPriceLabel;
	[SerializeField]
	private UILabel uiSubPriceLabel;

	/// <summary>
	/// The close button declines, as Cancel does, an OK-only box's offer too (the region's and the
	/// dungeon's entries bought back, whose handlers take any answer but OK as no).
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClosePressed;
	}

	/// <summary>
	/// Declines; the back key's OK that an OK-only box pushed goes with it.
	/// </summary>
	void OnClosePressed(GameObject go)
	{
		InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		OnCancelButtonPressed(go);
	}

	public void Show(MessageBoxIconData data)
	{
		if (uiMessageBoxTitle != null)
		{
			uiMessageBoxTitle.text = data.titleMessage;
		}
		uiIconSprite.spriteName = data.iconName;
		uiPriceLabel.text = data.priceText;
		// The second price shows only when there is one.
		uiSubPriceLabel.text = data.subPriceText;
		uiSubPriceLabel.gameObject.SetActive(!string.IsNullOrEmpty(data.subPriceText));

		base.Show(data);
	}

	/// <summary>
	/// Points the tutorial at the OK button while the box is open.
	/// </summary>
	public new void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		if (uiType != TutorialUIBtnPhase.MessageIconBoxOkButton || !isOpened || !uiOKButton.gameObject.activeSelf)
			return;

		GameObject btnObj = uiOKButton.gameObject;
		evnetbtn.SetEventGameObject(btnObj, btnObj.transform.parent, TutorialDepth.MessageBox, true, true);
	}
}
