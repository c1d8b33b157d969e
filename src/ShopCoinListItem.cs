using UnityEngine;

/// <summary>
/// One product of a contents shop (the event coin shop): its picture, name, count and price in
/// the shop's own goods. The buy button checks the purchase and buys one.
/// </summary>
public class ShopCoinListItem : MonoBehaviour
{
	[SerializeField]
	private UISprite uiIcon;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UILabel uiPriceLabel;
	[SerializeField]
	private GameObject uiBuyButton;

	private ShopContentsData shopContentsData;

	private void Awake()
	{
		UIEventListener.Get(uiBuyButton).onClick += OnBuyButton;
	}

	public void SetData(ShopContentsData data)
	{
		shopContentsData = data;
		uiIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(data.display, data.name);
		uiIcon.spriteName = SpriteManager.GetSpriteAsShopData(data);
		uiNameLabel.text = data.name;
		uiCountLabel.text = data.resourceCount.ToString();
		uiPriceLabel.text = data.purchaseNum.ToString();
	}

	private void OnBuyButton(GameObject go)
	{
		if (shopContentsData == null || !ContentsShopManager.instance.IsEnablePurchase(shopContentsData, 1, true))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendContentsShopBuy(shopContentsData.shopId.ToString("X"), 1);
	}
}
