using UnityEngine;

/// <summary>
/// One product of a shop list: its picture, name, count and price in its currency. The buy button
/// checks the price, asks, and buys one.
/// </summary>
public class NormalShopListItem : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private UISprite uiIcon;
	[SerializeField] private UILabel uiNameLabel;
	[SerializeField] private UILabel uiCountLabel;
	[SerializeField] private UISprite uiPriceIcon;
	[SerializeField] private UILabel uiPriceLabel;
	[SerializeField] private GameObject uiBuyButton;
#pragma warning restore 649

	private ShopData shopData;

	private void Awake()
	{
		UIEventListener.Get(uiBuyButton).onClick += OnBuyButton;
	}

	public void SetData(ShopData data)
	{
		shopData = data;
		uiIcon.atlas = AtlasManager.GetAtlasAsShopData(data);
		uiIcon.spriteName = SpriteManager.GetSpriteAsShopData(data);
		uiNameLabel.text = data.name;
		uiCountLabel.text = (data.count + data.countBonus).ToString();

		// The product is paid in jewels, else gold, else friendship points, as the shop charges.
		RewardType moneyType = data.gamecashPrice > 0 ? RewardType.RedRuby : data.goldPrice > 0 ? RewardType.Gold : RewardType.FriendshipPoint;
		int price = data.gamecashPrice > 0 ? data.gamecashPrice : data.goldPrice > 0 ? data.goldPrice : data.friendPrice;
		uiPriceIcon.spriteName = SpriteManager.GetShopMoneyIconName(moneyType);
		uiPriceLabel.text = price.ToString();
	}

	private void OnBuyButton(GameObject go)
	{
		if (shopData == null || !ShopManager.instance.IsEnablePurchasePrice(shopData))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		string message = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyItem), shopData.name);
		ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnBuyConfirm, message,
			ShopManager.instance.temporyPriceText, string.Empty, ShopManager.instance.temporyItemSprietName);
	}

	private void OnBuyConfirm(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		NetworkManager.instance.SendShopBuy(shopData.shopId.ToString("X"), 1);
	}
}
