/*
 * Runs a shop quantity popup in which the player steps a purchase count between 1 and a maximum,
 * while the shown price and count follow ShopManager's running totals. Show resets the count,
 * reads ShopData for the price, name and icons, seeds ShopManager, and registers cancel as the
 * popup action. The plus and minus buttons change the count and refresh their On/Off states, and
 * OK reports the result to the data's handlers. A single subscription to the shop purchase event
 * posts a completion message with the item name.
 */
using UnityEngine;

public class MessageBoxGUICount : MessageBoxGUI
{
	[SerializeField]
	//! Portrait object的父对象.
	private GameObject	portraitParentObject;
	//! Portrait实例.
	private PortraitIconAsPlayer 	playerIcon;
	[SerializeField]
	private UISprite	uiItemIconSprite;
	[SerializeField]
	private UISprite	uiPurchasedIconSprite;
	[SerializeField]
	private UILabel		uiPriceLabel;
	[SerializeField]
	private UILabel 	uiCurrentPurchableCount;
	[SerializeField]
	private SpriteOnOff	plusButton;
	[SerializeField]
	private SpriteOnOff minusButton;
	[SerializeField]
	private UILabel 	uiConsumeLabel;

	/// <summary>
	/// Current purchase count; Show resets it to 1 and the step handlers keep it within
	/// 1..enableMaxCount.
	/// </summary>
	private int iCount = 1;
	private int enableMaxCount = 0;
	private int ShopId = -1;

	/// <summary>
	/// True while OnShopBuyComplete is subscribed, so repeated OnEnable calls add the handler only
	/// once; OnDisable leaves it subscribed.
	/// </summary>
	private bool isShopComplete = false;

	public MessageBoxGUICount()
	:base()
	{
	}

	protected override void Awake()
	{
		base.Awake();
	}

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

		if (plusButton != null)
		{
			UIEventListener.Get(plusButton.gameObject).onClick += OnEventCountUp;
		}
		if (minusButton != null)
		{
			UIEventListener.Get(minusButton.gameObject).onClick += OnEventCountDown;
		}

		if( isShopComplete == false )
		{
			EventGenerator.instance.OnShopBuyComplete += OnShopBuyComplete;
			isShopComplete = true;
		}
		
	}

	protected override void OnDisable()
	{
		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}

		if (plusButton != null)
		{
			UIEventListener.Get(plusButton.gameObject).onClick -= OnEventCountUp;
		}
		if (minusButton != null)
		{
			UIEventListener.Get(minusButton.gameObject).onClick -= OnEventCountDown;
		}
	}

	protected override void Start()
	{
		uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
		uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
	}

	protected override void OnDestroy()
	{

	}

	public void Show(MessageBoxIconDataCount data)
	{
		messageBoxData = data;
		ShopId = data.ShopId;
		// The count restarts at 1 on every Show, even when the same popup is reused.
		iCount = 1;
		enableMaxCount = data.enableMaxCount;

		reusltData.expandParams = data.expandParams;


		uiMessageBoxTitle.text = StringTableManager.GetString(UIText.ShopPurchasePopupTitle);

		ShopData shopData = ShopDataManager.GetData(data.ShopId);

		if (shopData != null)
		{
			uiCurrentPurchableCount.text = ChangePurchaableCountText(iCount);
			uiPriceLabel.text = shopData.gamecashPrice.ToString();
			uiConsumeLabel.text = shopData.name;
			// Seeds ShopManager with count, total and unit price, e.g. a unit price of 50 gives
			// (1, 50, 50).
			ShopManager.instance.SetPotionCountData(iCount, iCount * shopData.gamecashPrice, shopData.gamecashPrice);
			ResourceManager.SetImageFromShopData(uiItemIconSprite, shopData);
			uiPurchasedIconSprite.spriteName = SpriteManager.GetShopMoneyIconName(data.MoneyType);
		}

		
		// Runs after enableMaxCount is set so the plus button reflects the new limit; a maximum of
		// 1 or less turns plus Off at once.
		UpdateButton();
		currentShoType = MessageBoxShowType.OK_CANCEL;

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

	/// <summary>
	/// Minus is Off at a count of 1 or less and plus is Off at or above the maximum, e.g. with a
	/// maximum of 3 a count of 3 leaves only minus On.
	/// </summary>
	private void UpdateButton()
	{
		if( iCount <= 1 )
		{
			minusButton.state = ButtonState.Off;
		}
		else
		{
			minusButton.state = ButtonState.On;
		}

		if( iCount >= enableMaxCount )
		{
			plusButton.state = ButtonState.Off;
		}
		else
		{
			plusButton.state = ButtonState.On;
		}
	}


	private void OnShopBuyComplete( int shopID, Result_SHOP_BUY buyResult )
	{
		// Unsubscribes itself and clears the flag, so the next OnEnable subscribes again; the
		// message is posted only for a positive ShopId whose ShopData is found.
		EventGenerator.instance.OnShopBuyComplete -= OnShopBuyComplete;

		isShopComplete = false;

		if( ShopId > 0 )
		{
			ShopData shopData = ShopDataManager.GetData( ShopId );
			if( shopData != null )
			{
				string sDesc = string.Format( StringTableManager.GetString( ShopPopupMessage.CompletedItemBuy ), shopData.name );
				AlarmManager.instance.AlarmClientMessage( sDesc );
			}
		}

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
		// Cancel clears the result handlers without invoking them, so callers receive no Cancel
		// result.
		messageBoxData.RemoveResultHander();
	}

	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if (currentShoType == MessageBoxShowType.OK)
		{
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		}
		else if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		
		CloseWindow();
		
		reusltData.resultType = MessageBoxResultType.OK;
		messageBoxData.CallEventResultHandler(reusltData);		
		messageBoxData.RemoveResultHander();
	}

	// OnCountUp.
	public void OnEventCountUp(GameObject go)
	{
		if( iCount >= enableMaxCount )
			return;
		
		iCount = iCount + 1;
		// ShopManager recomputes the totals from the new count, and the labels show its JewelCount
		// and PotionCount rather than values computed here.
		ShopManager.instance.ChangeCountPotion( iCount );

		uiPriceLabel.text = ShopManager.instance.JewelCount.ToString();
		uiCurrentPurchableCount.text = ChangePurchaableCountText( ShopManager.instance.PotionCount );
		
		UpdateButton();
	}
	// OnCountDown.
	public void OnEventCountDown(GameObject go)
	{
		if( iCount <= 1 )
			return;
		
		iCount = iCount - 1;
		ShopManager.instance.ChangeCountPotion( iCount );

		uiPriceLabel.text = ShopManager.instance.JewelCount.ToString();
		uiCurrentPurchableCount.text = ChangePurchaableCountText( ShopManager.instance.PotionCount );
		
		UpdateButton();
	}
	
	private	string	ChangePurchaableCountText( int count )	
	{
		// Builds " <description> : <count>" with a leading space; the string overload formats the
		// same way for callers passing text.
		return string.Format( " {0} : {1}",	StringTableManager.GetString( ShopPopupMessage.CurrentPurchableCountDesc ), count );
	}

	private string ChangePurchaableCountText( string count )
	{
		return string.Format( " {0} : {1}", StringTableManager.GetString( ShopPopupMessage.CurrentPurchableCountDesc ), count );
	}
}
