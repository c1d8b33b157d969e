using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The event coin shop: the contents shop products of the coin event (of the tab the opener chose
/// in ContentsShopManager, or all), in display order, each bought from its list item, and all of
/// them at once with the buy-all button.
/// </summary>
public class EventCoinShopGUI : WindowGUI
{
	[SerializeField]
	private UIScrollView2 scrollView;
	[SerializeField]
	private UIButton uiBuyAllButton;
	[SerializeField]
	private UIButton uiCloseButton;

	private List<ShopContentsData> shopDataList = new List<ShopContentsData>();

	protected override WindowType windowType
	{
		get { return WindowType.EventCoinShop; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiBuyAllButton.gameObject).onClick += OnBuyAllButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnContentsShopEvent += OnContentsShopEvent;
		EventGenerator.instance.OnContentsShopBuyAllEvent += OnContentsShopBuyAllEvent;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnContentsShopEvent -= OnContentsShopEvent;
			EventGenerator.instance.OnContentsShopBuyAllEvent -= OnContentsShopBuyAllEvent;
		}
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		UpdateShopList();
		return isOpened;
	}

	private void UpdateShopList()
	{
		int tab = ContentsShopManager.instance.openTab;
		shopDataList = new List<ShopContentsData>(System.Array.FindAll(ShopContentsDataManager.instance.data,
			data => data.content == (byte)ShopContentMenuType.CoinEvent && (tab < 0 || data.tab == tab)));
		shopDataList.Sort((lhs, rhs) => lhs.displayNum.CompareTo(rhs.displayNum));

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		scrollView.Init(shopDataList.Count, UpdateItemsAsDraggable, widgets.shopCoinItem.gameObject, -1);
		scrollView.UpdateItemCallback();
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		ShopCoinListItem listItem = item.Target.GetComponent<ShopCoinListItem>();
		bool isShow = index >= 0 && index < shopDataList.Count;
		listItem.gameObject.SetActive(isShow);
		if (isShow)
			listItem.SetData(shopDataList[index]);
	}

	private void OnContentsShopEvent(ContentsShopEvent contentsShopEvent, int shopID, int itemID)
	{
		UpdateShopList();
	}

	private void OnContentsShopBuyAllEvent(ContentsShopEvent contentsShopEvent, List<int> shopIDList)
	{
		UpdateShopList();
	}

	/// <summary>
	/// Buys all the purchases left of each product limited in its period (none once used up; a product
	/// without a limit has no count to buy); the server buys them all or none and answers the limits' counts.
	/// </summary>
	private void OnBuyAllButton(GameObject go)
	{
		List<string> codes = new List<string>();
		List<int> counts = new List<int>();
		foreach (ShopContentsData data in shopDataList)
		{
			int count = 0;
			if ((LimitCountPeriodType)data.purchaselimittype != LimitCountPeriodType.None)
				count = data.purchasecountperlimit - LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, data.shopId);
			if (count <= 0)
				continue;
			codes.Add(data.shopId.ToString("X"));
			counts.Add(count);
		}
		if (codes.Count == 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendEventCoinShopBuyAll(codes, counts);
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		GUIManager.instance.CloseWindow(WindowType.ShopTopMenu);
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
