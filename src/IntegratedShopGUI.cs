using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's shop: every product of the shop table, bought from its list item as in the normal
/// shop; and the mileage the purchases earned, whose rewards the mileage button shows.
/// </summary>
public class IntegratedShopGUI : NormalShopGUI
{
	[SerializeField]
	private UILabel uiMileageLabel;
	[SerializeField]
	private UIButton uiMileageButton;

	protected override WindowType windowType
	{
		get { return WindowType.IntegratedShop; }
	}

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiMileageButton.gameObject).onClick += OnMileageButton;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnShopEvent += OnMileageChanged;
		EventGenerator.instance.OnShopBuyComplete += OnShopBuy;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnShopEvent -= OnMileageChanged;
			EventGenerator.instance.OnShopBuyComplete -= OnShopBuy;
		}
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		UpdateMileage();
		return isOpened;
	}

	protected override List<ShopData> GetShopDataList()
	{
		return new List<ShopData>(System.Array.FindAll(ShopDataManager.instance.data, data => data.tap != (byte)ShopDataTabMenu.EquipUnSet));
	}

	/// <summary>
	/// The mileage over the top tier's cost (the mileage alone with no tiers).
	/// </summary>
	private void UpdateMileage()
	{
		int tiers = MileageRewardManager.instance.data.Length;
		uiMileageLabel.text = MileageRewardManager.instance.currentMileage + (tiers > 0 ? "/" + MileageRewardManager.instance.GetMaxMileage(tiers - 1) : string.Empty);
	}

	private void OnMileageChanged(ShopEvent shopEvent, int shopID, int itemID)
	{
		UpdateMileage();
	}

	private void OnShopBuy(int shopID, Result_SHOP_BUY buyResult)
	{
		UpdateMileage();
	}

	/// <summary>
	/// Opens the mileage rewards' popup.
	/// </summary>
	private void OnMileageButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MileageRewardDetailPopup);
		GUIManager.instance.OpenWindow(WindowType.MileageRewardDetailPopup);
	}
}
