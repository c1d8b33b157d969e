/*
 * Fills a portrait either from a ShopData or from a RewardType and count. Each overload first runs
 * its base version, then sets the illustration: the shop path goes through ResourceManager, and
 * the reward path picks an atlas and sprite for the type. Both overloads then finish in one shared
 * helper that writes and shows the count label.
 */
using UnityEngine;

/// <summary>
/// Portrait icon of a gacha draw: the shop product's picture (or the reward's) and its count.
/// </summary>
public class PortraitIconAsGacha : PortraitIconBase
{
	[SerializeField]
	private UILabel uiCountLabel;

	public override void UpdateDisplay(ShopData shopData, bool isCountActive = true)
	{
		base.UpdateDisplay(shopData, isCountActive);
		dataID = shopData.shopId;
		ResourceManager.SetImageFromShopData(uiCreatureIlust, shopData);
		UpdateDisplayAtCount(shopData.count, isCountActive);
	}

	public override void UpdateDisplay(RewardType type, int count, bool isCountActive = true)
	{
		base.UpdateDisplay(type, count, isCountActive);
		uiCreatureIlust.atlas = AtlasManager.GetAtlasRewardType(type);
		uiCreatureIlust.spriteName = SpriteManager.GetRewardType(type);
		UpdateDisplayAtCount(count, isCountActive);
	}

	private void UpdateDisplayAtCount(int count, bool isCountActive)
	{
		uiCountLabel.text = string.Format("x{0}", count);
		// The label is hidden when isCountActive is false or the count is zero or less; for
		// example, count 0 still writes "x0" but leaves the label inactive.
		uiCountLabel.gameObject.SetActive(isCountActive && count > 0);
	}
}
