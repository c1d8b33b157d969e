/*
 * Shows the enchant cost popup with gold and smelt icons and prices, coloring each price by
 * whether the player owns enough. Show copies everything from a MessageBoxEnchantData and
 * registers cancel with InputController as the popup action. Pressing OK checks the same owned and
 * required amounts; if either falls short, it posts a client alarm naming what is missing and
 * reports Cancel to the result handlers instead of OK. Either button removes the popup action,
 * closes the window, then invokes and clears the handlers.
 */
using UnityEngine;

//! 합성석 Popup 스크립트.
public class MessageBoxGUIEnchant : MessageBoxGUI
{
	[SerializeField]
	private UISprite				uiIconGoldSprite;
	[SerializeField]
	private UISprite				uiIconSmeltSprite;
	[SerializeField]
	private UILabel					uiGoldPriceLabel;
	[SerializeField]
	private UILabel					uiSmeltPriceLabel;

	//! Constructor.
	public MessageBoxGUIEnchant()
		: base()
	{
	}	
	
	//! Awake.
	protected override void Awake()
	{
		base.Awake();
	}
	
	//! OnEnable.
	protected override void OnEnable()
	{
		InitPosition();
	
		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}
	}

	//! Start.
	protected override void Start()
	{
		uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
		uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
	}

	//! OnDestroy.
	protected override void OnDestroy()
	{

	}

	public void Show(MessageBoxEnchantData data)
	{
		uiDesc.text = data.messageText;
		messageBoxData = data;
				
		reusltData.expandParams = data.expandParams;


		uiIconGoldSprite.spriteName = data.goldIconName;
		uiIconSmeltSprite.spriteName = data.smeltIconName;
		uiGoldPriceLabel.text = data.goldPriceText;

		// A shortfall such as 80 gold owned against 100 needed colors the price red; an equal or
		// greater amount colors it yellow.
		if( data.haveGold < data.needGold )
		{
			uiGoldPriceLabel.color = new Color( 1f, 101f/255f, 108f/255f );	// Red
		}
		else
		{
			uiGoldPriceLabel.color = new Color( 250f/255f, 250f/255f, 133f/255f );		// Yellow
		}

		// An empty price string hides the label entirely instead of showing a colored blank.
		if( string.IsNullOrEmpty(data.goldPriceText) == true )
		{
			uiGoldPriceLabel.gameObject.SetActive(false);
		}
		else
		{
			uiGoldPriceLabel.text = data.goldPriceText;
			uiGoldPriceLabel.gameObject.SetActive(true);
		}

		uiSmeltPriceLabel.text = data.smeltPriceText;

		if( data.haveSmelt < data.needSmelt )
		{
			uiSmeltPriceLabel.color = new Color( 1f, 101f/255f, 108f/255f );	// Red
		}
		else
		{
			uiSmeltPriceLabel.color = new Color( 250f/255f, 250f/255f, 133f/255f );		// Yellow
		}

		if( string.IsNullOrEmpty(data.smeltPriceText) == true )
		{
			uiSmeltPriceLabel.gameObject.SetActive(false);
		}
		else
		{
			uiSmeltPriceLabel.text = data.smeltPriceText;
			uiSmeltPriceLabel.gameObject.SetActive(true);
		}

		if (uiMessageBoxTitle != null) {
						uiMessageBoxTitle.text = data.titleMessage;
				}

		currentShoType = MessageBoxShowType.OK_CANCEL;

		// The action registered with InputController and, when allowBackgroundTouch is set, a
		// background tap both route to cancel.
		InputController.instance.PushPopup(OnCancelButtonPressed);

		if(uiBackground != null)
		{
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnOKButtonPressed;
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnCancelButtonPressed;
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
			if(_messageBoxData != null && _messageBoxData.allowBackgroundTouch == true)
			{
				UIEventListener.Get(uiBackground.gameObject).onClick += OnCancelButtonPressed;
			}
		}

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		SwitchParent();
		OpenWindow();
	}

	protected override void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		
		if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		
		CloseWindow();
		
		reusltData.resultType = MessageBoxResultType.Cancel;
		// Cancel invokes the handlers with a Cancel result, the same result type an OK press
		// produces on a shortfall.
		messageBoxData.CallEventResultHandler(reusltData);	
		messageBoxData.RemoveResultHander();
	}
	
	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// IsHaveCash becomes true when gold or smelt is short, and then the OK press is reported
		// as Cancel.
		bool IsHaveCash = false;

		// When messageBoxData is not a MessageBoxEnchantData the cast yields null, the check is
		// skipped and OK is reported.
		MessageBoxEnchantData data = messageBoxData as MessageBoxEnchantData;
		if( data != null )
		{
			if( data.haveGold < data.needGold || data.haveSmelt < data.needSmelt )
			{			
				// When both resources are short, the three-argument alarm is used; a single
				// shortage uses one format with one resource string, e.g. 100 of 100 gold but 2 of
				// 3 smelt takes the last branch and passes 98405.
				if( data.haveGold < data.needGold && data.haveSmelt < data.needSmelt )
				{
					AlarmManager.instance.AlarmClientMessage( string.Format( 
						 StringTableManager.GetStringAtValue(98403), 
						StringTableManager.GetStringAtValue(98404),
						StringTableManager.GetStringAtValue(98405) ));
				}
				else if( data.haveGold < data.needGold )
				{
					AlarmManager.instance.AlarmClientMessage( string.Format(
					   StringTableManager.GetStringAtValue(98402), StringTableManager.GetStringAtValue(98404) ));
				}
				else if( data.haveSmelt < data.needSmelt )
				{			
					AlarmManager.instance.AlarmClientMessage( string.Format(
					   StringTableManager.GetStringAtValue(98402), StringTableManager.GetStringAtValue(98405) ));
				}

				IsHaveCash = true;
			}
		}

		if (currentShoType == MessageBoxShowType.OK)
		{
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		}
		else if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		
		// The window closes on a shortfall as well; the popup does not stay open for a retry.
		CloseWindow();


		if( IsHaveCash == true )
		{
			reusltData.resultType = MessageBoxResultType.Cancel;
		}
		else
		{
			reusltData.resultType = MessageBoxResultType.OK;
		}
		messageBoxData.CallEventResultHandler(reusltData);		
		messageBoxData.RemoveResultHander();
	}
}
