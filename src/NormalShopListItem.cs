using UnityEngine;

/// <summary>
/// One product of a shop list: its picture, name, count and price in its currency. The buy button
/// checks the price, asks, and buys one; a cash product goes to the store's checkout.
/// </summary>
public class NormalShopListItem : MonoBehaviour
{
	[SerializeField]
	private UISprite uiIcon;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UISprite uiPriceIcon;
	[SerializeField]
	private UILabel uiPriceLabel;
	[SerializeField]
	private GameObject uiBuyButton;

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

		// The product is paid in cash (at the store), else jewels, else gold, else friendship points, as the shop charges.
		RewardType moneyType = data.cashPrice > 0 ? RewardType.RealCash : data.gamecashPrice > 0 ? RewardType.RedRuby : data.goldPrice > 0 ? RewardType.Gold : RewardType.FriendshipPoint;
		int price = data.cashPrice > 0 ? data.cashPrice : data.gamecashPrice > 0 ? data.gamecashPrice : data.goldPrice > 0 ? data.goldPrice : data.friendPrice;
		uiPriceIcon.spriteName = SpriteManager.GetShopMoneyIconName(moneyType);
		uiPriceLabel.text = price.ToString();
	}

	private void OnBuyButton(GameObject go)
	{
		// A cash product is bought at the store: the server opens its order, then the store's checkout.
		if (shopData != null && shopData.cashPrice > 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			NetworkManager.instance.SendShopInit(shopData.shopId.ToString("X"));
			return;
		}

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
