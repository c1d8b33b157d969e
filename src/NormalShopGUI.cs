using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The normal shop: the products of the shop list tab chosen in ShopManager (ShopListTableID), in
/// display order, each bought from its list item. A bought product that draws (its result carries
/// the drawn rewards) plays the gacha direction over the hidden windows; the direction's
/// repurchase buys the same product again, and its results are followed until the direction is
/// gone.
/// </summary>
public class NormalShopGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UIScrollView2 scrollView;
	[SerializeField]
	private UIButton uiCloseButton;

	private List<ShopData> shopDataList = new List<ShopData>();

	protected override WindowType windowType
	{
		get { return WindowType.NormalShop; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnShopBuyComplete += OnShopBuyComplete;
		EventGenerator.instance.OnShopEvent += OnShopEvent;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnShopBuyComplete -= OnShopBuyComplete;
			EventGenerator.instance.OnShopEvent -= OnShopEvent;
		}
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		UpdateShopList();
		return isOpened;
	}

	/// <summary>
	/// The products this shop sells, unsorted.
	/// </summary>
	protected virtual List<ShopData> GetShopDataList()
	{
		int tabID = ShopManager.instance.ShopListTableID;
		return new List<ShopData>(System.Array.FindAll(ShopDataManager.instance.data, data => data.tabId == tabID));
	}

	private void UpdateShopList()
	{
		shopDataList = GetShopDataList();
		shopDataList.Sort((lhs, rhs) => lhs.displayNum.CompareTo(rhs.displayNum));

		ShopListTable tab = shopDataList.Count > 0 ? ShopListTableManager.instance.GetDataByShopListID(shopDataList[0].tabId) : null;
		uiTitleLabel.text = tab == null ? string.Empty : tab.title;

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		scrollView.Init(shopDataList.Count, UpdateItemsAsDraggable, widgets.normalShopListItem.gameObject, -1);
		scrollView.UpdateItemCallback();
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		NormalShopListItem listItem = item.Target.GetComponent<NormalShopListItem>();
		bool isShow = index >= 0 && index < shopDataList.Count;
		listItem.gameObject.SetActive(isShow);
		if (isShow)
			listItem.SetData(shopDataList[index]);
	}

	private void OnShopEvent(ShopEvent shopEvent, int shopID, int itemID)
	{
		if (shopEvent == ShopEvent.RequstUpdateShopItem)
			UpdateShopList();
	}

	private void OnShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
	{
		UpdateShopList();
		if (!IsGachaResult(buyResult))
			return;

		// The direction hides the open windows, this one too; its results are followed by the
		// gacha listener until RemoveGachGUIEvnet.
		GUIManager.instance.SetActiveForDirect(false);
		EventGenerator.instance.OnShopBuyComplete -= OnGachaBuyComplete;
		EventGenerator.instance.OnShopBuyComplete += OnGachaBuyComplete;
		GachaManager.instance.StartDirection(ShopDataManager.GetData(shopID), OnRepurchase, buyResult, windowType);
	}

	private void OnGachaBuyComplete(int shopID, Result_SHOP_BUY buyResult)
	{
		if (IsGachaResult(buyResult))
			GachaManager.instance.StartDirection(ShopDataManager.GetData(shopID), OnRepurchase, buyResult, windowType);
	}

	private static bool IsGachaResult(Result_SHOP_BUY buyResult)
	{
		return buyResult.redcoocoo != null && buyResult.redcoocoo.Count > 0;
	}

	private void OnRepurchase()
	{
		ShopData shopData = GachaManager.instance.currentShopData;
		if (shopData != null)
			NetworkManager.instance.SendShopBuy(shopData.shopId.ToString("X"), 1);
	}

	/// <summary>
	/// A gacha direction started here is gone: its results are no longer followed, unless a
	/// repurchase's direction has taken its place.
	/// </summary>
	public void RemoveGachGUIEvnet()
	{
		if (GachaManager.instance.currentShopData != null)
			return;

		EventGenerator.instance.OnShopBuyComplete -= OnGachaBuyComplete;
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		// Back through the top bar: to the shop this one was opened over, else to the window recorded
		// when the shop opened (ShopManager.OpenShopOfType, the guild lobby) and the windows switched
		// off under it, else the main lobby.
		ShopTopInfoGUI shopTopMenu = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
		if (shopTopMenu.previousOpenWindowType == WindowType.UNKNOWN && shopTopMenu.windowsOffUnderShop.Count == 0)
			shopTopMenu.previousOpenWindowType = WindowType.MainLobby;
		shopTopMenu.OnClickClose();
	}
}
