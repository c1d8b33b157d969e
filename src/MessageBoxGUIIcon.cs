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
	/// The close button declines, as Cancel does; an OK-only box, which can't be declined, has none.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCancelButtonPressed;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCancelButtonPressed;
	}

	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		base.ChangeButtonState(type);
		uiCloseButton.gameObject.SetActive(type != MessageBoxShowType.OK);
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
