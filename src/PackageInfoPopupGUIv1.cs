/*
 * Shows one shop suggestion as a popup with a banner and a live countdown to its end date.
 * ShowPopup looks up the suggestion, clears the expired flag and builds the banner. Update then
 * refreshes the remaining-time label each frame until the end date passes, when it closes the
 * window. The OK button records the suggestion click and subscribes a one-shot handler that closes
 * the main lobby once the shop finishes opening. The close button runs the caller's delegate
 * before closing.
 */
using UnityEngine;
using System;

public class PackageInfoPopupGUIv1 : WindowGUI
{
	#region public delegate

	public delegate void OnClosePopupDelegate();

	#endregion

	#region public Member Variables

	public OnClosePopupDelegate onClosePopupDelegate = null;

	#endregion

	#region Edit UI variables

	[SerializeField]
	private UIButton uiOKButton = null;
	[SerializeField]
	private UIButton uiCloseButton = null;
	[SerializeField]
	private UILabel uiLeftTimeTitleLabel = null;
	[SerializeField]
	private UILabel uiLeftTimeLabel = null;
	
	[SerializeField]
	private GameObject bannerParent = null;
		
	#endregion

	#region Private Member Variables

	private ShopSuggestionTable shopSuggestionTable = null;
	private IntegratedShopBannerItem integratedShopBannerItem = null;

	/// <summary>
	/// Starts true, so Update shows no countdown until ShowPopup clears it; it is set again on
	/// expiry.
	/// </summary>
	private bool isExpired = true;
	#endregion

	#region Override Methods

	protected override void OnEnable()
	{
		uiLeftTimeTitleLabel.text = StringTableManager.GetString(UIText.NewPacakgePopupLimitTime);
		uiOKButton.titleText = StringTableManager.GetString(UIText.GoNow);

		// Cleared on every enable, so a caller must assign the delegate after the window becomes
		// active or it is lost.
		onClosePopupDelegate = null;

		UIEventListener.Get(uiOKButton.gameObject).onClick += OnClickOKButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickCloseButton;
	}

	protected override void OnDisable()
	{
		UIEventListener.Get(uiOKButton.gameObject).onClick -= OnClickOKButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClickCloseButton;
	}

	protected override void Update()
	{
		if (gameObject.activeSelf && !isExpired && shopSuggestionTable != null)
		{
			DateTime endTime = DateTime.Now;
			// If endDate does not parse, nothing changes and the label keeps its last text.
			if (DateTime.TryParse(shopSuggestionTable.endDate, out endTime))
			{
				DateTime lefTime = DateTime.Now;
				TimeSpan span = endTime - lefTime;

				// Once expired, the flag stops further countdown work until the next ShowPopup.
				if(endTime < lefTime)
				{
					CloseWindow();
					isExpired = true;
				}
				else if(span.Days > 0)
				{
					uiLeftTimeLabel.text = string.Format(StringTableManager.GetString(UIText.EventCoinEventLeftTimeDays), span.Days);
				}
				else
				{
					// Under one day shows hours and minutes, e.g. 5 h 7 min left gives "05:07".
					uiLeftTimeLabel.text = string.Format("{0:00}:{1:00}", span.Hours, span.Minutes);
				}	
			}
		}		
	}
	
	public override bool OpenWindow()
	{
		// The same delegate is removed in CloseWindow, so the registration lasts only while the
		// popup is open.
		InputController.instance.PushPopup(OnClickCloseButton, false);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// Guarded because the input controller instance may already be null when the window
		// closes.
		if(InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnClickCloseButton);
		}
		
		return base.CloseWindow();
	}

	#endregion

	#region Public Methods

	public void ShowPopup(int suggestionID)
	{
		isExpired = false;
		shopSuggestionTable = ShopSuggestionTableManager.instance.GetDataBySuggestionId(suggestionID);
		if (shopSuggestionTable != null)
		{
			MakeBanner(shopSuggestionTable);
		}
	}

	#endregion

	#region Event Methods

	private void MakeBanner(ShopSuggestionTable data)
	{
		// Destroys the previous banner so repeated ShowPopup calls do not stack banners under
		// bannerParent.
		if (integratedShopBannerItem != null)
		{
			UtilFunc.Destroy(integratedShopBannerItem.gameObject);
		}

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// Image type 0 uses the first banner prefab; any other value uses the second.
		if (data.suggestionImageType == 0)
		{
			integratedShopBannerItem = NGUITools.AddChild(bannerParent.gameObject, prefabs.IntegratedShopBannerItem00.gameObject).GetComponent<IntegratedShopBannerItem>();
		}
		else
		{
			integratedShopBannerItem = NGUITools.AddChild(bannerParent.gameObject, prefabs.IntegratedShopBannerItem01.gameObject).GetComponent<IntegratedShopBannerItem>();
		}

		integratedShopBannerItem.SetData(data);
		integratedShopBannerItem.gameObject.SetActive(true);
	}
	
	private void OnClickOKButton(GameObject go)
	{
		// 최초의 방의 마지막 웨이브까지 클리어 해야 연다.
		if(!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop), null, false);
			return;
		}

		// Removing before adding keeps exactly one subscription, even after repeated clicks.
		EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
		EventGenerator.instance.OnShopOpenComplete += OnShopOpenComplete;

		if(shopSuggestionTable != null)
		{
			ShopSuggestionTableManager.instance.ClickShopSuggestionTable(shopSuggestionTable.suggestionId);
		}

		// Unlike the close button, this path does not invoke onClosePopupDelegate.
		CloseWindow();
	}

	private void OnClickCloseButton(GameObject go)
	{
		if (onClosePopupDelegate != null)
		{
			onClosePopupDelegate();
		}
		CloseWindow();
	}

	private void OnShopOpenComplete()
	{
		if (EventGenerator.instance != null)
		{
			// Unsubscribes itself, so the lobby is closed only for the shop opening that follows
			// this click.
			EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
		}

		MainLobbyGUI lobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		if (lobbyGUI != null)
		{
			lobbyGUI.CloseWindow();
		}

		ShopTopInfoGUI shopGUI = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
		if(shopGUI != null)
		{
			// Makes the shop return to the main lobby, which was just closed, when it is left.
			shopGUI.previousOpenWindowType = WindowType.MainLobby;
		}
	}

	#endregion
}
