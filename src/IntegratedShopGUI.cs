using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's shop: every product of the shop table, bought from its list item as in the normal
/// shop; the mileage the purchases earned, whose first reward the mileage button takes; and the
/// sell button, which sells the player's unequipped, unlocked equipment for its price in gold.
/// </summary>
public class IntegratedShopGUI : NormalShopGUI
{
#pragma warning disable 649
	[SerializeField] private UILabel uiMileageLabel;
	[SerializeField] private UIButton uiMileageButton;
	[SerializeField] private UIButton uiSellButton;
#pragma warning restore 649

	private readonly List<long> sellList = new List<long>();

	protected override WindowType windowType
	{
		get { return WindowType.IntegratedShop; }
	}

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiMileageButton.gameObject).onClick += OnMileageButton;
		UIEventListener.Get(uiSellButton.gameObject).onClick += OnSellButton;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnShopEvent += OnMileageChanged;
		EventGenerator.instance.OnShopBuyComplete += OnShopBuy;
		EventGenerator.instance.OnSellShopItem += OnSellShopItem;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnShopEvent -= OnMileageChanged;
			EventGenerator.instance.OnShopBuyComplete -= OnShopBuy;
			EventGenerator.instance.OnSellShopItem -= OnSellShopItem;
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
		return new List<ShopData>(ShopDataManager.instance.data);
	}

	private void UpdateMileage()
	{
		uiMileageLabel.text = MileageRewardManager.instance.currentMileage + "/" + MileageRewardManager.instance.GetMaxMileage(0);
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
	/// Takes the first mileage reward; the server checks the mileage it costs.
	/// </summary>
	private void OnMileageButton(GameObject go)
	{
		MileageReward reward = MileageRewardManager.instance.GetMileageReward(0);
		if (reward == null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGetMileageReward(reward.rewardId);
	}

	/// <summary>
	/// Asks to sell the equipment no hero wears and no lock keeps, at its total sell price.
	/// </summary>
	private void OnSellButton(GameObject go)
	{
		sellList.Clear();
		int price = 0;
		foreach (InventoryEquipmentData equipment in InventoryEquipmentManager.instance.items)
		{
			if (equipment.creatureInstanceID != -1 || equipment.IsDisAssemblyLock())
				continue;

			sellList.Add(equipment.instanceId);
			price += equipment.data.sellPrice;
		}

		if (sellList.Count == 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.FailSelectedItems));
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnSellConfirm, sellList.Count.ToString(),
			price.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.Gold));
	}

	private void OnSellConfirm(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		NetworkManager.instance.SendShopSell(SellItemType.equip, new List<long>(sellList));
	}

	private void OnSellShopItem()
	{
		AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.CompleteSellItem));
	}
}
