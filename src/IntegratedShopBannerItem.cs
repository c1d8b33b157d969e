using UnityEngine;

/// <summary>
/// A banner of a shop suggestion: its title, text and picture (ATLAS#SPRITE of the atlas table).
/// </summary>
public class IntegratedShopBannerItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiDescLabel;
	[SerializeField]
	private UISprite uiBannerImage;

	public void SetData(ShopSuggestionTable data)
	{
		uiTitleLabel.text = data.title;
		uiDescLabel.text = data.desText;
		if (Global.IsValidValue(data.image))
		{
			uiBannerImage.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(data.image);
			uiBannerImage.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(data.image);
		}
	}
}
