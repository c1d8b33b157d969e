/// <summary>
/// Tutorial is 0, the default value, and ShopRecommend is 1.
/// </summary>
public enum OpenPopupType
{
	Tutorial = 0,
	ShopRecommend = 1
}
