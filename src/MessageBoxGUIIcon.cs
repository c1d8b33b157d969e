using UnityEngine;

/// <summary>
/// The message box that asks to pay: text, price and currency icon, OK and Cancel (and close and the
/// back key, as Cancel). The caller's handler gets the button pressed.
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
	/// dungeon's entries bought back, whose handlers take any answer but OK as no); so does its back key.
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
	/// Declines; on an OK-only box its back key goes with it.
	/// </summary>
	void OnClosePressed(GameObject go)
	{
		InputController.instance.RemoveAtPopupAction(OnClosePressed);
		OnCancelButtonPressed(go);
	}

	/// <summary>
	/// An OK-only box's back key does what the close does, in place of the OK the base pushes.
	/// </summary>
	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		base.ChangeButtonState(type);
		if (type == MessageBoxShowType.OK)
		{
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
			InputController.instance.PushPopup(OnClosePressed);
		}
	}

	/// <summary>
	/// OK takes the back key's close with it.
	/// </summary>
	protected override void OnOKButtonPressed(GameObject go)
	{
		InputController.instance.RemoveAtPopupAction(OnClosePressed);
		base.OnOKButtonPressed(go);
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
